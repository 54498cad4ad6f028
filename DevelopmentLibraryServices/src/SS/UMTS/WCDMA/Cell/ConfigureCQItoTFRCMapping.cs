/*
 * Holds the CQI-to-TFRC mapping settings for one cell and sends them to the NodeB of the network
 * emulator's RNC. Seven tables of 30 rows, one per UE category group, start as copies of the
 * built-in rows in g_machs_cqi_table. Each UECat*_CustomCQI setter swaps in a whole new table only
 * after the size and every row pass their checks, while the Default* getters hand out fresh copies
 * of the built-in rows. Two dirty flags track pending work: the type flag, raised by
 * InitializeVars and the CQIMappingType setter, and the table flag, raised by any custom setter
 * that stores a table. Commit first sends the custom scheduler on/off state if the type flag is
 * set, then, only while the type is Custom and the table flag is set, sends 210 eight-byte records
 * (7 groups × 30 rows), clearing each flag once its part has gone out.
 */
using System;

using System.Runtime.InteropServices;

namespace DevelopmentLibraryServices.SS.UMTS.WCDMA.Cell
{
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable()]

    public class ConfigureCQItoTFRCMapping : BaseConfigurationStep
    {
        #region internal/NonSerialized

        /// <summary>
        /// Owning cell, set by the constructor. Commit walks from it to the instrument handle and
        /// asks it for the NodeB index, so a null value makes Commit throw, and that error comes
        /// out wrapped in DLSError.
        /// </summary>
        [NonSerialized]
        internal DevelopmentLibraryServices.SS.UMTS.WCDMA.Cell.Cell CellRef = null;

        /// <summary>
        /// Current table for categories 1 to 6, holding 30 entries once InitializeVars has run;
        /// entry i is sent as CQI i+1. InitializeVars fills it from the first built-in block, and
        /// the UECat1to6_CustomCQI setter replaces the whole array rather than editing it row by
        /// row.
        /// </summary>
        private CQItoTFRCMappingTable[] m_customCQI_UECat1to6 = null;

        /// <summary>
        /// Same layout and life cycle as m_customCQI_UECat1to6, for categories 7 and 8; its rows
        /// make up the second group of records in Commit.
        /// </summary>
        private CQItoTFRCMappingTable[] m_customCQI_UECat7and8 = null;

        /// <summary>
        /// Table for category 9, replaced only through UECat9_CustomCQI; Commit sends it third.
        /// </summary>
        private CQItoTFRCMappingTable[] m_customCQI_UECat9 = null;

        /// <summary>
        /// Table for category 10, replaced only through UECat10_CustomCQI; Commit sends it fourth.
        /// </summary>
        private CQItoTFRCMappingTable[] m_customCQI_UECat10 = null;

        /// <summary>
        /// Table for categories 11 and 12, replaced only through UECat11and12_CustomCQI; Commit
        /// sends it fifth.
        /// </summary>
        private CQItoTFRCMappingTable[] m_customCQI_UECat11and12 = null;

        /// <summary>
        /// Table for category 13, replaced only through UECat13_CustomCQI; Commit sends it sixth.
        /// </summary>
        private CQItoTFRCMappingTable[] m_customCQI_UECat13 = null;

        /// <summary>
        /// Table for category 14, the last group Commit sends.
        /// </summary>
        private CQItoTFRCMappingTable[] m_customCQI_UECat14 = null;

        /// <summary>
        /// Scratch text for the row being sent in Commit. Four "name[i]: value" parts are appended,
        /// the text is passed to DLSLogging.InstrumentTrace, and then it is reset to empty before
        /// the next row, so each trace carries only its own row.
        /// </summary>
        private string InstrumentTrace = "";

        /// <summary>
        /// Rows per category group, CQI 1 to 30. It sizes every table, bounds every loop, and is
        /// the first dimension any custom table must have.
        /// </summary>
        private const Int32 NUM_MACHS_DB_CQI_VALS = 30;

        /// <summary>
        /// Highest category number of each of the seven groups, indexed by the same UECategoryGroup
        /// values as g_machs_cqi_table. Commit writes the group's entry into byte 1 of each record,
        /// so the NodeB identifies a whole group by this one number.
        /// </summary>
        private int[] maxCatInGroup = { 6, 8, 9, 10, 12, 13, 14 };

        /// <summary>
        /// Built-in rows indexed [group, row, column]: 7 group blocks × 30 rows × the four values
        /// whose order the first block's comment gives, with row r standing for CQI r+1. In several
        /// blocks, the rows past the group's largest TBS repeat that TBS and only raise the fourth
        /// column. For example, in the first block CQI 22 to 30 all carry 7168 with 5 codes while
        /// the offset steps from 0 to 8. The table is kept out of serialized data and is only read
        /// after construction.
        /// </summary>
        [NonSerialized]
        private Int32[/*7*/, /*30*/, /*4*/] g_machs_cqi_table = new Int32[,,] { 
          { // UE Category group 1-6 {TBS, numHSPDSCHCodes, ModulationScheme (0=QPSK,1=16QAM,2=64QAM) , Power Offset}
            {137, 1, 0, 0},{173, 1, 0, 0},{233, 1, 0, 0},{317, 1, 0, 0},{377, 1, 0, 0},{461, 1, 0  , 0},
            {650, 2, 0, 0},{792, 2, 0, 0},{931, 2, 0, 0},{1262, 3, 0, 0},{1483, 3, 0, 0},{1742, 3, 0, 0},
            {2279, 4, 0, 0},{2583, 4, 0, 0},
            {3319, 5, 0, 0},{3565, 5, 1, 0},{4189, 5, 1, 0},{4664, 5, 1, 0},{5287, 5, 1, 0},{5887, 5, 1, 0},{6554, 5, 1, 0},{7168, 5, 1, 0},
            {7168, 5, 1, 1},{7168, 5, 1, 2},{7168, 5, 1, 3},{7168, 5, 1, 4},{7168, 5, 1, 5},{7168, 5, 1, 6},{7168, 5, 1, 7},{7168, 5, 1, 8}},
          { // UE Category group 7-8
            {137, 1, 0, 0},{173, 1, 0, 0},{233, 1, 0, 0},{317, 1, 0, 0},{377, 1, 0, 0},{461, 1, 0, 0},
            {650, 2, 0, 0},{792, 2, 0, 0},{931, 2, 0, 0},{1262, 3, 0, 0},{1483, 3, 0, 0},{1742, 3, 0, 0},
            {2279, 4, 0, 0},{2583, 4, 0, 0},
            {3319, 5, 0, 0},{3565, 5, 1, 0},{4189, 5, 1, 0},{4664, 5, 1, 0},{5287, 5, 1, 0},{5887, 5, 1, 0},{6554, 5, 1, 0},{7168, 5, 1, 0},
            {9719, 7, 1, 0},{11418, 8, 1, 0},
            {14411, 10, 1, 0},{14411, 10, 1, 1},{14411, 10, 1, 2},{14411, 10, 1, 3},{14411, 10, 1, 4},{14411, 10, 1, 5}},
          { // UE Category group 9
            {137, 1, 0, 0},{173, 1, 0, 0},{233, 1, 0, 0},{317, 1, 0, 0},{377, 1, 0, 0},{461, 1, 0, 0},
            {650, 2, 0, 0},{792, 2, 0, 0},{931, 2, 0, 0},{1262, 3, 0, 0},{1483, 3, 0, 0},{1742, 3, 0, 0},
            {2279, 4, 0, 0},{2583, 4, 0, 0},
            {3319, 5, 0, 0},{3565, 5, 1, 0},{4189, 5, 1, 0},{4664, 5, 1, 0},{5287, 5, 1, 0},{5887, 5, 1, 0},{6554, 5, 1, 0},{7168, 5, 1, 0},
            {9719, 7, 1, 0},{11418, 8, 1, 0},{14411, 10, 1, 0},{17237, 12, 1, 0},{17237, 12, 1, 1},{17237, 12, 1, 2},{17237, 12, 1, 3},{17237, 12, 1, 4}},
          { // UE Category group 10
            {137, 1, 0, 0},{173, 1, 0, 0},{233, 1, 0, 0},{317, 1, 0, 0},{377, 1, 0, 0},{461, 1, 0, 0},
            {650, 2, 0, 0},{792, 2, 0, 0},{931, 2, 0, 0},{1262, 3, 0, 0},{1483, 3, 0, 0},{1742, 3, 0, 0},
            {2279, 4, 0, 0},{2583, 4, 0, 0},
            {3319, 5, 0, 0},{3565, 5, 1, 0},{4189, 5, 1, 0},{4664, 5, 1, 0},{5287, 5, 1, 0},{5887, 5, 1, 0},{6554, 5, 1, 0},{7168, 5, 1, 0},
            {9719, 7, 1, 0},{11418, 8, 1, 0},{14411, 10, 1, 0},{17237, 12, 1, 0},{21754, 15, 1, 0},
            {23370, 15, 1, 0},{24222, 15, 1, 0},{25558, 15, 1, 0}},
          { // UE Category group 11-12
            {137, 1, 0, 0},{173, 1, 0, 0},{233, 1, 0, 0},{317, 1, 0, 0},{377, 1, 0, 0},{461, 1, 0, 0},
            {650, 2, 0, 0},{792, 2, 0, 0},{931, 2, 0, 0},{1262, 3, 0, 0},{1483, 3, 0, 0},{1742, 3, 0, 0},
            {2279, 4, 0, 0},{2583, 4, 0, 0},
            {3319, 5, 0, 0},{3319, 5, 0, 1},{3319, 5, 0, 2},{3319, 5, 0, 3},{3319, 5, 0, 4},{3319, 5, 0, 5},{3319, 5, 0, 6},{3319, 5, 0, 7},{3319, 5, 0, 8},
            {3319, 5, 0, 9},{3319, 5, 0, 10},{3319, 5, 0, 11},{3319, 5, 0, 12},{3319, 5, 0, 13},{3319, 5, 0, 14},{3319, 5, 0, 15}},
          { // UE Category group 13
            {136, 1, 0, 0},{176, 1, 0, 0},{232, 1, 0, 0},{320, 1, 0, 0},{376, 1, 0, 0},{464, 1, 0, 0},
            {648, 2, 0, 0},{792, 2, 0, 0},{928, 2, 0, 0},{1264, 3, 0, 0},{1488, 3, 0, 0},{1744, 3, 0, 0},
            {2288, 4, 0, 0},{2592, 4, 0, 0},
            {3328, 5, 0, 0},{3576, 5, 1, 0},{4200, 5, 1, 0},{4672, 5, 1, 0},{5296, 5, 1, 0},{5896, 5, 1, 0},{6568, 5, 1, 0},{7184, 5, 1, 0},
            {9736, 7, 1, 0},{11432, 8, 1, 0},{14424, 10, 1, 0},{15776, 10, 2, 0},{21768, 12, 2, 0},{26504, 13, 2, 0},{32264, 14, 2, 0},{32264, 14, 2, 2}},
          { // UE Category group 14
            {136, 1, 0, 0},{176, 1, 0, 0},{232, 1, 0, 0},{320, 1, 0, 0},{376, 1, 0, 0},{464, 1, 0, 0},
            {648, 2, 0, 0},{792, 2, 0, 0},{928, 2, 0, 0},{1264, 3, 0, 0},{1488, 3, 0, 0},{1744, 3, 0, 0},
            {2288, 4, 0, 0},{2592, 4, 0, 0},
            {3328, 5, 0, 0},{3576, 5, 1, 0},{4200, 5, 1, 0},{4672, 5, 1, 0},{5296, 5, 1, 0},{5896, 5, 1, 0},{6568, 5, 1, 0},{7184, 5, 1, 0},
            {9736, 7, 1, 0},{11432, 8, 1, 0},{14424, 10, 1, 0},{15776, 10, 2, 0},{21768, 12, 2, 0},{26504, 13, 2, 0},{32264, 14, 2, 0},{38576, 15, 2, 0}}
        };

        #endregion


        /// <summary>
        /// Chooses between the built-in and the custom mapping on the NodeB. Commit switches the
        /// custom MAC-hs scheduler on only for Custom, and sends tables only in that case.
        /// </summary>
        public enum CQIMappingTypeEnum
        {
            /// <summary>
            /// Value 0. InitializeVars also casts it to pick the first built-in block.
            /// </summary>
            CQIMappingType_Default = 0,
            /// <summary>
            /// The only value for which Commit sends AAHS_TRUE and the stored tables.
            /// </summary>
            CQIMappingType_Custom = 1,
        }

        /// <summary>
        /// Backing field, set to Default by InitializeVars without going through the property.
        /// </summary>
        private CQIMappingTypeEnum m_CQIMappingType;

        /// <summary>
        /// Setting always raises the type flag, even when the value does not change, so the next
        /// Commit resends the scheduler state.
        /// </summary>
        public CQIMappingTypeEnum CQIMappingType 
        { 
            get
            {
                return m_CQIMappingType;
            }
            set
            {
                m_CQIMappingType = value;
                m_CQIMappingType_IsDirty = true;
            }
        }

        /// <summary>
        /// Raised by InitializeVars (through SetDirtyBits) and by the CQIMappingType setter. Commit
        /// clears it right after sending the scheduler state and before any table record. As a
        /// result, a later failure while sending tables does not bring the state back into the next
        /// Commit.
        /// </summary>
        private bool m_CQIMappingType_IsDirty;

        /// <summary>
        /// Raised by any custom setter that stores a table, and cleared by Commit only once all
        /// seven groups are sent. It stays set while the type is Default, so switching to Custom
        /// later still sends the stored tables. InitializeVars leaves it unchanged.
        /// </summary>
        private bool m_CQIMappingTableEntry_IsDirty;



        /// <summary>
        /// Reads the categories 1 to 6 table as a 30x4 Int32 array, in g_machs_cqi_table's column
        /// order. The array is a copy: editing it changes nothing until it is assigned back, and
        /// assigning it back reruns every check.
        /// </summary>
        public Int32[,] UECat1to6_CustomCQI 
        { 
            get
            {
                // A new array is built on every read.
                Int32[,] CQITable = new Int32[NUM_MACHS_DB_CQI_VALS, 4];
                // Relies on the stored array holding 30 non-null rows, which InitializeVars and
                // the setter both provide.
                for(int i=0; i < NUM_MACHS_DB_CQI_VALS; i++)
                {
                    CQITable[i,0] = m_customCQI_UECat1to6[i].CQItoTFRCMappingData.TBS;
                    // The code count and modulation are cast back to Int32. A modulation stored
                    // from an integer through the enum cast reads back as that same integer.
                    CQITable[i,1] = (Int32)m_customCQI_UECat1to6[i].CQItoTFRCMappingData.NumberofHSPDSCH;
                    CQITable[i,2] = (Int32)m_customCQI_UECat1to6[i].CQItoTFRCMappingData.ModulationScheme;
                    CQITable[i,3] = m_customCQI_UECat1to6[i].CQItoTFRCMappingData.PowerOffset;
                }

                return CQITable;
            }
            // The input must be exactly 30x4, or a DLSError is thrown. Each row is checked with
            // IsCQIEntryValid for category group 0. The table is stored and flagged for Commit
            // only when every row passes. If any row fails, IsCQIEntryValid throws, nothing is
            // flagged and the stored table is kept.
            set
            {
                // Written on every assignment, before the size check, so it also appears for
                // rejected tables.
                DLSLogging.InstrumentTrace("AAHS.CN.RNC[1].NodeB.SetCQItoTFRCMapping.Inside set 1to 6");

                Int32 ValidEntriesCount = 0;
                // Block index handed to IsCQIEntryValid: 0 here, then 1 to 6 in the following
                // setters in group order.
                Int32 CatGroup = 0;

                // Size is checked first. A 29x4 or 30x5 array throws a DLSError that names both
                // lengths, and a null array fails at GetLength with a NullReferenceException.
                if( value.GetLength(0) != NUM_MACHS_DB_CQI_VALS || value.GetLength(1) != 4 )
                    throw new DLSError(" The size of the UECat1to6_CustomCQI table should be "+NUM_MACHS_DB_CQI_VALS+" and 4 in the 1st and 2nd dimensions "
                        +"respectively. The current values are : " + value.GetLength(0) +","+ value.GetLength(1));

                // This first pass only checks rows and stores nothing, so a table is never half
                // applied.
                for (int i = 0; i < NUM_MACHS_DB_CQI_VALS; i++)
                {
                    // Throwaway instance, used only to reach IsCQIEntryValid.
                    CQItoTFRCMappingTable mappingTable = new CQItoTFRCMappingTable();

                    // Columns are passed in table order: TBS, code count, modulation, power
                    // offset.
                    Boolean IsValidCQIEntry = 
                        mappingTable.IsCQIEntryValid(CatGroup, value[i,0], value[i,1], value[i,2], value[i,3]);

                    if (true == IsValidCQIEntry)
                        ValidEntriesCount++;
                }

                // All 30 rows must count as valid. With fewer, the stored table and the table flag
                // stay as they were.
                if (ValidEntriesCount == NUM_MACHS_DB_CQI_VALS)
                {                    
                    // A new array replaces the old one, so arrays already returned by the getter
                    // are unaffected.
                    m_customCQI_UECat1to6 = new CQItoTFRCMappingTable[NUM_MACHS_DB_CQI_VALS];
                    for (int i = 0; i < NUM_MACHS_DB_CQI_VALS; i++)
                    {
                        m_customCQI_UECat1to6[i] = new CQItoTFRCMappingTable();
                        m_customCQI_UECat1to6[i].CQItoTFRCMappingData.TBS = value[i,0];
                        m_customCQI_UECat1to6[i].CQItoTFRCMappingData.NumberofHSPDSCH = value[i,1];
                        // The enum cast accepts any integer; range checking is left to
                        // IsCQIEntryValid.
                        m_customCQI_UECat1to6[i].CQItoTFRCMappingData.ModulationScheme = (ModulationSchemeEnum)value[i,2];
                        m_customCQI_UECat1to6[i].CQItoTFRCMappingData.PowerOffset = value[i,3];
                    }

                    // This flag is shared by all seven setters. Raising it makes the next Commit
                    // send every group, not just this one.
                    m_CQIMappingTableEntry_IsDirty = true;
                }
            }
        }

        /// <summary>
        /// Categories 7 and 8 table, with the same copy-out and check-then-replace rules as
        /// UECat1to6_CustomCQI.
        /// </summary>
        public Int32[,] UECat7and8_CustomCQI
        {
            get
            {
                // Copies whatever array the last successful set stored; before any set, that is
                // the built-in categories 7-8 rows.
                Int32[,] CQITable = new Int32[NUM_MACHS_DB_CQI_VALS, 4];
                for (int i = 0; i < NUM_MACHS_DB_CQI_VALS; i++)
                {
                    CQITable[i, 0] = m_customCQI_UECat7and8[i].CQItoTFRCMappingData.TBS;
                    CQITable[i, 1] = (Int32)m_customCQI_UECat7and8[i].CQItoTFRCMappingData.NumberofHSPDSCH;
                    CQITable[i, 2] = (Int32)m_customCQI_UECat7and8[i].CQItoTFRCMappingData.ModulationScheme;
                    CQITable[i, 3] = m_customCQI_UECat7and8[i].CQItoTFRCMappingData.PowerOffset;
                }

                return CQITable;
            }
            // Unlike the categories 1 to 6 setter, this one writes no trace.
            set
            {
                Int32 ValidEntriesCount = 0;
                // Block index 1 for IsCQIEntryValid.
                Int32 CatGroup = 1;

                if (value.GetLength(0) != NUM_MACHS_DB_CQI_VALS || value.GetLength(1) != 4)
                    throw new DLSError(" The size of the UECat7and8_CustomCQI table should be " + NUM_MACHS_DB_CQI_VALS + " and 4 in the 1st and 2nd dimensions "
                        + "respectively. The current values are : " + value.GetLength(0) + "," + value.GetLength(1));

                for (int i = 0; i < NUM_MACHS_DB_CQI_VALS; i++)
                {
                    CQItoTFRCMappingTable mappingTable = new CQItoTFRCMappingTable();

                    Boolean IsValidCQIEntry =
                        mappingTable.IsCQIEntryValid(CatGroup, value[i, 0], value[i, 1], value[i, 2], value[i, 3]);

                    if (true == IsValidCQIEntry)
                        ValidEntriesCount++;
                }

                // All or nothing: 29 valid rows out of 30 store nothing.
                if (ValidEntriesCount == NUM_MACHS_DB_CQI_VALS)
                {
                    m_customCQI_UECat7and8 = new CQItoTFRCMappingTable[NUM_MACHS_DB_CQI_VALS];
                    for (int i = 0; i < NUM_MACHS_DB_CQI_VALS; i++)
                    {
                        m_customCQI_UECat7and8[i] = new CQItoTFRCMappingTable();
                        m_customCQI_UECat7and8[i].CQItoTFRCMappingData.TBS = value[i, 0];
                        m_customCQI_UECat7and8[i].CQItoTFRCMappingData.NumberofHSPDSCH = value[i, 1];
                        m_customCQI_UECat7and8[i].CQItoTFRCMappingData.ModulationScheme = (ModulationSchemeEnum)value[i, 2];
                        m_customCQI_UECat7and8[i].CQItoTFRCMappingData.PowerOffset = value[i, 3];
                    }

                    // Raising this flag queues all seven groups for the next Commit, as every
                    // setter does.
                    m_CQIMappingTableEntry_IsDirty = true;
                }
            }
        }

        /// <summary>
        /// Category 9 table. In the built-in category 9 block, the TBS climbs to 17237 with 12
        /// codes at CQI 26, and after that only the power offset rises, from 1 to 4.
        /// </summary>
        public Int32[,] UECat9_CustomCQI 
        { 
            get
            {
                // Fresh copy on each read; the caller owns the returned array.
                Int32[,] CQITable = new Int32[NUM_MACHS_DB_CQI_VALS, 4];
                for(int i = 0; i < NUM_MACHS_DB_CQI_VALS; i++)
                {
                    CQITable[i,0] = m_customCQI_UECat9[i].CQItoTFRCMappingData.TBS;
                    CQITable[i,1] = (Int32)m_customCQI_UECat9[i].CQItoTFRCMappingData.NumberofHSPDSCH;
                    CQITable[i,2] = (Int32)m_customCQI_UECat9[i].CQItoTFRCMappingData.ModulationScheme;
                    CQITable[i,3] = m_customCQI_UECat9[i].CQItoTFRCMappingData.PowerOffset;
                }

                return CQITable;                    
            }
            set
            {
                Int32 ValidEntriesCount = 0;
                // Block index 2 for IsCQIEntryValid.
                Int32 CatGroup = 2;

                if( value.GetLength(0) != NUM_MACHS_DB_CQI_VALS || value.GetLength(1) != 4 )
                    throw new DLSError(" The size of the UECat9_CustomCQI table should be "+NUM_MACHS_DB_CQI_VALS+" and 4 in the 1st and 2nd dimensions "
                        +"respectively. The current values are : " + value.GetLength(0) +","+ value.GetLength(1));

                for (int i = 0; i < NUM_MACHS_DB_CQI_VALS; i++)
                {
                    CQItoTFRCMappingTable mappingTable = new CQItoTFRCMappingTable();

                    Boolean IsValidCQIEntry = 
                        mappingTable.IsCQIEntryValid(CatGroup, value[i,0], value[i,1], value[i,2], value[i,3]);

                    if (true == IsValidCQIEntry)
                        ValidEntriesCount++;
                }

                // Nothing is stored unless every one of the 30 rows passed.
                if (ValidEntriesCount == NUM_MACHS_DB_CQI_VALS)
                {                    
                    m_customCQI_UECat9 = new CQItoTFRCMappingTable[NUM_MACHS_DB_CQI_VALS];
                    for (int i = 0; i < NUM_MACHS_DB_CQI_VALS; i++)
                    {
                        m_customCQI_UECat9[i] = new CQItoTFRCMappingTable();
                        m_customCQI_UECat9[i].CQItoTFRCMappingData.TBS = value[i,0];
                        m_customCQI_UECat9[i].CQItoTFRCMappingData.NumberofHSPDSCH = value[i,1];
                        m_customCQI_UECat9[i].CQItoTFRCMappingData.ModulationScheme = (ModulationSchemeEnum)value[i,2];
                        m_customCQI_UECat9[i].CQItoTFRCMappingData.PowerOffset = value[i,3];
                    }

                    // After this, Commit resends all 210 records, not only the category 9 rows.
                    m_CQIMappingTableEntry_IsDirty = true;
                }
            }

        }

        /// <summary>
        /// Category 10 table. In the built-in category 10 block, the TBS grows on every row up to
        /// 25558 with 15 codes at CQI 30, so no two rows share a TBS.
        /// </summary>
        public Int32[,] UECat10_CustomCQI 
        { 
            get
            {
                // Fresh 30x4 copy on each read.
                Int32[,] CQITable = new Int32[NUM_MACHS_DB_CQI_VALS, 4];
                for(int i=0; i < NUM_MACHS_DB_CQI_VALS; i++)
                {
                    CQITable[i,0] = m_customCQI_UECat10[i].CQItoTFRCMappingData.TBS;
                    CQITable[i,1] = (Int32)m_customCQI_UECat10[i].CQItoTFRCMappingData.NumberofHSPDSCH;
                    CQITable[i,2] = (Int32)m_customCQI_UECat10[i].CQItoTFRCMappingData.ModulationScheme;
                    CQITable[i,3] = m_customCQI_UECat10[i].CQItoTFRCMappingData.PowerOffset;
                }

                return CQITable;
            }
            set
            {
                Int32 ValidEntriesCount = 0;
                // Block index 3 for IsCQIEntryValid.
                Int32 CatGroup = 3;

                if( value.GetLength(0) != NUM_MACHS_DB_CQI_VALS || value.GetLength(1) != 4 )
                    throw new DLSError(" The size of the UECat10_CustomCQI table should be "+NUM_MACHS_DB_CQI_VALS+" and 4 in the 1st and 2nd dimensions "
                        +"respectively. The current values are : " + value.GetLength(0) +","+ value.GetLength(1));

                for (int i = 0; i < NUM_MACHS_DB_CQI_VALS; i++)
                {
                    CQItoTFRCMappingTable mappingTable = new CQItoTFRCMappingTable();

                    Boolean IsValidCQIEntry = 
                        mappingTable.IsCQIEntryValid(CatGroup, value[i,0], value[i,1], value[i,2], value[i,3]);

                    if (true == IsValidCQIEntry)
                        ValidEntriesCount++;
                }

                // A rejected table leaves the previous one in place for Commit.
                if (ValidEntriesCount == NUM_MACHS_DB_CQI_VALS)
                {                    
                    m_customCQI_UECat10 = new CQItoTFRCMappingTable[NUM_MACHS_DB_CQI_VALS];
                    for (int i = 0; i < NUM_MACHS_DB_CQI_VALS; i++)
                    {
                        m_customCQI_UECat10[i] = new CQItoTFRCMappingTable();
                        m_customCQI_UECat10[i].CQItoTFRCMappingData.TBS = value[i,0];
                        m_customCQI_UECat10[i].CQItoTFRCMappingData.NumberofHSPDSCH = value[i,1];
                        m_customCQI_UECat10[i].CQItoTFRCMappingData.ModulationScheme = (ModulationSchemeEnum)value[i,2];
                        m_customCQI_UECat10[i].CQItoTFRCMappingData.PowerOffset = value[i,3];
                    }

                    // Shared table flag, cleared only by a complete Commit.
                    m_CQIMappingTableEntry_IsDirty = true;
                }
            }
        }

        /// <summary>
        /// Categories 11 and 12 table. In the built-in block for these categories, the rows stay at
        /// TBS 3319, 5 codes and QPSK from CQI 15 on, while the power offset steps from 0 to 15.
        /// </summary>
        public Int32[,] UECat11and12_CustomCQI 
        { 
            get
            {
                // Fresh copy on each read.
                Int32[,] CQITable = new Int32[NUM_MACHS_DB_CQI_VALS, 4];
                for(int i=0; i < NUM_MACHS_DB_CQI_VALS; i++)
                {
                    CQITable[i,0] = m_customCQI_UECat11and12[i].CQItoTFRCMappingData.TBS;
                    CQITable[i,1] = (Int32)m_customCQI_UECat11and12[i].CQItoTFRCMappingData.NumberofHSPDSCH;
                    CQITable[i,2] = (Int32)m_customCQI_UECat11and12[i].CQItoTFRCMappingData.ModulationScheme;
                    CQITable[i,3] = m_customCQI_UECat11and12[i].CQItoTFRCMappingData.PowerOffset;
                }

                return CQITable;
            }
            set
            {
                Int32 ValidEntriesCount = 0;
                // Block index 4 for IsCQIEntryValid.
                Int32 CatGroup = 4;

                if( value.GetLength(0) != NUM_MACHS_DB_CQI_VALS || value.GetLength(1) != 4 )
                    throw new DLSError(" The size of the UECat11and12_CustomCQI table should be "+NUM_MACHS_DB_CQI_VALS+" and 4 in the 1st and 2nd dimensions "
                        +"respectively. The current values are : " + value.GetLength(0) +","+ value.GetLength(1));

                for (int i = 0; i < NUM_MACHS_DB_CQI_VALS; i++)
                {
                    CQItoTFRCMappingTable mappingTable = new CQItoTFRCMappingTable();

                    Boolean IsValidCQIEntry = 
                        mappingTable.IsCQIEntryValid(CatGroup, value[i,0], value[i,1], value[i,2], value[i,3]);

                    if (true == IsValidCQIEntry)
                        ValidEntriesCount++;
                }

                // Only a fully valid table replaces the stored one.
                if (ValidEntriesCount == NUM_MACHS_DB_CQI_VALS)
                {                    
                    m_customCQI_UECat11and12 = new CQItoTFRCMappingTable[NUM_MACHS_DB_CQI_VALS];
                    for (int i = 0; i < NUM_MACHS_DB_CQI_VALS; i++)
                    {
                        m_customCQI_UECat11and12[i] = new CQItoTFRCMappingTable();
                        m_customCQI_UECat11and12[i].CQItoTFRCMappingData.TBS = value[i,0];
                        m_customCQI_UECat11and12[i].CQItoTFRCMappingData.NumberofHSPDSCH = value[i,1];
                        m_customCQI_UECat11and12[i].CQItoTFRCMappingData.ModulationScheme = (ModulationSchemeEnum)value[i,2];
                        m_customCQI_UECat11and12[i].CQItoTFRCMappingData.PowerOffset = value[i,3];
                    }

                    // Queues all seven groups for the next Commit.
                    m_CQIMappingTableEntry_IsDirty = true;
                }
            }
        }

        /// <summary>
        /// Category 13 table. Its built-in block uses slightly different TBS values from the blocks
        /// for lower categories (136 instead of 137 at CQI 1), and it uses modulation code 2 from
        /// CQI 26 on.
        /// </summary>
        public Int32[,] UECat13_CustomCQI 
        { 
            get
            {
                // Fresh copy on each read.
                Int32[,] CQITable = new Int32[NUM_MACHS_DB_CQI_VALS, 4];
                for(int i=0; i < NUM_MACHS_DB_CQI_VALS; i++)
                {
                    CQITable[i,0] = m_customCQI_UECat13[i].CQItoTFRCMappingData.TBS;
                    CQITable[i,1] = (Int32)m_customCQI_UECat13[i].CQItoTFRCMappingData.NumberofHSPDSCH;
                    CQITable[i,2] = (Int32)m_customCQI_UECat13[i].CQItoTFRCMappingData.ModulationScheme;
                    CQITable[i,3] = m_customCQI_UECat13[i].CQItoTFRCMappingData.PowerOffset;
                }

                return CQITable;
            }
            set
            {
                Int32 ValidEntriesCount = 0;
                // Block index 5 for IsCQIEntryValid.
                Int32 CatGroup = 5;

                if( value.GetLength(0) != NUM_MACHS_DB_CQI_VALS || value.GetLength(1) != 4 )
                    throw new DLSError(" The size of the UECat13_CustomCQI table should be "+NUM_MACHS_DB_CQI_VALS+" and 4 in the 1st and 2nd dimensions "
                        +"respectively. The current values are : " + value.GetLength(0) +","+ value.GetLength(1));

                for (int i = 0; i < NUM_MACHS_DB_CQI_VALS; i++)
                {
                    CQItoTFRCMappingTable mappingTable = new CQItoTFRCMappingTable();

                    Boolean IsValidCQIEntry = 
                        mappingTable.IsCQIEntryValid(CatGroup, value[i,0], value[i,1], value[i,2], value[i,3]);

                    if (true == IsValidCQIEntry)
                        ValidEntriesCount++;
                }

                // Only a fully valid table replaces the stored one.
                if (ValidEntriesCount == NUM_MACHS_DB_CQI_VALS)
                {                    
                    m_customCQI_UECat13 = new CQItoTFRCMappingTable[NUM_MACHS_DB_CQI_VALS];
                    for (int i = 0; i < NUM_MACHS_DB_CQI_VALS; i++)
                    {
                        m_customCQI_UECat13[i] = new CQItoTFRCMappingTable();
                        m_customCQI_UECat13[i].CQItoTFRCMappingData.TBS = value[i,0];
                        m_customCQI_UECat13[i].CQItoTFRCMappingData.NumberofHSPDSCH = value[i,1];
                        m_customCQI_UECat13[i].CQItoTFRCMappingData.ModulationScheme = (ModulationSchemeEnum)value[i,2];
                        m_customCQI_UECat13[i].CQItoTFRCMappingData.PowerOffset = value[i,3];
                    }

                    // Queues all seven groups for the next Commit.
                    m_CQIMappingTableEntry_IsDirty = true;
                }
            }
        }

        /// <summary>
        /// Category 14 table. Its built-in block matches category 13 up to CQI 29 and ends with TBS
        /// 38576 and 15 codes at CQI 30, the largest TBS in the built-in rows.
        /// </summary>
        public Int32[,] UECat14_CustomCQI 
        { 
            get
            {
                // Fresh copy on each read.
                Int32[,] CQITable = new Int32[NUM_MACHS_DB_CQI_VALS, 4];
                for(int i=0; i < NUM_MACHS_DB_CQI_VALS; i++)
                {
                    CQITable[i,0] = m_customCQI_UECat14[i].CQItoTFRCMappingData.TBS;
                    CQITable[i,1] = (Int32)m_customCQI_UECat14[i].CQItoTFRCMappingData.NumberofHSPDSCH;
                    CQITable[i,2] = (Int32)m_customCQI_UECat14[i].CQItoTFRCMappingData.ModulationScheme;
                    CQITable[i,3] = m_customCQI_UECat14[i].CQItoTFRCMappingData.PowerOffset;
                }

                return CQITable;
            }
            set
            {
                Int32 ValidEntriesCount = 0;
                // Block index 6, the last group.
                Int32 CatGroup = 6;

                if( value.GetLength(0) != NUM_MACHS_DB_CQI_VALS || value.GetLength(1) != 4 )
                    throw new DLSError(" The size of the UECat14_CustomCQI table should be "+NUM_MACHS_DB_CQI_VALS+" and 4 in the 1st and 2nd dimensions "
                        +"respectively. The current values are : " + value.GetLength(0) +","+ value.GetLength(1));

                for (int i = 0; i < NUM_MACHS_DB_CQI_VALS; i++)
                {
                    CQItoTFRCMappingTable mappingTable = new CQItoTFRCMappingTable();

                    Boolean IsValidCQIEntry = 
                        mappingTable.IsCQIEntryValid(CatGroup, value[i,0], value[i,1], value[i,2], value[i,3]);

                    if (true == IsValidCQIEntry)
                        ValidEntriesCount++;
                }

                // Only a fully valid table replaces the stored one.
                if (ValidEntriesCount == NUM_MACHS_DB_CQI_VALS)
                {                    
                    m_customCQI_UECat14 = new CQItoTFRCMappingTable[NUM_MACHS_DB_CQI_VALS];
                    for (int i = 0; i < NUM_MACHS_DB_CQI_VALS; i++)
                    {
                        m_customCQI_UECat14[i] = new CQItoTFRCMappingTable();
                        m_customCQI_UECat14[i].CQItoTFRCMappingData.TBS = value[i,0];
                        m_customCQI_UECat14[i].CQItoTFRCMappingData.NumberofHSPDSCH = value[i,1];
                        m_customCQI_UECat14[i].CQItoTFRCMappingData.ModulationScheme = (ModulationSchemeEnum)value[i,2];
                        m_customCQI_UECat14[i].CQItoTFRCMappingData.PowerOffset = value[i,3];
                    }

                    // Queues all seven groups for the next Commit.
                    m_CQIMappingTableEntry_IsDirty = true;
                }
            }
        }


        /// <summary>
        /// Fresh copy of the built-in rows for categories 1 to 6, read straight from
        /// g_machs_cqi_table, so it ignores any custom table. It is read-only. Assigning the result
        /// to UECat1to6_CustomCQI puts the built-in rows back, subject to the same row checks.
        /// </summary>
        public Int32[,] DefaultUECat1to6_CustomCQI 
        { 
            get
            {
                Int32[,] CQITable = new Int32[NUM_MACHS_DB_CQI_VALS, 4];
                for(int i = 0; i < NUM_MACHS_DB_CQI_VALS; i++)
                {
                    // The block is picked by the UECategoryGroup value, the same index Commit uses
                    // for maxCatInGroup.
                    CQITable[i,0] = g_machs_cqi_table[(Int32)UECategoryGroup.UECategory_1_6, i, 0];
                    CQITable[i,1] = g_machs_cqi_table[(Int32)UECategoryGroup.UECategory_1_6, i, 1];
                    CQITable[i,2] = g_machs_cqi_table[(Int32)UECategoryGroup.UECategory_1_6, i, 2];
                    CQITable[i,3] = g_machs_cqi_table[(Int32)UECategoryGroup.UECategory_1_6, i, 3];
                }

                return CQITable;
            }
        }

        /// <summary>
        /// Built-in rows for categories 7 and 8. Unlike UECat7and8_CustomCQI, this never changes.
        /// </summary>
        public Int32[,] DefaultUECat7and8_CustomCQI
        {
            get
            {
                // Each read allocates a new 30x4 array.
                Int32[,] CQITable = new Int32[NUM_MACHS_DB_CQI_VALS, 4];
                for (int i = 0; i < NUM_MACHS_DB_CQI_VALS; i++)
                {
                    CQITable[i, 0] = g_machs_cqi_table[(Int32)UECategoryGroup.UECategory_7_8, i, 0];
                    CQITable[i, 1] = g_machs_cqi_table[(Int32)UECategoryGroup.UECategory_7_8, i, 1];
                    CQITable[i, 2] = g_machs_cqi_table[(Int32)UECategoryGroup.UECategory_7_8, i, 2];
                    CQITable[i, 3] = g_machs_cqi_table[(Int32)UECategoryGroup.UECategory_7_8, i, 3];
                }

                return CQITable;
            }
        }

        /// <summary>
        /// Built-in rows for category 9, copied on each read; not affected by UECat9_CustomCQI.
        /// </summary>
        public Int32[,] DefaultUECat9_CustomCQI
        {
            get
            {
                Int32[,] CQITable = new Int32[NUM_MACHS_DB_CQI_VALS, 4];
                for (int i = 0; i < NUM_MACHS_DB_CQI_VALS; i++)
                {
                    CQITable[i, 0] = g_machs_cqi_table[(Int32)UECategoryGroup.UECategory_9, i, 0];
                    CQITable[i, 1] = g_machs_cqi_table[(Int32)UECategoryGroup.UECategory_9, i, 1];
                    CQITable[i, 2] = g_machs_cqi_table[(Int32)UECategoryGroup.UECategory_9, i, 2];
                    CQITable[i, 3] = g_machs_cqi_table[(Int32)UECategoryGroup.UECategory_9, i, 3];
                }

                return CQITable;
            }
        }

        /// <summary>
        /// Built-in rows for category 10, copied on each read; not affected by UECat10_CustomCQI.
        /// </summary>
        public Int32[,] DefaultUECat10_CustomCQI
        {
            get
            {
                Int32[,] CQITable = new Int32[NUM_MACHS_DB_CQI_VALS, 4];
                for (int i = 0; i < NUM_MACHS_DB_CQI_VALS; i++)
                {
                    CQITable[i, 0] = g_machs_cqi_table[(Int32)UECategoryGroup.UECategory_10, i, 0];
                    CQITable[i, 1] = g_machs_cqi_table[(Int32)UECategoryGroup.UECategory_10, i, 1];
                    CQITable[i, 2] = g_machs_cqi_table[(Int32)UECategoryGroup.UECategory_10, i, 2];
                    CQITable[i, 3] = g_machs_cqi_table[(Int32)UECategoryGroup.UECategory_10, i, 3];
                }

                return CQITable;
            }
        }

        /// <summary>
        /// Built-in rows for categories 11 and 12, copied on each read.
        /// </summary>
        public Int32[,] DefaultUECat11and12_CustomCQI
        {
            get
            {
                Int32[,] CQITable = new Int32[NUM_MACHS_DB_CQI_VALS, 4];
                for (int i = 0; i < NUM_MACHS_DB_CQI_VALS; i++)
                {
                    CQITable[i, 0] = g_machs_cqi_table[(Int32)UECategoryGroup.UECategory_11_12, i, 0];
                    CQITable[i, 1] = g_machs_cqi_table[(Int32)UECategoryGroup.UECategory_11_12, i, 1];
                    CQITable[i, 2] = g_machs_cqi_table[(Int32)UECategoryGroup.UECategory_11_12, i, 2];
                    CQITable[i, 3] = g_machs_cqi_table[(Int32)UECategoryGroup.UECategory_11_12, i, 3];
                }

                return CQITable;
            }
        }

        /// <summary>
        /// Built-in rows for category 13, copied on each read.
        /// </summary>
        public Int32[,] DefaultUECat13_CustomCQI
        {
            get
            {
                Int32[,] CQITable = new Int32[NUM_MACHS_DB_CQI_VALS, 4];
                for (int i = 0; i < NUM_MACHS_DB_CQI_VALS; i++)
                {
                    CQITable[i, 0] = g_machs_cqi_table[(Int32)UECategoryGroup.UECategory_13, i, 0];
                    CQITable[i, 1] = g_machs_cqi_table[(Int32)UECategoryGroup.UECategory_13, i, 1];
                    CQITable[i, 2] = g_machs_cqi_table[(Int32)UECategoryGroup.UECategory_13, i, 2];
                    CQITable[i, 3] = g_machs_cqi_table[(Int32)UECategoryGroup.UECategory_13, i, 3];
                }

                return CQITable;
            }
        }

        /// <summary>
        /// Built-in rows for category 14, copied on each read.
        /// </summary>
        public Int32[,] DefaultUECat14_CustomCQI
        {
            get
            {
                Int32[,] CQITable = new Int32[NUM_MACHS_DB_CQI_VALS, 4];
                for (int i = 0; i < NUM_MACHS_DB_CQI_VALS; i++)
                {
                    CQITable[i, 0] = g_machs_cqi_table[(Int32)UECategoryGroup.UECategory_14, i, 0];
                    CQITable[i, 1] = g_machs_cqi_table[(Int32)UECategoryGroup.UECategory_14, i, 1];
                    CQITable[i, 2] = g_machs_cqi_table[(Int32)UECategoryGroup.UECategory_14, i, 2];
                    CQITable[i, 3] = g_machs_cqi_table[(Int32)UECategoryGroup.UECategory_14, i, 3];
                }

                return CQITable;
            }
        }


        /// <summary>
        /// Links the step to its cell and loads the built-in rows. The type starts as Default with
        /// its flag raised, so a first Commit switches the NodeB's custom scheduler off and sends
        /// no tables.
        /// </summary>
        public ConfigureCQItoTFRCMapping(Cell instance)
        {
            CellRef = instance;
            InitializeVars();
        }
        
        /// <summary>
        /// Resets to the built-in state: the type becomes Default, seven new tables are built row
        /// by row from g_machs_cqi_table, and then only the type flag is raised. Any custom tables
        /// stored before are dropped, but a table flag that was already raised stays raised.
        /// </summary>
        protected override void InitializeVars()
        {           
            // Written through the field, so the flag is raised separately by SetDirtyBits at the
            // end.
            m_CQIMappingType = CQIMappingTypeEnum.CQIMappingType_Default;

            // New arrays are created on every call, so the old tables are not reused.
            m_customCQI_UECat1to6 = new CQItoTFRCMappingTable[NUM_MACHS_DB_CQI_VALS];
            m_customCQI_UECat7and8 = new CQItoTFRCMappingTable[NUM_MACHS_DB_CQI_VALS];
            m_customCQI_UECat9 = new CQItoTFRCMappingTable[NUM_MACHS_DB_CQI_VALS];
            m_customCQI_UECat10 = new CQItoTFRCMappingTable[NUM_MACHS_DB_CQI_VALS];
            m_customCQI_UECat11and12 = new CQItoTFRCMappingTable[NUM_MACHS_DB_CQI_VALS];
            m_customCQI_UECat13 = new CQItoTFRCMappingTable[NUM_MACHS_DB_CQI_VALS];
            m_customCQI_UECat14 = new CQItoTFRCMappingTable[NUM_MACHS_DB_CQI_VALS];

            // One pass fills row i of all seven tables.
            for (Int32 i = 0; i < NUM_MACHS_DB_CQI_VALS; i++)
            {
                // This block index comes from CQIMappingType_Default, whose value 0 selects the
                // first block of g_machs_cqi_table. The other six tables use their UECategoryGroup
                // value.
                m_customCQI_UECat1to6[i] =
                    new CQItoTFRCMappingTable(g_machs_cqi_table[(Int32)CQIMappingTypeEnum.CQIMappingType_Default, i, 0],
                        g_machs_cqi_table[(Int32)CQIMappingTypeEnum.CQIMappingType_Default, i, 1],
                        (ModulationSchemeEnum)g_machs_cqi_table[(Int32)CQIMappingTypeEnum.CQIMappingType_Default, i, 2],
                        g_machs_cqi_table[(Int32)CQIMappingTypeEnum.CQIMappingType_Default, i, 3]
                        );

                // Each row becomes its own CQItoTFRCMappingTable, built from the four columns,
                // with the modulation cast to its enum.
                m_customCQI_UECat7and8[i] =
                    new CQItoTFRCMappingTable(g_machs_cqi_table[(Int32)UECategoryGroup.UECategory_7_8, i, 0],
                        g_machs_cqi_table[(Int32)UECategoryGroup.UECategory_7_8, i, 1],
                        (ModulationSchemeEnum)g_machs_cqi_table[(Int32)UECategoryGroup.UECategory_7_8, i, 2],
                        g_machs_cqi_table[(Int32)UECategoryGroup.UECategory_7_8, i, 3]
                        );

                m_customCQI_UECat9[i] =
                    new CQItoTFRCMappingTable(g_machs_cqi_table[(Int32)UECategoryGroup.UECategory_9, i, 0],
                    g_machs_cqi_table[(Int32)UECategoryGroup.UECategory_9, i, 1],
                    (ModulationSchemeEnum)g_machs_cqi_table[(Int32)UECategoryGroup.UECategory_9, i, 2],
                    g_machs_cqi_table[(Int32)UECategoryGroup.UECategory_9, i, 3]
                    );

                m_customCQI_UECat10[i] =
                    new CQItoTFRCMappingTable(g_machs_cqi_table[(Int32)UECategoryGroup.UECategory_10, i, 0],
                    g_machs_cqi_table[(Int32)UECategoryGroup.UECategory_10, i, 1],
                    (ModulationSchemeEnum)g_machs_cqi_table[(Int32)UECategoryGroup.UECategory_10, i, 2],
                    g_machs_cqi_table[(Int32)UECategoryGroup.UECategory_10, i, 3]
                    );

                m_customCQI_UECat11and12[i] =
                    new CQItoTFRCMappingTable(g_machs_cqi_table[(Int32)UECategoryGroup.UECategory_11_12, i, 0],
                    g_machs_cqi_table[(Int32)UECategoryGroup.UECategory_11_12, i, 1],
                    (ModulationSchemeEnum)g_machs_cqi_table[(Int32)UECategoryGroup.UECategory_11_12, i, 2],
                    g_machs_cqi_table[(Int32)UECategoryGroup.UECategory_11_12, i, 3]
                    );

                m_customCQI_UECat13[i] =
                    new CQItoTFRCMappingTable(g_machs_cqi_table[(Int32)UECategoryGroup.UECategory_13, i, 0],
                    g_machs_cqi_table[(Int32)UECategoryGroup.UECategory_13, i, 1],
                    (ModulationSchemeEnum)g_machs_cqi_table[(Int32)UECategoryGroup.UECategory_13, i, 2],
                    g_machs_cqi_table[(Int32)UECategoryGroup.UECategory_13, i, 3]
                    );

                m_customCQI_UECat14[i] =
                    new CQItoTFRCMappingTable(g_machs_cqi_table[(Int32)UECategoryGroup.UECategory_14, i, 0],
                    g_machs_cqi_table[(Int32)UECategoryGroup.UECategory_14, i, 1],
                    (ModulationSchemeEnum)g_machs_cqi_table[(Int32)UECategoryGroup.UECategory_14, i, 2],
                    g_machs_cqi_table[(Int32)UECategoryGroup.UECategory_14, i, 3]
                    );
            }

            // Raises the type flag only.
            SetDirtyBits(true);
        }

        /// <summary>
        /// Sets only the type flag. The table flag is raised by the custom setters and cleared only
        /// by Commit.
        /// </summary>
        internal void SetDirtyBits(bool DirtyBitState)
        {
            m_CQIMappingType_IsDirty = DirtyBitState;
        }

        /// <summary>
        /// Sends pending changes to this cell's NodeB in a fixed order: the scheduler state first,
        /// then the custom tables. It returns DLS_SUCCESS when it finishes. Any exception, from
        /// finding the instrument through any NodeB call, is rethrown as DLSError, so DLS_ERROR is
        /// never returned.
        /// </summary>
        public override DLSResultEnum Commit()
        {
            // Overwritten with DLS_SUCCESS at the end of the try block.
            DLSResultEnum CommitStatus = DLSResultEnum.DLS_ERROR;

            try
            {
                // Walks the cell, WCDMA, UMTS and DLS references to the network emulator's handle
                // and casts its RNC to the RNC API. A null link or a wrong type throws, and the
                // catch below wraps it.
                AirAccessHSLib.AirAccessHSRNCAPI rnc = (AirAccessHSLib.AirAccessHSRNCAPI)(((AAHSWrapper)this.CellRef.WCDMARef.UMTSRef.DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_SR3420_NETWORK_EMULATOR)).RNC);
                // Index of this cell's NodeB, used for every NodeB call and trace below.
                Int32 NodeBIndex = CellRef.GetAANodeBIndex();

                // Debug trace of the index, written before any NodeB call.
                DLSLogging.Trace(new Object[] { DLSLogging.DLSFilter.DLS_DBG, "NodeBIndex is " + NodeBIndex });

                // Setting the Custom Scheduler ON-OFF Flag
                if (m_CQIMappingType_IsDirty)
                {
                    // Traced before the call, so the trace appears even if the call fails.
                    DLSLogging.InstrumentTrace("AAHS.CN.RNC[1].NodeB[" + NodeBIndex + "].SetMAChsCustomSchedulerState", m_CQIMappingType);

                    // Any value other than Custom, Default included, switches the scheduler off.
                    if (this.CQIMappingType == CQIMappingTypeEnum.CQIMappingType_Custom)
                        rnc.NodeB[NodeBIndex].SetMAChsCustomSchedulerState(AirAccessHSLib.AAHS_BOOL.AAHS_TRUE);
                    else
                        rnc.NodeB[NodeBIndex].SetMAChsCustomSchedulerState(AirAccessHSLib.AAHS_BOOL.AAHS_FALSE);
                    // Cleared before any table is sent. A failure in the table part therefore does
                    // not resend the state on the next Commit unless the type is set again.
                    m_CQIMappingType_IsDirty = false;
                }


                // Setting the Custom CQI Mapping Parameters into the database
                if (m_CQIMappingTableEntry_IsDirty && (this.m_CQIMappingType == CQIMappingTypeEnum.CQIMappingType_Custom))
                {
                    //UE Category Group 1 to 6
                    Int32 UECatNumber = maxCatInGroup[(Int32)UECategoryGroup.UECategory_1_6];
                    // Record layout shared by all groups: [0] is 0x02, [1] the group's entry from
                    // maxCatInGroup, [2] the CQI 1 to 30, [3] and [4] the TBS low byte then high
                    // byte, [5] the code count, [6] the modulation code, and [7] the power offset
                    // magnitude in one byte.
                    byte[] messageToNodeB;
                    // 30 records per group, 210 for all seven.
                    for (int i = 0; i < NUM_MACHS_DB_CQI_VALS; i++)
                    {
                        // A fresh buffer per record, so no byte of the previous record is carried
                        // over.
                        messageToNodeB = new byte[8];
                        messageToNodeB[0] = 0x02;
                        messageToNodeB[1] = (byte)UECatNumber;
                        // Row i goes out as CQI i+1: row 0 is CQI 1, row 29 is CQI 30.
                        messageToNodeB[2] = (byte)(i + 1);
                        // TBS travels low byte first: 7168 (0x1C00) gives 0x00 then 0x1C. Only the
                        // low 16 bits fit, so a TBS needs to stay within 0 to 65535 to arrive
                        // intact; the largest built-in value, 38576, does.
                        messageToNodeB[3] = (byte)(m_customCQI_UECat1to6[i].CQItoTFRCMappingData.TBS & 0xFF);
                        messageToNodeB[4] = (byte)((m_customCQI_UECat1to6[i].CQItoTFRCMappingData.TBS >> 8) & 0xFF);
                        // The code count is cut to one byte.
                        messageToNodeB[5] = (byte)(m_customCQI_UECat1to6[i].CQItoTFRCMappingData.NumberofHSPDSCH);
                        messageToNodeB[6] = (byte)(m_customCQI_UECat1to6[i].CQItoTFRCMappingData.ModulationScheme);
                        // The sign is dropped: offsets -3 and 3 both send 3, and only the low 8
                        // bits of the magnitude are kept.
                        messageToNodeB[7] = (byte)(Math.Abs(m_customCQI_UECat1to6[i].CQItoTFRCMappingData.PowerOffset) & 0xFF);

                        // Readable form of the row, used only for the trace; it does not feed the
                        // record.
                        this.InstrumentTrace += "TBS[" + i + "]: " + m_customCQI_UECat1to6[i].CQItoTFRCMappingData.TBS.ToString() + ", ";
                        this.InstrumentTrace += "NumHSPDSCHCodes[" + i + "]: " + m_customCQI_UECat1to6[i].CQItoTFRCMappingData.NumberofHSPDSCH.ToString() + ", ";
                        this.InstrumentTrace += "ModulationScheme[" + i + "]: " + m_customCQI_UECat1to6[i].CQItoTFRCMappingData.ModulationScheme.ToString() + ", ";
                        this.InstrumentTrace += "PowerOffset[" + i + "]: " + m_customCQI_UECat1to6[i].CQItoTFRCMappingData.PowerOffset.ToString() + " ";

                        // Logged with the category and CQI number before the call, so if the call
                        // fails the trace shows which row was being sent.
                        DLSLogging.InstrumentTrace("AAHS.CN.RNC[1].NodeB[" + NodeBIndex + "].SetCQItoTFRCMapping", UECatNumber, i+1, InstrumentTrace);

                        // One NodeB call per record.
                        rnc.NodeB[NodeBIndex].SetCQItoTFRCMapping(messageToNodeB);

                        // Emptied so that the next row's trace starts clean.
                        InstrumentTrace = "";
                    }

                    //UE Category Group 7 to 8
                    UECatNumber = maxCatInGroup[(Int32)UECategoryGroup.UECategory_7_8];
                    // Second group, with the same record layout; byte 1 now carries this group's
                    // maxCatInGroup entry.
                    for (int i = 0; i < NUM_MACHS_DB_CQI_VALS; i++)
                    {
                        messageToNodeB = new byte[8];
                        messageToNodeB[0] = 0x02;
                        messageToNodeB[1] = (byte)UECatNumber;
                        messageToNodeB[2] = (byte)(i + 1);
                        // A TBS of 9719 (0x25F7), as in the categories 7-8 block at CQI 23, gives
                        // byte 3 = 0xF7 and byte 4 = 0x25.
                        messageToNodeB[3] = (byte)(m_customCQI_UECat7and8[i].CQItoTFRCMappingData.TBS & 0xFF);
                        messageToNodeB[4] = (byte)((m_customCQI_UECat7and8[i].CQItoTFRCMappingData.TBS >> 8) & 0xFF);
                        messageToNodeB[5] = (byte)(m_customCQI_UECat7and8[i].CQItoTFRCMappingData.NumberofHSPDSCH);
                        messageToNodeB[6] = (byte)(m_customCQI_UECat7and8[i].CQItoTFRCMappingData.ModulationScheme);
                        messageToNodeB[7] = (byte)(Math.Abs(m_customCQI_UECat7and8[i].CQItoTFRCMappingData.PowerOffset) & 0xFF);

                        this.InstrumentTrace += "TBS[" + i + "]: " + m_customCQI_UECat7and8[i].CQItoTFRCMappingData.TBS.ToString() + ", ";
                        this.InstrumentTrace += "NumHSPDSCHCodes[" + i + "]: " + m_customCQI_UECat7and8[i].CQItoTFRCMappingData.NumberofHSPDSCH.ToString() + ", ";
                        this.InstrumentTrace += "ModulationScheme[" + i + "]: " + m_customCQI_UECat7and8[i].CQItoTFRCMappingData.ModulationScheme.ToString() + ", ";
                        this.InstrumentTrace += "PowerOffset[" + i + "]: " + m_customCQI_UECat7and8[i].CQItoTFRCMappingData.PowerOffset.ToString() + " ";

                        DLSLogging.InstrumentTrace("AAHS.CN.RNC[1].NodeB[" + NodeBIndex + "].SetCQItoTFRCMapping", UECatNumber, i + 1, InstrumentTrace);

                        rnc.NodeB[NodeBIndex].SetCQItoTFRCMapping(messageToNodeB);

                        InstrumentTrace = "";
                    }

                    //UE Category Group 9
                    UECatNumber = maxCatInGroup[(Int32)UECategoryGroup.UECategory_9];
                    // Category 9 records, sent only after all 30 records of the previous group
                    // went out without error.
                    for (int i = 0; i < NUM_MACHS_DB_CQI_VALS; i++)
                    {
                        messageToNodeB = new byte[8];
                        messageToNodeB[0] = 0x02;
                        messageToNodeB[1] = (byte)UECatNumber;
                        messageToNodeB[2] = (byte)(i + 1);
                        // A TBS of 17237 (0x4355), as in the category 9 block at CQI 26, gives
                        // bytes 0x55 then 0x43.
                        messageToNodeB[3] = (byte)(m_customCQI_UECat9[i].CQItoTFRCMappingData.TBS & 0xFF);
                        messageToNodeB[4] = (byte)((m_customCQI_UECat9[i].CQItoTFRCMappingData.TBS >> 8) & 0xFF);
                        messageToNodeB[5] = (byte)(m_customCQI_UECat9[i].CQItoTFRCMappingData.NumberofHSPDSCH);
                        messageToNodeB[6] = (byte)(m_customCQI_UECat9[i].CQItoTFRCMappingData.ModulationScheme);
                        messageToNodeB[7] = (byte)(Math.Abs(m_customCQI_UECat9[i].CQItoTFRCMappingData.PowerOffset) & 0xFF);

                        this.InstrumentTrace += "TBS[" + i + "]: " + m_customCQI_UECat9[i].CQItoTFRCMappingData.TBS.ToString() + ", ";
                        this.InstrumentTrace += "NumHSPDSCHCodes[" + i + "]: " + m_customCQI_UECat9[i].CQItoTFRCMappingData.NumberofHSPDSCH.ToString() + ", ";
                        this.InstrumentTrace += "ModulationScheme[" + i + "]: " + m_customCQI_UECat9[i].CQItoTFRCMappingData.ModulationScheme.ToString() + ", ";
                        this.InstrumentTrace += "PowerOffset[" + i + "]: " + m_customCQI_UECat9[i].CQItoTFRCMappingData.PowerOffset.ToString() + " ";

                        DLSLogging.InstrumentTrace("AAHS.CN.RNC[1].NodeB[" + NodeBIndex + "].SetCQItoTFRCMapping", UECatNumber, i + 1, InstrumentTrace);

                        rnc.NodeB[NodeBIndex].SetCQItoTFRCMapping(messageToNodeB);

                        InstrumentTrace = "";
                    }

                    //UE Category Group 10
                    UECatNumber = maxCatInGroup[(Int32)UECategoryGroup.UECategory_10];
                    // Category 10 records.
                    for (int i = 0; i < NUM_MACHS_DB_CQI_VALS; i++)
                    {
                        messageToNodeB = new byte[8];
                        messageToNodeB[0] = 0x02;
                        messageToNodeB[1] = (byte)UECatNumber;
                        messageToNodeB[2] = (byte)(i + 1);
                        // A TBS of 25558 (0x63D6), as in the category 10 block at CQI 30, gives
                        // bytes 0xD6 then 0x63.
                        messageToNodeB[3] = (byte)(m_customCQI_UECat10[i].CQItoTFRCMappingData.TBS & 0xFF);
                        messageToNodeB[4] = (byte)((m_customCQI_UECat10[i].CQItoTFRCMappingData.TBS >> 8) & 0xFF);
                        messageToNodeB[5] = (byte)(m_customCQI_UECat10[i].CQItoTFRCMappingData.NumberofHSPDSCH);
                        messageToNodeB[6] = (byte)(m_customCQI_UECat10[i].CQItoTFRCMappingData.ModulationScheme);
                        messageToNodeB[7] = (byte)(Math.Abs(m_customCQI_UECat10[i].CQItoTFRCMappingData.PowerOffset) & 0xFF);

                        this.InstrumentTrace += "TBS[" + i + "]: " + m_customCQI_UECat10[i].CQItoTFRCMappingData.TBS.ToString() + ", ";
                        this.InstrumentTrace += "NumHSPDSCHCodes[" + i + "]: " + m_customCQI_UECat10[i].CQItoTFRCMappingData.NumberofHSPDSCH.ToString() + ", ";
                        this.InstrumentTrace += "ModulationScheme[" + i + "]: " + m_customCQI_UECat10[i].CQItoTFRCMappingData.ModulationScheme.ToString() + ", ";
                        this.InstrumentTrace += "PowerOffset[" + i + "]: " + m_customCQI_UECat10[i].CQItoTFRCMappingData.PowerOffset.ToString() + " ";

                        DLSLogging.InstrumentTrace("AAHS.CN.RNC[1].NodeB[" + NodeBIndex + "].SetCQItoTFRCMapping", UECatNumber, i + 1, InstrumentTrace);
                        rnc.NodeB[NodeBIndex].SetCQItoTFRCMapping(messageToNodeB);

                        InstrumentTrace = "";
                    }

                    //UE Category Group 11 and 12
                    UECatNumber = maxCatInGroup[(Int32)UECategoryGroup.UECategory_11_12];
                    // Categories 11 and 12 records.
                    for (int i = 0; i < NUM_MACHS_DB_CQI_VALS; i++)
                    {
                        messageToNodeB = new byte[8];
                        messageToNodeB[0] = 0x02;
                        messageToNodeB[1] = (byte)UECatNumber;
                        messageToNodeB[2] = (byte)(i + 1);
                        messageToNodeB[3] = (byte)(m_customCQI_UECat11and12[i].CQItoTFRCMappingData.TBS & 0xFF);
                        messageToNodeB[4] = (byte)((m_customCQI_UECat11and12[i].CQItoTFRCMappingData.TBS >> 8) & 0xFF);
                        messageToNodeB[5] = (byte)(m_customCQI_UECat11and12[i].CQItoTFRCMappingData.NumberofHSPDSCH);
                        messageToNodeB[6] = (byte)(m_customCQI_UECat11and12[i].CQItoTFRCMappingData.ModulationScheme);
                        // With the built-in rows, CQI 30 here sends power offset 15 as byte 0x0F.
                        // The records from CQI 15 on differ from each other only in byte 2 and
                        // this byte.
                        messageToNodeB[7] = (byte)(Math.Abs(m_customCQI_UECat11and12[i].CQItoTFRCMappingData.PowerOffset) & 0xFF);

                        this.InstrumentTrace += "TBS[" + i + "]: " + m_customCQI_UECat11and12[i].CQItoTFRCMappingData.TBS.ToString() + ", ";
                        this.InstrumentTrace += "NumHSPDSCHCodes[" + i + "]: " + m_customCQI_UECat11and12[i].CQItoTFRCMappingData.NumberofHSPDSCH.ToString() + ", ";
                        this.InstrumentTrace += "ModulationScheme[" + i + "]: " + m_customCQI_UECat11and12[i].CQItoTFRCMappingData.ModulationScheme.ToString() + ", ";
                        this.InstrumentTrace += "PowerOffset[" + i + "]: " + m_customCQI_UECat11and12[i].CQItoTFRCMappingData.PowerOffset.ToString() + " ";

                        DLSLogging.InstrumentTrace("AAHS.CN.RNC[1].NodeB[" + NodeBIndex + "].SetCQItoTFRCMapping", UECatNumber, i + 1, InstrumentTrace);

                        rnc.NodeB[NodeBIndex].SetCQItoTFRCMapping(messageToNodeB);

                        InstrumentTrace = "";
                    }

                    //UE Category Group 13
                    UECatNumber = maxCatInGroup[(Int32)UECategoryGroup.UECategory_13];
                    // Category 13 records.
                    for (int i = 0; i < NUM_MACHS_DB_CQI_VALS; i++)
                    {
                        messageToNodeB = new byte[8];
                        messageToNodeB[0] = 0x02;
                        messageToNodeB[1] = (byte)UECatNumber;
                        messageToNodeB[2] = (byte)(i + 1);
                        messageToNodeB[3] = (byte)(m_customCQI_UECat13[i].CQItoTFRCMappingData.TBS & 0xFF);
                        messageToNodeB[4] = (byte)((m_customCQI_UECat13[i].CQItoTFRCMappingData.TBS >> 8) & 0xFF);
                        messageToNodeB[5] = (byte)(m_customCQI_UECat13[i].CQItoTFRCMappingData.NumberofHSPDSCH);
                        // From CQI 26 on, the built-in category 13 rows carry modulation code 2,
                        // which is sent as byte 2.
                        messageToNodeB[6] = (byte)(m_customCQI_UECat13[i].CQItoTFRCMappingData.ModulationScheme);
                        messageToNodeB[7] = (byte)(Math.Abs(m_customCQI_UECat13[i].CQItoTFRCMappingData.PowerOffset) & 0xFF);

                        this.InstrumentTrace += "TBS[" + i + "]: " + m_customCQI_UECat13[i].CQItoTFRCMappingData.TBS.ToString() + ", ";
                        this.InstrumentTrace += "NumHSPDSCHCodes[" + i + "]: " + m_customCQI_UECat13[i].CQItoTFRCMappingData.NumberofHSPDSCH.ToString() + ", ";
                        this.InstrumentTrace += "ModulationScheme[" + i + "]: " + m_customCQI_UECat13[i].CQItoTFRCMappingData.ModulationScheme.ToString() + ", ";
                        this.InstrumentTrace += "PowerOffset[" + i + "]: " + m_customCQI_UECat13[i].CQItoTFRCMappingData.PowerOffset.ToString() + " ";

                        DLSLogging.InstrumentTrace("AAHS.CN.RNC[1].NodeB[" + NodeBIndex + "].SetCQItoTFRCMapping", UECatNumber, i + 1, InstrumentTrace);

                        rnc.NodeB[NodeBIndex].SetCQItoTFRCMapping(messageToNodeB);

                        InstrumentTrace = "";
                    }

                    //UE Category Group 14
                    UECatNumber = maxCatInGroup[(Int32)UECategoryGroup.UECategory_14];
                    // Category 14 records, the last group.
                    for (int i = 0; i < NUM_MACHS_DB_CQI_VALS; i++)
                    {
                        messageToNodeB = new byte[8];
                        messageToNodeB[0] = 0x02;
                        messageToNodeB[1] = (byte)UECatNumber;
                        messageToNodeB[2] = (byte)(i + 1);
                        // A TBS of 38576 (0x96B0), as in the category 14 block at CQI 30, gives
                        // bytes 0xB0 then 0x96.
                        messageToNodeB[3] = (byte)(m_customCQI_UECat14[i].CQItoTFRCMappingData.TBS & 0xFF);
                        messageToNodeB[4] = (byte)((m_customCQI_UECat14[i].CQItoTFRCMappingData.TBS >> 8) & 0xFF);
                        messageToNodeB[5] = (byte)(m_customCQI_UECat14[i].CQItoTFRCMappingData.NumberofHSPDSCH);
                        messageToNodeB[6] = (byte)(m_customCQI_UECat14[i].CQItoTFRCMappingData.ModulationScheme);
                        messageToNodeB[7] = (byte)(Math.Abs(m_customCQI_UECat14[i].CQItoTFRCMappingData.PowerOffset) & 0xFF);

                        this.InstrumentTrace += "TBS[" + i + "]: " + m_customCQI_UECat14[i].CQItoTFRCMappingData.TBS.ToString() + ", ";
                        this.InstrumentTrace += "NumHSPDSCHCodes[" + i + "]: " + m_customCQI_UECat14[i].CQItoTFRCMappingData.NumberofHSPDSCH.ToString() + ", ";
                        this.InstrumentTrace += "ModulationScheme[" + i + "]: " + m_customCQI_UECat14[i].CQItoTFRCMappingData.ModulationScheme.ToString() + ", ";
                        this.InstrumentTrace += "PowerOffset[" + i + "]: " + m_customCQI_UECat14[i].CQItoTFRCMappingData.PowerOffset.ToString() + " ";

                        DLSLogging.InstrumentTrace("AAHS.CN.RNC[1].NodeB[" + NodeBIndex + "].SetCQItoTFRCMapping", UECatNumber, i + 1, InstrumentTrace);

                        rnc.NodeB[NodeBIndex].SetCQItoTFRCMapping(messageToNodeB);

                        InstrumentTrace = "";
                    }

                    // Cleared only after all 210 records went out. If any call throws part-way,
                    // the flag stays set and a later Commit resends every group from the first.
                    m_CQIMappingTableEntry_IsDirty = false;
                }

                // Reached when both parts finished or had nothing to send.
                CommitStatus = DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception ex)
            {
                // Every failure, including a cast error or a null reference on the way to the
                // instrument, comes out as this DLSError with the cause as its inner exception.
                throw new DLSError("Error in configuring the CQI Mapping Parameters", ex);
            }

            return CommitStatus;
        }

        /// <summary>
        /// Sets the type through the property, so its flag is raised even if the value is
        /// unchanged, then runs Commit. Choosing Custom also sends the stored tables if one was set
        /// since they were last sent.
        /// </summary>
        public DLSResultEnum Commit(CQIMappingTypeEnum CQIMappingType)
        {
            this.CQIMappingType = CQIMappingType;
            return Commit();
        }

        /// <summary>
        /// Stores all seven tables through their setters in group order, then commits. The type is
        /// not changed here: unless it is already Custom, the tables are stored and flagged but not
        /// sent. If a setter throws, the earlier arguments stay stored, the later ones are not
        /// applied, and Commit does not run.
        /// </summary>
        public DLSResultEnum Commit(Int32[,] CustomCQI_Cat1to6, Int32[,] CustomCQI_Cat7and8, 
                                    Int32[,] CustomCQI_Cat9, Int32[,] CustomCQI_Cat10, 
                                    Int32[,] CustomCQI_Cat11and12, Int32[,] CustomCQI_Cat13, 
                                    Int32[,] CustomCQI_Cat14)
        {
            // Each argument must be a non-null 30x4 array.
            this.UECat1to6_CustomCQI = CustomCQI_Cat1to6;
            this.UECat7and8_CustomCQI = CustomCQI_Cat7and8;
            this.UECat9_CustomCQI = CustomCQI_Cat9;
            this.UECat10_CustomCQI = CustomCQI_Cat10;
            this.UECat11and12_CustomCQI = CustomCQI_Cat11and12;
            this.UECat13_CustomCQI = CustomCQI_Cat13;
            this.UECat14_CustomCQI = CustomCQI_Cat14;

            // Runs even when the type is Default, so the scheduler state is still sent if its flag
            // is set.
            return Commit();
        }
    }
}
