/*
 * Performs a WCDMA hard handover to the first cell of one of three NodeBs through cell 0's
 * PerformHandover and returns that call's result. The handover type is a plain hard handover, a
 * hard handover with RLC re-establishment when RLCReset is set, or a PS RAB hard handover to HSDPA
 * when a downlink rate change is requested. Invocations are serialized on a static lock object.
 */
namespace DevelopmentLibraryServices.SS.UMTS.WCDMA
{
	using System;
	using System.Xml.Serialization;
	using System.Diagnostics;
	using System.Windows.Forms;
    using DevelopmentLibraryServices.Instruments;
	using AirAccessHSLib;
	using System.Runtime.InteropServices;
    /// <summary>
    /// Configuration Parameters to Handover to a nodeB
    /// </summary>

    [Serializable]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class Initiate3GHardHandover : BaseActionStep
    {
        public enum TARGET_CELL_ENUM
        {
            /// <summary>
            /// Values are the cell numbers handed to PerformHandover; for example, NodeB2_Cell1
            /// passes 2 and NodeB3_Cell1 passes 4.
            /// </summary>
            NodeB1_Cell1 = 0,
            NodeB2_Cell1 = 2,
            NodeB3_Cell1 = 4
        }
        public enum TARGET_DL_DATARATE_ENUM
        {
            No_Change,
            HSDPA
        }
        [NonSerialized]
        private WCDMA WCDMARef;

        private TARGET_CELL_ENUM m_TargetCellNum = TARGET_CELL_ENUM.NodeB1_Cell1;
        /// <summary>
        /// Only takes effect when TargetDLDataRate is No_Change; the HSDPA branch ignores it.
        /// </summary>
        private bool m_RLCReset = false;
        private TARGET_DL_DATARATE_ENUM m_TargetDLDataRate = TARGET_DL_DATARATE_ENUM.No_Change;

        public TARGET_CELL_ENUM TargetCellNum
        {
            get
            {
                return m_TargetCellNum;
            }
            set
            {
                m_TargetCellNum = value;
            }
        }

		public TARGET_DL_DATARATE_ENUM TargetDLDataRate
		{
			get
			{
				return m_TargetDLDataRate;
			}
			set
			{
				m_TargetDLDataRate = value;
			}
		}

        public bool RLCReset
        {
            get
            {
                return m_RLCReset;
            }
            set
            {
                m_RLCReset = value;
            }
        }

        public Initiate3GHardHandover(WCDMA instance)
        {
            WCDMARef = instance;
			InitializeVars();
        }
        
        protected override void InitializeVars()
        {
        }

        internal void SetDirtyBits(bool DirtyBitState)
        {
        }

        /// <summary>
        /// Stores all three values through the properties, so they persist for later parameterless
        /// calls.
        /// </summary>
        public DLSResultEnum Invoke(TARGET_CELL_ENUM TargetCell, bool RLCReset, TARGET_DL_DATARATE_ENUM TargetDLDataRate )
        {
            TargetCellNum = TargetCell;
            this.RLCReset = RLCReset;
            this.TargetDLDataRate = TargetDLDataRate;
            return Invoke();
        }

        /// <summary>
        /// As the HandOver is not done in traffic mode, Hard HandOver happens
        /// </summary>
        [NonSerialized]
        protected static object m_Initiate3GHardHandover_Lock = new object();

        public override DLSResultEnum Invoke()
        {
			// Because the lock object is static, calls on every instance of this class wait on the
			// same lock.
			DLSResultEnum iRetVal;

			//first lock to prevent two threads from the same instance
			lock (m_Initiate3GHardHandover_Lock)
			{
				// Returned only if PerformHandover returns it; failures arrive as a DLSError
				// instead.
				iRetVal = DLSResultEnum.DLS_ERROR;

				try
				{
                    DLSLogging.Trace("Target cell is : ", TargetCellNum, " RLC Reset is ", RLCReset, " Target DL Data Rate is ", TargetDLDataRate);
					

					DLSLogging.Trace("Calling Invoke in PerformHandover");

                    // No_Change picks between the two plain hard-handover types based on RLCReset.
                    if (m_TargetDLDataRate == TARGET_DL_DATARATE_ENUM.No_Change)
                    {
                        if (!m_RLCReset)
                            iRetVal = WCDMARef.Cell[0].PerformHandover.Invoke((int)m_TargetCellNum, Cell.PerformHandover.EHANDOVER_TYPE.AAHS_HARD_HANDOVER);
                        else
                            iRetVal = WCDMARef.Cell[0].PerformHandover.Invoke((int)m_TargetCellNum, Cell.PerformHandover.EHANDOVER_TYPE.AAHS_HARD_HANDOVER_RLC_REESTABLISHMENT);

                    }
                    else
                    {
                        // Requesting HSDPA always uses the PS RAB hard handover at the HSDPA rate,
                        // whatever RLCReset holds.
                        iRetVal = WCDMARef.Cell[0].PerformHandover.Invoke((int)m_TargetCellNum,Cell.PerformHandover.EHANDOVER_TYPE.AAHS_HARD_HANDOVER_ALT_PS_RAB,DevelopmentLibraryServices.SS.UMTS.WCDMA.Cell.PerformHandover.DATA_RATE_ENUM.DATA_RATE_HSDPA);
                    }

				}
				catch (Exception ex)
				{
                    throw new DLSError("Error occurred during Initiate3GHardHandover Invoke", ex);
				}

				// Returned inside the lock, so the lock is held until PerformHandover has
				// finished.
				return iRetVal;
			}
        }
    }
}
