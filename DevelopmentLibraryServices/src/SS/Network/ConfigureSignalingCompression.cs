/*
 * Holds one pending setting, whether signaling compression is on, and writes it to the network
 * emulator's first IMS service when committed. Assigning CompressionEnabled marks the value dirty,
 * and Commit sends it only while dirty, then clears the flag so repeated commits don't resend it.
 */
using System;
using System.Runtime.InteropServices;

namespace DevelopmentLibraryServices.SS.Network
{
    [Serializable]
    [ComVisible(true)]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Always)]
    [System.ComponentModel.Browsable(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class ConfigureSignalingCompression : BaseConfigurationStep
    {
        [NonSerialized]
        internal Network NetworkRef;

        private bool m_CompEnable;
        /// <summary>
        /// Set by every assignment to CompressionEnabled, even when the value is unchanged.
        /// </summary>
        private bool m_CompEnable_IsDirty;

        public bool CompressionEnabled
        {
            set
            {
                m_CompEnable = value;
                m_CompEnable_IsDirty = true;
            }
            get
            {
                return m_CompEnable;
            }
        }

        #region Constructor

        public ConfigureSignalingCompression(Network instance)
        {
            NetworkRef = instance;
            // Starts with compression off and the flag clear, so a Commit before any assignment
            // sends nothing.
            InitializeVars();
        }

        #endregion

        #region Destructor

        ~ConfigureSignalingCompression()
        {
        }

        #endregion

        internal void SetDirtyBits(bool DirtyBitState)
        {
            m_CompEnable_IsDirty = DirtyBitState;
        }

        protected override void InitializeVars()
        {
            m_CompEnable = false;
            SetDirtyBits(false);
        }

        public override DLSResultEnum Commit()
        {
            // This lookup runs before the try block, so a failure here is not wrapped in
            // DLSException.
            eAirAccess.API.eAirAccessAPI m_eAA = ((DevelopmentLibraryServices.Instruments.CeAirAccess)NetworkRef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;
            DLSResultEnum resVal = DLSResultEnum.DLS_ERROR;
            try
            {
                if (m_CompEnable_IsDirty == true)
                {
                    DLSLogging.Trace("set::eAA.Network.IMSServer[0].SigCompEnabled", m_CompEnable);
                    m_eAA.Network.IMSService[0].SigCompEnabled = m_CompEnable;
                    // Cleared only after the write succeeds; if the assignment throws, the flag
                    // stays set and the next Commit retries.
                    m_CompEnable_IsDirty = false;
                }

                resVal = DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception ex)
            {
                throw new DLSException(ex);
            }

            return resVal;
        }

        public DLSResultEnum Commit(bool CompressionEnabled)
        {
            // Goes through the property so the value is marked dirty and always sent.
            this.CompressionEnabled = CompressionEnabled;
            return Commit();
        }
    }
}
