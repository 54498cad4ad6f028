using System;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Xml.Serialization;
using DevelopmentLibraryServices.Instruments;
namespace DevelopmentLibraryServices.SS.C2K.BSC.BTS
{
    /// <summary>
    /// This Class for setting BTS Identity parameter – SID and NID.
    /// Sample Code: 
    /// instance.SID = 1;
    /// instance.NID = 65535;
    /// instance.Commit();
    /// </summary>
    [Serializable]
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class Identity : BaseConfigurationStep
    {
        private int m_SID;
        private bool m_SID_IsDirty;
        private int m_NID;
        private bool m_NID_IsDirty;
        private int m_PNOffset;
        private bool m_PNOffset_IsDirty;
        /// <summary>
        /// System ID Parameter value sent by BTS- its value will be in the range of 0-32767
        /// </summary>
        public int SID
        {
            get { return m_SID; }
            set
            { m_SID = value; m_SID_IsDirty = true; }
        }
        /// <summary>
        /// Network ID Parameter value sent by BTS - its value will be in the range of 0-65535
        /// </summary>
        public int NID
        {
            get { return m_NID; }
            set
            { m_NID = value; m_NID_IsDirty = true; }
        }
        /// <summary>
        /// PNOffset
        /// </summary>
        public int PNOffset
        {
            get
            {
                // In validation mode the stored field is returned without touching hardware; it is
                // never assigned in the shown code, so it stays 0.
                if (BTSRef.BSCRef.C2KRef.DLSRef.ControlMode == DLSMain.DLSControlModeEnum.VALIDATION_MODE)
                    return m_PNOffset;
                else
                {
                    eAirAccess.API.eAirAccessAPI eAAObj = ((CeAirAccess)BTSRef.BSCRef.C2KRef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;
                    DLSMain.InstrumentAPITrace("Get::eAA.CDMA.BSC[" + (BTSRef.BSCRef.BSCIndex + 1).ToString()
                        + "].BTS[" + (BTSRef.BTSIndex + 1).ToString()
                        + "].PNOffset", new object[] { });
                    // The collections are indexed from 1 while BSCIndex and BTSIndex are
                    // zero-based, hence the +1; for example BSCIndex 0 and BTSIndex 2 address
                    // BSC[1].BTS[3].
                    Miroria.AirAccessLib30.IAABSC BSCObj = (Miroria.AirAccessLib30.IAABSC)eAAObj.CDMA.BSC[BTSRef.BSCRef.BSCIndex + 1];
                    Miroria.AirAccessLib30.IAABTSCollection BTSColl = (Miroria.AirAccessLib30.IAABTSCollection)BSCObj.BTS;
                    return ((Miroria.AirAccessLib30.IAABTS)BTSColl[BTSRef.BTSIndex + 1]).PNOffset;
                }
            }
            // Assignments to PNOffset are ignored; the value can only be read.
            set { ;}
        }
        /// <summary>
        /// Reference to the BTS in which this step is added
        /// </summary>
        [NonSerialized]
        private BTS BTSRef = null;
        /// <summary>
        /// Constructor for Identity
        /// </summary>
        public Identity(BTS instance)
        {
            BTSRef = instance;
            InitializeVars();
        }
        protected override void InitializeVars()
        {
            m_SID = 0;
            // Both flags start set, so the first Commit writes SID 0 and NID 0 to the BTS even if
            // neither property was assigned.
            m_SID_IsDirty = true;
            m_NID = 0;
            m_NID_IsDirty = true;
        }

        /// <summary>
        /// This Method Sets the SID, NID values To BTS in the Actual 1xEvDo Reference simulator and clears the SID_IsDirty,NID_IsDirty bits
        /// </summary>
        /// <returns>Returns DLSResultEnum i.e.Success status</returns>
        public override DLSResultEnum Commit()
        {
            DLSResultEnum retvalue = DLSResultEnum.DLS_ERROR;
            DLSMain DLSRef = BTSRef.BSCRef.C2KRef.DLSRef;
            try
            {
                // The SR3452 handle must exist on every platform, even though the B-series path
                // writes through the E2010 emulator instead.
                Object CDMAObj = DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_SR3452_NETWORK_EMULATOR);
                if (CDMAObj != null)
                {
                    if (m_SID_IsDirty)
                    {
                        if (DLSRef.m_PlatformType == DLSMain.SupportedPlatforms.PLATFORM_8100_BSERIES)
                            SetSIDViaEairAccessWrapper();
                        else
                            GetAirAccessBTS(CDMAObj).SID = m_SID;
                        // Each flag is cleared only after its own write returns, so if the NID
                        // write fails the SID is not written again on retry.
                        m_SID_IsDirty = false;
                    }
                    if (m_NID_IsDirty)
                    {
                        if (DLSRef.m_PlatformType == DLSMain.SupportedPlatforms.PLATFORM_8100_BSERIES)
                        {
                            SetNIDViaEairAccessWrapper();
                        }
                        else
                        {
                            GetAirAccessBTS(CDMAObj).NID = m_NID;
                        }
                        m_NID_IsDirty = false;
                    }
                    // This block is empty, and m_PNOffset_IsDirty is never set in the shown code.
                    if (m_PNOffset_IsDirty)
                    {
                    }
                    retvalue = DLSResultEnum.DLS_SUCCESS;
                }
                else
                { throw new Exception("Configure BTS failed. handle not created"); }
            }
            catch (Exception excep)
            { throw new Exception("Exception while Configuring CDMA BTS" + excep); }
            return retvalue;
        }
        /// <summary>
        /// Returns the BTS of this step from the AirAccess instrument handle
        /// </summary>
        private Miroria.AirAccessLib30.IAABTS GetAirAccessBTS(Object CDMAObj)
        {
            Miroria.AirAccessLib30.IAABSCCollection BSCColl = (Miroria.AirAccessLib30.IAABSCCollection)((Miroria.AirAccessLib30.IAirAccessAPI)CDMAObj).BSC;
            // Same 1-based addressing as in PNOffset: zero-based indexes plus one.
            Miroria.AirAccessLib30.IAABTSCollection BTSColl = (Miroria.AirAccessLib30.IAABTSCollection)((Miroria.AirAccessLib30.IAABSC)BSCColl[BTSRef.BSCRef.BSCIndex + 1]).BTS;
            return (Miroria.AirAccessLib30.IAABTS)BTSColl[BTSRef.BTSIndex + 1];
        }
        /// <summary>
        /// Returns the BTS of this step from the eAirAccess object
        /// </summary>
        private Miroria.AirAccessLib30.IAABTS GetEairAccessBTS(eAirAccess.API.eAirAccessAPI eAAObj)
        {
            Miroria.AirAccessLib30.IAABSC BSCObj = (Miroria.AirAccessLib30.IAABSC)eAAObj.CDMA.BSC[BTSRef.BSCRef.BSCIndex + 1];
            Miroria.AirAccessLib30.IAABTSCollection BTSColl = (Miroria.AirAccessLib30.IAABTSCollection)BSCObj.BTS;
            return (Miroria.AirAccessLib30.IAABTS)BTSColl[BTSRef.BTSIndex + 1];
        }
        private void SetSIDViaEairAccessWrapper()
        {
            eAirAccess.API.eAirAccessAPI eAAObj = ((CeAirAccess)BTSRef.BSCRef.C2KRef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;
            // The trace text uses the 1-based indexes actually sent to the instrument.
            string strrTrace = "Set::eAA.CDMA.BSC[" + (BTSRef.BSCRef.BSCIndex + 1).ToString()
                 + "].BTS[" + (BTSRef.BTSIndex + 1).ToString()
                 + "].SID";
            DLSMain.InstrumentAPITrace(strrTrace, new object[] { m_SID });
            GetEairAccessBTS(eAAObj).SID = m_SID;
        }
        private void SetNIDViaEairAccessWrapper()
        {
            eAirAccess.API.eAirAccessAPI eAAObj = ((CeAirAccess)BTSRef.BSCRef.C2KRef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;
            string strrTrace = "Set::eAA.CDMA.BSC[" + (BTSRef.BSCRef.BSCIndex + 1).ToString()
                 + "].BTS[" + (BTSRef.BTSIndex + 1).ToString()
                 + "].NID";
            DLSMain.InstrumentAPITrace(strrTrace, new object[] { m_NID });
            GetEairAccessBTS(eAAObj).NID = m_NID;
        }
        /// <summary>
        /// Sets the SID and NID values and commits them to the BTS
        /// </summary>
        /// <param name="SID">System ID</param>
        /// <param name="NID">Network ID</param>
        /// <returns>Returns DLSResultEnum i.e.Success status</returns>
        public DLSResultEnum Commit(int SID,int NID)
        {
            this.SID = SID;
            this.NID = NID;
            return Commit();
        }    

    }
   /// <summary>
    /// This class allows to Set the BTS identity, namely NID and SID.
    /// By-default, the BTS identity will be set to “0” 
    /// </summary>
    [Serializable]
    [ComVisible(true)]
    [Browsable(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [EditorBrowsable(EditorBrowsableState.Always)]
    public class ConfigureIdentity : Identity
    {
        public ConfigureIdentity(BTS instance)
            :
            base(instance)
        {
        }
    }
}
