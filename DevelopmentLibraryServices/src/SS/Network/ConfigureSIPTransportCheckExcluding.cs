/*
 * Step that turns the E2010 emulator's SIP message transport exclude checking on or off. Two
 * properties, EnableSIPMessageCheckExculding and EnableSIPMessageCheckExcluding, write one backing
 * field and one dirty flag. Commit sends the value to the eAA LTE API only while that flag is set
 * and clears it after a successful call. The derived ConfigureSIPTransportCheckExcluding adds no
 * behavior; its attributes make it the browsable type, while the base is hidden from designers and
 * IntelliSense.
 */
using System;
using DevelopmentLibraryServices.Instruments;
using System.ComponentModel;

namespace DevelopmentLibraryServices.SS.Network
{
    [Serializable]
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class ConfigureSIPTransportCheckExculding : BaseConfigurationStep
    {
        /// <summary>
        /// Excluded from serialization. After deserialization this is null, and Commit fails with a
        /// NullReferenceException before its try block.
        /// </summary>
        [NonSerialized]
        internal Network NetworkRef;

        private bool m_EnableSIPMessageCheckExculding;

        private bool m_EnableSIPMessageCheckExculding_IsDirty;

        protected override void InitializeVars()
        {
            // Because the step starts dirty, the first Commit pushes false to the instrument even
            // if neither property was set.
            SetDirtyBits(true);

            m_EnableSIPMessageCheckExculding = false;
        }

        /// <param name="DirtyBitState"></param>
        internal void SetDirtyBits(bool DirtyBitState)
        {
            m_EnableSIPMessageCheckExculding_IsDirty = DirtyBitState;
        }

        /// <summary>
        /// Constructor for ConfigureSIPTransportCheckExculding Class
        /// </summary>
        /// <param name="instance">Network class instance</param>
        public ConfigureSIPTransportCheckExculding(Network instance)
        {
            NetworkRef = instance;
            InitializeVars();
        }

        /// <summary>
        /// Hidden twin of EnableSIPMessageCheckExcluding. Both names read and write the same field
        /// and dirty flag, so either one marks the value for the next Commit.
        /// </summary>
        [Browsable(false)]
        public bool EnableSIPMessageCheckExculding
        {
            get
            {
                return m_EnableSIPMessageCheckExculding;
            }
            set
            {
                m_EnableSIPMessageCheckExculding = value;

                m_EnableSIPMessageCheckExculding_IsDirty = true;
            }
        }

        [Description("Gets/Sets the flag to Enable/Disable SIP Message Check excluding Cancel type")]
        public bool EnableSIPMessageCheckExcluding
        {
            get
            {
                return m_EnableSIPMessageCheckExculding;
            }
            set
            {
                m_EnableSIPMessageCheckExculding = value;

                m_EnableSIPMessageCheckExculding_IsDirty = true;
            }
        }

        /// <returns></returns>
        public override DLSResultEnum Commit()
        {
            // The instrument lookup and cast run before the try, so their failures are not wrapped
            // in DLSException.
            eAirAccess.API.eAirAccessAPI aaObj = ((DevelopmentLibraryServices.Instruments.CeAirAccess)NetworkRef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;
            DLSResultEnum result = DLSResultEnum.DLS_ERROR;
            try
            {
                // A clean flag skips the instrument call but still reports DLS_SUCCESS.
                if (m_EnableSIPMessageCheckExculding_IsDirty)
                {
                    DLSMain.InstrumentAPITrace("eAA.LTE.EnableSIPMessageTransportExcludeChecking", m_EnableSIPMessageCheckExculding);

                    aaObj.LTE.EnableSIPMessageTransportExcludeChecking(m_EnableSIPMessageCheckExculding);
                    // Cleared only after the call returns. If the call throws, the flag stays set
                    // and the next Commit sends the value again.
                    m_EnableSIPMessageCheckExculding_IsDirty = false;
                }
                result = DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception e)
            {
                throw new DLSException(e);
            }
            return result;
        }
    }

    [Browsable(true)]
    [EditorBrowsable(EditorBrowsableState.Always)]
    [Serializable]
    public class ConfigureSIPTransportCheckExcluding : ConfigureSIPTransportCheckExculding
    {
        /// <summary>
        /// Constructor for ConfigureSIPTransportCheckExcluding Class
        /// </summary>
        /// <param name="instance">Network class instance</param>
        public ConfigureSIPTransportCheckExcluding(Network instance)
            : base(instance)
        {
            // The base constructor has already stored this reference and run InitializeVars.
            NetworkRef = instance;
        }
    }
}
