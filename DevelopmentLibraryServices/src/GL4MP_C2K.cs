using System;
using System.ComponentModel;
using eAirAccess.API;
using System.Runtime.InteropServices;
using DevelopmentLibraryServices.Instruments;

namespace DevelopmentLibraryServices
{
    namespace SS
    {
        namespace C2K
        {
            #region public class PDSNState      
            /// <summary>
            /// Monitors PDSN State
            /// This is usually used for query data and asynchronous notifications
            /// </summary>
            [Serializable]
            [Browsable(false)]
            [EditorBrowsable(EditorBrowsableState.Never)]
            public class PDSNState : BaseQueryStep
            {
                [NonSerialized]
                private DLSMain DLSRef;
                private PDSNStateEnum m_State;

                public enum PDSNStateEnum
                {
                    PDSNState_Null = 0,	//!< PDSN State is NULL
                    PDSNState_Active,	//!< PDSN State is Active
                    PDSNState_Dormant,	//!< PDSN State is Dormant
                }

                public PDSNState(DLSMain instance)
                {
                    DLSRef = instance;
                    InitializeVars();
                }

                protected override void InitializeVars()
                {
                    // Synced starts false, so Error is true and State holds its default
                    // (PDSNState_Null) until the first successful query.
                    Synced = false;
                    m_SyncTimeOut = 0;
                }

                public override bool Error
                {
                    get
                    {
                        if (Synced == true)
                            return false;

                        return true;
                    }
                }

                public PDSNStateEnum State
                {
                    get
                    {
                        return m_State;
                    }
                }

                /// <summary>
                /// query the actual PDSN state
                /// </summary>
                public override DLSResultEnum Query()
                {
                    DLSResultEnum ret = DLSResultEnum.DLS_ERROR;

                    try
                    {
                        DLSMain.InstrumentAPITrace("Get::eAA.CoreNetwork.PDSN[1].State"); // acetrace
                        // The B-series platform reads through the E2010 eAirAccess object. Any
                        // other platform type falls through to the SR3452 handle.
                        if (DLSRef.m_PlatformType == DLSMain.SupportedPlatforms.PLATFORM_8100_BSERIES)
                        {
                            CeAirAccess eAAInstr = (CeAirAccess)DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR];
                            eAirAccessAPI eAAObj = eAAInstr.m_eAAObj;
                            // PDSN[1] is always the one queried. The raw instrument value is cast
                            // straight to PDSNStateEnum, which assumes the instrument uses the
                            // same numbering as the enum (0 Null, 1 Active, 2 Dormant).
                            m_State = (PDSNStateEnum)eAAObj.CoreNetwork.PDSN[1].State;
                        }
                        else
                        {
                            object hndlr = DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_SR3452_NETWORK_EMULATOR);
                            // The handle is cast to the AirAccessLib30 interface. A handle of
                            // another type makes the cast throw, and that lands in the catch
                            // below.
                            Miroria.AirAccessLib30.IAirAccessAPI _AirAccessAPI = (Miroria.AirAccessLib30.IAirAccessAPI)hndlr;
                            m_State = (PDSNStateEnum)_AirAccessAPI.PDSN[1].State;
                        }
                        // Synced is set only after the read succeeds, so Error turns false only when
                        // State holds a value read from the instrument.
                        Synced = true;
                        ret = DLSResultEnum.DLS_SUCCESS;
                    }
                    catch
                    {
                        // The original exception is replaced by a fixed message.
                        throw new Exception("Error occurred during PDSN State query");
                    }

                    return ret;
                }
            }
            #endregion
            #region public class GetPDSNState
            /// <summary>
            /// Monitors PDSN State
            /// This is usually used for query data and asynchronous notifications
            /// </summary>
            [Serializable]
            [EditorBrowsable(EditorBrowsableState.Always)]
            [Browsable(true)]
            [ComVisible(true)]
            [ClassInterface(ClassInterfaceType.AutoDual)]
            public class GetPDSNState : PDSNState
            {
                /// <summary>
                /// This subclass only makes the query visible to editors and COM. The behaviour is
                /// that of PDSNState.
                /// </summary>
                public GetPDSNState(DLSMain instance) : base(instance) { }
            }
            #endregion
        }

    }
}
