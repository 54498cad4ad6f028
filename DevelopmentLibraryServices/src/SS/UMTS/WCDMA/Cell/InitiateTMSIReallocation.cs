using System;
using AirAccessHSLib;
using System.Diagnostics;
using eAirAccess.API;
using DevelopmentLibraryServices.Instruments;
using DevelopmentLibraryServices.SS.UMTS.WCDMA;

namespace DevelopmentLibraryServices.SS.UMTS.WCDMA.Cell
{
    /// <summary>
    /// <para>Initiates a TMSI Reallocation on the UTRAN NAS.</para>
    /// </summary>
    /// <remarks>
    /// Testers::Access: Method exposed on Open ActionStep
    /// </remarks>
    [System.Serializable]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    public class InitiateTMSIReallocation
        :BaseActionStep
    {

        #region Constructor
        /// <summary>
        /// The class instance constructor
        /// </summary>
        /// <param name="instance">The Cell  instance</param>
        public InitiateTMSIReallocation(Cell instance)
        {
            // CellRef is stored before InitializeVars runs, and it is only used when Invoke walks
            // CellRef.WCDMARef.UMTSRef.DLSRef. A null instance therefore fails at Invoke, not
            // here.
            CellRef = instance;
            InitializeVars();
        }
        #endregion

        #region privates

        [NonSerialized]
        internal Cell CellRef = null;
        #endregion privates

        #region methods

        protected override void InitializeVars()
        {
        }


        /// <summary>
        /// Set the dirty bits so that next commit will apply updates
        /// </summary>
        /// <param name="DirtyBitState">Boolean (true or false) depending if it is requried to 
        /// send updates to AH.</param>
        internal void SetDirtyBits(System.Boolean DirtyBitState)
        {
        }
        #endregion methods

        #region CALLABLEMETHODS

        /// <summary>
        /// Initiates the TMSI reallocation on the network emulator.
        /// </summary>
        /// <returns>DLS_SUCCESS when the reallocation was initiated</returns>
        public override DLSResultEnum Invoke()
        {
            DLSResultEnum _stat = DLSResultEnum.DLS_ERROR;
            try
            {
                // The E2010 instrument entry must be a CeAirAccess. A failed cast or a missing
                // entry throws, and the catch below wraps that.
                eAirAccessAPI eAAObj = (((CeAirAccess)(CellRef.WCDMARef.UMTSRef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR])).m_eAAObj);
                DLSLogging.Trace(DLSLogging.DLSFilter.DLS_ALL, "SetMMTmsiReallocation()");
                // This class holds no settings. Each Invoke triggers one reallocation with the
                // emulator's current NAS configuration.
                eAAObj.UTRAN.NAS.SetMMTmsiReallocation();
            }
            catch (Exception _ex)
            {
                // The original exception is kept as the inner exception, so the instrument-side
                // cause stays visible to the caller.
                throw new DLSException("Error occurred during InitiateTMSIReallocation Invoke", _ex);
            }// End Catch
            // Reaching this line means the instrument call returned. Failures reach the caller
            // only as exceptions, never as DLS_ERROR.
            return DLSResultEnum.DLS_SUCCESS;
        }
        #endregion CALLABLEMETHODS
    }
}
