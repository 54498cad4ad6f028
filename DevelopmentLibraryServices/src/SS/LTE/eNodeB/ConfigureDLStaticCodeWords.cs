/*
 * Sets whether downlink static scheduling uses one or two codewords for one eNodeB, and applies
 * that setting on Commit by one of two routes. Without a protocol tester, Commit writes both
 * codeword flags straight to the emulator's eNodeB. With a tester, Commit builds a command string
 * for each traffic-type set of the eNodeB's static scheduler and sends it; each reply must carry
 * result "0". The second codeword can be turned on only while the downlink transmission mode is
 * open-loop or multi-layer closed-loop spatial multiplexing. A dirty flag keeps unchanged settings
 * from being resent. The first-codeword flag has no setter and stays true.
 */
namespace DevelopmentLibraryServices.SS.LTE.eNodeB
{
    using DevelopmentLibraryServices;
    using DevelopmentLibraryServices.Instruments;
    using DevelopmentLibraryServices.Platforms;
    using static DevelopmentLibraryServices.SS.LTE.eNodeB.StaticScheduler;
    using eAirAccess;
    using eAirAccess.API;
    using System;
    using System.ComponentModel;
    using System.Runtime.InteropServices;
    using System.Runtime.Remoting;

    [Serializable, ClassInterface(ClassInterfaceType.AutoDual), EditorBrowsable(EditorBrowsableState.Always), Browsable(true), ComVisible(true)]
    public class ConfigureDLStaticCodeWords : BaseConfigurationStep
    {
        [NonSerialized]
        internal eNodeB eNodeBRef = null;
        /// <summary>
        /// The initializer gives false, but InitializeVars sets the flag true, so the first Commit
        /// always sends.
        /// </summary>
        private bool m_DLStaticCodeWords_IsDirty = false;
        private bool m_DLStaticCodeWord1Enabled = true;
        private bool m_DLStaticCodeWord2Enabled = false;

        public ConfigureDLStaticCodeWords(eNodeB instance)
        {
            this.eNodeBRef = instance;
            this.InitializeVars();
        }

        protected override void InitializeVars()
        {
            // Assigning false through the validating setter never throws here. With a false value
            // the mode check short-circuits, so PHY is not read during construction.
            this.DLStaticCodeWord2Enabled = false;
            this.SetDirtyBits(true);
        }

        internal void SetDirtyBits(bool DirtyBitState)
        {
            this.m_DLStaticCodeWords_IsDirty = DirtyBitState;
        }

        public override DLSResultEnum Commit()
        {
            DLSResultEnum result = DLSResultEnum.DLS_ERROR;
            try
            {
                // Requires the selected platform to be a C8100_BSeries. Any other platform raises
                // InvalidCastException, which becomes a DLSException.
                C8100_BSeries selectedPlaform = (C8100_BSeries)this.eNodeBRef.LTERef.DLSRef.SelectedPlaform;
                if (!selectedPlaform.IsProtocolTesterAvailable)
                {
                    eAirAccessAPI m_eAAObj = ((CeAirAccess)this.eNodeBRef.LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;
                    if (this.m_DLStaticCodeWords_IsDirty)
                    {
                        // Cleared before the writes, so a failed write is not retried on the next
                        // Commit.
                        this.m_DLStaticCodeWords_IsDirty = false;
                        DLSMain.InstrumentAPITrace("Set::eAA.LTE.eNodeB[" + this.eNodeBRef.eNodeBIndex.ToString() + "].DLStaticCodeWord1Enabled: " + this.m_DLStaticCodeWord1Enabled + ", DLStaticCodeWord2Enabled: " + this.m_DLStaticCodeWord2Enabled);
                        m_eAAObj.LTE.eNodeB[this.eNodeBRef.eNodeBIndex].DLStaticCodeWord1Enabled = this.m_DLStaticCodeWord1Enabled;
                        m_eAAObj.LTE.eNodeB[this.eNodeBRef.eNodeBIndex].DLStaticCodeWord2Enabled = this.m_DLStaticCodeWord2Enabled;
                        result = DLSResultEnum.DLS_SUCCESS;
                    }
                    // This route returns success whether or not the flags were dirty.
                    return DLSResultEnum.DLS_SUCCESS;
                }
                if (!this.m_DLStaticCodeWords_IsDirty)
                {
                    return DLSResultEnum.DLS_SUCCESS;
                }
                // Cleared before any command is sent. A failure on one traffic set leaves later
                // sets unsent and the flag already false.
                this.m_DLStaticCodeWords_IsDirty = false;
                // This string is the codeword count in the command: "2" when the second codeword
                // is on, "1" otherwise.
                string strDLStaticCodeWord2Enabled = this.m_DLStaticCodeWord2Enabled ? "2" : "1";
                // The command's cell number is the eNodeB index plus one, so index 0 is sent as
                // cell 1.
                int eNodeBInfexPlusOne = this.eNodeBRef.eNodeBIndex + 1;
                string strTBSize = null;
                string strTB2Size = null;
                string strStartRB = null;
                string strNumRB = null;
                // With no traffic sets, no command goes out and Commit still succeeds. Each set
                // must be of the DL CCCH/DCCH/DTCH type; the first set of another type throws, and
                // later sets are not sent.
                foreach (TrafficTypeTBSet trafficTypeTBSet in this.eNodeBRef.MAC.ConfigureStaticScheduler.TrafficTypeTBSets)
                {
                    if (trafficTypeTBSet.TrafficType != TrafficTypeEnum.TrafficType_DL_CCCH_DCCH_DTCH)
                    {
                        throw new Exception("User didn't set TrafficType_DL_CCCH_DCCH_DTCH, TrafTypeTBSet.TrafficType is " + trafficTypeTBSet.TrafficType);
                    }
                    strTBSize = trafficTypeTBSet.TBSize.ToString();
                    strTB2Size = trafficTypeTBSet.TBSizeCodeword2.ToString();
                    strStartRB = trafficTypeTBSet.StartRB.ToString();
                    strNumRB = trafficTypeTBSet.NumRB.ToString();
                    // Example for index 0, TB size 1000, start RB 0, 10 RBs, two codewords, CW2 size 800:
                    // "cell 1:ConfigureStaticScheduler:direction DL; TBSizeCW1 1000; StartRB
                    // 0;NumRB 10; numberOfCWs 2; TBSizeCW2 800".
                    string m_SCPIString = "cell " + eNodeBInfexPlusOne.ToString() + ":ConfigureStaticScheduler:direction DL; TBSizeCW1 " + strTBSize + "; StartRB " + strStartRB + 
                                          ";NumRB " + strNumRB + "; numberOfCWs " + strDLStaticCodeWord2Enabled + "; TBSizeCW2 " + strTB2Size;
                    
                    DLSLogging.Trace(DLSLogging.DLSFilter.DLS_ALL, "PTObj.ConfigureStaticScheduler Cmd:" + m_SCPIString);
                    string m_SCPIStringResp = selectedPlaform.PTObject.SendSCPICmdToPT(m_SCPIString);
                    string resVal = null;
                    string resDespription = null;
                    // Splits the tester's reply into a result code and a description. Only a code
                    // of exactly "0" counts as success.
                    LTEDefinition.GetResultAndDescriptionFromPTSCPICmdResp(m_SCPIStringResp, out resVal, out resDespription);
                    DLSLogging.Trace(DLSLogging.DLSFilter.DLS_ALL, "PTObj.ConfigureStaticScheduler Cmd Resp resVal:" + resVal + "resDespription: " + resDespription);
                    if (resVal == "0")
                    {
                        DLSLogging.Trace("ConfigureStaticScheduler Command sent successfully!");
                    }
                    else
                    {
                        throw new Exception("ConfigureStaticScheduler Command HL API's return value:" + result + ",Descrpition:" + resDespription);
                    }
                }
            }
            catch (Exception exception)
            {
                throw new DLSException(exception);
            }
            // Reached only on the tester route, after every traffic set was accepted.
            result = DLSResultEnum.DLS_SUCCESS;
            return result;
        }

        /// <summary>
        /// Applies the second-codeword flag through the validating setter and then commits. An
        /// invalid mode throws before anything is sent.
        /// </summary>
        public DLSResultEnum Commit(bool DLStaticCodeWord1Enabled, bool DLStaticCodeWord2Enabled)
        {
            this.DLStaticCodeWord2Enabled = DLStaticCodeWord2Enabled;
            return this.Commit();
        }

        public bool DLStaticCodeWord1Enabled
        {
            get
            {
                return this.m_DLStaticCodeWord1Enabled;
            }
        }

        public bool DLStaticCodeWord2Enabled
        {
            get
            {
                return this.m_DLStaticCodeWord2Enabled;
            }
            set
            {
                // False is always accepted. True is accepted only in OLSpatialMUX or
                // MultiLayerCLSpatialMUX. For example, true while in any other mode throws, and
                // both the flag and the dirty state stay as they were.
                if ((value && ((this.eNodeBRef.PHY.ConfigureDownLinkTransmissionMode.DLTransmissionMode == DownLinkTransmissionMode.DownLinkTransmissionModeEnum.DownlinkTransmissionMode_OLSpatialMUX) || (this.eNodeBRef.PHY.ConfigureDownLinkTransmissionMode.DLTransmissionMode == DownLinkTransmissionMode.DownLinkTransmissionModeEnum.DownlinkTransmissionMode_MultiLayerCLSpatialMUX))) || !value)
                {
                    this.m_DLStaticCodeWord2Enabled = value;
                    // Marked dirty even when the value is unchanged, so the next Commit resends.
                    this.m_DLStaticCodeWords_IsDirty = true;
                }
                else
                {
                    throw new DLSException("Error, DLStaticCodeWord2Enabled can be set only DownLinkTransmissionMode in OLSpatialMUX or MultiLayerCLSpatialMUX state!");
                }
            }
        }
    }
}
