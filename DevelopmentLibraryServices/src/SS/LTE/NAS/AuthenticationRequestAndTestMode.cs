using System;
using System.Windows.Forms;
using DevelopmentLibraryServices.Instruments;

namespace DevelopmentLibraryServices.SS.LTE.NAS
{
    /// <summary>
    /// NAS configuration to receive IMSI.
    /// </summary>
    [Serializable()]
    [System.ComponentModel.Browsable(false)]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public class CustomizeAuthenticationRequest : BaseConfigurationStep
    {
        #region Data_Member

        [NonSerialized]
        internal NAS NASRef;
        bool m_MACInversionEnabled;
        bool m_MACInversionEnabled_IsDirty;
        short m_MaxNASAuthResyncs;
        bool m_MaxNASAuthResyncs_IsDirty;            
        /// <summary>
        /// MSchecks each time the UE sends an Authentication Failure MM Procedure Message that the Synch failure IE contains the Re-Synchronisation information correct MAC-S. 
        /// If the MAC-S does not match the value received by the UE, then the MS terminates the procedures 
        /// </summary>
        public bool MACInversionEnabled
        {
            get
            {
                return m_MACInversionEnabled;
            }
            set
            {
                m_MACInversionEnabled = value;
                m_MACInversionEnabled_IsDirty = true;
            }
        }

        /// <summary>
        /// The maximum number of NAS Authentication and Key Agreement (AKA) resynchronization
        /// procedures (that is, the UE sends authentication failure ,sync failure) allowed between the UE
        /// and the simulator.
        /// </summary>
        public short MaxNASAuthResyncs
        {
            get
            {
                return m_MaxNASAuthResyncs;
            }
            set
            {
                m_MaxNASAuthResyncs = value;
                m_MaxNASAuthResyncs_IsDirty = true;
            }
        }
        #endregion
        #region Method
        /// <summary>
        /// The defaults are inversion off and one resync. Both are marked dirty, so the first
        /// Commit writes both to MME[0].
        /// </summary>
        protected override void InitializeVars()
        {
            m_MACInversionEnabled = false;
            m_MaxNASAuthResyncs = 1;
            SetDirtyBits(true);
        }

        internal void SetDirtyBits(bool DirtyBitState)
        {
            m_MACInversionEnabled_IsDirty = DirtyBitState;
            m_MaxNASAuthResyncs_IsDirty = DirtyBitState;
        }


        /// <summary>
        /// Initialize the UEAlias object 
        /// </summary>
        /// <param name="instance">LTE instance</param>
        public CustomizeAuthenticationRequest(NAS instance)
        {
            NASRef = instance;
            InitializeVars();
        }

        /// <summary>
        /// Configure the NAS - advanced option for MACInversionEnabled,  MaxNASAuthenticationResyncs
        /// </summary>
        public override DLSResultEnum Commit()
        {
            DLSResultEnum status = DLSResultEnum.DLS_ERROR;
            try
            {
                // The cast throws if the platform handle is not an eAirAccessAPI. That error is
                // caught below and replaced.
                eAirAccess.API.eAirAccessAPI eAAObj =
                    (eAirAccess.API.eAirAccessAPI)NASRef.LTERef.DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR);

                // Each setting is written only if it changed since the last Commit. Its dirty bit
                // is cleared before the write, so a failed write is not retried automatically.
                if (m_MACInversionEnabled_IsDirty)
                {
                    m_MACInversionEnabled_IsDirty = false;
                    DLSMain.InstrumentAPITrace("Set::eAAObj.CoreNetwork.MME[0].MACInversionEnabled", m_MACInversionEnabled);
                    // Only the first MME, index 0, is configured.
                    eAAObj.CoreNetwork.MME[0].MACInversionEnabled = m_MACInversionEnabled;
                }

                if (m_MaxNASAuthResyncs_IsDirty)
                {
                    m_MaxNASAuthResyncs_IsDirty = false;
                    DLSMain.InstrumentAPITrace("Set::eAAObj.CoreNetwork.MME[0].MaxNASAuthenticationResyncs", m_MaxNASAuthResyncs);
                    eAAObj.CoreNetwork.MME[0].MaxNASAuthenticationResyncs = m_MaxNASAuthResyncs;
                }

                // Success is also returned when neither setting was dirty and nothing was written.
                status = DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception ex)
            {
                // Only the message reaches the trace. The exception thrown next carries no inner
                // exception, so the trace is the only record of the cause.
                DLSMain.InstrumentAPITrace("DLS Exception ", ex.Message);
                throw (new Exception("Error occurred during CustomizeAuthenticationRequest"));
            }
            return status;
        }

        /// <summary>
        /// Configure the NAS - advanced option for MACInversionEnabled
        /// </summary>
        /// <param name="MACInversionEnabled">When enabled changes simulator settings for MME Success or Mac Failure based on UE MAC-S.</param>
        public virtual DLSResultEnum Commit(bool MACInversionEnabled)
        {
            // Setting through the property marks it dirty, so the value is written even if
            // unchanged. A still-dirty MaxNASAuthResyncs is written in the same Commit.
            this.MACInversionEnabled = MACInversionEnabled;
            return Commit();
        }
        /// <summary>
        /// Configure the NAS - Max Auth Resync
        /// </summary>
        /// <param name="MaxNASAuthenticationResyncs">The total number of authentications allowed in a call before failing</param>
        public virtual DLSResultEnum Commit(short MaxNASAuthenticationResyncs)
        {
            // Only the resync count is marked here. Inversion is written too, but only if it is
            // still dirty from an earlier set.
            MaxNASAuthResyncs = MaxNASAuthenticationResyncs;
            return Commit();
        }

        /// <summary>
        /// Configure the NAS - advanced option for MACInversionEnabled and  Max Auth Resync
        /// </summary>
        /// <param name="MACInversionEnabled">When enabled changes simulator settings for MME Success or Mac Failure based on UE MAC-S.</param>
        /// <param name="MaxNASAuthenticationResyncs">The total number of authentications allowed in a call before failing</param>
        public virtual DLSResultEnum Commit(bool MACInversionEnabled, short MaxNASAuthenticationResyncs)
        {
            // Both properties are marked dirty, so both values are written to MME[0].
            this.MACInversionEnabled = MACInversionEnabled;
            MaxNASAuthResyncs = MaxNASAuthenticationResyncs;
            return Commit();
        }
        #endregion
    }

    /// <summary>
    /// NAS configuration to receive IMSI.
    /// </summary>
    [Serializable()]
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Always)]
    [System.ComponentModel.Browsable(true)]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    public class ConfigureAuthenticationRequest : CustomizeAuthenticationRequest
    {
        /// <summary>
        /// Initialize the ConfigureAuthenticationRequest object 
        /// </summary>
        /// <param name="instance">LTE instance</param>
        public ConfigureAuthenticationRequest(NAS instance)
            : base(instance)
        {
            NASRef = instance;
        }
    }

    /// <summary>
    /// <para>UE emergency attach configuration.</para>
    /// <para>During an emergency attach, in setup for test mode, there are two ways to
    /// engineer the test mode signaling : UE Test Loop mode A or UE Test Loop mode C.</para>
    /// <para>To configure a test mode, set two parameters:
    /// UE test mode type (UE Test Loop mode A or UE Test Loop mode C) and 
    /// enabling or disabling this feature (True = enable test mode, False = disable test mode).
    /// </para>
    /// </summary>
    [Serializable()]
    [System.ComponentModel.Browsable(true)]
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Always)]
    public class InitiateTestModeProcedureEnable : BaseActionStep
    {
        #region Nested_Type
        /// <summary>
        /// Test mode engineering to use in an emergency attach.
        /// </summary>
        public enum UETestLoopModeTypeEnum
        {
            /// <summary>
            /// Use test mode A
            /// </summary>
            UETestLoopMode_A = 0,
            /// <summary>
            /// Use test mode B
            /// </summary>
            UETestLoopMode_B = 1,
            /// <summary>
            /// Use test mode C
            /// </summary>
            UETestLoopMode_C = 2
        }
        #endregion
        #region DataMember
        [NonSerialized]
        internal NAS NASRef;
        /// <summary>
        /// The mode type and the activate flag share one dirty bit, m_IsActivate_IsDirty. They are
        /// always sent together in one call.
        /// </summary>
        UETestLoopModeTypeEnum m_UETestLoopModeType;
        bool m_IsActivate;
        bool m_IsActivate_IsDirty;

        /// <summary>
        /// Unlike the configuration steps, this starts clean. Invoke on a fresh object sends
        /// nothing until a property is set.
        /// </summary>
        protected override void InitializeVars()
        {
            m_UETestLoopModeType = UETestLoopModeTypeEnum.UETestLoopMode_A;
            m_IsActivate = false;
            SetDirtyBits(false);
        }

        internal void SetDirtyBits(bool DirtyBitState)
        {
            m_IsActivate_IsDirty = DirtyBitState;
        }
        #endregion
        #region Method
        /// <summary>
        ///  Initialize the InitiateTestModeProcedureEnable object
        /// </summary>
        /// <param name="instance">LTE instance</param>
        public InitiateTestModeProcedureEnable(NAS instance)
        {
            NASRef = instance;
            InitializeVars();
        }

        /// <summary>
        /// <para>Get or set custom UEs test loop mode for emergency attach type.</para>
        /// <para>To configure a test mode, set the UE test mode type (UE Test Loop mode A or UE Test Loop mode C) and
        /// this feature can be enable (True) or disable (False).
        /// </para> 
        /// </summary>
        public UETestLoopModeTypeEnum UETestLoopModeType
        {
            get
            {
                return m_UETestLoopModeType;
            }
            set
            {
                m_UETestLoopModeType = value;
                // Changing only the mode type still triggers a send, and it sends the current
                // IsActivate value with it.
                m_IsActivate_IsDirty = true;
            }
        }

        /// <summary>
        /// <para>Get or set custom UEs test loop mode for emergency attach flag state.</para>
        /// <para>To configure a test mode, set a UE test mode type (UE Test Loop mode A or UE Test Loop mode C) 
        /// and this feature can be enable (True) or disable (False).
        /// </para> 
        /// </summary>
        public bool IsActivate
        {
            get
            {
                return m_IsActivate;
            }
            set
            {
                m_IsActivate = value;
                m_IsActivate_IsDirty = true;
            }
        }

        /// <summary>
        /// <para>For UE emergency attach, during test mode, there are two ways to
        /// engineer the test mode signaling: UE Test Loop mode A or UE Test Loop mode C.</para>
        /// <para>To configure a test mode, set a UE test mode type (UE Test Loop mode A or UE Test Loop mode C) and
        /// this feature can be enable (True) or disable (False).
        /// </para> 
        /// </summary>
        public override DLSResultEnum Invoke()
        {
            DLSResultEnum status = DLSResultEnum.DLS_ERROR;
            try
            {
                // The emulator object is read from the instrument wrapper's m_eAAObj. A wrong
                // instrument type throws InvalidCastException, which is wrapped below.
                eAirAccess.API.eAirAccessAPI eAAObj =
                    ((DevelopmentLibraryServices.Instruments.CeAirAccess)(NASRef.LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR])).m_eAAObj;

                // The trace line is written even when nothing is dirty and no call is made.
                DLSMain.InstrumentAPITrace("eAA.LTE.NAS.InitiateTestModeProcedureEnable", m_IsActivate, m_UETestLoopModeType);
                if (m_IsActivate_IsDirty)
                {
                    m_IsActivate_IsDirty = false;
                    // The cast maps by number, so the MME call receives A as 0, B as 1 and C as 2.
                    eAAObj.CoreNetwork.MME[0].ActivateUETestModeDuringAttach(m_IsActivate, (eAirAccess.eS1Structures.UETestLoopModeType)m_UETestLoopModeType);
                    // Success is set only when a call was made. A repeat Invoke with no property
                    // change returns DLS_ERROR without throwing.
                    status = DLSResultEnum.DLS_SUCCESS;
                }
            }
            catch (Exception ex)
            {
                // Any failure, including the cast or the MME call, is rethrown wrapped in a
                // DLSException.
                throw new DLSException(ex);
            }
            return status;
        }
        #endregion

    }
}
