using System;
using AirAccessHSLib;
using System.Runtime.InteropServices;

namespace DevelopmentLibraryServices.SS.UMTS.WCDMA.Cell
{
    /// <summary>
    /// Provides the MACe Scheduler Configuration Step Class
    /// </summary>
    [Serializable]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    public class ConfigureMACeScheduler : BaseConfigurationStep
    {
        /// <summary>
        /// The cell link is not serialized, so a deserialized step has a null CellRef and Commit
        /// fails inside its try, which surfaces as a DLSError.
        /// </summary>
        [field: NonSerializedAttribute()]
        private Cell CellRef = null;

        #region MACe Scheduler Private Members

        /// <summary>
        /// Settings are split into three groups, each with its own dirty flag, because each group
        /// is sent by a separate NodeB call in Commit.
        /// </summary>
        private EDCHChannelizationCodeEnum m_EDCHChannelizationCode;
        private EDCHTTIEnum m_EDCHTTI;
        private MACePDUSizeEnum m_MACePDUSize;
        /// <summary>
        /// Covers channelization code, TTI and PDU size; set by their setters and cleared only
        /// after SetEDCHParams succeeds.
        /// </summary>
        private bool m_EDCHParams_IsDirty;
        private HappyBitDelayEnum m_HappyBitDelay;
        private int m_SchedInfoPO;
        /// <summary>
        /// Covers happy bit delay and scheduling info power offset, sent together through
        /// SetMACeFeedbackParams.
        /// </summary>
        private bool m_MACeFeedbackParams_IsDirty;
        private PeriodicitySIEnum m_PeriodicitySI;
        private PunctureLimitEnum m_PunctureLimit;
        private int m_ThreeStepIndThreshold;
        private int m_TwoStepIndThreshold;
        /// <summary>
        /// Covers puncture limit, SI periodicity and both step thresholds, sent together as one
        /// packed structure through SetMACeParams.
        /// </summary>
        private bool m_MACeUEParams_IsDirty;
        #endregion
        
        #region MACe Scheduler Public Enumerations

        /// <summary>
        /// Provides the Channelization Code Enumerations
        /// </summary>
        public enum EDCHChannelizationCodeEnum
        {
            /// <summary>
            /// SF4
            /// </summary>
            EDCH_CHANNELIZATION_CODE_SF4 = 0,
            /// <summary>
            /// 2 * SF4 
            /// </summary>
            EDCH_CHANNELIZATION_CODE_2_SF4 = 1,
            /// <summary>
            /// 2 * SF2
            /// </summary>
            EDCH_CHANNELIZATION_CODE_2_SF2 = 2,
            /// <summary>
            /// 2 * SF2 + 2 * SF4
            /// </summary>
            EDCH_CHANNELIZATION_CODE_2_SF2_2_SF4 = 3
        }

        /// <summary>
        /// Provides the TTI enumerations
        /// </summary>
        public enum EDCHTTIEnum
        {
            /// <summary>
            /// 2ms TTI
            /// </summary>
            EDCH_TTI_2ms = 0,
            /// <summary>
            /// 10ms TTI
            /// </summary>
            EDCH_TTI_10ms = 1
        }

        /// <summary>
        /// Provides the Happy bit Delay enumerations
        /// </summary>
        public enum HappyBitDelayEnum
        {
            /// <summary>
            /// 2 millisec Delay
            /// </summary>
            HAPPY_BIT_DELAY_2MSEC = 0,
            /// <summary>
            /// 10 millisec Delay
            /// </summary>
            HAPPY_BIT_DELAY_10MSEC = 1,
            /// <summary>
            /// 20 millisec Delay
            /// </summary>
            HAPPY_BIT_DELAY_20MSEC = 2,
            /// <summary>
            /// 50 millisec Delay
            /// </summary>
            HAPPY_BIT_DELAY_50MSEC = 3,
            /// <summary>
            /// 100 millisec Delay
            /// </summary>
            HAPPY_BIT_DELAY_100MSEC = 4,
            /// <summary>
            /// 200 millisec Delay
            /// </summary>
            HAPPY_BIT_DELAY_200MSEC = 5,
            /// <summary>
            /// 500 millisec
            /// </summary>
            HAPPY_BIT_DELAY_500MSEC = 6,
            /// <summary>
            /// 1000 millisec Delay
            /// </summary>
            HAPPY_BIT_DELAY_1000MSEC = 7
        }

        /// <summary>
        /// Provides the MACe PDU size enumerations
        /// </summary>
        public enum MACePDUSizeEnum
        {
            /// <summary>
            /// PDU Size = 336 bits
            /// </summary>
            MACe_PDU_Size_336 = 336,
            /// <summary>
            /// PDU Size = 656 bits.
            /// </summary>
            MACe_PDU_Size_656 = 656
        }

        /// <summary>
        /// Provides the Periodicity enumerations
        /// </summary>
        public enum PeriodicitySIEnum
        {
            /// <summary>
            /// Periodicty of TTI
            /// </summary>
            SI_EDCH_TTI = 0,
            /// <summary>
            /// Periodicity of 4 millisec
            /// </summary>
            SI_4_MS  = 1,
            /// <summary>
            /// Periodicity of 10 millisec
            /// </summary>
            SI_10_MS = 2,
            /// <summary>
            /// Periodicity of 20 millisec
            /// </summary>
            SI_20_MS = 3,
            /// <summary>
            /// Periodicity of 50 millisec
            /// </summary>
            SI_50_MS = 4,
            /// <summary>
            /// Periodicity of 100 millisec
            /// </summary>
            SI_100_MS = 5,
            /// <summary>
            /// Periodicity of 200 millisec
            /// </summary>
            SI_200_MS = 6,
            /// <summary>
            /// Periodicity of 500 millisec
            /// </summary>
            SI_500_MS = 7,
            /// <summary>
            /// Periodicity of 1000 millisec
            /// </summary>
            SI_1000_MS = 8
        }

        /// <summary>
        /// Provides the Puncture limit enumerations
        /// </summary>
        public enum PunctureLimitEnum
        {
            /// <summary>
            /// Puncture limit of 0.44
            /// </summary>
            PUNCTURE_LIMIT_0P44 = 1,
            /// <summary>
            /// Puncture limit of 0.48
            /// </summary>
            PUNCTURE_LIMIT_0P48 = 2,
            /// <summary>
            /// Puncture limit of 0.52
            /// </summary>
            PUNCTURE_LIMIT_0P52 = 3,
            /// <summary>
            /// Puncture limit of 0.56
            /// </summary>
            PUNCTURE_LIMIT_0P56 = 4,
            /// <summary>
            /// Puncture limit of 0.60
            /// </summary>
            PUNCTURE_LIMIT_0P60 = 5,
            /// <summary>
            /// Puncture limit of 0.64
            /// </summary>
            PUNCTURE_LIMIT_0P64 = 6,
            /// <summary>
            /// Puncture limit of 0.68
            /// </summary>
            PUNCTURE_LIMIT_0P68 = 7,
            /// <summary>
            /// Puncture limit of 0.72
            /// </summary>
            PUNCTURE_LIMIT_0P72 = 8,
            /// <summary>
            /// Puncture limit of 0.76
            /// </summary>
            PUNCTURE_LIMIT_0P76 = 9,
            /// <summary>
            /// Puncture limit of 0.80
            /// </summary>
            PUNCTURE_LIMIT_0P80 = 10,
            /// <summary>
            /// Puncture limit of 0.84
            /// </summary>
            PUNCTURE_LIMIT_0P84 = 11,
            /// <summary>
            /// Puncture limit of 0.88
            /// </summary>
            PUNCTURE_LIMIT_0P88 = 12,
            /// <summary>
            /// Puncture limit of 0.92
            /// </summary>
            PUNCTURE_LIMIT_0P92 = 13,
            /// <summary>
            /// Puncture limit of 0.96
            /// </summary>
            PUNCTURE_LIMIT_0P96 = 14,
            /// <summary>
            /// Puncture limit of 1.00
            /// </summary>
            PUNCTURE_LIMIT_1P00 = 15
        }
        #endregion

        #region MACe Scheduler Public Properties

        /// <summary>
        /// Gets or Sets the Channelization Code Set
        /// </summary>
        public EDCHChannelizationCodeEnum EDCHChannelizationCode
        {
            get 
            { 
                return m_EDCHChannelizationCode; 
            }
            set 
            { 
                m_EDCHChannelizationCode = value;
                // Marking this group dirty means the next Commit refuses to run while any voice or
                // data call is active.
                m_EDCHParams_IsDirty = true;
            }
        }

        /// <summary>
        /// Gets or Sets the EDCH TTI Length
        /// </summary>
        public EDCHTTIEnum EDCHTTI
        {
            get 
            {
                return m_EDCHTTI; 
            }
            set 
            { 
                m_EDCHTTI = value;
                m_EDCHParams_IsDirty = true;
            }
        }

        /// <summary>
        /// Gets or Sets the MACe PDU Size
        /// </summary>
        public MACePDUSizeEnum MACePDUSize
        {
            get 
            { 
                return m_MACePDUSize; 
            }
            set 
            { 
                m_MACePDUSize = value;
                m_EDCHParams_IsDirty = true;
            }
        }        

        /// <summary>
        /// Gets or Sets the Happy Bit Delay
        /// </summary>
        public HappyBitDelayEnum HappyBitDelay
        {
            get 
            { 
                return m_HappyBitDelay; 
            }
            set 
            { 
                m_HappyBitDelay = value;
                m_MACeFeedbackParams_IsDirty = true;
            }
        }

        /// <summary>
        /// Gets or Sets the Scheduler Info Power Offset
        /// </summary>
        public int SchedInfoPO
        {
            get 
            { 
                return m_SchedInfoPO; 
            }
            set 
            {
                // The check runs before assignment, so a rejected value leaves the old one in
                // place; the message reports that old value, not the rejected one.
                if ((value < 0)||(value > 6))
                    throw new DLSError("Invalid Scheduler Info Power Offset (Value should be in the range 0 - 6 dB). Current value is " + m_SchedInfoPO.ToString());
                
                m_SchedInfoPO = value;
                m_MACeFeedbackParams_IsDirty = true;
            }
        }

        /// <summary>
        /// Gets or Sets Puncture Limit
        /// </summary>
        public PunctureLimitEnum PunctureLimit
        {
            get 
            { 
                return m_PunctureLimit; 
            }
            set 
            { 
                m_PunctureLimit = value;
                m_MACeUEParams_IsDirty = true;
            }
        }

        /// <summary>
        /// Gets or Sets Periodicity SI
        /// </summary>
        public PeriodicitySIEnum PeriodicitySI
        {
            get 
            { 
                return m_PeriodicitySI; 
            }
            set 
            { 
                m_PeriodicitySI = value;
                m_MACeUEParams_IsDirty = true;
            }
        }

        /// <summary>
        /// Gets or Sets Three Step Index Threshold
        /// </summary>
        public int ThreeStepIndThreshold
        {
            get 
            { 
                return m_ThreeStepIndThreshold; 
            }
            set 
            {
                // Accepted range is 0 to 37 inclusive; a rejected value leaves the stored
                // threshold and its dirty flag unchanged.
                if ((value < 0) || (value > 37))
                    throw new DLSError("Invalid Three Step Index Threshold (Value should be in the range 0 - 37). Current value is " + m_ThreeStepIndThreshold.ToString());

                m_ThreeStepIndThreshold = value;
                m_MACeUEParams_IsDirty = true;
            }
        }

        /// <summary>
        /// Gets or Sets Two Step Index Threshold
        /// </summary>
        public int TwoStepIndThreshold
        {
            get 
            { 
                return m_TwoStepIndThreshold; 
            }
            set 
            {
                // Same 0 to 37 range as the three step threshold; the message text names the three
                // step threshold but guards this property.
                if ((value < 0) || (value > 37))
                    throw new DLSError("Invalid Three Step Index Threshold (Value should be in the range 0 - 37). Current value is " + m_TwoStepIndThreshold.ToString());

                m_TwoStepIndThreshold = value;
                m_MACeUEParams_IsDirty = true;
            }
        }        
        #endregion

        #region MACe Scheduler Class Constructors

        /// <summary>
        /// Constructor for MACe Configuration 
        /// </summary>
        /// <param name="instance">Reference Pointer to the cell <see cref="Cell"/></param>
        public ConfigureMACeScheduler(Cell instance)
        {
            CellRef = instance;
            InitializeVars();
        }

        #endregion

        #region MACe Scheduler Initialize Function

        /// <summary>
        /// Initializes the class vars
        /// </summary>
        override protected void InitializeVars()
        {
            // Defaults are marked dirty below, so the first Commit pushes all three groups to the
            // NodeB even if no property was set.
            m_EDCHChannelizationCode = EDCHChannelizationCodeEnum.EDCH_CHANNELIZATION_CODE_2_SF2;
            m_EDCHTTI = EDCHTTIEnum.EDCH_TTI_10ms;
            m_MACePDUSize = MACePDUSizeEnum.MACe_PDU_Size_656;

            m_HappyBitDelay = HappyBitDelayEnum.HAPPY_BIT_DELAY_100MSEC;
            // Power offset is in dB and must stay within the 0 to 6 range enforced by the
            // SchedInfoPO setter.
            m_SchedInfoPO = 3;  //dB

            m_PunctureLimit = PunctureLimitEnum.PUNCTURE_LIMIT_0P44;
            m_PeriodicitySI = PeriodicitySIEnum.SI_1000_MS;

            m_ThreeStepIndThreshold = 9;
            m_TwoStepIndThreshold = 18;

            SetDirtyBits(true);
        }
        #endregion

        #region MACe Scheduler DirtyBit Function
        /// <summary>
        /// Passing false marks the stored values as already applied, so Commit skips every group
        /// until a property changes.
        /// </summary>
        internal void SetDirtyBits(bool DirtyBitState)
        {
            m_EDCHParams_IsDirty = DirtyBitState;
            m_MACeFeedbackParams_IsDirty = DirtyBitState;
            m_MACeUEParams_IsDirty = DirtyBitState;
        }
        #endregion

        #region MACe Scheduler Commit Functions

        /// <summary>
        /// Implements the MACe Scheduler Mode Configuration
        /// </summary>
        /// <returns>An enumeration for success/failure</returns>
        override public DLSResultEnum Commit()
        {
            DLSResultEnum RetVal = DLSResultEnum.DLS_ERROR;

            try
            {
                // The handle is fetched on each Commit rather than cached, so it follows whichever
                // instrument the platform currently holds.
                AAHSWrapper Handle = (AAHSWrapper)CellRef.WCDMARef.UMTSRef.DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_SR3420_NETWORK_EMULATOR);
                IAirAccessHSRNCAPI TempRNCHandle = (IAirAccessHSRNCAPI)Handle.RNC;
                int NodeBIndex = CellRef.GetAANodeBIndex();

                DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "NodeBIndex is " + NodeBIndex);

                // Only this group is blocked by an active call; feedback and UE parameter groups
                // are still sent during a call.
                if (m_EDCHParams_IsDirty)
                {
                    //- Do not allow the Change of the scheduler when any type of call is in progress  
                    if (CellRef.WCDMARef.CallState.VoiceCallActive)
                    {
                        throw new DLSError("Active 3G Voice Call found. No call may be active while setting the MACe Scheduler Mode. ");
                    }

                    if (CellRef.WCDMARef.CallState.DataCallActive)
                    {
                        throw new DLSError("Active Data Call found. No call may be active while setting the MACe Scheduler Mode.");
                    }

                    DLSLogging.InstrumentTrace("AAHS.CN.RNC[1].NodeB[" + NodeBIndex.ToString() + "].SetEDCHParams", m_EDCHChannelizationCode, m_EDCHTTI, m_MACePDUSize);
                    // The PDU size enum values are the sizes in bits, so the cast passes 336 or
                    // 656 directly.
                    TempRNCHandle.NodeB[NodeBIndex].SetEDCHParams(m_EDCHChannelizationCode, m_EDCHTTI, (int)m_MACePDUSize);
                    // Each flag is cleared right after its own call, so if a later group throws,
                    // earlier groups are not resent on retry.
                    m_EDCHParams_IsDirty = false;
                }

                if (m_MACeFeedbackParams_IsDirty)
                {
                    DLSLogging.InstrumentTrace("AAHS.CN.RNC[1].NodeB[" + NodeBIndex.ToString() + "].SetMACeFeedbackParams", m_HappyBitDelay, m_SchedInfoPO);
                    // Argument order is offset then delay here, the reverse of the trace line
                    // above.
                    TempRNCHandle.NodeB[NodeBIndex].SetMACeFeedbackParams(m_SchedInfoPO, m_HappyBitDelay);
                    m_MACeFeedbackParams_IsDirty = false;
                }

                if (m_MACeUEParams_IsDirty)
                {
                    AAHS_STRUCT_MAC_E_PARAMS_V1 MACeParams = new AAHS_STRUCT_MAC_E_PARAMS_V1();

                    MACeParams.two_step_index_threshold = m_TwoStepIndThreshold;
                    MACeParams.three_step_index_threshold = m_ThreeStepIndThreshold;
                    MACeParams.pl_non_max = (int)m_PunctureLimit;
                    MACeParams.si_periodicity = (int)m_PeriodicitySI;

                    //Convert the structure to byte array
                    byte[] buffer1 = new byte[Marshal.SizeOf(MACeParams)];
                    // The structure is marshalled to unmanaged memory and copied back to obtain
                    // its native byte layout, which is passed as a byte array.
                    IntPtr buffer2 = Marshal.AllocHGlobal(Marshal.SizeOf(MACeParams));
                    Marshal.StructureToPtr(MACeParams, buffer2, false);
                    Marshal.Copy(buffer2, buffer1, 0, Marshal.SizeOf(MACeParams));
                    // Freed only on the normal path; if StructureToPtr or Copy throws, this
                    // unmanaged block is not released.
                    Marshal.FreeHGlobal(buffer2);
                    
                    AAHS_BOOL AddChanges = AAHS_BOOL.AAHS_TRUE;
                    object parameter = new object();
                    parameter = buffer1;

                    // The NodeB call takes a two element object array: the add changes flag first,
                    // then the packed structure bytes.
                    object[] parameters = new object[] { AddChanges, parameter };

                    DLSLogging.InstrumentTrace("AAHS.CN.RNC[1].NodeB[" + NodeBIndex.ToString() + "].SetMACeParams", m_TwoStepIndThreshold, m_ThreeStepIndThreshold, m_PunctureLimit, m_PeriodicitySI);
                    TempRNCHandle.NodeB[NodeBIndex].SetMACeParams(parameters);
                    m_MACeUEParams_IsDirty = false;
                }

                RetVal = DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception e)
            {
                // Every failure, including the active call refusal, is rewrapped, so callers see
                // this message with the original as inner exception.
                throw new DLSError("Error in configuring the MACe Scheduler Parameters", e);
            }
            return RetVal;
        }

        /// <summary>
        /// Overloaded function for setting MACe Scheduler Parameters
        /// </summary>
        /// <param name="EDCHChannelizationCode">An enumeration of Channelization Code Values</param>
        /// <param name="EDCHTTI">An enumeration of TTI Values</param>
        /// <param name="MACePDUSize">An integer of MACe PDU Size in No of Data Bits</param>
        /// <returns>An enumeration for Success/Failure</returns>
        public DLSResultEnum Commit(EDCHChannelizationCodeEnum EDCHChannelizationCode, EDCHTTIEnum EDCHTTI, int MACePDUSize)
        {
            this.EDCHChannelizationCode = EDCHChannelizationCode;
            this.EDCHTTI = EDCHTTI;
            // Any integer is cast without checking, so a value other than 336 or 656 becomes an
            // unnamed enum value sent as is.
            this.MACePDUSize = (MACePDUSizeEnum)MACePDUSize;
            return Commit();
        }

        /// <summary>
        /// Overloaded function for setting the MACe Scheduler Parameters
        /// </summary>
        /// <param name="SchedInfoPO">An integer of Scheduling Info Power Offset</param>
        /// <param name="HappyBitDelay">An enumeration of Happy Bit Delay</param>
        /// <returns>An enumeration for Success/Failure</returns>
        public DLSResultEnum Commit(int SchedInfoPO, HappyBitDelayEnum HappyBitDelay)
        {
            // If the power offset is out of range the setter throws before the delay is stored, so
            // neither value changes.
            this.SchedInfoPO = SchedInfoPO;
            this.HappyBitDelay = HappyBitDelay;
            return Commit();
        }

        /// <summary>
        /// Overloaded function for setting the MaCe Scheduler Parameters
        /// </summary>
        /// <param name="TwoStepIndThreshold">An integer of Two Step Transmission Threshold</param>
        /// <param name="ThreeStepIndThreshold">An integer of Three Step Transmission Threshold</param>
        /// <param name="PunctureLimit">An enumeration of Puncture limit</param>
        /// <param name="PeriodicitySI">An enumeration of periodicity of SI</param>
        /// <returns>An enumeration for Success/Failure</returns>
        public DLSResultEnum Commit(int TwoStepIndThreshold, int ThreeStepIndThreshold, PunctureLimitEnum PunctureLimit, PeriodicitySIEnum PeriodicitySI)
        {
            // The two step threshold is set first; if the three step value is invalid the two step
            // value is already stored and dirty.
            this.TwoStepIndThreshold = TwoStepIndThreshold;
            this.ThreeStepIndThreshold = ThreeStepIndThreshold;
            this.PunctureLimit = PunctureLimit;
            this.PeriodicitySI = PeriodicitySI;
            return Commit();
        }
        #endregion       

    }
}
