using System;
using System.ComponentModel;
using eAirAccess.API;
using System.Runtime.InteropServices;
using DevelopmentLibraryServices.Instruments;

namespace DevelopmentLibraryServices
{
    namespace SS
    {
        namespace CoreNetwork
        {
            #region public class BearerActivated
            /// <summary>
            /// Monitors a Dedicated Bearer Activation Event.
            /// This is usually used for query data and asynchronous notifications
            /// </summary>
            [System.Serializable]
            [EditorBrowsable(EditorBrowsableState.Never)]
            [Browsable(false)]
            [ClassInterface(ClassInterfaceType.AutoDual)]
            public class BearerActivated : BaseQueryStep
            {
                [NonSerialized]
                internal DedicatedBearer DedBearerRef = null; ///< An internal var that references the DedicatedBearer instance in the hierarchy tree
                public override bool Error
                {
                    get
                    {
                        // Error is the inverse of Synced. It reports false only after a query has seen
                        // the bearer as activated.
                        if (Synced == true)
                            return false;

                        return true;
                    }
                }

                public BearerActivated(DedicatedBearer instance)
                {
                    DedBearerRef = instance;
                    InitializeVars();
                }

                /// <summary>
                /// This resets the activation flag, so a fresh instance reports Error until Query
                /// sees the bearer active.
                /// </summary>
                protected override void InitializeVars()
                {
                    Synced = false;
                    m_SyncTimeOut = 0;
                }

                public override DLSResultEnum Query()
                {
                    DLSResultEnum ret = DLSResultEnum.DLS_ERROR;

                    try
                    {
                        // The instrument is looked up through the parent chain (bearer, PDN, core
                        // network, DLS), so every link must be set before Query runs. The cast
                        // assumes the selected platform holds an E2010 emulator instance.
                        eAirAccessAPI eAAObj = ((CeAirAccess)DedBearerRef.PDNRef.CoreNetworkRef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;
                        // The trace text shows the same PGW, PDN and bearer indices as the read
                        // below, so the log matches the value that was actually queried.
                        DLSMain.InstrumentAPITrace("Get::eAAObj.CoreNetwork.PGW[0].PDN[" + DedBearerRef.PDNRef.PDNIndex.ToString() + "].DedicatedBearer[" + DedBearerRef.DedicatedBearerIndex.ToString() + "].IsActivated"); // ACETRACE
                        // Only PGW[0] is ever read here. The PDN and bearer indices come from the
                        // owning objects, not from this step.
                        Synced = eAAObj.CoreNetwork.PGW[0].PDN[DedBearerRef.PDNRef.PDNIndex].DedicatedBearer[DedBearerRef.DedicatedBearerIndex].IsActivated;

                        // An inactive bearer is not an exception. Query returns DLS_ERROR, and
                        // Error stays true because Synced remains false.
                        if (Synced == true)
                            ret = DLSResultEnum.DLS_SUCCESS;
                    }
                    catch
                    {
                        // Any failure in the lookup, the cast or the read ends up here and is
                        // raised as a general exception carrying only this message.
                        throw new Exception("Error occurred during BearerActivated query");
                    }

                    return ret;

                }
            }


            #endregion
            #region public class IsBearerActivationCompleted
            /// <summary>
            /// Monitors a Dedicated Bearer Activation Event.
            /// This is usually used for query data and asynchronous notifications
            /// </summary>
            [System.Serializable]
            [EditorBrowsable(EditorBrowsableState.Always)]
            [Browsable(true)]
            [ComVisible(true)]
            [ClassInterface(ClassInterfaceType.AutoDual)]
            public class IsBearerActivationCompleted : BearerActivated
            {
                /// <summary>
                /// This type exists to expose the query to editors and COM. The base constructor
                /// has already set DedBearerRef, so the assignment here repeats it.
                /// </summary>
                public IsBearerActivationCompleted(DedicatedBearer instance) : base(instance) { DedBearerRef = instance; }
            }
            #endregion


        }	
    }
}
