namespace DevelopmentLibraryServices.SS.LTE.NAS
{
    using System;
    using System.ComponentModel;
    using System.Xml.Serialization;
    using System.Runtime.InteropServices;
    using eAirAccess;
    using eAirAccess.API;
    using Instruments;
    
    /// <summary>
    ///CustomizeAttachRequest
    /// </summary>
    [Serializable]
    [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
    public class CustomizeAttachRequest : BaseConfigurationStep
    {
        /// <summary>
        /// Values for AttachRequestResponseEnum.
        /// </summary>
        public enum AttachRequestResponseEnum
        {
            /// <summary>
            /// Default signaling.
            /// </summary>
            DefaultSignaling = 0,
            /// <summary>
            /// No response.
            /// </summary>
            NoResponse = 1,
            /// <summary>
            /// Attach reject.
            /// </summary>
            AttachReject = 2,
        }

        [NonSerialized]
        internal NAS NASRef;

        private int m_iESMCause = 0;
        private AttachRequestResponseEnum m_Customization;
        private int m_DamDelay = 0;
        private bool m_DamDelay_IsDirty = false;
        private short m_RejectCause;
        private int m_PRDelay;
        private short m_Repetition;        
       #region Public Properties
        /// <summary>
        /// Customization .
        /// </summary>

        public AttachRequestResponseEnum Customization
        {
            get { return m_Customization; }
            set
            {
                m_Customization = value;
            }

        }

        /// <summary>
        /// Reject Cause .
        /// </summary>
        public short Cause
        {
            get { return m_RejectCause; }
            set
            {
                m_RejectCause = value;
            }
        }

        /// <summary>
        /// PreResponse Delay .
        /// </summary>
        public int PreResponseDelay
        {
            get { return m_PRDelay; }
            set
            {
                if (value < 0 || value > 100)
                    throw new Exception("Illegal range for delay, must be between (0,100)");
                m_PRDelay = value;
            }
        }

        /// <summary>
        /// Repitition .
        /// </summary>
        public short Repetition
        {
            get { return m_Repetition; }
            set
            {
                m_Repetition = value;
            }
        }

        /// <summary>
        /// ESM Cause.
        /// </summary>
        public int ESMCause
        {
            get { return m_iESMCause; }
            set { m_iESMCause = value; }
        }
       #endregion Public Properties

        /// <summary>
        /// Initializes the CustomizeAttachRequest class.
        /// </summary>
        /// <param name="instance">instance.</param>
        public CustomizeAttachRequest(NAS instance)
        {
            NASRef = instance;
            InitializeVars();
        }

        protected override void InitializeVars()
        {
            m_Customization = AttachRequestResponseEnum.DefaultSignaling;
            m_PRDelay = 0;
            // -1 is the default repetition handed to the device.
            m_Repetition = -1;
            m_RejectCause = 0;
            m_iESMCause = 0;
            m_DamDelay = 0;
            m_DamDelay_IsDirty = false;
        }

        #region BaseConfigurationStep Members

        /// <summary>
        /// Configures the eAA device by using the values specified for the properties and commit
        /// the configuration so it is active.
        /// </summary>
        /// <exception cref="DLSException">Error occurred during CustomizeAttachRequestEvent</exception>
        public override DLSResultEnum Commit()
        {
            DLSResultEnum result = DLSResultEnum.DLS_ERROR;
            try
            {
                CeAirAccess eAirObject = (CeAirAccess)NASRef.LTERef.DLSRef.SelectedPlaform.
                    Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR];
                eAirAccessAPI eAA = eAirObject.m_eAAObj;

                // The trace always logs the reject-event enum whatever Customization holds.
                DLSMain.InstrumentAPITrace("eAA.LTE.CustomizeAttachRequestEvent",
                        eAirAccessInterfaces.eAAAttachRequestResponseEnum.eAAAttachRejectEvent,
                        m_PRDelay, m_Repetition, m_RejectCause, m_iESMCause);
                // A zero DAM delay uses the call without the delay argument; any other value uses
                // the overload that includes it.
                if (m_DamDelay == 0)
                {
                    eAA.CoreNetwork.MME[0].CustomizeAttachRequestEvent(
                        Customization,
                        m_PRDelay,
                        m_Repetition,
                        m_RejectCause,
                        (short)m_iESMCause
                    );
                }
                else
                {
                    DLSMain.InstrumentAPITrace("eAA.LTE.CustomizeAttachRequestEvent for DamDelay : ", m_DamDelay);
                    m_DamDelay_IsDirty = false;
                    eAA.CoreNetwork.MME[0].CustomizeAttachRequestEvent(
                        Customization,
                        m_PRDelay,
                        m_DamDelay,
                        m_Repetition,
                        m_RejectCause,
                        (short)m_iESMCause
                    );
                }
                result = DLSResultEnum.DLS_SUCCESS;
            }
            catch
            {
                throw new DLSException("Error occurred during CustomizeAttachRequestEvent");
            }

            return result;
        }
        #endregion

        /// <summary>
        /// Configures the eAA device by using the values specified for the properties and commit
        /// the configuration so it is active.
        /// </summary>
        /// <param name="Customization">Customization.</param>
        /// <param name="PreResponseDelay">Pre Response Delay.</param>
        /// <param name="Repetition">Repetition.</param>
        /// <param name="Cause">Cause.</param>
        public virtual DLSResultEnum Commit(AttachRequestResponseEnum Customization, int PreResponseDelay, short Repetition, short Cause)
        {
            // Goes through the property setters, so PreResponseDelay is range-checked before
            // anything is sent.
            this.Customization = Customization;
            this.PreResponseDelay = PreResponseDelay;
            this.Repetition = Repetition;
            this.Cause = Cause;
            return Commit();
        }

        /// <summary>
        /// Configures the eAA device by using the values specified for the properties and commit
        /// the configuration so it is active.
        /// </summary>
        /// <param name="Customization">Customization.</param>
        /// <param name="PreResponseDelay">Pre Response Delay.</param>
        /// <param name="Repetition">Repetition.</param>
        /// <param name="Cause">Cause.</param>
        /// <param name="iESMCause">iESMCause.</param>
        public virtual DLSResultEnum Commit(AttachRequestResponseEnum Customization, int PreResponseDelay, short Repetition, short Cause, short iESMCause)
        {
            this.Customization = Customization;
            this.PreResponseDelay = PreResponseDelay;
            this.Repetition = Repetition;
            this.Cause = Cause;
            // Sets the field directly; ESM cause has no range check.
            m_iESMCause = iESMCause;

            return Commit();
        }

        /// <summary>
        /// DAM Delay .
        /// </summary>
        public int DAMDelay
        {
            get { return m_DamDelay; }
            set
            {
                // Accepts 0 to 2000 inclusive.
                if (value > 2000 || value < 0)
                {
                    throw new DLSException("Illegal range for DAMDelay, must be between (0,2000)");
                }
                m_DamDelay = value;
                m_DamDelay_IsDirty = true;
            }
        }

    }

    [ 
        ComVisible(true),
        ClassInterface(ClassInterfaceType.AutoDual),
        EditorBrowsable(EditorBrowsableState.Always),
        Browsable(true),
        Serializable()
    ]
    public class ConfigureAttachRequestResponse :    CustomizeAttachRequest
    {
        /// <summary>
        /// Initializes the ConfigureAttachRequestResponse class.
        /// </summary>
        /// <param name="instance">instance.</param>
        public ConfigureAttachRequestResponse(NAS instance) : base(instance)
        {
            // Repeats the base constructor's assignment.
            NASRef = instance;
        }
    }
}
