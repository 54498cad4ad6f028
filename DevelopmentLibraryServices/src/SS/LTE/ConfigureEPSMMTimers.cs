namespace DevelopmentLibraryServices.SS.LTE
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using eAirAccess.API;
    using DevelopmentLibraryServices.Instruments;
    using DevelopmentLibraryServices;
    /// <summary>
    /// This class implements the loading and saving methods so that DLS can keep track of changes
    /// in some parameters. It is also used to instance the component that will be added to the Toolbox.
    /// </summary>
    [Serializable]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    public class ConfigureEPSMMTimers : BaseConfigurationStep
    {
        #region Publics
        /// <summary>
        /// Set the Enabled of T3402
        /// </summary>
        [Category("T3402"), Description("Set the Enabled of T3402")]
        public bool T3402TimerEnabled
        {
            set
            {
                // Every setter marks its timer dirty even when the value is unchanged, so
                // assigning the current value still causes a resend on the next Commit.
                m_T3402_Enabled = value;
                m_T3402_IsDirty = true;
            }
            
            get 
            { 
                return m_T3402_Enabled; 
            }
        }

        /// <summary>
        /// Set the Unit of T3402
        /// </summary>
        [Category("T3402"), Description("Set the Unit of T3402")]
        public LTEDefinition.GPRSTimerUnitEnum T3402TimerUnit
        {
            set
            {
                m_T3402_Unit = value;
                m_T3402_IsDirty = true;
            }
            
            get 
            { 
                return m_T3402_Unit; 
            }
        }

        /// <summary>
        /// Set the value of T3402
        /// </summary>
        [Category("T3402"), Description("Set the value of T3402")]
        public int T3402TimerValue
        {
            set
            {
                m_T3402_Timer = value;
                m_T3402_IsDirty = true;
            }

            get
            {
                return m_T3402_Timer;
            }
        }

        /// <summary>
        /// Set the unit of T3442
        /// </summary>
        [Category("T3442"), Description("Set the unit of T3442")]
        public LTEDefinition.GPRSTimerUnitEnum T3442TimerUnit
        {
            // T3442 has no Enabled property, and its setters flag only T3442.
            set
            {
                m_T3442_Unit = value;
                m_T3442_IsDirty = true;
            }

            get
            {
                return m_T3442_Unit;
            }
        }

        /// <summary>
        /// Set the value of T3442
        /// </summary>
        [Category("T3442"), Description("Set the value of T3402")]
        public int T3442TimerValue
        {
            set
            {
                m_T3442_Timer = value;
                m_T3442_IsDirty = true;
            }

            get
            {
                return m_T3442_Timer;
            }
        }

        /// <summary>
        /// Set the Enabled of T3412
        /// </summary>
        [Category("T3412"), Description("Set the Enabled of T3412")]
        public bool T3412TimerEnabled
        {
            set
            {
                m_T3412_Enabled = value;
                m_T3412_IsDirty = true;
            }

            get
            {
                return m_T3412_Enabled;
            }
        }

        /// <summary>
        /// Set the Unit of T3412
        /// </summary>
        [Category("T3412"), Description("Set the Unit of T3412")]
        public LTEDefinition.GPRSTimerUnitEnum T3412TimerUnit
        {
            set
            {
                m_T3412_Unit = value;
                m_T3412_IsDirty = true;
            }

            get
            {
                return m_T3412_Unit;
            }
        }

        /// <summary>
        /// Set the value of T3412
        /// </summary>
        [Category("T3412"), Description("Set the value of T3412")]
        public int T3412TimerValue
        {
            set
            {
                m_T3412_Timer = value;
                m_T3412_IsDirty = true;
            }

            get
            {
                return m_T3412_Timer;
            }
        }


        #endregion Publics

        #region Internals
        /// <summary>
        /// LTE Instance Reference
        /// </summary>
        [NonSerialized]
        internal LTE lteRef;
        #endregion Internals
        #region Privates

        #region T3402
        /// <summary>
        /// Backing field for the T3402TimerEnabled property
        /// </summary>
        bool m_T3402_Enabled;
        /// <summary>
        /// Backing field for the T3402TimerUnit property
        /// </summary>
        LTEDefinition.GPRSTimerUnitEnum m_T3402_Unit;
        /// <summary>
        /// Backing field for the T3402TimerValue  property
        /// </summary>
        int m_T3402_Timer;
        /// <summary>
        /// Flag used to mark this parameter as dirty
        /// </summary>
        bool m_T3402_IsDirty;

        #endregion T3402

        #region T3442

        /// <summary>
        /// Backing field for the T3442TimerUnit  property
        /// </summary>
        LTEDefinition.GPRSTimerUnitEnum m_T3442_Unit;
        /// <summary>
        /// Backing field for the T3442TimerValue  property
        /// </summary>
        int m_T3442_Timer;
        /// <summary>
        /// Flag used to mark this parameter as dirty
        /// </summary>
        bool m_T3442_IsDirty;

        #endregion T3442

        #region T3412

        /// <summary>
        /// Backing field for the T3412TimerEnabled property
        /// </summary>
        bool m_T3412_Enabled;
        /// <summary>
        /// Backing field for the T3412TimerUnit  property
        /// </summary>
        LTEDefinition.GPRSTimerUnitEnum m_T3412_Unit;
        /// <summary>
        /// Backing field for the T3412TimerValue  property
        /// </summary>
        int m_T3412_Timer;
        /// <summary>
        /// Flag used to mark this parameter as dirty
        /// </summary>
        bool m_T3412_IsDirty;
        #endregion T3412

        #endregion Privates

        #region Constructors
        /// <summary>
        /// Creates the step for the given LTE instance.
        /// </summary>
        public ConfigureEPSMMTimers(LTE instance)
        {
            // lteRef is not serialized, so a deserialized instance has it null until it is
            // assigned again, and Commit reads the platform through it.
            lteRef = instance;
            InitializeVars();
        }

        /// <summary>
        ///  Destructor
        /// </summary>
        ~ConfigureEPSMMTimers()
        {
        }
        #endregion Constructors
        #region Methods
        /// <summary>
        /// This method forces to all paramters to be set by DLS.
        /// </summary>
        /// <param name="DirtyBitState"></param>
        internal void SetDirtyBits(bool DirtyBitState)
        {
            // Passing true makes the next Commit send all three timers whatever their values.
            // Passing false keeps the current values off the emulator until a property is set.
            m_T3402_IsDirty = DirtyBitState;
            
            m_T3442_IsDirty = DirtyBitState;
            
            m_T3412_IsDirty = DirtyBitState;
            
        }

        /// <summary>
        /// This method initializes all the variables accordingly with the default values stablished 
        /// in the documentation.
        /// </summary>
        protected override void InitializeVars()
        {
            m_T3402_Enabled = true;
            // In decihours (6 minutes each), the defaults give 2 × 6 = 12 minutes for T3402 and
            // T3442, and 9 × 6 = 54 minutes for T3412.
            m_T3402_Unit = LTEDefinition.GPRSTimerUnitEnum.GPRSTimerUnit_Decihours;
            m_T3402_Timer = 2;
            m_T3442_Unit = LTEDefinition.GPRSTimerUnitEnum.GPRSTimerUnit_Decihours;
            m_T3442_Timer = 2;
            m_T3412_Enabled = true;
            m_T3412_Unit = LTEDefinition.GPRSTimerUnitEnum.GPRSTimerUnit_Decihours;
            m_T3412_Timer = 9;
            // The defaults are marked clean, so a fresh step sends nothing on Commit until a
            // property is set or SetDirtyBits(true) is called.
            SetDirtyBits(false);
        }

        /// <summary>
        /// This method sends all the parameters to eAirAccessAPI
        /// </summary>
        /// <returns></returns>
        public override DLSResultEnum Commit()
        {
            //Get platform references
            eAirAccess.API.eAirAccessAPI eAAObject = ((DevelopmentLibraryServices.Instruments.CeAirAccess)(lteRef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR])).m_eAAObj;
            
            //Execute API calls based on dirty bits
            DLSResultEnum returnValue = DLSResultEnum.DLS_ERROR;
            try
            {

                if (m_T3402_IsDirty)
                {
                    // The values are logged before the call, so a trace entry does not prove the
                    // emulator accepted them.
                    DLSLogging.Trace("eAAObject.CoreNetwork.ConfigureEPSMMTimers, m_T3402_Enabled , m_T3402_Unit, m_T3402_Timer to ", m_T3402_Enabled, m_T3402_Unit, m_T3402_Timer);
                    // Only the first MME is configured. Enabled, unit and value always go
                    // together, so changing any one of them resends all three.
                    eAAObject.CoreNetwork.MME[0].ConfigureT3402Timer(m_T3402_Enabled, m_T3402_Unit, m_T3402_Timer);
                    // Cleared only after the call, so a timer whose call throws is resent by the
                    // next Commit.
                    m_T3402_IsDirty = false;
                }

                // Each timer is sent on its own. If a later call throws, the earlier timers have
                // already been applied and their flags are already cleared.
                if (m_T3442_IsDirty)
                {
                    DLSLogging.Trace("eAAObject.CoreNetwork.ConfigureEPSMMTimers, m_T3442_Unit, m_T3442_Timer to ", m_T3442_Unit, m_T3442_Timer);
                    // T3442 has no enabled flag, so only its unit and value are sent.
                    eAAObject.CoreNetwork.MME[0].ConfigureT3442Timer(m_T3442_Unit, m_T3442_Timer);
                    m_T3442_IsDirty = false;
                }

                if (m_T3412_IsDirty)
                {
                    DLSLogging.Trace("eAAObject.CoreNetwork.ConfigureEPSMMTimers, m_T3412_Enabled,m_T3412_Unit, m_T3412_Timer to ", m_T3412_Enabled, m_T3412_Unit, m_T3412_Timer);
                    // T3412 is sent through the TAU timer call, not a call named after the timer.
                    eAAObject.CoreNetwork.MME[0].ConfigureTAUTimer(m_T3412_Enabled, m_T3412_Unit, m_T3412_Timer);
                    m_T3412_IsDirty = false;
                }

                // Every failure leaves through the DLSException below, so this line is reached
                // only after all dirty timers were sent.
                returnValue = DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception e)
            {
                // The original exception is wrapped, so callers catch DLSException rather than the
                // emulator API's own exception types.
                throw new DLSException(e);
            }

            return returnValue;
        }

        #endregion Methods
    }//class
}//ns
