/*
 * Loads a custom HICH pattern into the emulator's NodeB for one WCDMA cell. When a call of certain
 * DPCH-based types is up, it also activates a MAC-e custom pattern. Property setters check ranges
 * and mark the pattern dirty. Commit looks up the AAHS instrument, sends SetHICHCustomPattern only
 * while the pattern is dirty, then reads call state and call type to decide whether to call
 * ActivateMACeCustomPattern. HICHPattern turns the DTX, ACK and NACK strings into the 16-entry
 * byte array of instrument codes that SetHICHCustomPattern receives. The constructor runs
 * InitializeVars, so a new object starts dirty with an all-DTX pattern.
 */
using System;
using DevelopmentLibraryServices;

namespace DevelopmentLibraryServices.SS.UMTS.WCDMA.Cell
{
    //<DLSCRIPT_CLASS_ATTRIBUTES>
        //</DLSCRIPT_CLASS_ATTRIBUTES>
        //<DLSCRIPT_CLASS_METHODS>

        //</DLSCRIPT_CLASS_METHODS>
    [Serializable]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    public class ConfigureHICHCustomPattern:BaseConfigurationStep
    {
        #region Private Members
        private int m_HICHPatternLength = new int();
        private int m_HICHRepetitionCount = new int();
        /// <summary>
        /// A 16-slot array created by InitializeVars. The setter copies entries into it rather than
        /// replacing it, so it keeps 16 entries.
        /// </summary>
        private string[] m_HICHPatternStringArray;

        private bool m_HICHPattern_IsDirty = false;
        /// <summary>
        /// Set to 1 by InitializeVars and cast to AAHS_EDCH_PATTERN_SCOPE_ENUM in Commit; no
        /// property changes it.
        /// </summary>
        private Int32 m_PatternScope = new Int32();
        /// <summary>
        /// Set to -1 by InitializeVars and passed as-is to ActivateMACeCustomPattern; no property
        /// changes it.
        /// </summary>
        private Int32 m_FrameNum = new Int32();
        #endregion
        #region Public configurable Item
        /// <summary>
        /// The parameter specifies the HICH pattern length.
        /// Range: 0 - 16
        /// </summary>
        public Int32 HICHPatternLength
        {
            get
            {
                return m_HICHPatternLength;
            }
            set
            {
                // A rejected value leaves the stored length unchanged. The message shows that
                // stored value, not the rejected one. For example, setting 17 while the length is
                // 4 reports 4.
                if (value < 0 || value > 16)
                    throw new DLSError("Invalid Pattern Length (Value should be in the range 0 - 16). Current value is " + m_HICHPatternLength.ToString());
                m_HICHPatternLength = value;
                m_HICHPattern_IsDirty = true;
            }
        }
        /// <summary>
        /// This parameter specifies the count of the repetition of the pattern.
        /// * Range: -1 to 2^31-1                                              
        /// * If "-1" it infinite reptition of the set pattern
        /// </summary>
        public Int32 HICHRepetitionCount
        {
            get
            {
                return m_HICHRepetitionCount;
            }
            set
            {
                // Only values below -1 are rejected: -2 throws, while -1 is stored as infinite
                // repetition.
                if (value < -1 || value > Int32.MaxValue)
                    throw new DLSError("Invalid Repetition Count (Value should be in the range -1 to 2147483647). Current value is " + m_HICHRepetitionCount.ToString());
                m_HICHRepetitionCount = value;
                m_HICHPattern_IsDirty = true;
            }
        }
        /// <summary>
        /// This parameter specifies the HICH pattern.
        /// Valid values are DTX, NACK and ACK.
        /// Size is 16.
        /// </summary>
        public string[] HICHPatternStringArray
        {
            get
            {
                return m_HICHPatternStringArray;
            }
            set
            {
                // Every entry is checked before anything is copied, so a bad entry at any index
                // leaves the stored pattern untouched.
                if (value.GetLength(0) > 16)
                    throw new DLSError("Maximum length of the HICH pattern is 16. The current value is " + value.GetLength(0));
                for (int iIndex = 0; iIndex < value.GetLength(0); iIndex++)
                {
                    if (value[iIndex] != "DTX" && value[iIndex] != "ACK" && value[iIndex] != "NACK")
                        throw new DLSError("Valid values for the HICH Pattern are DTX, ACK and NACK. The current value is " + value[iIndex] + " at index " + iIndex.ToString());
                }
                // Entries are copied into the existing 16 slots, and slots past the new array's
                // length keep their previous values. For example, setting {"ACK","NACK"} over the
                // all-DTX default gives ACK, NACK, then 14 DTX.
                if (value.GetLength(0) > 0)                
                {
                    for (int iIndex = 0; iIndex < value.GetLength(0); iIndex++)
                    {
                        m_HICHPatternStringArray[iIndex] = value[iIndex];
                    }
                }
                // An empty array changes no entries but still marks the pattern dirty, so the next
                // Commit resends the current pattern.
                m_HICHPattern_IsDirty = true;
            }
        }
        #endregion
        [NonSerialized]
        Cell CellRef = null;
        public ConfigureHICHCustomPattern(Cell instance)
        {
            //<DLSCRIPT_STREAMING_CONSTRUCTOR_HEADER ID="RFLibrary_9_WCDMA_ConfigureHICHCustomPattern_1">
            //</DLSCRIPT_STREAMING_CONSTRUCTOR_HEADER>
            this.CellRef = instance;

            this.InitializeVars();

            //<DLSCRIPT_STREAMING_CONSTRUCTOR_FOOTER>
            //</DLSCRIPT_STREAMING_CONSTRUCTOR_FOOTER>
        }
        #region Base Method Implementation
        /// <summary>
        /// Initializes the variables declared in this class
        /// </summary>
        protected override void InitializeVars()
        {
            m_PatternScope = 1;
            m_HICHPatternLength = 0;
            m_HICHRepetitionCount = 1;
            m_HICHPatternStringArray = new string[16] { "DTX", "DTX", "DTX", "DTX", "DTX", "DTX", "DTX", "DTX", "DTX", "DTX", "DTX", "DTX", "DTX", "DTX", "DTX", "DTX" };
            m_FrameNum = -1;
            SetDirtyBits(true);
        }

        /// <summary>
        /// Sets the dirty flag to true for either argument value, so the next Commit resends the
        /// pattern.
        /// </summary>
        internal void SetDirtyBits(Boolean DirtyBitState)
        {
            m_HICHPattern_IsDirty = true;
        }
        /// <summary>
        /// This function is used to commit the configuration.   
        /// </summary>
        /// <returns></returns> 
        public override DLSResultEnum Commit()
        {
            DLSResultEnum status = DLSResultEnum.DLS_ERROR;
            try
            {
                AAHSWrapper WrapperObj = (AAHSWrapper)CellRef.WCDMARef.UMTSRef.DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_SR3420_NETWORK_EMULATOR);
                // If another control application drives the emulator, Commit returns success
                // without sending anything, and the dirty flag stays set for a later Commit.
                if (WrapperObj.m_ControlApp != AAHSWrapper.AAHSControlApplicationEnum.AAHS)
                {
                    return DLSResultEnum.DLS_SUCCESS;
                }
                AirAccessHSLib.AirAccessHSAPI AAHSAPI = (AirAccessHSLib.AirAccessHSAPI)WrapperObj.AAHS;
                AirAccessHSLib.AirAccessHSRNCAPI AAHSRNC = (AirAccessHSLib.AirAccessHSRNCAPI)WrapperObj.RNC;
                // This NodeB index appears in both trace texts and selects the NodeB for both
                // instrument calls.
                int iCurrentCellID = CellRef.GetAANodeBIndex();
                DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "NodeBIndex is " + iCurrentCellID);
                // Only the pattern upload depends on the dirty flag. The MAC-e activation below is
                // checked on every Commit that gets this far.
                if (m_HICHPattern_IsDirty == true)
                {
                    //Convert to bitmap
                    HICHPattern Pattern = new HICHPattern(m_HICHPatternStringArray);

                    // The trace records the string array, while the instrument receives the
                    // 16-byte code array built by HICHPattern.
                    DLSLogging.InstrumentTrace("AAHS.CN.RNC[1].NodeB["+iCurrentCellID.ToString()+"].SetHICHCustomPattern", 
                        m_HICHRepetitionCount,m_PatternScope,m_HICHPatternLength, m_HICHPatternStringArray);
                    
                    ((AirAccessHSLib.IAirAccessHSNodeBAPI)AAHSRNC.NodeB[iCurrentCellID]).SetHICHCustomPattern(m_HICHRepetitionCount, (AirAccessHSLib.AAHS_EDCH_PATTERN_SCOPE_ENUM)m_PatternScope, m_HICHPatternLength, Pattern.PatternString);

                    // Cleared only after the instrument call returns. If that call throws, the
                    // flag stays set and the catch below rethrows.
                    m_HICHPattern_IsDirty = false;
                }

                AirAccessHSLib.AAHS_CALL_TYPES_ENUM CallType = 0;
                // Activation happens only when both GetCallState and GetCallProcessingState return
                // 0 and the call type is one of the six listed cases. Otherwise nothing more is
                // sent and Commit still returns success.
                if (AAHSAPI.GetCallState() == 0)
                {
                    if (AAHSAPI.GetCallProcessingState() == 0)
                    {
                        CallType = AAHSAPI.GetCallType();
                        switch (CallType)
                        {
                            case AirAccessHSLib.AAHS_CALL_TYPES_ENUM.AAHS_CALL_TYPES_DPCH_E_PCH:
                            case AirAccessHSLib.AAHS_CALL_TYPES_ENUM.AAHS_SPARE_AAHS_CALL_TYPES_DPCH_E_HS_DSCH_UPA:
                            case AirAccessHSLib.AAHS_CALL_TYPES_ENUM.AAHS_SPARE_AAHS_CALL_TYPES_DPCH_EHANCED_UP:
                            case AirAccessHSLib.AAHS_CALL_TYPES_ENUM.AAHS_CALL_TYPES_DPCH:
                            case AirAccessHSLib.AAHS_CALL_TYPES_ENUM.AAHS_CALL_TYPES_12_2KBPS:
                            case AirAccessHSLib.AAHS_CALL_TYPES_ENUM.AAHS_CALL_TYPES_DPCH_E_HS_DSCH_ENHANCED_UP:
                                DLSLogging.InstrumentTrace("AAHS.CN.RNC[1].NodeB[" + iCurrentCellID.ToString() + "].ActivateMACeCustomPattern", m_FrameNum);
                                ((AirAccessHSLib.IAirAccessHSNodeBAPI)AAHSRNC.NodeB[iCurrentCellID]).ActivateMACeCustomPattern(m_FrameNum);
                                break;
                            default:
                                break;
                        }
                    }
                }
                status = DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception ex)
            {
                // Any failure, including a failed cast of the instrument handle or a NodeB call
                // that throws, is rethrown as a DLSError built with the original exception.
                throw new DLSError("Error in configuring the HICH Custom Pattern Parameters", ex);
            }
            return status;
        }
        /// <summary>
        /// This function is used to commit the configuration.   
        /// </summary>
        /// <returns></returns>
        public DLSResultEnum Commit(int RepetitionCount, int PatternLength, String[] PatternStringArray)
        {
            // The setters run in this order. If PatternStringArray is invalid, the repetition
            // count and length are already stored and marked dirty when its exception is thrown.
            HICHRepetitionCount = RepetitionCount;
            HICHPatternLength = PatternLength;
            HICHPatternStringArray = PatternStringArray;

            // The setters have marked the pattern dirty, so this Commit sends it, unless another
            // control application is active.
            return Commit();
        }
        #endregion
    }
    [Serializable]
    public class HICHPattern
    {   //This class will be used to convert the string into an byte type array.
        private const int HICH_PATTERN_COUNT = 16;
        private string[] HICHPatternRange = new string[] { "DTX", "ACK", "NACK" };
        /// <summary>
        /// Parallel to HICHPatternRange: an entry's position there picks its instrument code here,
        /// so DTX gives 0, ACK gives 1 and NACK gives 3.
        /// </summary>
        private int[] AAHICHPatternIndex = new int[] { 0, 1, 3 };
        public byte[] PatternString;
        /// <summary>
        /// Always 16 entries. Any entry the input does not cover stays 0, which is the DTX code.
        /// </summary>
        public int[] Pattern = new int[HICH_PATTERN_COUNT];
        private string[] DefaultPattern = new string[HICH_PATTERN_COUNT] { "DTX", "DTX", "DTX", "DTX", "DTX", "DTX", "DTX", "DTX", "DTX", "DTX", "DTX", "DTX", "DTX", "DTX", "DTX", "DTX" };
        /// <summary>
        ///  This Function Converts the original pattern string i.e the original single pattern string and
        ///  transform it into a 16 length array
        /// </summary>
        public HICHPattern()
        {
            PatternString = new byte[HICH_PATTERN_COUNT];
            for (int i = 0; i < DefaultPattern.Length; i++)
                Pattern[i] = AAHICHPatternIndex[GetArrayIndex(DefaultPattern[i], HICHPatternRange)];

            PatternString = ConvertIntArrayToByteArray(Pattern);
        }
        /// <summary>
        /// Expects at most 16 entries, each DTX, ACK or NACK. GetArrayIndex returns -1 for any
        /// other string, and indexing AAHICHPatternIndex with -1 throws.
        /// </summary>
        public HICHPattern(string[] UpdatedPattern)
        {
            PatternString = new byte[HICH_PATTERN_COUNT];
            for (int i = 0; i < UpdatedPattern.Length; i++)
                Pattern[i] = AAHICHPatternIndex[GetArrayIndex(UpdatedPattern[i], HICHPatternRange)];
            PatternString = ConvertIntArrayToByteArray(Pattern);
        }
        /// <summary>
        /// Each code is narrowed to a byte by a plain cast; the codes 0, 1 and 3 fit unchanged.
        /// </summary>
        private byte[] ConvertIntArrayToByteArray(int[] iArray)
        {
            byte[] newArray = new byte[iArray.Length];
            for (int i = 0; i < newArray.Length; i++)
                newArray[i] = (byte)iArray[i];
            return newArray;
        }
        /// <summary>
        /// Linear scan with an exact, case-sensitive string match. Returns -1 when nothing matches.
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
