/*
 * Keeps a table of ETFCI and power-offset pairs for one cell and sends it to a NodeB of the
 * emulator's RNC through the AirAccessHS library. NumberofEntries and ETFCIPOTable validate their
 * input and mark the table dirty. The table is always stored as eight entries, and rows beyond the
 * supplied ones come from DefaultETFCI and DefaultPO. Commit packs the count and all eight pairs
 * into a 17-byte buffer, sends it only when the table is dirty, then clears the flag. Commit(int,
 * int[,]) sets both properties and then does the same.
 */
using System;
using System.Runtime.InteropServices;

using AirAccessHSLib;
using static DevelopmentLibraryServices.DLSLogging;
using System.Xml.Serialization;

namespace DevelopmentLibraryServices.SS.UMTS.WCDMA.Cell
{
    [Serializable]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class ConfigureETFCIPowerOffsetMap : BaseConfigurationStep
    {
        /// <summary>
        /// Stored entry count; the table array is kept at this length.
        /// </summary>
        private const int MAX_ENTRIES = 8;
        /// <summary>
        /// Written as the first byte of the sent buffer; it can be 5 to 8, while all eight pairs
        /// are still sent.
        /// </summary>
        private int m_NumberofEntries;

        /// <summary>
        /// Set by either setter and by InitializeVars. Commit sends only while it is true and
        /// clears it after a successful send, so a failed send is retried on the next Commit.
        /// </summary>
        private bool m_ETFCIPOParams_IsDirty;

        public int NumberofEntries
        {
            get { return m_NumberofEntries; }
            set 
            {

                // Accepts 5 to 8 inclusive; a rejected value throws before anything changes.
                if(value < 5)
                    throw new DLSError("Minimum ETFCI-PO sets required to define ETFCI-PO curve is 5. The current value is" + m_NumberofEntries.ToString());
                if (value > 8)
                    throw new DLSError("Maximum number of ETFCI_PO sets is 8. The current value is" + m_NumberofEntries.ToString());

                m_NumberofEntries = value;
                m_ETFCIPOParams_IsDirty = true; 
            }
        }

        public int[,] ETFCIPOTable
        {
            get
            { 
                // Returns as many rows as the stored array holds, which is eight after
                // InitializeVars or the setter. Setting 5 rows and reading them back gives 8 rows,
                // the last three being defaults.
                int[,] ret = new int[m_ETFCIPOConfigArray.GetLength(0), 2];

                for(int i = 0; i < m_ETFCIPOConfigArray.GetLength(0); i++)
                {
                    ret[i,0] = m_ETFCIPOConfigArray[i].ETFCIPOConfigEntryData.ETFCI;
                    ret[i,1] = m_ETFCIPOConfigArray[i].ETFCIPOConfigEntryData.PowerOffset;
                }
                return ret;
            }

            set
            {
                int numberSetsConfigured = 0;
                // All checks run before the array is replaced, so a rejected table leaves the
                // stored one untouched.
                if(value.GetLength(0) < 5 || value.GetLength(0) > 8) 
                {
                    throw new DLSError("Minimum ETFCI-PO sets required to define ETFCI-PO curve is 5 and the maximum value is 8. The current value is" + value.GetLength(0) );
                }

                 if(value.GetLength(1) != 2) 
                {
                     throw new DLSError("The number of columns in the ETFCIPOTable should be 2 corresponding to the ETFCI and Power Offset values.");
                }


                for(int i = 0; i < value.GetLength(0);i++)
                {
                    numberSetsConfigured++;
                    if (value[i, 0] < 0 || value[i, 0] > 127)
                        throw new DLSError("Invalid ETFCI (Value should be between 0 and 127). Current value is " + (m_ETFCIPOConfigArray[i].ETFCIPOConfigEntryData.ETFCI));
                    if (value[i, 1] < 0 || value[i, 1] > 37)
                        throw new DLSError("Invalid Power Offset (Value should be between 0 and 37). Current value is " + m_ETFCIPOConfigArray[i].ETFCIPOConfigEntryData.PowerOffset);
                }

                 // Each column must be non-decreasing from row to row, and equal neighbours pass.
                 // For example (10,5),(10,7) is accepted, while (43,7),(20,8) is rejected because
                 // 43 > 20.
                 for(int i = 0; i < value.GetLength(0)-1; i++)
                {
                    if ((value[i, 0] > value[i+1, 0]) || (value[i, 1] > value[i+1, 1]))
                        throw new DLSError("Values of ETFCI and Power Offset have to be in increasing order.");
                }

                // numberSetsConfigured equals the row count, which is already checked to be at
                // least 5, so the stored array is always rebuilt here.
                if(numberSetsConfigured >= 5)
                 {
                     m_ETFCIPOConfigArray = new ETFCIPOConfigEntry[value.GetLength(0)];
                     for (int i = 0; i < value.GetLength(0); i++)
                     {
                         m_ETFCIPOConfigArray[i] = new ETFCIPOConfigEntry();
                         m_ETFCIPOConfigArray[i].ETFCIPOConfigEntryData.ETFCI = value[i, 0];
                         m_ETFCIPOConfigArray[i].ETFCIPOConfigEntryData.PowerOffset = value[i, 1];
                     }
                 }


                // Pads to eight entries with the default pair at the same index: with six supplied
                // rows, indices 6 and 7 get (110,30) and (115,32). This setter does not change
                // NumberofEntries.
                if (numberSetsConfigured < 8)
                {
                    Array.Resize(ref m_ETFCIPOConfigArray, 8);
                    for (int i = value.GetLength(0); i < 8 ; i++)
                    {
                        m_ETFCIPOConfigArray[i] = new ETFCIPOConfigEntry();
                        m_ETFCIPOConfigArray[i].ETFCIPOConfigEntryData.ETFCI = DefaultETFCI[i];
                        m_ETFCIPOConfigArray[i].ETFCIPOConfigEntryData.PowerOffset = DefaultPO[i];
                    }
                }
                
                m_ETFCIPOParams_IsDirty = true;
            }
        }

        public int[,] DefaultETFCIPOTable
        {
            get
            {
                int[,] ret = new int[MAX_ENTRIES, 2];

                for (int Index = 0; Index < MAX_ENTRIES; Index++)
                {
                    ret[Index, 0] = DefaultETFCI[Index];
                    ret[Index, 1] = DefaultPO[Index];
                }
                return ret;
            }
        }

        [NonSerialized()]
        internal Cell CellRef = null;

        private ETFCIPOConfigEntry[] m_ETFCIPOConfigArray = null;

        /// <summary>
        /// Default pairs used by InitializeVars, by the padding of short tables and by
        /// DefaultETFCIPOTable; each array must hold MAX_ENTRIES values.
        /// </summary>
        private int[] DefaultETFCI = new int[8] { 10, 43, 60, 81, 102, 105, 110, 115 };
        private int[] DefaultPO = new int[8] { 5, 7, 8, 10, 12, 20, 30, 32 };

        public ConfigureETFCIPowerOffsetMap(Cell instance)
            : base()
        {
            CellRef = instance;
            InitializeVars();
        }

        protected override void InitializeVars()
        {
            // The count starts at 5 while all eight default pairs are stored. The dirty flag is
            // set so the first Commit sends them.
            m_NumberofEntries = 5;
            m_ETFCIPOConfigArray = new ETFCIPOConfigEntry[MAX_ENTRIES];

            for(int Index = 0; Index < MAX_ENTRIES; Index++)
            {
                m_ETFCIPOConfigArray[Index] = new ETFCIPOConfigEntry(DefaultETFCI[Index], DefaultPO[Index]);
            }
            SetDirtyBits(true);
        }

        internal void SetDirtyBits(bool DirtyBitState)
        {
            m_ETFCIPOParams_IsDirty = DirtyBitState;
        }

        public override DLSResultEnum Commit()
        {
            DLSResultEnum res = DLSResultEnum.DLS_ERROR;
            try
            {

                // The instrument handle and the RNC are fetched on every Commit, even when nothing
                // is dirty.
                AAHSWrapper AASvr = (AAHSWrapper)CellRef.WCDMARef.UMTSRef.DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_SR3420_NETWORK_EMULATOR);
                AirAccessHSLib.AirAccessHSRNCAPI pRNC = (AirAccessHSLib.AirAccessHSRNCAPI)AASvr.RNC;

                if (m_ETFCIPOParams_IsDirty == true)
                {
                    int NodeBIndex = CellRef.GetAANodeBIndex();
                    DLSLogging.Trace(DLSFilter.DLS_DBG, "NodeBIndex is " + NodeBIndex);
                    {
                        string strETFCIPOData = "";

                        // Layout: byte 0 holds the count, then entry j puts its ETFCI at byte 1+2j
                        // and its power offset at byte 2+2j. Entry 3 fills bytes 7 and 8, and
                        // entry 7 fills bytes 15 and 16. The byte casts keep the values intact
                        // because the setters limit them to 0 to 127 and 0 to 37.
                        byte[] ETFCIPOConfigData = new byte[17];
                        int Index = 1;

                        ETFCIPOConfigData[0] = (byte)m_NumberofEntries;

                        for (int j = 0; j < 8; j++)
                        {
                            for (int k = 0; k < 2; k++)
                            {
                                if (k == 0)
                                    ETFCIPOConfigData[Index + j*2 + k] = (byte)m_ETFCIPOConfigArray[j].ETFCIPOConfigEntryData.ETFCI;
                                else
                                    ETFCIPOConfigData[Index + j*2 + k] = (byte)m_ETFCIPOConfigArray[j].ETFCIPOConfigEntryData.PowerOffset;
                            }

                            strETFCIPOData += "ETFCI[" + (j) + "]: " + m_ETFCIPOConfigArray[j].ETFCIPOConfigEntryData.ETFCI.ToString() + ", ";
                            strETFCIPOData += "Power Offset[" + (j) + "]: " + m_ETFCIPOConfigArray[j].ETFCIPOConfigEntryData.PowerOffset.ToString() + "  ";

                        }

                        DLSLogging.InstrumentTrace("AAHS.CN.RNC[1].NodeB[" + NodeBIndex.ToString() + "].SetEDCHETFCIPOTable", (Object)m_NumberofEntries, (Object)strETFCIPOData );
                        ((IAirAccessHSNodeBAPI)(pRNC.NodeB[NodeBIndex])).SetEDCHETFCIPOTable(ETFCIPOConfigData);

                        // Cleared only after SetEDCHETFCIPOTable returns, so a throw leaves the
                        // table marked dirty.
                        m_ETFCIPOParams_IsDirty = false;
                    }

                }
                res = DLSResultEnum.DLS_SUCCESS;

            }
            catch (Exception e)
            {
                // Every failure inside the try is rethrown as DLSError, with the original as its
                // inner exception.
                throw new DLSError("Error in configuring the EDCHETFCIPO Table", e);
            }
            return res;
        }

        public DLSResultEnum Commit(int NumberofEntries, int[,] ETFCIPOTable)
        {
            // Each setter validates and may throw DLSError before anything is sent. The count is
            // assigned first, so a rejected table leaves the new count in place. Both setters mark
            // the table dirty, so the Commit that follows always sends.
            this.NumberofEntries = NumberofEntries;
            this.ETFCIPOTable = ETFCIPOTable;

            return Commit();
        }
    }

    /// <summary>
    /// Holds one ETFCI and power-offset pair in an ETFCIPOConfigEntryStruct.
    /// </summary>
    [Serializable]
    public class ETFCIPOConfigEntry
    {
        public ETFCIPOConfigEntryStruct ETFCIPOConfigEntryData;

        /// <summary>
        /// Starts at 10 and 5, the same values as the first default pair.
        /// </summary>
        public ETFCIPOConfigEntry()
        {
            ETFCIPOConfigEntryData = new ETFCIPOConfigEntryStruct();
            ETFCIPOConfigEntryData.ETFCI = 10;
            ETFCIPOConfigEntryData.PowerOffset = 5;
        }

        /// <summary>
        /// Copies both fields of the given struct into a new struct.
        /// </summary>
        public ETFCIPOConfigEntry(ETFCIPOConfigEntryStruct entryStruct)
        {
            ETFCIPOConfigEntryData = new ETFCIPOConfigEntryStruct();
            ETFCIPOConfigEntryData.ETFCI = entryStruct.ETFCI;
            ETFCIPOConfigEntryData.PowerOffset = entryStruct.PowerOffset;
        }
        public ETFCIPOConfigEntry(int ETFCI, int PowerOffset) 
        {
            ETFCIPOConfigEntryData = new ETFCIPOConfigEntryStruct();
            ETFCIPOConfigEntryData.ETFCI = ETFCI;
            ETFCIPOConfigEntryData.PowerOffset = PowerOffset;
        }
    }
}
