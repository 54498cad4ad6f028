using System;
using System.Diagnostics;
using DevelopmentLibraryServices;

namespace DevelopmentLibraryServices.SS.UMTS.WCDMA.Cell
{
    /// <summary>
    /// Holds one CQI-to-TFRC mapping entry and checks user-supplied entries against per-category
    /// limits. The lookup tables are marked NonSerialized, so a deserialized instance carries only
    /// CQItoTFRCMappingData and its tables are not rebuilt by field initializers.
    /// </summary>
    [Serializable]
    public class CQItoTFRCMappingTable
    {
        /// <summary>
        /// Column indexes into g_machs_ue_capability rows. Only columns 0, 1 and 2 are read by
        /// IsCQIEntryValid; the power offset column is checked against MACHS_MAX_PWR_OFFSET
        /// instead.
        /// </summary>
        private const int TBS_ENUM = 0;
        private const int NUM_CODES_ENUM = 1;
        private const int MOD_SCHEMES_ENUM = 2;
        private const int PWR_OFFSET_ENUM = 3;


        private const int MACHS_MIN_PWR_OFFSET = 0;
        /// <summary>
        /// The most negative power offset allowed. IsCQIEntryValid accepts offsets from 0 down to
        /// -15 inclusive, so -16 or 1 is rejected.
        /// </summary>
        private const int MACHS_MAX_PWR_OFFSET = -15;
        private const int MAX_NUM_CODES = 15;
        private const int NUM_MOD_SCHEMES = 2;
        /// <summary>
        /// Indexes of the last dimension of the verification tables: 0 picks the minimum TBS, 1 the
        /// maximum TBS for a code count and modulation.
        /// </summary>
        private const int MIN_TBS_ENUM = 0;
        private const int MAX_TBS_ENUM = 1;

        /// <summary>
        /// One row per UECategory index, read as {max TBS, max codes, max modulation index, power
        /// offset}. The row index is the UECategory argument itself, so values outside 0 to 6 throw
        /// IndexOutOfRangeException before any DLSError check runs. Rows 0 to 4 have max modulation
        /// 0 or 1, rows 5 and 6 allow 2.
        /// </summary>
        [NonSerialized]
        int[,] g_machs_ue_capability = new int[,] {
            {7298,  5,  1,  MACHS_MAX_PWR_OFFSET},  //- UE Category 1-4 and 17-18	5   - - - QPSK: 7298
            {14411, 10, 1,  MACHS_MAX_PWR_OFFSET},  //- UE Category 14	         10	- - - QPSK: 14411
            {20251, 15, 1,  MACHS_MAX_PWR_OFFSET},  //- UE Category 15-16	     15	- - - QPSK: 20251
            {27952, 15, 1,  MACHS_MAX_PWR_OFFSET},  //- UE Category 19-20	     15	- - - QPSK: 27952
            {3630,  5,  0,  MACHS_MAX_PWR_OFFSET},
            {34800, 15, 2,  MACHS_MAX_PWR_OFFSET},
            {42196, 15, 2,  MACHS_MAX_PWR_OFFSET}};

        /// <summary>
        /// Indexed [codes - 1, modulation, min/max] for categories 0 to 4. It has only two
        /// modulation columns (0 and 1), matching the max modulation of 1 allowed for those rows.
        /// Example: 5 codes with modulation 1 gives the range 3090 to 9377.
        /// </summary>
        [NonSerialized]
        int[, ,] tfrc_verif_tbl = new int[,,]{


            {
                {137,914},{605,1838} //mod 0,1  TBS Min and max for code 1
            }, //first row Code 1

            {
                {605,1838},{1217,3695} //mod 0,1  TBS Min and max for code 2
            }, //first row Code 2

            {
                {914,2775},{1838,5579} //mod 0,1  TBS Min and max for code 3
            }, //first row Code 3

            {{
            1217,3695},{2448,7430} //mod 0,1  TBS Min and max for code 4
            }, //first row Code 4

            {{
            1537,4664},{3090,9377} //mod 0,1  TBS Min and max for code 5
            }, //first row Code 5

            {{
            1838,5579},{3695,11216} //mod 0,1  TBS Min and max for code 6
            }, //first row Code 6

            {{
            2159,6554},{4342,13177} //mod 0,1  TBS Min and max for code 7
            }, //first row Code 7

            {{
            2448,7430},{4921,14936} //mod 0,1  TBS Min and max for code 8
            }, //first row Code 8

            {{
            2775,8422},{5579,16931} //mod 0,1  TBS Min and max for code 9
            }, //first row Code 9

            {{
            3090,9377},{6101,18517} //mod 0,1  TBS Min and max for code 10
            }, //first row Code 10

            {{
            3379,10255},{6793,20617} //mod 0,1  TBS Min and max for code 11
            }, //first row Code 11

            {{
            3695,11216},{7430,22548} //mod 0,1  TBS Min and max for code 12
            }, //first row Code 12

            {{
            3970,12048},{7981,24222} //mod 0,1  TBS Min and max for code 13
            }, //first row Code 13

            {{
            4342,13177},{8574,26020} //mod 0,1  TBS Min and max for code 14
            }, //first row Code 14

            {{
            4581,13904},{9210,27952} //mod 0,1  TBS Min and max for code 15
            } //first row Code 15
        };

        /// <summary>
        /// Same layout as tfrc_verif_tbl but with three modulation columns, used for categories 5
        /// and 6. Example: 15 codes with modulation 2 gives the range 13920 to 42192.
        /// </summary>
        [NonSerialized]
        int[, ,] tfrc_verif_tbl_r7 = new int[,,]{


            {
                {120,664},{608,1840},{912,2784} //mod 0,1,2  TBS Min and max for code 1
            }, //first row Code 1

            {
                {608,1840},{1216,3704},{1808,5488} //mod 0,1,2  TBS Min and max for code 2
            }, //first row Code 2

            {
                {912,2784},{1808,5488},{2736,8288} //mod 0,1,2  TBS Min and max for code 3
            }, //first row Code 3

            {{
            1216,3704},{2456,7440},{3640,11032} //mod 0,1,2  TBS Min and max for code 4
            }, //first row Code 4

            {{
            1512,4592},{3040,9224},{4592,13920} //mod 0,1,2  TBS Min and max for code 5
            }, //first row Code 5

            {{
            1808,5488},{3640,11032},{5488,16648} //mod 0,1,2  TBS Min and max for code 6
            }, //first row Code 6

            {{
            2128,6448},{4272,12960},{6448,19552} //mod 0,1,2  TBS Min and max for code 7
            }, //first row Code 7

            {{
            2456,7440},{4848,14688},{7312,22160} //mod 0,1,2  TBS Min and max for code 8
            }, //first row Code 8

            {{
            2736,8288},{5488,16648},{8288,25120} //mod 0,1,2  TBS Min and max for code 9
            }, //first row Code 9

            {{
            3040,9224},{6112,18536},{9064,27464} //mod 0,1,2  TBS Min and max for code 10
            }, //first row Code 10

            {{
            3328,10088},{6688,20264},{10088,30576} //mod 0,1,2  TBS Min and max for code 11
            }, //first row Code 11

            {{
            3640,11032},{7312,22160},{11032,33440} //mod 0,1,2  TBS Min and max for code 12
            }, //first row Code 12

            {{
            3976,12064},{7856,23808},{11848,35920} //mod 0,1,2  TBS Min and max for code 13
            }, //first row Code 13

            {{
            4272,12960},{8592,26032},{12728,38576} //mod 0,1,2  TBS Min and max for code 14
            }, //first row Code 14

            {{
            4592,13920},{9064,27464},{13920,42192} //mod 0,1,2  TBS Min and max for code 15
            } //first row Code 15
        };

        /// <summary>
        /// Sorted ascending list of TBS values accepted for categories 0 to 4. BinarySearchTBS
        /// needs this order; an entry out of sequence would make valid sizes report as not found.
        /// </summary>
        [NonSerialized]
        public int[] g_machs_tbs_table = {
            137,	149,	161,	173,	185,	197,	209,	221,	233, 
            245,	257,	269,	281,	293,	305,	317,	329,	341,	353,	365,	377,	389,	401,	413,	425,	437,	449,	461,	473,	485,	497,	509,	521,	533,
            545,	557,	569,	581,	593,	605,	616,	627,	639,	650,	662,	674,	686,	699,	711,	724,	737,	751,	764,	778,	792,	806,	821,	836,	851,	866,	882,	898,	914,	931,	947,	964,	982,	1000,
            1018,	1036,	1055,	1074,	1093,	1113,	1133,	1154,	1175,	1196,	1217,	1239,	1262,	1285,	1308,	1331,	1356,	1380,	1405,	1430,	1456,	1483,	1509,	1537,	1564,	1593,	1621,	1651,	1681,	1711,	1742,	1773,	1805,	1838,	1871,	1905,	1939,
            1974,	2010,	2046,	2083,	2121,	2159,	2198,	2238,	2279,	2320,	2362,	2404,	2448,	2492,	2537,	2583,	2630,	2677,	2726,	2775,	2825,	2876,	2928,	2981,	3035,	3090,	3145,	3202,	3260,	3319,	3379,	3440,	3502,	3565,	3630,	3695,	3762,	3830,	3899,	3970,
            4042,	4115,	4189,	4265,	4342,	4420,	4500,	4581,	4664,	4748,	4834,	4921,	5010,	5101,	5193,	5287,	5382,	5480,	5579,	5680,	5782,	5887,	5993,	6101,	6211,	6324,	6438,	6554,	6673,	6793,	6916,	7041,	7168,	7298,	7430,	7564,	7700,	7840,	7981,
            8125,	8272,	8422,	8574,	8729,	8886,	9047,	9210,	9377,	9546,	9719,	9894,	10073,	10255,	10440,	10629,	10821,	11017,	11216,	11418,	11625,	11835,	12048,	12266,	12488,	12713,	12943,	13177,	13415,	13657,	13904,	14155,	14411,	14671,	14936,	15206,	15481,
            15761,	16045,	16335,	16630,	16931,	17237,	17548,	17865,	18188,	18517,	18851,	19192,	19538,	19891,	20251,	20617,	20989,	21368,	21754,	22147,	22548,	22955,	23370,	23792,	24222,	24659,	25105,	25558,	26020,	26490,	26969,	27456,	27952
        };

        /// <summary>
        /// Sorted ascending list of TBS values accepted for categories 5 and 6. The stray comma at
        /// the start of the last group only separates 6112 from 6224 and adds no element.
        /// BinarySearchTBS needs ascending order.
        /// </summary>
        [NonSerialized]
        public int[] g_macehs_tbs_table = {
        /* From 0 thru 79 with step 8	 */
            120,	128,	136,	144,	152,	160,	168,	176,	184,	192,	200,	208,	216,	224,	232,	240,	248,
        /* From 256 thru 511 with step 16*/
            256,	264,	272,	280,	288,	296,	304,	312,	320,	328,	336,	344,	352,	360,	368,	376,	384,	392,	400,	
            408,	416,	424,	440,	448,	456,	464,	472,	480,	488,	496,	504,	512,	528,	536,	544,	552,	560,	576,	584,	
            592,	608,	616,	624,	640,	648,	664,	672,	688,	696,	712,	728,	736,	752,	768,	776,	792,	808,	824,	840,	
            848,	864,	880,	896,	912,	928,	952,	968,	984,	1000,	1016,	1040,	1056,	1072,	1096,	1112,	1136,	1152,	
            1176,	1200,	1216,	1240,	1264,	1288,	1312,	1336,	1360,	1384,	1408,	1432,	1456,	1488,	1512,	1536,
        /* From 1568 thru 2368 with step 32	 */
            1568,	1600,	1624,	1656,	1688,	1712,	1744,	1776,	1808,	1840,	1872,	1912,	1944,	1976,	2016,	2048,
            2088,	2128,	2168,	2200,	2240,	2288,	2328,	2368,
        /* From 2408 thru 3368 with step 40	 */
            2408,	2456,	2496,	2544,	2592,	2632,	2680,	2736,	2784,	2832,	2880,	2936,	2984,	3040,	3096,	3152,
            3208,	3264,	3328,	3384,	3448,	3512,	3576,	3640,	3704,	3768,	3840,	3912,	3976,	4048,	4120,	4200,
            4272,	4352,
        /* From 4432 thru 6112 with step 80	 */
        4432,	4512,	4592,	4672,	4760,	4848,	4936,	5024,	5112,	5208,	5296,	5392,	5488,	5592,	5688,	5792,	5896,
            6008,	6112
        /* From 6224 thru 42192 with step 112*/
             ,	6224,	6336,	6448,	6568,	6688,	6808,	6928,	7056,	7184,	7312,	7440,	7576,	7712,	7856,
            7992,	8136,	8288,	8440,	8592,	8744,	8904,	9064,	9224,	9392,	9560,	9736,	9912,	10088,	10272,	10456,
            10648,	10840,	11032,	11232,	11432,	11640,	11848,	12064,	12280,	12504,	12728,	12960,	13192,	13432,
            13672,	13920,	14168,	14424,	14688,	14952,	15224,	15496,	15776,	16064,	16352,	16648,	16944,	17256,
            17568,	17880,	18200,	18536,	18864,	19208,
            19552,	19904,	20264,	20632,	21000,	21384,	21768,	22160,	22560,	22968,	23384,	23808,	24232,
            24672,	25120,	25568,	26032,	26504,	26976,	27464,	27960,	28464,	28976,	29504,	30032,	30576,	31128,
            31688,	32264,	32848,	33440,	34040,	34656,	35280,	35920,	36568,	37224,	37896,	38576,	39272,	
            39984,	40704,	41440,	42192
        };


        /// <summary>
        /// HSDSCH_PRS_Phy
        /// Table for storing the TBS, Number of HS_PDSCH codes, modulation scheme and Power Offset
        /// </summary>
        public CQItoTFRCMappingStruct CQItoTFRCMappingData;

        /// <summary>
        /// Constructor for the class
        /// </summary>
        public CQItoTFRCMappingTable()
        {
            CQItoTFRCMappingData = new CQItoTFRCMappingStruct();

            // The default entry is one code with QPSK at TBS 137, the smallest first-column value
            // in tfrc_verif_tbl, so it falls within the code-1 range for modulation 0.
            CQItoTFRCMappingData.TBS = 137; //Min TBS for QPSK for Single Code
            CQItoTFRCMappingData.NumberofHSPDSCH = 1;
            CQItoTFRCMappingData.ModulationScheme = ModulationSchemeEnum.MODULATION_SCHEME_QPSK;
            CQItoTFRCMappingData.PowerOffset = 0;
        }

        
        /// <summary>
        /// Constructor for the class, copying the values of the given mapping entry
        /// </summary>
        /// <param name="entryStruct"></param>
        public CQItoTFRCMappingTable(CQItoTFRCMappingStruct entryStruct)
        {
            CQItoTFRCMappingData = new CQItoTFRCMappingStruct();
            CQItoTFRCMappingData.TBS = entryStruct.TBS;
            CQItoTFRCMappingData.NumberofHSPDSCH = entryStruct.NumberofHSPDSCH;
            CQItoTFRCMappingData.ModulationScheme = entryStruct.ModulationScheme;
            CQItoTFRCMappingData.PowerOffset = entryStruct.PowerOffset;
        }


        /// <summary>
        /// Constructor for the class, taking the TBS, number of HS-PDSCH codes and modulation scheme
        /// </summary>
        /// <param name="TBS"></param>
        /// <param name="NumHSPDSCH"></param>
        /// <param name="ModulationScheme"></param>
        /// <param name="PowerOffset"></param>
        public CQItoTFRCMappingTable(int TBS, int NumHSPDSCH, ModulationSchemeEnum ModulationScheme, int PowerOffset)
        {
            CQItoTFRCMappingData = new CQItoTFRCMappingStruct();
            CQItoTFRCMappingData.TBS = TBS;
            CQItoTFRCMappingData.NumberofHSPDSCH = NumHSPDSCH;
            CQItoTFRCMappingData.ModulationScheme = ModulationScheme;
            // PowerOffset is always set to 0 here. The PowerOffset argument is not stored.
            CQItoTFRCMappingData.PowerOffset = 0;
        }


        /// <summary>
        /// Returns the index of TBS in table, or -1 when it is absent. An empty table returns -1
        /// immediately because the max index starts at -1. The ref is not needed to read the array
        /// and the table is not modified.
        /// </summary>
        private int BinarySearchTBS(int TBS, ref int[] table)
        {

            int mid;
            int arr_min_idx = 0;
            int arr_max_idx = table.Length - 1;
            int key = TBS;

            while (arr_min_idx <= arr_max_idx)
            {
                // The midpoint is taken with plain addition; the indexes are bounded by the table
                // length, so the sum stays far below int overflow.
                mid = (arr_min_idx + arr_max_idx) / 2;
                if (table[mid] == key)
                    return mid;

                else if (arr_max_idx == arr_min_idx)
                    return -1;

                else if (table[mid] < key)
                    arr_min_idx = mid + 1;
                else
                    arr_max_idx = mid - 1;

            }
            return -1;
        }

        /// <summary>
        /// This function is used to verify if the CQI value entered by user is valid
        /// </summary>
        /// <param name="UECategory"></param>
        /// <param name="TBS"></param>
        /// <param name="codes"></param>
        /// <param name="modulation"></param>
        /// <param name="powerOffset"></param>
        /// <returns></returns>
        public bool IsCQIEntryValid(int UECategory, int TBS, int codes, int modulation, int powerOffset)
        {
        
            // UECategory is used directly as the row index, so an out-of-range category throws
            // IndexOutOfRangeException rather than DLSError.
            int max_TBS = g_machs_ue_capability[UECategory, 0];
            int max_codes = g_machs_ue_capability[UECategory, 1];
            int max_mod = g_machs_ue_capability[UECategory, 2];

            // Only upper limits are checked here. If codes is below 1 or modulation is negative,
            // the later lookups at codes - 1 throw IndexOutOfRangeException.
            if (TBS > max_TBS  || codes > max_codes || modulation > max_mod)
                throw new DLSError("Check the values of TBS, Number of HSPDSCH codes and Modulation scheme.");

            if (powerOffset > 0 || powerOffset < MACHS_MAX_PWR_OFFSET)
                throw new DLSError("Power Offset value can be in the range 0 to -15.");
            
                // Categories 0 to 4 use the first set of tables, and 5 and 6 use the r7 set. Any
                // other category that passes the earlier checks skips the TBS checks and returns
                // true.
                if (UECategory >= 0 && UECategory <= 4)
                {

                    // The range check runs before the membership search so the error message can
                    // report the allowed bound. Example: 1 code with QPSK requires 137 ≤ TBS ≤
                    // 914.
                    if (tfrc_verif_tbl[(codes - 1), modulation, MIN_TBS_ENUM] > TBS)
                        throw new DLSError("The TBS value is less than the minimum permissible value of :"
                            + tfrc_verif_tbl[(codes - 1), modulation, MIN_TBS_ENUM].ToString()
                            + ".The current value is: " + TBS.ToString());

                    if (tfrc_verif_tbl[(codes - 1), modulation, MAX_TBS_ENUM] < TBS)
                        throw new DLSError("The TBS value is greater than the maximum permissible value of :"
                            + tfrc_verif_tbl[(codes - 1), modulation, MAX_TBS_ENUM].ToString()
                            + ".The current value is: " + TBS.ToString());

                    // Passing the range check is not enough. The TBS must also be an exact entry
                    // of the list, so 138 fails even though it lies inside 137 to 914.
                    if ((BinarySearchTBS(TBS, ref g_machs_tbs_table)) == -1)
                        throw new DLSError("The value of TBS is not valid.");
                }

                else if (UECategory == 5 || UECategory == 6)
                {

                    if (tfrc_verif_tbl_r7[(codes - 1), modulation, MIN_TBS_ENUM] > TBS)
                        throw new DLSError("The TBS value is less than the minimum permissible value of :"
                            + tfrc_verif_tbl_r7[(codes - 1), modulation, MIN_TBS_ENUM].ToString()
                            + ".The current value is: " + TBS.ToString());

                    if (tfrc_verif_tbl_r7[(codes - 1), modulation, MAX_TBS_ENUM] < TBS)
                        throw new DLSError("The TBS value is greater than the maximum permissible value of :"
                            + tfrc_verif_tbl_r7[(codes - 1), modulation, MAX_TBS_ENUM].ToString()
                            + ".The current value is: " + TBS.ToString());

                    // Categories 5 and 6 are checked against g_macehs_tbs_table, whose values
                    // differ from g_machs_tbs_table. For example, 137 is absent from it.
                    if ((BinarySearchTBS(TBS, ref g_macehs_tbs_table)) == -1)
                        throw new DLSError("The value of TBS is not valid.");
                }
            
            return true;
        }


    }				// class ends here

    /// <summary>
    /// This is a action command class
    /// This class will set the RRCState from the public TargetRRCState
    /// Supported libraries: 
    ///		Aeroflex
    /// </summary>
    /// 
    [Serializable]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Always)]
    [System.ComponentModel.Browsable(true)]
    public class InitiateSetRRCState : BaseActionStep
    {
        /// <summary>
        /// Target radio resource control state state to be set in target UE upon Invoke.<p>
        /// Valid states,</p>
        /// <p>
        /// RRC_STATE_CELL_FACH          :          Cell Forward Access Channel (FACH) </p>
        /// <p>
        /// RRC_STATE_CELL_DCH           :          Cell Dedicated Channel (DCH) </p>
        /// <p>
        /// RRC_STATE_CELL_PCH           :          Cell Paging Channel (PCH) </p>
        /// <p>
        /// RRC_STATE_URA_PCH            :          URA (URAN Registration Area) Paging Channel (PCH) </p>
        /// <p>
        /// RRC_STATE_IDLE               :          Idle state channel (PCH)</p>
        /// </summary>

        public enum RRC_STATE_ENUM
        {
            RRC_STATE_CELL_FACH = 0x0,
            RRC_STATE_CELL_DCH = 0x1,
            RRC_STATE_CELL_PCH = 0x2,
            RRC_STATE_URA_PCH = 0x3,
            RRC_STATE_IDLE = 0x4,
        }

        [NonSerialized()]
        internal Cell CellRef = null;
        /// <summary>
        /// Set only by the TargetRRCState setter. Invoke does nothing on the instrument unless this
        /// flag is set.
        /// </summary>
        internal bool m_InitiateSetRRCState_IsDirty = false;
        RRC_STATE_ENUM m_TargetRRCState = RRC_STATE_ENUM.RRC_STATE_IDLE;
        /// <summary>
        /// <p>Target radio resource control state state to be set in target UE upon Invoke.</p>
        /// <p>Valid states,</p>
        /// <p>
        /// RRC_STATE_CELL_FACH          :          Cell Forward Access Channel (FACH) </p>
        /// <p>
        /// RRC_STATE_CELL_DCH           :          Cell Dedicated Channel (DCH) </p>
        /// <p>
        /// RRC_STATE_CELL_PCH           :          Cell Paging Channel (PCH) </p>
        /// <p>
        /// RRC_STATE_URA_PCH            :          URA (URAN Registration Area) Paging Channel (PCH) </p>
        /// <p>
        /// RRC_STATE_IDLE               :          Idle</p>
        /// </summary>
        public RRC_STATE_ENUM TargetRRCState
        {
            set
            {
                m_TargetRRCState = value;
                m_InitiateSetRRCState_IsDirty = true;
            }
            get
            {
                return m_TargetRRCState;
            }
        }

        /// <summary>
        /// Resets only the target state and not the dirty flag, so a value assigned earlier still
        /// triggers the next Invoke.
        /// </summary>
        protected override void InitializeVars()
        {
            m_TargetRRCState = RRC_STATE_ENUM.RRC_STATE_IDLE;
        }
        /// <summary>
        /// Initializes a new instance of the InitiateSetRRCState class.
        /// </summary>
        /// <param name="instance"></param>
        public InitiateSetRRCState(Cell instance)
        {
            CellRef = instance;
            InitializeVars();
        }
        /// <summary>
        /// This is the overloaded Invoke. After setting the TargetRRCState, this is called to initiate the Invoke.
        /// </summary>
        /// <returns>DLSResultEnum : DLS_SUCCESS is returned if success. DLS_ERROR is returned if the function failed. </returns>
        public override DevelopmentLibraryServices.DLSResultEnum Invoke()
        {
            DLSResultEnum RetVal = new DLSResultEnum();
            RetVal = DLSResultEnum.DLS_ERROR;
            try
            {

                // The instrument handle and RNC are fetched before the dirty and validation
                // checks, so a failure here throws even when nothing would be sent.
                AAHSWrapper AAInstrument = (AAHSWrapper)CellRef.WCDMARef.UMTSRef.DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_SR3420_NETWORK_EMULATOR);

                AirAccessHSLib.AirAccessHSRNCAPI RNCPtr = (AirAccessHSLib.AirAccessHSRNCAPI)AAInstrument.RNC;



                if (m_InitiateSetRRCState_IsDirty)
                {
                    // In validation mode the call reports success and clears the flag without
                    // driving the instrument.
                    if (CellRef.WCDMARef.UMTSRef.DLSRef.m_ControlMode == DLSMain.DLSControlModeEnum.VALIDATION_MODE)
                    {
                        m_InitiateSetRRCState_IsDirty = false;
                        return DLSResultEnum.DLS_SUCCESS;
                    }
                    DLSMain.InstrumentAPITrace("AAHS.CN.RNC[1].SetRRCState", m_TargetRRCState);
                    // The local enum is passed directly to the RNC API. Its numeric values 0 to 4
                    // must stay aligned with the states the RNC expects.
                    RNCPtr.SetRRCState(m_TargetRRCState);
                    RetVal = DLSResultEnum.DLS_SUCCESS;
                }

            }
            catch (Exception Ex)
            {
                // Every failure, including a bad cast or a null reference, is rethrown as DLSError
                // with the inner message appended and no separator.
                throw new DLSError("Error occurred during UMTS.Cell.SetRRCState" + Ex.Message);
            }

            return RetVal;
        }


        /// <summary>
        /// This is Overloaded Invoke Funcion. You can pass the TargetRRCState as an input argument here, and this will override the 
        /// existing targetRRCState and perform the invoke.
        /// </summary>
        /// <param name="TargetRRCState">
        /// <b>TargetRRCState</b>       :To be used for overriding the current target RRC State. Valid TargetRRCState,
        /// <br/>
        /// <p>RRC_STATE_CELL_FACH          :          Cell Forward Access Channel (FACH) </p>
        /// <p>RRC_STATE_CELL_DCH           :          Cell Dedicated Channel (DCH) </p>
        /// <p>RRC_STATE_CELL_PCH           :          Cell Paging Channel (PCH) </p>
        /// <p>RRC_STATE_URA_PCH            :          URA (URAN Registration Area) Paging Channel (PCH) </p>
        /// <p>RRC_STATE_IDLE               :          Idle</p>
        /// </param>
        /// <returns>DLSResultEnum : DLS_SUCCESS is returned if success. DLS_ERROR is returned if the function failed. </returns>
        public DLSResultEnum Invoke(RRC_STATE_ENUM TargetRRCState)
        {
            this.TargetRRCState = TargetRRCState;
            return Invoke();
        }

    }// End of InitiateSetRRCState


    /// <summary>
    /// Get current UE RRC state.
    /// </summary>
    /// <supported>
    ///		<f>Aeroflex</f>
    /// </supported>
    [Serializable]
    [System.ComponentModel.Browsable(true)]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Always)]
    public class GetRRCState : BaseQueryStep
    {
        /// <summary>
        /// Radio Resource Control.
        /// Valid States
        /// <p>RRC_STATE_CELL_FACH          :          Cell Forward Access Channel (FACH) </p>
        /// <p>RRC_STATE_CELL_DCH           :          Cell Dedicated Channel (DCH) </p>
        /// <p>RRC_STATE_CELL_PCH           :          Cell Paging Channel (PCH) </p>
        /// <p>RRC_STATE_URA_PCH            :          URA (URAN Registration Area) Paging Channel (PCH) </p>
        /// <p>RRC_STATE_IDLE               :          Idle</p>
        /// </summary>
        public enum RRC_STATE_ENUM
        {
            RRC_STATE_CELL_FACH = 0x0,
            RRC_STATE_CELL_DCH = 0x1,
            RRC_STATE_CELL_PCH = 0x2,
            RRC_STATE_URA_PCH = 0x3,
            RRC_STATE_IDLE = 0x4,
        }

        RRC_STATE_ENUM m_RRCState;
        int m_Timeout = 0;
        /// <summary>
        /// Current Radio Resource Control State.
        /// <p>RRC_STATE_CELL_FACH          :          Cell Forward Access Channel (FACH) </p>
        /// <p>RRC_STATE_CELL_DCH           :          Cell Dedicated Channel (DCH) </p>
        /// <p>RRC_STATE_CELL_PCH           :          Cell Paging Channel (PCH) </p>
        /// <p>RRC_STATE_URA_PCH            :          URA (URAN Registration Area) Paging Channel (PCH) </p>
        /// <p>RRC_STATE_IDLE               :          Idle</p>
        /// </summary>
        [System.ComponentModel.Description("Returns the current RRC State upon executing the Query")]
        public RRC_STATE_ENUM RRCState
        {
            get
            {
                return m_RRCState;
            }
            set
            {
                m_RRCState = value;
            }
        }
        [System.ComponentModel.Description("Returns false if Query returned successfully")]
        public override bool Error
        {
            get
            {
                // Error is simply the inverse of the success flag, so it reads true until a Query
                // completes.
                return (!(Synced));
            }
        }

        [NonSerialized()]
        internal Cell CellRef = null;
        /// <summary>
        /// Initializes a new instance of the GetRRCState class.
        /// </summary>
        /// <param name="instance"></param>
        public GetRRCState(Cell instance)
        {
            CellRef = instance;
            InitializeVars();
        }

        /// <summary>
        /// Initializes the base class variables.
        /// </summary>
        protected override void InitializeVars()
        {
            m_Timeout = 0;
            Synced = false;
        }

        /// <summary>
        /// Performs the query, and upon a successful result, will populate the RRCState property to indicate the current RRC state.
        /// </summary>
        /// <returns>DLS_SUCCESS : If RRC state is read successfully.</returns>
        /// <returns>DLS_ERROR : If there was an error in reading the current Radio Resource Control state. This could be due to, 
        /// <p>Reasons:</p>
        /// <p> 1. Underlying Instrument error</p>
        /// <p> 2. Use of an invalid RRC State</p>
        /// <p> 3. Function was not able to access to the active instrument ahandle</p>
        /// </returns>
        public override DLSResultEnum Query()
        {
            DLSResultEnum RetVal = DLSResultEnum.DLS_ERROR;
            Synced = false;
            try
            {
                AAHSWrapper AAInstrument = (AAHSWrapper)CellRef.WCDMARef.UMTSRef.DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_SR3420_NETWORK_EMULATOR);

                AirAccessHSLib.AirAccessHSRNCAPI RNCPtr = (AirAccessHSLib.AirAccessHSRNCAPI)AAInstrument.RNC;

                DLSLogging.InstrumentTrace("AAHS.RNC.GetRRCState");
                // RRCState is overwritten only when the instrument call returns. A failed query
                // keeps the previous value.
                m_RRCState = (RRC_STATE_ENUM)RNCPtr.GetRRCState();
                Synced = true;
                RetVal = DLSResultEnum.DLS_SUCCESS;



            }
            catch (DLSException Ex)
            {
                DLSLogging.Trace("Exception = ", Ex.Message);
                throw new DLSException("Exception during GetRRCState query" + Ex.Message);
            }

            return RetVal;
        }

    } // Class Ends Here
}
