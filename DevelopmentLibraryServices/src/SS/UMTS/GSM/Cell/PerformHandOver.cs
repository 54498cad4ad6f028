/*
 * Performs a GSM handover to a target cell on the SR3420 network emulator. Invoke first refreshes
 * the UMTS call state and refuses to proceed unless a voice call is active, or a data call is
 * active and not idle. It then triggers HandoverToCell on the BTS whose index is one above
 * TargetCell. The overload taking a target sets TargetCell before invoking.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml.Serialization;
using AirAccessHSLib;
using DevelopmentLibraryServices;

namespace DevelopmentLibraryServices.SS.UMTS.GSM.Cell
{
	[Serializable()]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    internal class PerformHandOver : BaseActionStep
	{
        #region "Private Variables"

        [NonSerialized]
        private Cell CellRef = null;
        private int m_TargetCellNum = 0;

		#endregion

		#region "Properties"
        internal int TargetCell
        {
            set
            {
                m_TargetCellNum = value;
            }
            get
            {
                return m_TargetCellNum;
            }

        }
		#endregion

		#region "Constructor"

        /// <summary>
        /// Constructor for GSM Cell PerformHandOver Object
        /// </summary>
        /// <param name="instance"></param>
        internal PerformHandOver(Cell instance)
        {
            CellRef = instance;
			InitializeVars();
        }

		protected override void InitializeVars()
		{	
		}

        internal void SetDirtyBits(bool DirtyBitState)
		{
		}
		#endregion

        public override DLSResultEnum Invoke()
        {
            DLSResultEnum functionReturnStatus = DLSResultEnum.DLS_ERROR;
            try
            {
                // The call state is refreshed here so that the flags checked next reflect the
                // current state.
                CellRef.GSMRef.UMTSRef.CallState.Query();
                // Proceed only if there is an active UMTS call
                if (!(CellRef.GSMRef.UMTSRef.CallState.VoiceCallActive) &&
                    !((CellRef.GSMRef.UMTSRef.CallState.DataCallActive) &&
                      !(CellRef.GSMRef.UMTSRef.CallState.DataCallIdle)))
                    throw new DLSError("No Active UMTS Call found for HandOver to take place.");

                AAHSWrapper instrumentHandle = (AAHSWrapper)CellRef.GSMRef.UMTSRef.DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_SR3420_NETWORK_EMULATOR);
                AirAccessHSLib.GERANNEAPI GeranneObj = (AirAccessHSLib.GERANNEAPI)instrumentHandle.GERANNE;
                // Index should be one more than the target cell number
                DLSLogging.Trace ("Calling GeranneObj.BSC.BTS[" + (TargetCell + 1) + "].HandoverToCell" );
                // For example, a TargetCell of 0 selects BTS[1].
                GeranneObj.BSC.BTS[TargetCell+1].HandoverToCell();

                functionReturnStatus = DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception excep)
            {
                // This also catches the no-active-call error above, so that message reaches the
                // caller with this prefix added.
                throw new DLSError("Error occurred in PerformHandOver in GSM" + excep.Message);
            }
            return functionReturnStatus;
        }

        /// <summary>
        /// The target is stored in TargetCell and remains there, so later calls to the
        /// parameterless Invoke reuse it.
        /// </summary>
        internal DLSResultEnum Invoke(int targetCell)
		{
			this.TargetCell = targetCell;
			return Invoke();
		}
	}
}
