/*
 * Holds a one-byte network feature mask and sends it to the first MME of the emulator's core
 * network on Commit, but only if the mask was assigned since the last send or reset. Assigning
 * FeatureBits marks the mask pending, and InitializeVars zeroes it and clears the pending flag.
 * Commit reads the emulator object through the Network reference, sends the mask and clears the
 * flag; the overload assigns the mask, then commits.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Design;
using System.Runtime.InteropServices;


namespace DevelopmentLibraryServices.SS.Network
{
    [Serializable]
    [Browsable(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    [EditorBrowsable(EditorBrowsableState.Always)]
    public class ConfigureNetworkFeatures : BaseConfigurationStep
    {
        #region MemberVariables
        /// <summary>
        /// Not serialized, so a deserialized instance has no network reference until one is
        /// assigned, and Commit reads through it.
        /// </summary>
        [NonSerialized]
        internal Network NetworkRef;
        #region ConfigureNetworkFeature
        byte m_FeatureBits = 0;
        /// <summary>
        /// Any assignment sets this, even one that repeats the current value.
        /// </summary>
        bool m_FeatureBits_IsDirty = false;
        #endregion ConfigureNetworkFeature
        #endregion MemberVariables

        #region NetworkAccessors
        #region ConfigureNetworkFeatureAccessors
        [Category("EPSNetworkFeature"),
        Description("Bit Mask = 0x0/0x1, IMS voice over PS session in S1 mode not supported/supported \n")]
        public byte FeatureBits
        {
            get { return m_FeatureBits; }
            set
            {
                m_FeatureBits = value;
                m_FeatureBits_IsDirty = true;
            }
        }
        #endregion ConfigureNetworkFeatureAccessors
        #endregion NetworkAccessors

        public ConfigureNetworkFeatures(Network instance)
        {
            NetworkRef = instance;
            //Init Vars
            InitializeVars();
        }

        ~ConfigureNetworkFeatures()
        {
        }

        #region StepCommit
        internal void SetDirtyBits( bool DirtyBitState )
        {
            m_FeatureBits_IsDirty = DirtyBitState;
        }

        protected override void InitializeVars()
        {
            //Init Vars
            m_FeatureBits = 0;
            SetDirtyBits( false );
        }

        public override DLSResultEnum Commit()
        {
            // This lookup runs before the try, so an exception here reaches the caller unwrapped.
            eAirAccess.API.eAirAccessAPI eAA = ((DevelopmentLibraryServices.Instruments.CeAirAccess)NetworkRef.DLSRef.SelectedPlaform.Instruments[(DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR)]).m_eAAObj;
            DLSResultEnum ret = DLSResultEnum.DLS_ERROR;
            try
            {
                // If nothing was assigned, no call is made and success is still returned.
                if (m_FeatureBits_IsDirty)
                {
                    DevelopmentLibraryServices.DLSLogging.Trace("eAA.CoreNetwork.MME[0].ConfigureNetworkFeature", m_FeatureBits);
                    eAA.CoreNetwork.MME[0].ConfigureNetworkFeature(m_FeatureBits);
                    // Cleared only after the call returns, so if the call throws, the mask stays
                    // pending for the next Commit.
                    m_FeatureBits_IsDirty = false;
                }
                ret = DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception e)
            {
                // Failures reach the caller as DLSException rather than as a result code.
                throw new DLSException(e);

            }
            return ret;
        }

        public DLSResultEnum Commit(byte FeatureBits)
        {
            // Assigning through the property marks the mask pending, so Commit sends it even if it
            // equals the last value sent.
            this.FeatureBits = FeatureBits;
            return Commit();
        }

        #endregion StepCommit
    }
}
