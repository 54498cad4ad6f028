/*
 * Holds an RGCH custom pattern for one cell, sends it to the network emulator, and may then
 * activate a MAC-e custom pattern on the cell's NodeB. The property setters check ranges and set a
 * single dirty flag. Commit sends the pattern only while that flag is set, then clears it.
 * RGCHPattern turns the HOLD/UP/DOWN strings into the 16-byte code array that the instrument call
 * takes. The parameterised Commit assigns through the setters, so their checks run before anything
 * is sent.
 */
using System;
using System.Xml.Serialization;
using System.Runtime.Serialization.Formatters;
using LoggingFactory;
using System.Runtime.InteropServices;
using System.Drawing.Design;
using AirAccessHSLib;
using DevelopmentLibraryServices.Instruments;


namespace DevelopmentLibraryServices.SS.UMTS.WCDMA.Cell
{
    [Serializable]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class ConfigureRGCHCustomPattern : BaseConfigurationStep
    {
        [NonSerialized]
        private Cell CellRef = null;

        /// <summary>
        /// Number of pattern steps sent with the pattern; the setter accepts 0 to 16 inclusive,
        /// matching the 16 slots of the pattern array.
        /// </summary>
        private int m_RGCHPatternLength;
        public int RGCHPatternLength
        {
            get { return m_RGCHPatternLength; }
            set
            {
                if (value < 0 || value > 16)
                    throw new DLSError("Invalid Pattern Length (Value should be in the range 0 - 16). Current value is " + m_RGCHPatternLength);
                m_RGCHPatternLength = value;
                m_RGCHPattern_IsDirty = true;
            }
        }

        private int m_RGCHRepetitionCount;
        public int RGCHRepetitionCount
        {
            get { return m_RGCHRepetitionCount; }
            set
            {
                // Accepts -1 and any non-negative count; anything below -1 throws before the field
                // or the dirty flag changes.
                if (value < -1 || value > Int32.MaxValue)
                    throw new DLSError("Invalid Repetition Count (Value should be in the range -1 to 2147483647). Current value is " + m_RGCHRepetitionCount);
                m_RGCHRepetitionCount = value;
                m_RGCHPattern_IsDirty = true;
            }
        }

        private string[] m_RGCHPatternStringArray;
        public string[] RGCHPatternStringArray
        {
            get { return m_RGCHPatternStringArray; }
            set
            {
                // Validation runs over the whole input before any slot is copied, so a bad entry
                // leaves the stored pattern and the dirty flag untouched.
                if (value.GetLength(0) > 16)
                    throw new DLSError("Maximum length of the RGCH pattern is 16. The current value is " + value.GetLength(0));
                for (int i = 0; i < value.GetLength(0); i++)
                {
                    if (value[i] != "HOLD" && value[i] != "UP" && value[i] != "DOWN")
                        throw new DLSError("Valid values for the RGCH Pattern are HOLD, UP and DOWN. The current value is " + value[i] + " at index " + i);
                }
                if (value.GetLength(0) > 0)
                {
                    // Entries are copied into the existing 16-slot array rather than replacing it,
                    // so slots past the input's length keep their earlier values; for example,
                    // assigning { "UP", "DOWN" } over the defaults leaves UP, DOWN followed by
                    // fourteen HOLD. An empty array changes no slot but still marks the pattern
                    // dirty.
                    for (int i = 0; i < value.GetLength(0); i++)
                    {
                        m_RGCHPatternStringArray[i] = value[i];
                    }
                }
                m_RGCHPattern_IsDirty = true;
            }
        }

        /// <summary>
        /// One flag covers length, repetition count and pattern; InitializeVars sets it, so the
        /// first Commit always sends the pattern.
        /// </summary>
        private bool m_RGCHPattern_IsDirty;
        /// <summary>
        /// Set to 1 in InitializeVars and not changed elsewhere in this class; Commit casts it to
        /// AAHS_EDCH_PATTERN_SCOPE_ENUM.
        /// </summary>
        private int m_PatternScope;
        /// <summary>
        /// Passed to ActivateMACeCustomPattern and stays at -1 as set in InitializeVars.
        /// </summary>
        private int m_FrameNum;

        //constructor for instantiating parent instances
        public ConfigureRGCHCustomPattern(Cell instance)
        {
            CellRef = instance;
            InitializeVars();
        }

        protected override void InitializeVars()
        {
            m_PatternScope = 1;
            m_RGCHPatternLength = 0;
            m_RGCHRepetitionCount = 1;
            m_RGCHPatternStringArray = new string[16] { "HOLD", "HOLD", "HOLD", "HOLD", "HOLD", "HOLD", "HOLD", "HOLD", "HOLD", "HOLD", "HOLD", "HOLD", "HOLD", "HOLD", "HOLD", "HOLD" };
            m_FrameNum = -1;
            SetDirtyBits(true);        
        }

        internal void SetDirtyBits(bool DirtyBitState)
        {
            m_RGCHPattern_IsDirty = DirtyBitState;
        }

        public override DLSResultEnum Commit()
        {
            DLSResultEnum ReturnResult = DLSResultEnum.DLS_ERROR;
            try
            {
                AAHSWrapper AAHS =
                    (AAHSWrapper)CellRef.WCDMARef.UMTSRef.DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_SR3420_NETWORK_EMULATOR);
                // When the wrapper is driven through another control application, Commit reports
                // success without sending anything and leaves the dirty flag set.
                if (AAHS.m_ControlApp != AAHSWrapper.AAHSControlApplicationEnum.AAHS)
                {
                    //this command is not supported in the old tcp/ip interface
                    return DLSResultEnum.DLS_SUCCESS;
                }
                AirAccessHSAPI AAHS_API = (AirAccessHSAPI)AAHS.AAHS;
                AirAccessHSRNCAPI RNC = (AirAccessHSRNCAPI)AAHS.RNC;

                // Get the NodeB reference index
                Int32 BTSIndex = CellRef.GetAANodeBIndex();

                DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "NodeBIndex is " + BTSIndex);

                //Check parameters if they are dirty
                if (m_RGCHPattern_IsDirty)
                {
                    //First set RGCH Pattern
                    RGCHPattern rp = new RGCHPattern(m_RGCHPatternStringArray);
                    DLSLogging.InstrumentTrace("AAHS.CN.RNC[1].NodeB[" + BTSIndex + "].SetRGCHCustomPattern", m_RGCHRepetitionCount, m_PatternScope, m_RGCHPatternLength, m_RGCHPatternStringArray);
                    RNC.NodeB[BTSIndex].SetRGCHCustomPattern(m_RGCHRepetitionCount, (AAHS_EDCH_PATTERN_SCOPE_ENUM)m_PatternScope, m_RGCHPatternLength, rp.PatternString);
                    // Cleared only after the instrument call returns, so a failed send leaves the
                    // pattern marked dirty for the next Commit.
                    m_RGCHPattern_IsDirty = false;
                }

                //Check if a data call is active and is in a state where the activation would succeed.
                // Target states are HS, HS-PDSCH, HS-SCCH and HS-DSCH with DTX Cycle 2ms/5ms/10ms
                AAHS_CALL_TYPES_ENUM CallType = (AAHS_CALL_TYPES_ENUM)(0);
                // Activation is attempted on every Commit, whether or not the pattern was just
                // sent, but only while a call is active, call processing has started and the call
                // type is one of the six HSDPA types listed; otherwise nothing further is sent.
                if (AAHS_API.GetCallState() == AAHS_CALL_STATE_ENUM.AAHS_CALL_ACTIVE_STATE
                    && AAHS_API.GetCallProcessingState() == AAHS_CALL_PROCESSING_STATE_ENUM.AAHS_CALL_STARTED)
                {
                    CallType = AAHS_API.GetCallType();
                    if (CallType == AAHS_CALL_TYPES_ENUM.AAHS_CALL_TYPE_HSDPA_HS_SCCH_PERSIST
                        || CallType == AAHS_CALL_TYPES_ENUM.AAHS_CALL_TYPE_HSDPA_HS_SCCH_STREAMING
                        || CallType == AAHS_CALL_TYPES_ENUM.AAHS_CALL_TYPE_HSDPA_HS_PDSCH_STEP
                        || CallType == AAHS_CALL_TYPES_ENUM.AAHS_CALL_TYPE_HSDPA
                        || CallType == AAHS_CALL_TYPES_ENUM.AAHS_CALL_TYPE_HSDPA_HS_DSCH
                        || CallType == AAHS_CALL_TYPES_ENUM.AAHS_CALL_TYPE_HSDPA_CLOSED_LOOP_MIMO)
                    {
                        DLSLogging.InstrumentTrace("AAHS.CN.RNC[1].NodeB[" + BTSIndex + "].ActivateMACeCustomPattern", m_FrameNum);
                        RNC.NodeB[BTSIndex].ActivateMACeCustomPattern(m_FrameNum);
                    }
                }

                ReturnResult = DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception e)
            {
                // Any failure in the block is rethrown wrapped, so Commit either returns
                // DLS_SUCCESS or throws.
                throw new DLSError("Error in configuring the RGCH Custom Pattern Parameters", e);
            }
            return ReturnResult;
        }

        public DLSResultEnum Commit(int RepetitionCount, int PatternLength, string[] PatternStringArray)
        {
            // Each setter validates its argument and throws before Commit is reached, and these
            // throws are not wrapped; an invalid later argument leaves the earlier ones already
            // stored and marked dirty.
            RGCHRepetitionCount = RepetitionCount;
            RGCHPatternLength = PatternLength;
            RGCHPatternStringArray = PatternStringArray;
            return Commit();
        }

    }

    [Serializable]
    public class RGCHPattern
    {
        private const int RGCH_PATTERN_COUNT = 16;
        public byte[] PatternString;
        /// <summary>
        /// Instrument code for each entry of RGCHPatternRange by position: HOLD maps to 0, UP to 1,
        /// DOWN to 3.
        /// </summary>
        private int[] AARGCHPatternIndex = new int[3] { 0, 1, 3 };
        /// <summary>
        /// Slots not filled from the input keep the int default 0, which is the HOLD code.
        /// </summary>
        public int[] Pattern = new int[RGCH_PATTERN_COUNT];
        private string[] RGCHPatternRange = new string[3] { "HOLD", "UP", "DOWN" };
        private string[] DefaultPattern = new string[16] { "HOLD", "HOLD", "HOLD", "HOLD", "HOLD", "HOLD", "HOLD", "HOLD", "HOLD", "HOLD", "HOLD", "HOLD", "HOLD", "HOLD", "HOLD", "HOLD" };

        public RGCHPattern()
        {
            PatternString = new byte[RGCH_PATTERN_COUNT];
            for (int i = 0; i < DefaultPattern.Length; i++)
                Pattern[i] = AARGCHPatternIndex[GetArrayIndex(DefaultPattern[i], RGCHPatternRange)];
            PatternString = ConvertIntArrayToByteArray(Pattern);
        }
        /// <summary>
        /// Entry i of the input becomes byte i of PatternString; for example { "UP", "DOWN", "HOLD"
        /// } gives codes 1, 3, 0, and the remaining 13 bytes stay 0. The input must have at most 16
        /// entries, the size of Pattern.
        /// </summary>
        public RGCHPattern(string[] UpdatedPattern)
        {
            PatternString = new byte[RGCH_PATTERN_COUNT];
            for (int i = 0; i < UpdatedPattern.Length; i++)
                Pattern[i] = AARGCHPatternIndex[GetArrayIndex(UpdatedPattern[i], RGCHPatternRange)];
            PatternString = ConvertIntArrayToByteArray(Pattern);
        }
        private byte[] ConvertIntArrayToByteArray(int[] iArray)
        {
            byte[] bArray = new byte[iArray.Length];
            for (int i = 0; i < bArray.Length; i++)
                bArray[i] = (byte)iArray[i];
            return bArray;
        }
        /// <summary>
        /// Linear search returning the position of s in sArray, or -1 when nothing matches; the
        /// constructors use the position to pick the code from AARGCHPatternIndex.
        /// </summary>
        private int GetArrayIndex(string s, string[] sArray)
        {
            for (int i = 0; i < sArray.Length; i++)
                if (s == sArray[i])
                    return i;

            return -1;
        }
    }
}
