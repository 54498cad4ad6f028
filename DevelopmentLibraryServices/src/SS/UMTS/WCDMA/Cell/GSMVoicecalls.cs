using System;
using System.Windows.Forms;
namespace DevelopmentLibraryServices.SS.UMTS.WCDMA.Cell
{
    /// <summary>
    /// This provides configuration of the MACehs Entity.
    /// </summary>
    [Serializable()]
    [System.ComponentModel.Browsable(false)]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public class MACehsConfiguration : BaseConfigurationStep
    {
        /// <summary>
        /// The numbers are explicit and only 0 and 3 are defined. The enum value itself goes to the
        /// instrument call, so keep the numbers as they are.
        /// </summary>
        public enum MACehsConfigEnum
        {
            /// <summary>
            /// Specify UE release 99 or above
            /// </summary>
            MACEHS_CONFIG_MACHS = 0,
            /// <summary>
            /// Specify UE release 6 with EDGE + QAM64
            /// </summary>
            MACEHS_CONFIG_MACEHS_64QAM = 3,
        }
        #region Data_Members
        MACehsConfigEnum m_MACEntity;
        bool m_MACEntity_IsDirty;

        /// <summary>
        /// Specify option MAC entity type
        /// </summary>
        public MACehsConfigEnum MACEntity
        {
            get
            {
                return m_MACEntity;
            }
            set
            {
                m_MACEntity = value;
                m_MACEntity_IsDirty = true;
            }
        }
        #endregion Data_Members

        [NonSerialized]
        ///<summary> Cell object </summary>
        internal Cell CellRef = null;
        /// <summary>
        /// Initialize MACehsConfiguration object Cell
        /// </summary>
        /// <param name="instance">Cell instance</param>
        public MACehsConfiguration(Cell instance)
        {
            CellRef = instance;
            InitializeVars();
        }

        /// <summary>
        /// Resets to MACHS and marks the value dirty, so the first Commit always sends the default
        /// to the instrument.
        /// </summary>
        protected override void InitializeVars()
        {
            m_MACEntity = MACehsConfigEnum.MACEHS_CONFIG_MACHS;
            SetDirtyBits(true);
        }

        internal void SetDirtyBits(bool DirtyBitState)
        {
            m_MACEntity_IsDirty = DirtyBitState;

        }

        /// <summary>
        /// *** Not supported for AirWave/ Tsunami system ***
        /// Configure the type of MAC entity which will be employed for the 
        /// UE transport channels having MAC-ehs header.
        /// </summary>
        public override DLSResultEnum Commit()
        {
            DLSResultEnum status = DLSResultEnum.DLS_ERROR;
            try
            {
                //Check for Active 3G Voice Calls , if any abort
                CellRef.WCDMARef.CallState.Query();
                // Both call checks read CallState after the single Query above. The data-call
                // check does not query again.
                if (CellRef.WCDMARef.CallState.VoiceCallActive)
                {
                    throw new DLSError("Active 3G Voice Call found.  No call may be active while setting the MACehs Configuration. ");
                }

                //Check for Active 3G Data Calls , if any abort
                if (CellRef.WCDMARef.CallState.DataCallActive)
                {
                    throw new DLSError("Active Data Call found.  No call may be active while setting the MACehs Configuration.");
                }
                //Commit only when value has been updated
                // Do not send same value to instrumen twice to save time.
                if (m_MACEntity_IsDirty)
                {
                    // The dirty bit is cleared before the instrument call. If ExecuteMethod
                    // throws, the next Commit sends nothing unless MACEntity is set again.
                    m_MACEntity_IsDirty = false;
                    CellRef.WCDMARef.UMTSRef.DLSRef.SelectedPlaform.Instruments.ExecuteMethod(DataLinkLayer.DataLinkLayerStatus.INSTRUMENT_MSG_INVOKE_API,
                                        DevelopmentLibraryServices.Instruments.MACehs_Configuration.CONFIGURE_MAC_EHS,
                                        new object[] { CellRef, m_MACEntity }, "CommittingMACEhs");
                }
                // Success is also returned when nothing was dirty and no instrument call was made.
                status = DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception ex)
            {
                // Every failure is rethrown with this message, including the active-call errors
                // above. The original error is kept as the inner exception.
                throw new DLSError("Error in configuring the MAC Entity", ex);
            }

            return status;
        }

        /// <summary>
        /// *** Not supported for AirWave/ Tsunami system ***
        /// Configure the type of MAC entity which will be employed for the 
        /// UE transport channels having MAC-ehs header.
        /// </summary>
        /// <param name="MACEntity">MAC entity, which employed for the transport channels.</param>
        public DLSResultEnum Commit(MACehsConfigEnum MACEntity)
        {
            // Going through the property marks the value dirty, so it is sent even when it equals
            // the current value.
            this.MACEntity = MACEntity;
            return Commit();
        }
    }

    /// <summary>
    /// This sets the MAC Entity
    /// </summary>
    [Serializable()]
    [System.ComponentModel.Browsable(true)]
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Always)]
    public class ConfigureMACehsBehavior : MACehsConfiguration
    {
        /// <summary>
        /// Initialize the ConfigureMACehsBehavior object  
        /// </summary>
        /// <param name="instance">Cell instance</param>
        public ConfigureMACehsBehavior(Cell instance)
            : base(instance)
        {
            CellRef = instance;
        }
    }
}
