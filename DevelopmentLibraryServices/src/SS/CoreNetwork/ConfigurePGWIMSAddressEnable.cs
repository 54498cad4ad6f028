/*
 * Holds one core network setting, whether P-CSCF addresses are given per PGW or per PDN, and
 * pushes it to the network emulator when committed. The property setter and the Commit overload
 * both mark the value dirty. Commit writes it to the first PGW of the emulator's core network only
 * while it is dirty, then clears the flag. A new instance starts dirty with the per-PGW option, so
 * its first Commit writes even if the option was never set. Errors raised inside the write reach
 * the caller wrapped in DLSException.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using DevelopmentLibraryServices.Instruments;
using DevelopmentLibraryServices.SS.CoreNetwork;

namespace DevelopmentLibraryServices.SS.CoreNetwork
{
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable()]
    public class ConfigurePGWIMSAddressEnable : DevelopmentLibraryServices.BaseConfigurationStep
    {
        /// <summary>
        /// Only the per-PGW member turns the emulator flag on; the per-PDN member, like any other
        /// cast value, turns it off.
        /// </summary>
        public enum PCSCFAddressingOptionsEnum
        {
			ENABLE_PCSCF_ADDRESSES_PER_PGW,
            ENABLE_PCSCF_ADDRESSES_PER_PDN
        }

        // Reference to the core network object for indepth CN information
        [NonSerialized()]
        internal CoreNetwork coreNetworkRef;
        // Configuration item -> P-CSCF addressing option
        private PCSCFAddressingOptionsEnum m_AddrMode;
        private bool m_AddrMode_IsDirty;

        public PCSCFAddressingOptionsEnum PCSCFAddressingOption
        {
			get { return m_AddrMode; }
            // Assigning marks the value dirty even when it equals the current one, so the next
            // Commit rewrites it.
            set { m_AddrMode = value; m_AddrMode_IsDirty = true; }
		}

        #region Constructor & Destructor

        public ConfigurePGWIMSAddressEnable(CoreNetwork instance)
        {
            coreNetworkRef = instance;
            InitializeVars();
        }

        ~ConfigurePGWIMSAddressEnable()
        {
        }
        #endregion

        #region Helper Functions
        /// <summary>
        /// Lets the owner force a rewrite on the next Commit (true) or skip it (false) without
        /// changing the option.
        /// </summary>
        internal void SetDirtyBits(bool DirtyBitState)
        {
            m_AddrMode_IsDirty = DirtyBitState;
        }
        protected override void InitializeVars()
        {
            m_AddrMode = PCSCFAddressingOptionsEnum.ENABLE_PCSCF_ADDRESSES_PER_PGW;

            SetDirtyBits(true);

        }

        #endregion

        #region Commit Functions
        public override DLSResultEnum Commit()
        {
            // This lookup runs before the try, so an exception here reaches the caller as is, not
            // wrapped in DLSException.
            eAirAccess.API.eAirAccessAPI eAAObject = ((CeAirAccess)coreNetworkRef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;
            DLSResultEnum Result = DLSResultEnum.DLS_ERROR;
            bool myConfigureLTEAuthenticationType;
            try
            {
                if (m_AddrMode_IsDirty)
                {
                    myConfigureLTEAuthenticationType = m_AddrMode ==
                    PCSCFAddressingOptionsEnum.ENABLE_PCSCF_ADDRESSES_PER_PGW;
                    DLSLogging.Trace("eAAObject.CoreNetwork.PGW[0].PGWBasedPCSPCFAddressEnabled", myConfigureLTEAuthenticationType);
                    eAAObject.CoreNetwork.PGW[0].PGWBasedPCSPCFAddressEnabled = myConfigureLTEAuthenticationType;
                    // Cleared only after the write, so if the write throws, the next Commit sends
                    // the option again.
                    m_AddrMode_IsDirty = false;
                }

                Result = DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception e)
            {
                throw new DLSException(e);
            }
            return (Result);

        }

        public DLSResultEnum Commit(PCSCFAddressingOptionsEnum AddressingOptions)
        {
            PCSCFAddressingOption = AddressingOptions;
            return Commit();
        }

        #endregion
    }
}
