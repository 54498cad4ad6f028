/*
 * Holds the dedicated sounding reference signal settings for one eNodeB and sends them to the
 * E2010 network emulator through its eAirAccess API. Each public property stores its value and
 * raises a matching dirty flag. Commit checks the flags in a fixed order, turns each dirty value
 * into the text the API takes, traces the call and sends it with setSRSDedicatedConfigure for the
 * eNodeB at eNodeBRef.eNodeBIndex, then clears the flag. Values not set since the last Commit are
 * not resent, so a Commit with nothing pending only looks up the instrument handle.
 */
using System;

namespace DevelopmentLibraryServices.SS.LTE.eNodeB
{
    [Serializable]
    public class ConfigureDedicatedSRSParameters : BaseConfigurationStep
    {
        [NonSerialized]
        internal eNodeB eNodeBRef = null;

        bool m_SRSEnabled = false;
        public bool SRSEnabled
        {
            // The setter marks the field dirty even when the new value equals the old one, so
            // assigning false again still sends it on the next Commit. Every other setter in this
            // class works the same way.
            set { m_SRSEnabled = value; m_SRSEnabled_IsDirty = true; }
            get { return m_SRSEnabled; }
        }
        bool m_SRSEnabled_IsDirty = false;

        DedicatedSRS_ConfigurationChoice m_DedSRSConfigurationChoice = DedicatedSRS_ConfigurationChoice.Release;
        public ConfigureDedicatedSRSParameters.DedicatedSRS_ConfigurationChoice  SRSConfigurationChoice
        {
            set { m_DedSRSConfigurationChoice = value; m_DedSRSConfigurationChoice_IsDirty = true; }
            get { return m_DedSRSConfigurationChoice; }
        }
        bool m_DedSRSConfigurationChoice_IsDirty = false;


        DedicatedSRS_BandwidthEnum m_Bandwidth = DedicatedSRS_BandwidthEnum.bw0;
        public ConfigureDedicatedSRSParameters.DedicatedSRS_BandwidthEnum SRSBandwidth
        {
            set { m_Bandwidth = value; m_Bandwidth_IsDirty = true; }
            get { return m_Bandwidth; }
        }
        bool m_Bandwidth_IsDirty = false;

        int m_ConfigIndex = 0;
        /// <summary>
        /// There is no range check: any int is kept and later sent as its decimal text.
        /// </summary>
        public int SRSConfigIndex
        {
            set { m_ConfigIndex = value; m_ConfigIndex_IsDirty = true; }
            get { return m_ConfigIndex; }
        }
        bool m_ConfigIndex_IsDirty = false;

        DedicatedSRS_CyclicShiftEnum m_CyclicShift = DedicatedSRS_CyclicShiftEnum.cs0;
        public ConfigureDedicatedSRSParameters.DedicatedSRS_CyclicShiftEnum SRSCyclicShift
        {
            set { m_CyclicShift = value; m_CyclicShift_IsDirty = true; }
            get { return m_CyclicShift; }
        }
        bool m_CyclicShift_IsDirty = false;

        int m_FreqDomPos = 0;
        /// <summary>
        /// Like SRSConfigIndex, this is sent unchecked as decimal text.
        /// </summary>
        public int SRSFreqDomPos
        {
            set { m_FreqDomPos = value; m_FreqDomPos_IsDirty = true; }
            get { return m_FreqDomPos; }
        }
        bool m_FreqDomPos_IsDirty = false;

        DedicatedSRS_HopBandwidthEnum m_HopBandwidth = DedicatedSRS_HopBandwidthEnum.hbw0;
        public ConfigureDedicatedSRSParameters.DedicatedSRS_HopBandwidthEnum SRSHopBandwidth
        {
            set { m_HopBandwidth = value; m_HopBandwidth_IsDirty = true; }
            get { return m_HopBandwidth; }
        }
        bool m_HopBandwidth_IsDirty = false;

        bool m_SRSDuration = true;
        /// <summary>
        /// Defaults to true, unlike SRSEnabled, and is sent as "True" or "False".
        /// </summary>
        public bool SRSDuration
        {
            set { m_SRSDuration = value; m_SRSDuration_IsDirty = true; }
            get { return m_SRSDuration; }
        }
        bool m_SRSDuration_IsDirty = false;

        DedicatedSRS_TransmissionCombEnum m_TransComb = DedicatedSRS_TransmissionCombEnum.TransComb_0;

        public ConfigureDedicatedSRSParameters.DedicatedSRS_TransmissionCombEnum SRSTransComb
        {
            set { m_TransComb = value; m_TransComb_IsDirty = true; }
            get { return m_TransComb; }
        }
        bool m_TransComb_IsDirty = false;



        /// <summary>
        /// Restores every value to its default and clears all nine dirty flags. A freshly built
        /// instance therefore has nothing pending, and Commit sends no field until a property is
        /// assigned.
        /// </summary>
        private void InitializeVars() 
        {
            m_SRSEnabled = false;
            m_DedSRSConfigurationChoice = DedicatedSRS_ConfigurationChoice.Release;
            m_Bandwidth = DedicatedSRS_BandwidthEnum.bw0;
            m_ConfigIndex = 0;
            m_CyclicShift = DedicatedSRS_CyclicShiftEnum.cs0;
            m_FreqDomPos = 0;
            m_HopBandwidth = DedicatedSRS_HopBandwidthEnum.hbw0;
            m_SRSDuration = true;
            m_TransComb = DedicatedSRS_TransmissionCombEnum.TransComb_0;

          

            m_SRSEnabled_IsDirty = false;
            m_DedSRSConfigurationChoice_IsDirty = false;
            m_Bandwidth_IsDirty = false;
            m_ConfigIndex_IsDirty = false;
            m_CyclicShift_IsDirty = false;
            m_FreqDomPos_IsDirty = false;
            m_HopBandwidth_IsDirty = false;
            m_SRSDuration_IsDirty = false;
            m_TransComb_IsDirty = false;

        }

        public ConfigureDedicatedSRSParameters(eNodeB instance)
        {
            eNodeBRef = instance;
            InitializeVars();
        }

        public enum DedicatedSRS_ConfigurationChoice
        {
            Release,
            Setup
        }

        public enum DedicatedSRS_BandwidthEnum
        {
            bw0=0,
            bw1=1, 
            bw2=2, 
            bw3=3
        }

        /// <summary>
        /// Commit sends this enum's member name, for example "cs5". The bandwidth enums are mapped
        /// to the same member names by explicit switches, and the transmission comb enum is sent as
        /// its number.
        /// </summary>
        public enum DedicatedSRS_CyclicShiftEnum 
        { 
            cs0=0, 
            cs1=1, 
            cs2=2, 
            cs3=3, 
            cs4=4, 
            cs5=5, 
            cs6=6, 
            cs7=7 
        }

        public enum DedicatedSRS_HopBandwidthEnum 
        { 
            hbw0=0, 
            hbw1=1, 
            hbw2=2, 
            hbw3=3 
        }

        public enum DedicatedSRS_TransmissionCombEnum 
        { 
            TransComb_0=0,
            TransComb_1=1
        }

        /// <summary>
        /// Returns DLS_SUCCESS once every pending field has been sent. Any failure, whether from
        /// the instrument cast or from an API call, is rethrown as a DLSException, so DLS_ERROR is
        /// never actually returned.
        /// </summary>
        public override DLSResultEnum Commit()
        {
            DLSResultEnum result = DLSResultEnum.DLS_ERROR;

            try
            {
                // The instrument is looked up on every Commit, even when no flag is set. If the
                // platform's network emulator entry is not a CeAirAccess, the cast fails and the
                // catch below rethrows the error.
                DevelopmentLibraryServices.Instruments.CeAirAccess eAA_Instr = (DevelopmentLibraryServices.Instruments.CeAirAccess)eNodeBRef.LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR];
                eAirAccess.API.eAirAccessAPI eAA = eAA_Instr.m_eAAObj;

                string value = "";

                #region Commit the SRSEnabled value
                // Sections run in this order: enable, setup/release choice, bandwidth, hopping
                // bandwidth, configuration index, cyclic shift, frequency domain position,
                // duration, transmission comb, which differs from the property order. Each flag is
                // cleared only after its own call returns. If a call throws, the earlier fields
                // stay committed, while that field and every later dirty one stay pending for the
                // next Commit.
                if (m_SRSEnabled_IsDirty == true)
                {
                    if (m_SRSEnabled == true)
                        value = "True";
                    else
                        value = "False";

                    // The trace is issued before the instrument call, so a call that then throws
                    // still has its field and value traced.
                    DLSMain.InstrumentAPITrace("eAA.LTE.eNodeB[" + eNodeBRef.eNodeBIndex.ToString() + "].setSRSDedicatedConfigure", eAirAccessInterfaces.eAASRSDedicatedFieldEnum.RmSRS_Enable, value);

                    eAA.LTE.eNodeB[eNodeBRef.eNodeBIndex].setSRSDedicatedConfigure(eAirAccessInterfaces.eAASRSDedicatedFieldEnum.RmSRS_Enable, value);
                    m_SRSEnabled_IsDirty = false;

                }
                #endregion

                #region Commit the SRSConfigurationChoice value
                if (m_DedSRSConfigurationChoice_IsDirty == true)
                {
                    // The API takes lowercase "release" or "setup" here, whereas the two boolean
                    // fields are sent as "True" or "False".
                    if (m_DedSRSConfigurationChoice == DedicatedSRS_ConfigurationChoice.Release)
                        value = "release";
                    else
                        value = "setup";

                    DLSMain.InstrumentAPITrace("eAA.LTE.eNodeB[" + eNodeBRef.eNodeBIndex.ToString() + "].setSRSDedicatedConfigure", eAirAccessInterfaces.eAASRSDedicatedFieldEnum.RmSetup, value);
                    eAA.LTE.eNodeB[eNodeBRef.eNodeBIndex].setSRSDedicatedConfigure(eAirAccessInterfaces.eAASRSDedicatedFieldEnum.RmSetup, value);
                    m_DedSRSConfigurationChoice_IsDirty = false;

                }
                #endregion

                #region Commit the Bandwidth value
                if (m_Bandwidth_IsDirty == true)
                {
                    // Maps each member to its own name, for example bw2 gives "bw2".
                    switch (m_Bandwidth)
                    {
                        case DedicatedSRS_BandwidthEnum.bw0: value = "bw0"; break;
                        case DedicatedSRS_BandwidthEnum.bw1: value = "bw1"; break;
                        case DedicatedSRS_BandwidthEnum.bw2: value = "bw2"; break;
                        case DedicatedSRS_BandwidthEnum.bw3: value = "bw3"; break;
                    }

                    DLSMain.InstrumentAPITrace("eAA.LTE.eNodeB[" + eNodeBRef.eNodeBIndex.ToString() + "].setSRSDedicatedConfigure", eAirAccessInterfaces.eAASRSDedicatedFieldEnum.RmBandwidth, value);
                    eAA.LTE.eNodeB[eNodeBRef.eNodeBIndex].setSRSDedicatedConfigure(eAirAccessInterfaces.eAASRSDedicatedFieldEnum.RmBandwidth, value);
                    m_Bandwidth_IsDirty = false;
                }
                #endregion

                #region Commit the HopBandwidth value
                if (m_HopBandwidth_IsDirty == true)
                {
                    switch (m_HopBandwidth)
                    {
                        case DedicatedSRS_HopBandwidthEnum.hbw0: value = "hbw0"; break;
                        case DedicatedSRS_HopBandwidthEnum.hbw1: value = "hbw1"; break;
                        case DedicatedSRS_HopBandwidthEnum.hbw2: value = "hbw2"; break;
                        case DedicatedSRS_HopBandwidthEnum.hbw3: value = "hbw3"; break;
                    }

                    DLSMain.InstrumentAPITrace("eAA.LTE.eNodeB[" + eNodeBRef.eNodeBIndex.ToString() + "].setSRSDedicatedConfigure", eAirAccessInterfaces.eAASRSDedicatedFieldEnum.RmHoppingBandwidth, value);
                    eAA.LTE.eNodeB[eNodeBRef.eNodeBIndex].setSRSDedicatedConfigure(eAirAccessInterfaces.eAASRSDedicatedFieldEnum.RmHoppingBandwidth, value);
                    m_HopBandwidth_IsDirty = false;

                }
                #endregion

                #region Commit the SRSConfigIndex value
                if (m_ConfigIndex_IsDirty == true)
                {

                    // Sent as decimal text, for example 10 gives "10".
                    value = m_ConfigIndex.ToString();

                    DLSMain.InstrumentAPITrace("eAA.LTE.eNodeB[" + eNodeBRef.eNodeBIndex.ToString() + "].setSRSDedicatedConfigure", eAirAccessInterfaces.eAASRSDedicatedFieldEnum.RmConfigrationIndex, value);
                    eAA.LTE.eNodeB[eNodeBRef.eNodeBIndex].setSRSDedicatedConfigure(eAirAccessInterfaces.eAASRSDedicatedFieldEnum.RmConfigrationIndex, value);
                    m_ConfigIndex_IsDirty = false;

                }
                #endregion

                #region Commit the CyclicShift value
                if (m_CyclicShift_IsDirty == true)
                {

                    // Enum ToString yields the member name, so cs3 gives "cs3", not "3".
                    value = m_CyclicShift.ToString();

                    DLSMain.InstrumentAPITrace("eAA.LTE.eNodeB[" + eNodeBRef.eNodeBIndex.ToString() + "].setSRSDedicatedConfigure", eAirAccessInterfaces.eAASRSDedicatedFieldEnum.RmCyclictShift, value);
                    eAA.LTE.eNodeB[eNodeBRef.eNodeBIndex].setSRSDedicatedConfigure(eAirAccessInterfaces.eAASRSDedicatedFieldEnum.RmCyclictShift, value);
                    m_CyclicShift_IsDirty = false;
                }
                #endregion

                #region Commit the FreqDomPos value
                if (m_FreqDomPos_IsDirty == true)
                {

                    value = m_FreqDomPos.ToString();

                    DLSMain.InstrumentAPITrace("eAA.LTE.eNodeB[" + eNodeBRef.eNodeBIndex.ToString() + "].setSRSDedicatedConfigure", eAirAccessInterfaces.eAASRSDedicatedFieldEnum.RmFreqDomainPos, value);
                    eAA.LTE.eNodeB[eNodeBRef.eNodeBIndex].setSRSDedicatedConfigure(eAirAccessInterfaces.eAASRSDedicatedFieldEnum.RmFreqDomainPos, value);
                    m_FreqDomPos_IsDirty = false;

                }
                #endregion

                #region Commit the SRSDuration value
                if (m_SRSDuration_IsDirty == true)
                {
                    if (m_SRSDuration == true)
                        value = "True";
                    else
                        value = "False";

                    DLSMain.InstrumentAPITrace("eAA.LTE.eNodeB[" + eNodeBRef.eNodeBIndex.ToString() + "].setSRSDedicatedConfigure", eAirAccessInterfaces.eAASRSDedicatedFieldEnum.RmDuration, value);
                    eAA.LTE.eNodeB[eNodeBRef.eNodeBIndex].setSRSDedicatedConfigure(eAirAccessInterfaces.eAASRSDedicatedFieldEnum.RmDuration, value);
                    m_SRSDuration_IsDirty = false;
                }
                #endregion

                #region Commit the Transmission Comb Length value
                if (m_TransComb_IsDirty == true)
                {
                    // Unlike the bandwidth fields, the comb is sent as number text: TransComb_1
                    // gives "1".
                    if (m_TransComb == DedicatedSRS_TransmissionCombEnum.TransComb_0)
                        value = "0";
                    else
                        value = "1";

                    DLSMain.InstrumentAPITrace("eAA.LTE.eNodeB[" + eNodeBRef.eNodeBIndex.ToString() + "].setSRSDedicatedConfigure", eAirAccessInterfaces.eAASRSDedicatedFieldEnum.RmTransmissionComb, value);
                    eAA.LTE.eNodeB[eNodeBRef.eNodeBIndex].setSRSDedicatedConfigure(eAirAccessInterfaces.eAASRSDedicatedFieldEnum.RmTransmissionComb, value);
                    m_TransComb_IsDirty = false;
                }
                #endregion


                result = DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception ex)
            {
                // Only the caught exception's message is carried into the new DLSException; the
                // original exception object is not passed on.
                throw new DLSException("Error occurred during ConfigureDedicatedSRSParameters : Exception " + ex.Message);
            }
            return result;
        }
    }
}
