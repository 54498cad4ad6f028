/*
 * Holds the positioning reference signal settings for one eNodeB and pushes them to the network
 * emulator. Each property setter stores its value and raises a dirty flag. Commit reads those
 * flags to decide what to translate, validate and send. Bandwidth is written by itself. Enable
 * state, power boost, I_PRS, frame count, antenna count, muting config and muting sequence all
 * travel together in one ConfigurePRS call, which is sent only when the PRS flag is dirty.
 * Validation and translation errors are thrown before any instrument call is made.
 */
using System;
using System.ComponentModel;
using DevelopmentLibraryServices;
using DevelopmentLibraryServices.Instruments;


namespace DevelopmentLibraryServices.SS.LTE.eNodeB
{   
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Serializable]
    public class PositioningReferenceSignal : BaseConfigurationStep
    {
        /*****************************************
        * Enums as per standard
        * ***************************************/
        public enum NumPRSFramesEnum
        {
            /// <summary>
            /// Commit maps these in declaration order to instrument values 0 to 3, for example SF4
            /// becomes 2.
            /// </summary>
            SF1,
            SF2,
            SF4,
            SF6,
        };
        public enum NumAntennasEnum
        {
            /// <summary>
            /// The numeric values match the instrument values Commit produces, but Commit maps them
            /// case by case rather than casting.
            /// </summary>
            Num_Antennas_1 = 1,
            Num_Antennas_2 = 2,
            Num_Antennas_4 = 4,
        };
        public enum MutingConfigEnum
        {
            /// <summary>
            /// Commit maps these in order to instrument values 0 to 4. CheckMutingPatternFormat
            /// requires a sequence length of 0, 2, 4, 8 or 16 respectively.
            /// </summary>
            None,
            p02,
            p04,
            p08,
            p016
        };

        public enum PRSBandwidthEnum
        {
            /// <summary>
            /// No Commit translation applies here: the stored value is handed straight to the
            /// instrument's PRSBandwidth property.
            /// </summary>
            PRSBandwidth_1_4MHz,
            PRSBandwidth_3MHz,
            PRSBandwidth_5MHz,
            PRSBandwidth_10MHz,
            PRSBandwidth_15MHz,
            PRSBandwidth_20MHz,
        };
        /*****************************************
        * Public Config Properties
        * Set and Get attributes
        * ***************************************/

        private NumAntennasEnum m_NumOFAntennas;
        private bool m_NumOFAntennas_IsDirty;
        public NumAntennasEnum NumAntennas
        {
            get { return m_NumOFAntennas; }
            set
            {
                m_NumOFAntennas = value;
                m_NumOFAntennas_IsDirty = true;
            }
        }
        private NumPRSFramesEnum m_NumPRSFrame;
        private bool m_NumPRSFrame_IsDirty;
        public NumPRSFramesEnum NumPRSFrames
        {
            get { return m_NumPRSFrame; }
            set
            {
                m_NumPRSFrame = value;
                m_NumPRSFrame_IsDirty = true;
            }
        }
        private MutingConfigEnum m_MutingConfig;
        private bool m_MutingConfig_IsDirty;
        public MutingConfigEnum MutingConfig
        {
            get { return m_MutingConfig; }
            set
            {
                m_MutingConfig = value;
                m_MutingConfig_IsDirty = true;
            }
        }
        private int m_IPRS;
        public int I_PRS
        {
            get { return m_IPRS; }
            set
            {
                m_IPRS = value;
                // I_PRS has no dirty flag of its own. It marks the PRS flag, so changing it causes
                // ConfigurePRS to be resent on the next Commit.
                m_IsPRSEnabled_IsDirty = true;
            }
        }
        private bool m_IsPRSEnabled;
        private bool m_IsPRSEnabled_IsDirty;
        public Boolean IsPRSEnabled
        {
            get
            {
                if (m_IsPRSEnabled_IsDirty == false)
                    return m_IsPRSEnabled; 
                return m_IsPRSEnabled;
            }
            set
            {
                m_IsPRSEnabled = value;
                // Because this flag gates ConfigurePRS, setting IsPRSEnabled, even to its current
                // value, forces a full resend of the PRS settings.
                m_IsPRSEnabled_IsDirty = true;
            }
        }
        private string m_MutingSequence;
        private bool m_MutingSequence_IsDirty;
        public string MutingSequence

        {
            get { return m_MutingSequence; }

            set
            {
                // A null value is accepted here, but CheckMutingPatternFormat reads Length and
                // would then throw if the sequence is validated.
                m_MutingSequence = value;
                m_MutingSequence_IsDirty = true;
            }
        }
        private PRSBandwidthEnum m_PRSBandwidth;
        private bool m_PRSBandwidth_IsDirty;
        public PRSBandwidthEnum PRSBandwidth
        {
            get { return m_PRSBandwidth; }
            set
            {
                m_PRSBandwidth = value;
                m_PRSBandwidth_IsDirty = true;
            }
        }

        private int m_PowerBoost;
        public int I_Powerboost
        {
            get { return m_PowerBoost; }
            set
            {
                m_PowerBoost = value;
                // Power boost has no flag of its own either; like I_PRS, it marks the PRS flag
                // dirty.
                m_IsPRSEnabled_IsDirty = true;
            }
        }

        internal PHY PHYRef = null;
        public PositioningReferenceSignal(PHY instance)
        {
            PHYRef = instance;
            InitializeVars();
        }
        protected override void InitializeVars()
        {
            // Initiating the parameters to a default value
            m_NumOFAntennas = NumAntennasEnum.Num_Antennas_1;
            // m_PRSBandwidth is not set here, so it keeps the field's zero default,
            // PRSBandwidth_1_4MHz.
            m_NumPRSFrame = NumPRSFramesEnum.SF1;
            m_MutingConfig = MutingConfigEnum.None;
            m_IPRS = 2;
            m_PowerBoost = 0;
            m_IsPRSEnabled = false;
            m_MutingSequence = "";

            // All flags start clean, so a Commit before any property is assigned sends nothing to
            // the instrument.
            this.SetDirtyBits(false);
        }
        internal void SetDirtyBits(bool DirtyBitState)
        {
            // Six flags cover eight settings, because I_PRS and power boost share the PRS flag.
            m_NumOFAntennas_IsDirty = DirtyBitState;
            m_NumPRSFrame_IsDirty = DirtyBitState;
            m_MutingConfig_IsDirty = DirtyBitState;
            m_IsPRSEnabled_IsDirty = DirtyBitState;
            m_MutingSequence_IsDirty = DirtyBitState;
            m_PRSBandwidth_IsDirty = DirtyBitState;
        }
        /// <summary>
        /// Translates the dirty fields into instrument enum values, then sends the bandwidth and
        /// PRS settings. Whenever ConfigurePRS is sent, frames, antennas and muting are translated
        /// from their stored values, so fields set earlier are kept on the instrument.
        /// </summary>
        public override DLSResultEnum Commit()
        {
            DLSResultEnum status = DLSResultEnum.DLS_ERROR;
            // The instrument lookup sits outside any try block, so a missing instrument or failed
            // cast propagates unwrapped.
            eAirAccess.API.eAirAccessAPI eAADev = ((CeAirAccess)PHYRef.eNodeBRef.LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;

            // Fallback values used when neither the matching field nor the PRS flag is dirty; they
            // correspond to SF1, one antenna and no muting.
            eAirAccessInterfaces.eAA_N_PRSEnum eAANumPRSFrames = ((eAirAccessInterfaces.eAA_N_PRSEnum)(0));
            eAirAccessInterfaces.eAANumAntennasEnum eAANumAntennas = ((eAirAccessInterfaces.eAANumAntennasEnum)(1));
            eAirAccessInterfaces.eAAPRSMutingConfigEnum eAAMutingConfig = ((eAirAccessInterfaces.eAAPRSMutingConfigEnum)(0));

            // Each translation runs when its own flag or the PRS flag is dirty. A dirty PRS flag
            // therefore translates all three settings from their stored values, not from the
            // fallbacks.
            if (m_NumOFAntennas_IsDirty == true || m_IsPRSEnabled_IsDirty == true)
            {
                switch (this.m_NumOFAntennas)
                {
                    case NumAntennasEnum.Num_Antennas_1:
                        eAANumAntennas = ((eAirAccessInterfaces.eAANumAntennasEnum)(1));
                        break;
                    case NumAntennasEnum.Num_Antennas_2:
                        eAANumAntennas = ((eAirAccessInterfaces.eAANumAntennasEnum)(2));
                        break;
                    case NumAntennasEnum.Num_Antennas_4:
                        eAANumAntennas = ((eAirAccessInterfaces.eAANumAntennasEnum)(4));
                        break;
                    default:
                        // This is reached only by values outside the declared members, for example
                        // (NumAntennasEnum)3.
                        throw new DLSException("Invalid Number of Antennas selected", m_NumOFAntennas);
                }
            }
            if (m_NumPRSFrame_IsDirty == true || m_IsPRSEnabled_IsDirty == true)
            {
                switch (this.m_NumPRSFrame)
                {
                    case NumPRSFramesEnum.SF1:
                        eAANumPRSFrames = ((eAirAccessInterfaces.eAA_N_PRSEnum)(0));
                        break;
                    case NumPRSFramesEnum.SF2:
                        eAANumPRSFrames = ((eAirAccessInterfaces.eAA_N_PRSEnum)(1));
                        break;
                    case NumPRSFramesEnum.SF4:
                        eAANumPRSFrames = ((eAirAccessInterfaces.eAA_N_PRSEnum)(2));
                        break;
                    case NumPRSFramesEnum.SF6:
                        // Example: a frame count of SF6 is sent as instrument value 3.
                        eAANumPRSFrames = ((eAirAccessInterfaces.eAA_N_PRSEnum)(3));
                        break;
                    default:
                        throw new DLSException("Invalid Number of Frames selected", m_NumPRSFrame);
                }
            }
            if (m_MutingConfig_IsDirty == true || m_IsPRSEnabled_IsDirty == true)
            {
                switch (this.m_MutingConfig)
                {
                    case MutingConfigEnum.None:
                        eAAMutingConfig = ((eAirAccessInterfaces.eAAPRSMutingConfigEnum)(0));
                        break;
                    case MutingConfigEnum.p02:
                        eAAMutingConfig = ((eAirAccessInterfaces.eAAPRSMutingConfigEnum)(1));
                        break;
                    case MutingConfigEnum.p04:
                        eAAMutingConfig = ((eAirAccessInterfaces.eAAPRSMutingConfigEnum)(2));
                        break;
                    case MutingConfigEnum.p08:
                        eAAMutingConfig = ((eAirAccessInterfaces.eAAPRSMutingConfigEnum)(3));
                        break;
                    case MutingConfigEnum.p016:
                        eAAMutingConfig = ((eAirAccessInterfaces.eAAPRSMutingConfigEnum)(4));
                        break;
                    default:
                        throw new DLSException("Invalid Muting Config selected", m_MutingConfig);
                }
            }
            // The sequence is checked only when it has been assigned since the last Commit.
            // Changing MutingConfig alone does not recheck an earlier sequence.
            if (m_MutingSequence_IsDirty == true)
            {
                DLSLogging.Trace("Configure Muting Pattern: ", m_MutingConfig, ": ", m_MutingSequence);
                // A bad sequence throws here, before the bandwidth write or ConfigurePRS, so a
                // failed validation leaves the instrument untouched.
                if (!this.CheckMutingPatternFormat())
                {
                    throw new DLSException("Invalid Muting Sequence string", m_MutingSequence);
                }
            }
            if (m_PRSBandwidth_IsDirty == true)
            {
                String Command = "Set::eAA.LTE.eNodeB[" + PHYRef.eNodeBRef.eNodeBIndex.ToString() + "].PRSBandwidth";
                DLSMain.InstrumentAPITrace(Command, m_PRSBandwidth);
                // Bandwidth is sent on its own, before ConfigurePRS, and its flag is cleared only
                // after the write returns.
                eAADev.LTE.eNodeB[PHYRef.eNodeBRef.eNodeBIndex].PRSBandwidth = m_PRSBandwidth;
                m_PRSBandwidth_IsDirty = false;
            }

            if (m_IsPRSEnabled_IsDirty == true)
            {
                // Only the PRS flag triggers this call. A change to frames, antennas or muting
                // alone is translated but not sent until I_PRS, power boost or IsPRSEnabled is set
                // again.
                SetPRSInformation(eAANumPRSFrames, eAANumAntennas, eAAMutingConfig);
            }
            // These flags are cleared only when every earlier step has succeeded. An exception
            // above leaves them dirty for the next Commit.
            m_NumPRSFrame_IsDirty = false;
            m_MutingConfig_IsDirty = false;
            m_IsPRSEnabled_IsDirty = false;
            m_MutingSequence_IsDirty = false;
            status = DLSResultEnum.DLS_SUCCESS;
            return status;
        }

        /// <summary>
        /// I_PRS is stored before committing, so the given I_PRS is what gets sent. Assigning
        /// IsPRSEnabled marks the PRS flag dirty, so this overload always resends ConfigurePRS.
        /// </summary>
        public DLSResultEnum Commit(Boolean IsPRSEnabled, int I_PRS, NumPRSFramesEnum NumFrames, NumAntennasEnum NumAntennas, MutingConfigEnum MutingConfig)
        {
            this.IsPRSEnabled = IsPRSEnabled;
            this.I_PRS = I_PRS;
            this.NumPRSFrames = NumFrames;
            this.NumAntennas = NumAntennas;
            this.MutingConfig = MutingConfig;
            return Commit();
        }

        /// <summary>
        /// Unlike the five-argument overload, this one also assigns MutingSequence, so the sequence
        /// is validated against MutingConfig before anything is sent.
        /// </summary>
        public DLSResultEnum Commit(Boolean IsPRSEnabled, int I_PRS, NumPRSFramesEnum NumFrames, NumAntennasEnum NumAntennas, MutingConfigEnum MutingConfig, String MutingSequence)
        {
            this.IsPRSEnabled = IsPRSEnabled;
            this.I_PRS = I_PRS;
            this.NumPRSFrames = NumFrames;
            this.NumAntennas = NumAntennas;
            this.MutingConfig = MutingConfig;
            this.MutingSequence = MutingSequence;
            return Commit();
        }
        private Boolean SetPRSInformation(Object eAAEnum1, Object eAAEnum2, Object eAAEnum3)
        {
            // The three arguments arrive boxed from Commit, already holding instrument enum
            // values, and are unboxed back to their enum types here.
            eAirAccessInterfaces.eAA_N_PRSEnum eAANumPRSFrames = ((eAirAccessInterfaces.eAA_N_PRSEnum)(eAAEnum1));
            eAirAccessInterfaces.eAANumAntennasEnum eAANumAntennas = ((eAirAccessInterfaces.eAANumAntennasEnum)(eAAEnum2));
            eAirAccessInterfaces.eAAPRSMutingConfigEnum eAAMutingConfig = ((eAirAccessInterfaces.eAAPRSMutingConfigEnum)(eAAEnum3));

            eAirAccess.API.eAirAccessAPI eAADev = ((CeAirAccess)PHYRef.eNodeBRef.LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;

            try
            {
                DLSLogging.Trace("eAA.LTE.eNodeB[" + PHYRef.eNodeBRef.eNodeBIndex.ToString() + "].ConfigurePRS", IsPRSEnabled, I_Powerboost, I_PRS, eAANumPRSFrames, eAANumAntennas, eAAMutingConfig, m_MutingSequence);
                // The stored muting sequence is always passed, whether or not it changed. The
                // method returns true on success and otherwise throws a DLSException that wraps
                // the instrument error.
                eAADev.LTE.eNodeB[PHYRef.eNodeBRef.eNodeBIndex].ConfigurePRS(IsPRSEnabled, I_Powerboost, I_PRS, eAANumPRSFrames, eAANumAntennas, eAAMutingConfig, m_MutingSequence);
                return true;
            }
            catch (Exception exception1)
            {
                throw new DLSException(exception1);
            }
        }
        private Boolean CheckMutingPatternFormat()
        {
            Boolean Result = true;
            // Length is read before any check, so a null sequence throws NullReferenceException
            // here.
            int Length = this.m_MutingSequence.Length;
            int Count = 0;

            // The expected length follows the muting config. For example, p04 needs exactly 4
            // characters, so "1010" passes the length check and "10" fails it.
            switch (this.m_MutingConfig)
            {
                case MutingConfigEnum.None:
                    if (Length != 0)
                        Result = false;
                    break;
                case MutingConfigEnum.p02:
                    if (Length != 2)
                        Result = false;
                    break;
                case MutingConfigEnum.p04:
                    if (Length != 4)
                        Result = false;
                    break;
                case MutingConfigEnum.p08:
                    if (Length != 8)
                        Result = false;
                    break;
                case MutingConfigEnum.p016:
                    if (Length != 16)
                        Result = false;
                    break;
                default:
                    Result = false;
                    break;
            }
            if (Result == true)
            {
                // Every character must be '0' or '1'. With p04, "0120" fails at index 2. A None
                // config with an empty string skips the loop and passes.
                for (Count = 0; Count < Length; Count++)
                {
                    if ((this.m_MutingSequence[Count] != '0') && (this.m_MutingSequence[Count] != '1'))
                    {
                        Result = false;
                        break;
                    }
                }
            }
            return Result;
        }        
    };
}
