/*
 * Polls the session state of the user equipment until it reports dormant or a timeout in seconds
 * expires, and configures whether the emulator sends unsolicited IPv6 router advertisements.
 * IsStateDormant reuses the HSGWState or PDSNState query step held by DLSRef.SS.C2K, chosen by
 * RANType. It reports the outcome through Synced and Error.
 * ConfigureUnsoliciatedRouterAdvertisement keeps one flag and writes it to the E2010 emulator on
 * Commit.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using eAirAccess.API;
using DevelopmentLibraryServices.Instruments;











namespace DevelopmentLibraryServices.SS.C2K
{

    [Serializable()]
    [System.ComponentModel.Browsable(true)]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Always)]
    public class IsStateDormant : BaseQueryStep
    {
        [NonSerialized]
        private DLSMain DLSRef;

        /// <summary>
        /// Selects the state source for Query: eHRPD, the default, polls HSGWState, and HRPD polls
        /// PDSNState.
        /// </summary>
        public enum ENUM_RAN_TYPE
        {
            HRPD,
            eHRPD
        }

        public ENUM_RAN_TYPE RANType { get { return m_RAN_Type; } set { m_RAN_Type = value; } }
        /// <summary>
        /// Timeout is stored in SyncTimeOut and compared with elapsed seconds in Query. A value of
        /// 0 or less gives exactly one poll.
        /// </summary>
        public int Timeout { get { return SyncTimeOut; } set { SyncTimeOut = value; } }

        ENUM_RAN_TYPE m_RAN_Type = ENUM_RAN_TYPE.eHRPD;

        public IsStateDormant(DLSMain instance)
        {
            DLSRef = instance;
            InitializeVars();
        }

        protected override void InitializeVars()
        {
            // Resetting Synced makes Error report true until a dormant state is seen.
            Synced = false;
        }

        public override bool Error
        {
            get
            {
                if (Synced == true)
                    return false;
                else
                    return true;
            }
        }

        public override DLSResultEnum Query()
        {
            DLSResultEnum b_Result = DLSResultEnum.DLS_ERROR;
            // Cleared at the start so that a dormant result from an earlier call cannot leave
            // Error false when this call times out.
            Synced = false;
            try
            {
                PDSNState PDSN_state_obj = null;
                HSGWState HSGW_state_ojb = null;

                bool QueryDormantState = true;
                System.DateTime TimeStamp = System.DateTime.Now;

                // Both state steps are fetched once before the loop; only the one matching RANType
                // is queried on each pass.
                HSGW_state_ojb = DLSRef.SS.C2K.HSGWState;
                PDSN_state_obj = DLSRef.SS.C2K.PDSNState;

                // Query for Dormant State until a match is found or the timeout expires
                TimeStamp = System.DateTime.Now;
                DLSLogging.WriteLine(DLSLogging.DLSFilter.INFO_2, "Querying if UE Dormant...");
                while (QueryDormantState == true)
                {
                    // UE is eHRPD
                    if (RANType == ENUM_RAN_TYPE.eHRPD)
                    {
                        // A state query that does not return DLS_SUCCESS is not fatal here: the
                        // loop falls through to the timeout check and tries again about a second
                        // later.
                        if (HSGW_state_ojb.Query() == DLSResultEnum.DLS_SUCCESS)
                        {
                            // State Query Successful
                            if (HSGW_state_ojb.State == HSGWState.HSGWStateEnum.HSGWState_Dormant)
                            {
                                b_Result = DLSResultEnum.DLS_SUCCESS;
                                // Success sets Synced and breaks out at once, skipping the timeout
                                // check and the sleep.
                                Synced = true;

                                DLSLogging.WriteLine(DLSLogging.DLSFilter.INFO_3, "HSGW State is Dormant");
                                DLSLogging.Trace(DLSLogging.DLSFilter.USR_EVENT, "eventEHRPDDormant Pass Annotation");
                                break;
                            }
                        }
                    }
                    else if (RANType == ENUM_RAN_TYPE.HRPD)
                    {
                        if (PDSN_state_obj.Query() == DLSResultEnum.DLS_SUCCESS)
                        {
                            // State Query Successful
                            if (PDSN_state_obj.State == PDSNState.PDSNStateEnum.PDSNState_Dormant)
                            {
                                b_Result = DLSResultEnum.DLS_SUCCESS;
                                Synced = true;

                                DLSLogging.WriteLine(DLSLogging.DLSFilter.INFO_3, "PDSN State is Dormant");
                                DLSLogging.Trace(DLSLogging.DLSFilter.USR_EVENT, "eventHRPDDormant Pass Annotation");
                                break;
                            }
                        }
                    }
                   

                    // Time up
                    if ((System.DateTime.Now - TimeStamp).TotalSeconds >= Timeout)
                    {
                        // Elapsed time counts from just before the first poll and includes each
                        // query's own duration. With Timeout 3 and instant queries, polls run at
                        // about 0, 1, 2 and 3 seconds, and the loop then gives up.
                        DLSLogging.WriteLine(DLSLogging.DLSFilter.INFO_3, "Query Timeout, not Dormant");
                        DLSLogging.Trace(DLSLogging.DLSFilter.USR_EVENT, "eventDormant Fail Annotation");
                        QueryDormantState = false;
                    }
                    else
                    {
                        // DoEvents lets a Windows Forms host keep handling messages during the
                        // one-second waits, since the loop blocks the calling thread.
                        System.Windows.Forms.Application.DoEvents();
                        System.Threading.Thread.Sleep(1000);
                    }
                }
            }
            catch (DLSException e)
            {
                // Only DLSException is rewrapped with a prefixed message; other exception types
                // pass up unchanged.
                throw new DLSException("Exception During Dormant State Query" + e.Message);
            }

            // On timeout the result stays DLS_ERROR and Synced stays false, so Error reports true.
            return b_Result;
        }


    }
    /// <summary>
    /// Holds one router advertisement flag for the emulator. The constructor marks it dirty, and
    /// Commit writes the value whether or not it is dirty.
    /// </summary>
    [Serializable()]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class ConfigureUnsoliciatedRouterAdvertisement : BaseConfigurationStep
    {
        #region Internal Member
        [NonSerialized]
        private DLSMain DLSRef;
        #endregion

        #region Private Member
        private bool m_RouterAdvertisement;
        bool m_RouterAdvt_IsDirty;
        #endregion //Private Member

        #region Public Methods

        [Category("Configuration Of Router Advertisement")]
        [Description("Capability to configure HSGW to send Router Advertisement only after UE sends Router Solicitation")]
        public bool RouterAdvertisementEnabled
        {
            get { return m_RouterAdvertisement; }
            set
            {
                m_RouterAdvertisement = value;
                m_RouterAdvt_IsDirty = true;
            }
        }

        #endregion Public Methods

        public ConfigureUnsoliciatedRouterAdvertisement(DLSMain instance)
        {
            DLSRef = instance;
            InitializeVars();
        }

        protected override void InitializeVars()
        {
            m_RouterAdvertisement = false;
            SetDirtyBits(true);
        }

        internal void SetDirtyBits(bool DirtyBitState)
        {
            m_RouterAdvt_IsDirty = DirtyBitState;
        }

        public override DLSResultEnum Commit()
        {
            DLSResultEnum result = DLSResultEnum.DLS_ERROR;
            try
            {
                // Reset Flag
                m_RouterAdvt_IsDirty = false;
                // Commit
                DLSMain.InstrumentAPITrace("eAA.CDMA.UnSolicitedIPv6RouterAdvertisementEnabled");

                // The value is written to eAA.CDMA only on the 8100 B-series platform, where
                // Commit returns DLS_SUCCESS. On any other platform Commit returns DLS_ERROR
                // without writing it.
                if (DLSMain.SupportedPlatforms.PLATFORM_8100_BSERIES == DLSRef.m_PlatformType)
                {
                    CeAirAccess eAirAccess = (CeAirAccess)DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.
                        INSTRUMENT_E2010_NETWORK_EMULATOR];
                    eAirAccessAPI eAA = eAirAccess.m_eAAObj;
                    eAA.CDMA.UnSolicitedIPv6RouterAdvertisementEnabled = m_RouterAdvertisement;
                    result = DLSResultEnum.DLS_SUCCESS;
                }
                else
                {
                    Object o_eAAObject
                        = DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_SR3452_NETWORK_EMULATOR);                                        
                    result = DLSResultEnum.DLS_ERROR;
                }
            }
            catch (DLSException e)
            {
                 // Only DLSException is caught and rewrapped, and by this point the dirty flag has
                 // already been cleared.
                 throw new DLSException("Exception in CDMA.UnSolicitedIPv6RouterAdvertisementEnablede.Commit()" + e.Message);
            }
            return result;
        }


    }

}
