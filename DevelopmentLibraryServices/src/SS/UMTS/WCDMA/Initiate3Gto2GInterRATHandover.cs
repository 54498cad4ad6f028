/*
 * Hands a WCDMA call over to a GSM cell by invoking the handover on GSM cell 0 of the same UMTS
 * tree, passing the target cell as an integer. Any failure is wrapped in a DLSError; otherwise
 * DLS_SUCCESS is returned.
 */
namespace DevelopmentLibraryServices.SS.UMTS.WCDMA
{
	using System;
	using System.Xml.Serialization;
	using System.Windows.Forms;
    using DevelopmentLibraryServices.Instruments;
	using AirAccessHSLib;
    using System.Runtime.InteropServices;
    /// <summary>
    /// Configuration Parameters to Handover to a nodeB
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class Initiate3Gto2GInterRATHandover : BaseActionStep
    {
        [NonSerialized]
        private WCDMA WCDMARef;
		#region Private Variables
        private TARGET_GSM_CELL_ENUM m_TargetCell = TARGET_GSM_CELL_ENUM.E1;
		#endregion

		#region Public Properties
		public TARGET_GSM_CELL_ENUM TargetCell
        {
            set
            {
                m_TargetCell = value;
            }

            get
            {
                return m_TargetCell;
            }
        }
        #endregion

        //Constructor
        public Initiate3Gto2GInterRATHandover(WCDMA instance)
		{
			WCDMARef = instance;
			InitializeVars();
		}

        public enum TARGET_GSM_CELL_ENUM		
		{
            /// <summary>
            /// The only target, so Invoke always passes 0 to the GSM handover.
            /// </summary>
            E1
		}

		//Initialize variables
		protected override void InitializeVars()
		{

		}

		//Set Dirty flags
        internal void SetDirtyBits(bool DirtyBitState)
        {
        }

        public DLSResultEnum Invoke(TARGET_GSM_CELL_ENUM TargetCell)
        {
            // Writes the field directly and keeps the value for later parameterless calls.
            m_TargetCell = TargetCell;
            return Invoke();
        }
        
        public override DLSResultEnum Invoke()
		{
			try
			{
                    WCDMARef.UMTSRef.GSM.Cell[0].PerformHandOver.Invoke((int)TargetCell);
			    // Reported whenever the handover call returns without throwing; the handover's own
			    // result is not checked.
			    return DLSResultEnum.DLS_SUCCESS;
            }
			catch (Exception ex)
			{
                throw new DLSError("Error occurred during Initiate3Gto2GInterRATHandover Invoke", ex);
			}
		}
    }
}
