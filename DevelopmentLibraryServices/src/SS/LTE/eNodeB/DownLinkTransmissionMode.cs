using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using DevelopmentLibraryServices.Instruments;

namespace DevelopmentLibraryServices.SS.LTE.eNodeB
{
    /// <summary>
    /// Configuration step that writes the downlink transmission mode to one eNodeB. The RF
    /// channel, power level and static code word steps read the mode it holds.
    /// </summary>
    [Serializable]
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class DownLinkTransmissionMode : BaseConfigurationStep
    {
        /// <summary>
        /// Members are numbered from 0 in declaration order, and the value goes to the instrument
        /// and the trace unchanged. Reordering or inserting members changes what is written.
        /// </summary>
        public enum DownLinkTransmissionModeEnum
        {
            DownlinkTransmissionMode_SISO = 0,
            DownlinkTransmissionMode_TxDiversity,
            DownlinkTransmissionMode_OLSpatialMUX,
            DownlinkTransmissionMode_MultiLayerCLSpatialMUX
        }

        /// <summary>
        /// This field is not serialized. A deserialized step has a null PHYRef, and Commit fails
        /// with a DLSException until the field is set again.
        /// </summary>
        [NonSerialized]
        internal PHY PHYRef = null;

        private DownLinkTransmissionModeEnum m_DLTransmissionMode;
        private bool m_DLTransmissionMode_IsDirty;
        public DownLinkTransmissionModeEnum DLTransmissionMode
        {
            get { return m_DLTransmissionMode; }
            // Any assignment marks the mode dirty, even one with the same value, so the next
            // Commit writes it again.
            set
            {
                m_DLTransmissionMode = value;
                m_DLTransmissionMode_IsDirty = true;
            }
        }

        public DownLinkTransmissionMode(PHY instance)
        {
            PHYRef = instance;
            InitializeVars();
        }

        /// <summary>
        /// The step starts dirty, so the first Commit writes SISO even if the mode was never set.
        /// </summary>
        protected override void InitializeVars()
        {
            m_DLTransmissionMode = DownLinkTransmissionModeEnum.DownlinkTransmissionMode_SISO;
            SetDirtyBits(true);
        }

        internal void SetDirtyBits(bool DirtyBitState)
        {
            m_DLTransmissionMode_IsDirty = DirtyBitState;
        }

        public override DLSResultEnum Commit()
        {
            try
            {
                if (m_DLTransmissionMode_IsDirty)
                {
                    // The trace comes before the control-mode check, so validation mode still
                    // records the call.
                    DLSMain.InstrumentAPITrace("Set::eAA.LTE.eNodeB[" + PHYRef.eNodeBRef.eNodeBIndex + "].DLTransmissionMode", m_DLTransmissionMode);
                    if (PHYRef.eNodeBRef.LTERef.DLSRef.ControlMode != DLSMain.DLSControlModeEnum.VALIDATION_MODE)
                    {
                        eAirAccess.API.eAirAccessAPI eAADev = ((CeAirAccess)PHYRef.eNodeBRef.LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;
                        eAADev.LTE.eNodeB[PHYRef.eNodeBRef.eNodeBIndex].DLTransmissionMode = m_DLTransmissionMode;
                    }
                    // The flag is cleared in validation mode too, so a later switch to live
                    // control does not resend the mode unless it is set again. If the write
                    // throws, the flag stays set and the next Commit retries.
                    m_DLTransmissionMode_IsDirty = false;
                }
                return DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception ExceptionInfo)
            {
                throw new DLSException(ExceptionInfo);
            }
        }

        /// <summary>
        /// This goes through the property, so it always writes, even when the mode is unchanged.
        /// </summary>
        public DLSResultEnum Commit(DownLinkTransmissionModeEnum DLTransmissionMode)
        {
            this.DLTransmissionMode = DLTransmissionMode;
            return Commit();
        }
    }

    /// <summary>
    /// The COM-visible, browsable form of DownLinkTransmissionMode.
    /// </summary>
    [Serializable]
    [Browsable(true)]
    [EditorBrowsable(EditorBrowsableState.Always)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    public class ConfigureDownLinkTransmissionMode : DownLinkTransmissionMode
    {
        public ConfigureDownLinkTransmissionMode(PHY instance)
            : base(instance)
        {
        }
    }
}
