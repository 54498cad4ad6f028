/*
 * Stores an AGCH custom pattern for the WCDMA cell's Node B and, on Commit, sends it to the
 * network emulator's RNC and may then activate it for a live call. The property setters
 * range-check their input and raise one shared dirty flag; InitializeVars loads a default pattern
 * and raises the flag, so the first Commit sends it. Commit converts the stored strings to bytes
 * through AGCHPattern and calls SetAGCHCustomPattern only while the flag is set, then calls
 * ActivateMACeCustomPattern whenever a connected data, streaming or video call has call-processing
 * state NONE. When the emulator is not under AAHS control, Commit returns success without touching
 * the instrument.
 */
using System;
using System.Runtime.InteropServices;
using AirAccessHSLib;
namespace DevelopmentLibraryServices.SS.UMTS.WCDMA.Cell
{
    /// <summary>
    /// Class ConfigureAGCHCustomPattern.
    /// </summary>
    [Serializable, ClassInterface(ClassInterfaceType.AutoDual)]
    public class ConfigureAGCHCustomPattern : BaseConfigurationStep
    {
        [NonSerialized]
        private Cell CellRef = null;
        private Int32 m_AGCHPatternLength;
        private Int32 m_AGCHRepetitionCount;
        private Int32 m_AGCHTransmitInterval;
        private String[] m_AGCHPatternStringArray;
        private Boolean m_AGCHPattern_IsDirty;
        /// <summary>
        /// Fixed at 1 by InitializeVars with no public setter; it is cast to
        /// AAHS_EDCH_PATTERN_SCOPE_ENUM when sent.
        /// </summary>
        private Int32 m_PatternScope;
        /// <summary>
        /// Frame number passed to ActivateMACeCustomPattern; it stays at the -1 set by
        /// InitializeVars.
        /// </summary>
        private Int32 m_FrameNum;
        /// <summary>
        /// Set/Get AGCH Custom Pattern Length Configuration Value
        /// </summary>
        public Int32 AGCHPatternLength 
        {
            get
            {
                return m_AGCHPatternLength;
            }

            set
            {
                // Accepts 0 to 16, the size of the pattern array; a rejected value leaves the
                // stored length and the dirty flag untouched.
                if (value < 0 || value > 16)
                   throw new DLSError("Invalid Pattern Length (Value should be in the range 0 - 16). Current value is " + m_AGCHPatternLength.ToString());
                m_AGCHPatternLength = value;
                m_AGCHPattern_IsDirty = true;
            }
        }
        /// <summary>
        /// Set/Get AGCH Custom Pattern Repetition Count Configuration Value
        /// </summary>
        public Int32 AGCHRepetitionCount 
        { 
            get
            {
                return m_AGCHRepetitionCount;
            }

            set
            {
                // An Int32 can never exceed Int32.MaxValue, so only values below -1 are rejected;
                // -1 is the default set by InitializeVars.
                if (value < -1 || value > Int32.MaxValue)
                    throw new DLSError("Invalid Repetition Count (Value should be in the range -1 to 2147483647). Current value is " + m_AGCHRepetitionCount.ToString());
                m_AGCHRepetitionCount = value;
                m_AGCHPattern_IsDirty = true;
            }
        }
        /// <summary>
        /// Set/Get AGCH Custom Pattern Transmit Interval Configuration Value
        /// </summary>
        public Int32 AGCHTransmitInterval
        {
            get
            {
                return m_AGCHTransmitInterval;
            }

            set
            {
                // Only the lower bound can fail, so zero and negative intervals throw.
                if (value < 1 || value > Int32.MaxValue)
                    throw new DLSError("Invalid Transmit Interval (Value should be in the range 1 to 2147483647). Current value is " + m_AGCHTransmitInterval.ToString());
                m_AGCHTransmitInterval = value;
                m_AGCHPattern_IsDirty = true;
            }
        }
        /// <summary>
        /// Set/Get AGCH Custom Pattern String Array Configuration Value
        /// </summary>
        public String[] AGCHPatternStringArray 
        { 
            // Returns the internal array itself, so editing its elements changes the stored
            // pattern without raising the dirty flag; such edits are sent only when something else
            // marks the pattern dirty.
            get
            {
                return m_AGCHPatternStringArray;
            }

            set
            {
                // A null array throws NullReferenceException from GetLength before any range
                // check.
                if (value.GetLength(0) > 16)
                { throw new DLSError("Maximum length of the AGCH pattern is 16. The current value is " + value.GetLength(0)); }
                if (value.GetLength(0) > 0)
                {
                  // Copies into the existing 16-slot array instead of replacing it: slots past the
                  // new array's length keep their earlier strings, and an empty array changes
                  // nothing but still marks the pattern dirty. Example: setting {"5","6"} over the
                  // default leaves 5, 6 followed by 14 DTX entries.
                  for (Int32 iPatternArray = 0; iPatternArray < value.GetLength(0); iPatternArray++)
                  {
                     m_AGCHPatternStringArray[iPatternArray] = value[iPatternArray];
                  }
                }
                m_AGCHPattern_IsDirty = true;
            }
        }

        /// <summary>
        /// Instantiates a new ConfigureAGCHCustomPattern instance
        /// </summary>
        public ConfigureAGCHCustomPattern(Cell instance)
             {
                CellRef = instance;
                 InitializeVars();
             }

       

        /// <summary>
        /// Resets variables to the default value
        /// </summary>
        protected override void InitializeVars()
        {
            m_PatternScope = 1;
            m_AGCHPatternLength = 1;
            m_AGCHRepetitionCount = -1;
            m_AGCHTransmitInterval = 5;
            // Default pattern has index 17 in the first slot and DTX in the other 15, with a
            // pattern length of 1.
            m_AGCHPatternStringArray = new string[] { "17","DTX","DTX","DTX","DTX","DTX","DTX","DTX","DTX","DTX","DTX","DTX","DTX","DTX","DTX","DTX" };
            m_FrameNum = -1;
            // Raises the dirty flag so the first Commit sends these defaults.
            SetDirtyBits(true);

        }

        /// <summary>
        /// sets the DirtyBit state
        /// </summary>
        /// <param name="DirtyBitState">bool</param>
        internal void SetDirtyBits(Boolean DirtyBitState)
        {
           m_AGCHPattern_IsDirty = true;
        }

        /// <summary>
        /// Commit the Settings
        /// </summary>
        public override DLSResultEnum Commit()
        {
            DLSResultEnum retValue = DLSResultEnum.DLS_ERROR;
            try
            {
                AAHSWrapper objAAHS = (AAHSWrapper)CellRef.WCDMARef.UMTSRef.DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_SR3420_NETWORK_EMULATOR);
                // Under any other control application nothing is sent and the dirty flag stays
                // set.
                if (objAAHS.m_ControlApp != AAHSWrapper.AAHSControlApplicationEnum.AAHS)
                {
                    return DLSResultEnum.DLS_SUCCESS;
                }
                AirAccessHSAPI AAHSObj = (AirAccessHSAPI)objAAHS.AAHS;
                AirAccessHSRNCAPI RNCObj = (AirAccessHSRNCAPI)objAAHS.RNC;
                Int32 iNodeBIndex = CellRef.GetAANodeBIndex();
                
                DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "NodeBIndex is " + iNodeBIndex);

                if (m_AGCHPattern_IsDirty)
                {
                    // A string that is neither DTX nor a number throws here and surfaces as the
                    // DLSError below, leaving the flag set.
                    AGCHPattern objAGCHPattern = new AGCHPattern(m_AGCHPatternStringArray);
                    DLSLogging.InstrumentTrace("AAHS.CN.RNC[1].NodeB[" + iNodeBIndex.ToString() + "].SetAGCHCustomPattern", m_AGCHRepetitionCount, m_AGCHTransmitInterval, m_PatternScope, m_AGCHPatternLength, m_AGCHPatternStringArray);
                    RNCObj.NodeB[(Object)iNodeBIndex].SetAGCHCustomPattern((Int32)m_AGCHRepetitionCount, (Int32)m_AGCHTransmitInterval, (AAHS_EDCH_PATTERN_SCOPE_ENUM)m_PatternScope, (Int32)m_AGCHPatternLength, (object)objAGCHPattern.PatternString);
                    // Cleared only after the instrument call returns, so a failed send is retried
                    // on the next Commit.
                    m_AGCHPattern_IsDirty = false;
                }
                
                //Send the MAC-e AGCH indication
                AAHS_CALL_TYPES_ENUM sCallType = (AAHS_CALL_TYPES_ENUM)0;
                // This activation does not depend on the dirty flag: it runs on every Commit while
                // these call-state conditions hold, and only for the listed call types.
                if ((AAHSObj.GetCallState() == AAHS_CALL_STATE_ENUM.AAHS_CALL_STATE_CONNECTED) && (AAHSObj.GetCallProcessingState() == AAHS_CALL_PROCESSING_STATE_ENUM.CALLPROCSTATE_NONE))
                {
                    sCallType = AAHSObj.GetCallType();
                    if (sCallType == AAHS_CALL_TYPES_ENUM.AAHS_CALL_DATA ||
                    sCallType == AAHS_CALL_TYPES_ENUM.AAHS_CALL_DATA_MOBILE_ORIG ||
                    sCallType == AAHS_CALL_TYPES_ENUM.AAHS_CALL_DATA_MOBILE_TERM ||
                    sCallType == AAHS_CALL_TYPES_ENUM.AAHS_CALL_PS_STREAM ||
                    sCallType == AAHS_CALL_TYPES_ENUM.AAHS_CALL_VIDEO_CS ||
                    sCallType == AAHS_CALL_TYPES_ENUM.AAHS_CALL_VIDEO_CSPS)
                    {
                        DLSLogging.InstrumentTrace("AAHS.CN.RNC[1].NodeB[" + iNodeBIndex.ToString() + "].ActivateMACeCustomPattern", m_FrameNum);
                        RNCObj.NodeB[(Object)iNodeBIndex].ActivateMACeCustomPattern(m_FrameNum);
                    }
                }
                retValue = DLSResultEnum.DLS_SUCCESS;

            }
            catch (Exception exp)
            {
                // The original exception is kept as the inner exception.
                throw new DLSError("Error in configuring the AGCH Custom Pattern Parameters", exp);
            }
            return retValue;
        }
      
        /// <summary>
        /// Commits the Settings with AGCH Custom Pattern Attributes
        /// </summary>
        /// <param name="RepetitionCount">Int32</param>
        /// <param name="TransmitInterval">Int32</param>
        /// <param name="PatternLength">Int32</param>
        /// <param name="PatternStringArray">String[]</param>
        /// <returns>DLSResultEnum</returns>
        public DLSResultEnum Commit(Int32 RepetitionCount, Int32 TransmitInterval, Int32 PatternLength, String[] PatternStringArray)
        {
            // The setters validate in this order, so an invalid argument throws before Commit and
            // leaves the earlier arguments already stored and marked dirty.
            AGCHRepetitionCount = RepetitionCount;
            AGCHTransmitInterval = TransmitInterval;
            AGCHPatternLength = PatternLength;
            AGCHPatternStringArray = PatternStringArray;
            return Commit();
        }

    }
    [Serializable]
    public class AGCHPattern
    { 
        /// <summary>
        /// Size of Pattern, PatternString and the default pattern.
        /// </summary>
        private const int AGCH_PATTERN_COUNT = 16;
        /// <summary>
        /// The pattern as bytes
        /// </summary>
        public byte[] PatternString;
        //DTX -63
        private int GetAGCHPatternIndex(string sAGCHPattern)
        {
            // Any other text is parsed as a decimal integer; Convert.ToInt32 throws
            // FormatException for non-numeric text and returns 0 for null.
            if (sAGCHPattern == "DTX")
                return 63;
            else
                return Convert.ToInt32(sAGCHPattern);
        }
        /// <summary>
        /// The pattern as indices
        /// </summary>
        public int[] Pattern = new int[AGCH_PATTERN_COUNT];
        /// <summary>
        /// The default pattern
        /// </summary>
        public string[] DefaultPattern = new string[] { "17", "DTX", "DTX", "DTX", "DTX", "DTX", "DTX", "DTX", "DTX", "DTX", "DTX", "DTX", "DTX", "DTX", "DTX", "DTX" };
       //constructors
        /// <summary>
        /// Creates the default pattern
        /// </summary>
        public AGCHPattern()
        {
            PatternString = new byte[AGCH_PATTERN_COUNT];
            for(int i=0;i < DefaultPattern.Length ;i++)
                Pattern[i] = GetAGCHPatternIndex(DefaultPattern[i]);
            PatternString = ConvertIntArrayToByteArray(Pattern);
        }
        /// <summary>
        /// Creates a pattern from the given values
        /// </summary>
        /// <param name="UpdatedPattern"></param>
        public AGCHPattern(string[] UpdatedPattern)
        {
            PatternString = new byte[AGCH_PATTERN_COUNT];
            // Slots past the input length stay 0, and an input longer than 16 throws
            // IndexOutOfRangeException; ConfigureAGCHCustomPattern always passes its 16-slot
            // array.
            for (int i = 0; i < UpdatedPattern.Length; i++)
                Pattern[i] = GetAGCHPatternIndex(UpdatedPattern[i]);
            PatternString = ConvertIntArrayToByteArray(Pattern);
        }
        private byte[] ConvertIntArrayToByteArray(int[] iArray)
        { 
            byte[] byteArray=new byte[iArray.Length];
            // Each int is cast to byte, keeping its low 8 bits in an unchecked context: 63 stays
            // 63, while 300 would become 44.
            for(int index=0;index<byteArray.Length;index++)
               byteArray[index] =(byte) iArray[index];

                return byteArray;
        }

    }

}
