/*
 * Moves the HSDPA serving cell of a WCDMA call to a target cell by asking cell 0's PerformHandover
 * for a handover type chosen from the selected procedure. For a physical channel reconfiguration
 * it first queries the active set: it uses an HSDPA PCR handover if the target is in the active
 * set and a hard handover if not. The other procedures map to an active-set-update handover, or to
 * a PS RAB hard handover at either the chosen data rate or HSDPA. Target, procedure and rate
 * persist on the instance between calls.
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
	public class Initiate3GHSServingCellChange : BaseActionStep
	{
        //PUBLIC ENUMs

        //Select Procedure options
        public enum PROCEDURE_ENUM
        {
            /// <summary>
            /// Selects the branch in Invoke; R99_Data_HSDPA_Radio_Bearer_Reconfig is handled by the
            /// final else, which always requests the HSDPA rate.
            /// </summary>
            HSDPA_HSDPA_Phy_Channel_Reconfig,
            HSDPA_HSDPA_Active_Set_Update,
            HSDPA_R99_Data_Radio_Bearer_Reconfig,
            R99_Data_HSDPA_Radio_Bearer_Reconfig
        }
		//Select target cell options
        public enum TARGET_CELL_ENUM
        {
            /// <summary>
            /// Passed on as its zero-based integer (Cell1 is 0), but the active-set query receives
            /// it plus one.
            /// </summary>
            Cell1,
            Cell2,
            Cell3,
            Cell4,
            Cell5,
            Cell6
        }
		//Select DataRate options
        public enum DATARATE_ENUM
        {
			/// <summary>
			/// These numeric values are cast straight into PerformHandover's DATA_RATE_ENUM, so
			/// they must match that enum's numbering. DATA_RATE_128K takes 18 implicitly.
			/// </summary>
			DATA_RATE_64K = 17,
			DATA_RATE_128K,
			DATA_RATE_384K = 20
        }


        [NonSerialized]
        private WCDMA WCDMARef;

		#region Private Variables
		/// <summary>
		/// Defaults are set here rather than in InitializeVars, which is empty.
		/// </summary>
		private TARGET_CELL_ENUM m_TargetCellNum = TARGET_CELL_ENUM.Cell1;
		private PROCEDURE_ENUM m_Procedure = PROCEDURE_ENUM.HSDPA_HSDPA_Phy_Channel_Reconfig;
		private DATARATE_ENUM m_DataRate = DATARATE_ENUM.DATA_RATE_64K;
		#endregion

		#region Public Properties
		public TARGET_CELL_ENUM TargetCellNum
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

        public PROCEDURE_ENUM Procedure
        {
            get
            {
                return m_Procedure;
            }
            set
            {
                m_Procedure = value;
            }
        }

        public DATARATE_ENUM DataRate
        {
            get
            {
                return m_DataRate;
            }
            set
            {
				m_DataRate = value;
            }
        }
		#endregion

		//Constructor
        public Initiate3GHSServingCellChange(WCDMA instance)
        {
            WCDMARef = instance;
			InitializeVars();
        }

		//Initialize variables
        protected override void InitializeVars()
        {
        }

		//Set Dirty flags
        internal void SetDirtyBits(bool DirtyBitState)
        {
        }

		//Invoke method to switch serving cell
		//Uses other method overloads to set the variables and call this method
		//	internally
        public DLSResultEnum Invoke(
			TARGET_CELL_ENUM TargetCell,
			PROCEDURE_ENUM Procedure,
			DATARATE_ENUM DataRate)
		{
			// Assigned through the properties, so these values persist for later parameterless
			// calls.
			TargetCellNum = TargetCell;
			this.Procedure = Procedure;
			this.DataRate = DataRate;
			return Invoke();
		}

		/// <summary>
		/// Leaves DataRate unchanged, so the last rate set on this instance, or 64K by default, is
		/// used.
		/// </summary>
		public DLSResultEnum Invoke(
            TARGET_CELL_ENUM TargetCell,
            PROCEDURE_ENUM Procedure)
        {
            TargetCellNum = TargetCell;
            this.Procedure = Procedure;
            return Invoke();
        }

		//As the HSServingCellChange is not done in traffic mode, Hard HandOver happens
		public override DLSResultEnum Invoke()
		{
            try
            {
                // Logs the procedure and target cell before any handover call, so the log shows
                // the request even when the call later throws.
                DLSLogging.Trace("HandOver Procedure is ", Procedure, " Target Cell is ",  TargetCellNum, "Invoking PerformHandOver");
                //HSDPA_HSDPA_Phy_Channel_Reconfig/HSDPA_HSDPA_Phy_Channel_Reconfig_CMD
                if (Procedure == PROCEDURE_ENUM.HSDPA_HSDPA_Phy_Channel_Reconfig)
                {
                    // The active-set enum is offset by one from TargetCellNum; for example, Cell3
                    // (2) queries target 3, while the handover below receives 2.
                    WCDMARef.ActiveSet.Query((ActiveSet.TARGETCELL_ENUM)((int)TargetCellNum + 1));
                    // Reads the result left by the query just above, so the Query call must come
                    // first.
                    if (WCDMARef.ActiveSet.IsTargetCellInActiveSet)
                        WCDMARef.Cell[0].PerformHandover.Invoke((int)TargetCellNum,
                            Cell.PerformHandover.EHANDOVER_TYPE.AAHS_HSDPA_HANDOVER_PCR);
                    else
                        WCDMARef.Cell[0].PerformHandover.Invoke((int)TargetCellNum,
                            Cell.PerformHandover.EHANDOVER_TYPE.AAHS_HARD_HANDOVER);

                }
                //HSDPA_HSDPA_Active_Set_Update/HSDPA_HSDPA_Active_Set_Update_CMD
                else if (Procedure == PROCEDURE_ENUM.HSDPA_HSDPA_Active_Set_Update)
                {
                    WCDMARef.Cell[0].PerformHandover.Invoke((int)TargetCellNum,
                            Cell.PerformHandover.EHANDOVER_TYPE.AAHS_HSDPA_HANDOVER_ASU);
                }
                //HSDPA_R99_Data_Radio_Bearer_Reconfig/HSDPA_R99_Data_Radio_Bearer_Reconfig_CMD
                //R99_Data_HSDPA_Radio_Bearer_Reconfig/R99_Data_HSDPA_Radio_Bearer_Reconfig_CMD
                else if (Procedure == PROCEDURE_ENUM.HSDPA_R99_Data_Radio_Bearer_Reconfig)
                {
                    // DataRate is used only on this branch; the other procedures ignore it.
                    WCDMARef.Cell[0].PerformHandover.Invoke((int)TargetCellNum,
                        Cell.PerformHandover.EHANDOVER_TYPE.AAHS_HARD_HANDOVER_ALT_PS_RAB,
                        (Cell.PerformHandover.DATA_RATE_ENUM)DataRate);
                }
                else
                {
                    WCDMARef.Cell[0].PerformHandover.Invoke((int)TargetCellNum,
                            Cell.PerformHandover.EHANDOVER_TYPE.AAHS_HARD_HANDOVER_ALT_PS_RAB,
                            Cell.PerformHandover.DATA_RATE_ENUM.DATA_RATE_HSDPA);
                }
                // The result of PerformHandover is not examined; success is reported whenever no
                // exception occurred.
                return DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception ex)
            {
                // Any failure, including one from the active-set query, is wrapped in a DLSError.
                throw new DLSError("Error occurred invoking Initiate3GHSServingCellChange", ex);
            }
        }
    }
}
