/*
 * Builds formatted report cells and reads rows from an Access database file. Each cell helper
 * clones a caller-supplied base format Hashtable and overrides alignment, font, border and
 * column-merge keys. It then appends the cell text and that format to the row ArrayList, so a row
 * holds alternating value and format entries. QueryDatabase opens the file through ADODB with a
 * static read-only recordset and returns each record as one comma-joined, trimmed string. The
 * nested TestSummary and DisplayProfile classes and the two enums hold per-test results and
 * display layout for the report.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;

using Miroria.Reports.CustomerReportSourceData;

using ADODB;

namespace Miroria.Reports.CustomerReportSourceData
{
    class WiFiUtils
    {
        /// <summary>
        /// Per-test result holder: the text fields start as "n/a", FreqBand starts as "2.4" and
        /// WhichTest as Unknown, and the constructor creates Summary, so a new instance never has a
        /// null list.
        /// </summary>
        public class TestSummary 
        { 
            public string VzWID = "n/a";
            public string Description = "n/a";
            public string TestCaseID = "n/a";
            public string FreqBand = "2.4";
            public string Status = "n/a";
            public int HeaderRowCount;
            public int DataRowCount;
            public List<String> Summary;
            public TestType WhichTest = TestType.Unknown;
            public TestSummary() { Summary = new List<string>(); }
        };
        public class DisplayProfile
        {
            /// <summary>
            /// Sets the display kind and ending row number and leaves Test at Unknown; the
            /// three-argument overload below sets Test explicitly.
            /// </summary>
            public DisplayProfile(DisplayTypes MyType, int MyNumRows)
            { Display = MyType; EndRowNum = MyNumRows;
            Test = TestType.Unknown;
            }
            public DisplayProfile(DisplayTypes MyType, int MyNumRows, TestType MyTestType)
            {
                Display = MyType; EndRowNum = MyNumRows;
                Test = MyTestType;
            }                            
            public DisplayTypes Display;
            public int EndRowNum;
            public TestType Test;
        };

        private TestSummary _testSummary;
        private List<TestSummary> _testSummaryList;
        /// <summary>
        /// Starts at 1, both here and again in the constructor, while _testSummaryIndex starts at
        /// 0.
        /// </summary>
        private int _displayHeaderIndex = 1;
        private int _testSummaryIndex = 0;

        public enum DisplayTypes { Blank, Header, Data };
        /// <summary>
        /// Unknown is last and is the default used by TestSummary and the two-argument
        /// DisplayProfile constructor.
        /// </summary>
        public enum TestType { ThroughputVsRange, 
                                ThroughputMaxBi, 
                                ThroughputMax, 
                                ThroughputFragmentation, 
                                ThroughputPacketSize, 
                                ThroughputSNR,
                                ThroughputAMPDU,
                                ConnectivityReAssoc,
                                ConnectivityPathloss, 
                                ConnectivitySwitchOn, 
                                DataRateSensitivity, 
                                RTPPrioritization, 
                                Unknown};

        public WiFiUtils()
        {
            _testSummaryList = new List<TestSummary>();
            _displayHeaderIndex = 1;
            _testSummaryIndex = 0;
        }

        /// <summary>
        /// Fixed identifier strings, one per test constant name; IDENTIFIER_ThrMax_Bi is the only
        /// one without the shared leading word.
        /// </summary>
        public const string IDENTIFIER_TvR = "GartaTra TvR-";
        public const string IDENTIFIER_ThrMax_Bi = "Thr_BiD";
        public const string IDENTIFIER_ThrMax = "GartaTra Thr-";
        public const string IDENTIFIER_ThrFrag = "GartaTra ThrFr-";
        public const string IDENTIFIER_ThrPkt = "GartaTra ThrPkt-";
        public const string IDENTIFIER_ThrSNR = "GartaTra ThrSNR-";
        public const string IDENTIFIER_ThrAMPDU = "GartaTra AMPDU";
        public const string IDENTIFIER_CON_1 = "GartaTra CON-1";
        public const string IDENTIFIER_CON_2 = "GartaTra CON-2";
        public const string IDENTIFIER_CON_3 = "GartaTra CON-3";
        public const string IDENTIFIER_DRS = "GartaTra DRS-";
        public const string IDENTIFIER_RTP = "GartaTra IP-1";

        #region AREA: Methods for Cell Formatting

        /// <summary>
        /// Adds cell to existing row with properties to format as large bold cell.
        /// </summary>
        /// <param name="cellValue">Cell text to display.</param>
        /// <param name="column">Number of columns to merge, starting at the current column.</param>
        /// <param name="htBaseFormat">Base cell format to clone for this specific use.</param>
        /// <param name="rowData">Row to add cells.</param>
        public void AddCellLargeBoldColor(string cellValue, int column, string color, Hashtable htBaseFormat, ArrayList rowData)
        {
            // Hashtable.Clone makes a shallow copy, so the overrides below change only this cell's
            // format and one base format can be reused for many cells.
            Hashtable ht = (Hashtable)htBaseFormat.Clone();
                    
            ht["style_horizalign"] = "center";
            ht["style_verticalalign"] = "center";
            ht["font_bold"] = "true";
            ht["font_size"] = "14";
            // The merge width is stored as text; for example, column 3 becomes "3".
            ht["column_count"] = column.ToString();
            ht["font_color"] = color;

            // The value is added before its format, keeping the row's value-then-format pairing
            // that every helper here follows.
            rowData.Add(cellValue);
            rowData.Add(ht);
        }

        /// <summary>
        /// Adds cell to existing row with properties to format is centered data.
        /// </summary>
        /// <param name="cellValue">Cell text to display.</param>
        /// <param name="column">Number of columns to merge, starting at the current column.</param>
        /// <param name="htBaseFormat">Base cell format to clone for this specific use.</param>
        /// <param name="rowData">Row to add cells.</param>
        public void AddCellDataCentered(string cellValue, int column, Hashtable htBaseFormat, ArrayList rowData)
        {
            Hashtable ht = (Hashtable)htBaseFormat.Clone();
            
            ht["column_count"] = column.ToString();
            ht["style_verticalalign"] = "center";
            ht["style_horizalign"] = "center";

            rowData.Add(cellValue);
            rowData.Add(ht);
        }
        public void AddCellDataLeftAligned(string cellValue, int column, Hashtable htBaseFormat, ArrayList rowData)
        {
            // Left-aligned variant that also sets styleName to "failwrap", which the other helpers
            // do not set.
            Hashtable ht = (Hashtable)htBaseFormat.Clone();

            ht["column_count"] = column.ToString();
            ht["style_verticalalign"] = "center";
            ht["style_horizalign"] = "left";
            ht["styleName"] = "failwrap";

            rowData.Add(cellValue);
            rowData.Add(ht);
        }
        public void AddCellDataPassFail(string cellValue, int column, Hashtable htBaseFormat, ArrayList rowData)
        {
            Hashtable ht = (Hashtable)htBaseFormat.Clone();

            ht["column_count"] = column.ToString();
            ht["style_verticalalign"] = "center";
            ht["style_horizalign"] = "center";

            // The comparison is exact and case-sensitive, so "pass", "PASS", an empty string or
            // null all get the red font.
            if (cellValue == "Pass")
            {
                ht["font_color"] = "Green";
            }
            else
            {
                ht["font_color"] = "Red";
            }

            rowData.Add(cellValue);
            rowData.Add(ht);
        }

        /// <summary>
        /// Adds cell to existing row with properties to add borders around cell.
        /// </summary>
        /// <param name="cellValue">Cell text to display.</param>
        /// <param name="column">Number of columns to merge, starting at the current column.</param>
        /// <param name="htBaseFormat">Base cell format to clone for this specific use.</param>
        /// <param name="rowData">Row to add cells.</param>
        public void AddCellWithBorders(string cellValue, int column, Hashtable htBaseFormat, ArrayList rowData)
        {
            // Bold, size 12, centered cell with all four borders.
            Hashtable ht = (Hashtable)htBaseFormat.Clone();
                        
            ht["column_count"] = column.ToString();
            ht["style_verticalalign"] = "center";
            ht["style_horizalign"] = "center";
            ht["border_bottom"] = "true";
            ht["border_right"] = "true";
            ht["border_top"] = "true";
            ht["border_left"] = "true";
            ht["font_bold"] = "true";
            ht["font_size"] = "12";
            // This key gets a boolean false rather than a string, unlike every other format value
            // set here, so a reader must not assume all values are strings.
            ht["style_wraptext"] = false; 

            rowData.Add(cellValue);
            rowData.Add(ht);
        }

        #endregion

        #region AREA: Public Methods

        /// <summary>
        /// Queries the database access file.
        /// </summary>
        /// <param name="sqlCommand">SQL statement.</param>
        /// <param name="databaseFilePath">Database access file path.</param>
        /// <returns>The column(s) less the headings.</returns>
        public ArrayList QueryDatabase(string sqlCommand, string databaseFilePath)
        {
            // Stays empty and is returned as-is when the file does not exist or the query finds no
            // records.
            ArrayList myList = new ArrayList();

            Debug.WriteTrace("WiFiSuiteResults - QueryDatabase()");
            
            //Check if file exists.
            if (File.Exists(databaseFilePath))
            {
                try
                {
                    //  Opening the database connection 
                    Debug.WriteInfo("Query data Base of Result.mdb");

                    ADODB.Connection objCnn = new ADODB.ConnectionClass();
                    ADODB.Recordset objRec;
                    string strConnection;

                    // The database path is concatenated directly into the Jet 4.0 OLE DB
                    // connection string.
                    strConnection = @"Provider=Microsoft.Jet.OLEDB.4.0;OLE DB Services=-2;Data Source=" + databaseFilePath;
                    objCnn.Open(strConnection, "", "", 0);
                    objRec = new ADODB.RecordsetClass();
                    // A static cursor is opened so that RecordCount holds the real number of rows
                    // for the empty check below.
                    objRec.Open(sqlCommand, objCnn, ADODB.CursorTypeEnum.adOpenStatic, ADODB.LockTypeEnum.adLockReadOnly, 0);
                    if (objRec.RecordCount == 0)
                    {
                        Debug.WriteInfo("No Record found for search: "+sqlCommand);
                    }
                    else
                    {
                        //Retrieve result of Query
                        objRec.MoveFirst();
                        //Load rows into Array
                        while (!objRec.EOF)
                        {
                            // GetString with one row returns that record's columns joined by
                            // commas, with an empty row delimiter and nulls rendered as empty
                            // text, and advances the cursor; that advance is what lets the loop
                            // reach EOF. For example, a record with values A, null and 5 gives
                            // "A,,5".
                            string sRow = objRec.GetString(ADODB.StringFormatEnum.adClipString, 1, ",", "", "");
                            Debug.WriteInfo("sql result = "+sRow);
                            // Trim removes surrounding whitespace that GetString may leave around
                            // the joined record.
                            myList.Add(sRow.Trim());
                        }
                         
                    }
                    // Runs only when the open and the read both succeed; the catch below does not
                    // close the connection.
                    objCnn.Close();
                }
                catch (Exception e)
                {
                    Debug.WriteException(e, "WiFiSuiteResults - QueryDatabase()");
                    // A bare throw keeps the original stack trace after the exception has been
                    // logged, so callers must handle failures themselves.
                    throw;
                }

            }

            // Returns one string per record in recordset order, without column headings.
            return myList;
            
        }      

        #endregion //AREA: Public Methods
    }
}
