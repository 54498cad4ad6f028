namespace Miroria.Reports
{
    using System;
    using System.Collections;
    using System.IO;
    using System.Xml;
    using ADODB;

    public abstract class ReportBase
    {
        /// <summary>
        /// Sentinel row count used to signal the end of output, well beyond any real row index.
        /// </summary>
        protected const int BIG_COUNT = 100000;
        /// <summary>
        /// Column span used for a line that covers the full report width.
        /// </summary>
        protected const int FULL_WIDTH = 10;
        private string m_strTestNumber = "";
        private int m_count;
        private int m_intTestNumber;
        private string m_testCaseName = "<unknown>";
        protected int RowIndex
        {
            set { m_count = value; }
            get { return m_count; }
        }
        protected int NextRow()
        {
            return ++m_count;
        }
        protected bool LastRow
        {
            // Row generation is finished once the counter reaches BIG_COUNT. Setup forces that
            // value to stop a case early.
            get { return m_count >= ReportBase.BIG_COUNT; }
        }
        private int m_prevTestNumber;
        /// <summary>
        /// Column width in characters, used to estimate how much text wraps onto extra lines.
        /// </summary>
        protected const double DefaultColumnWidth = 8.43;
        private double m_avgColumnWidth = DefaultColumnWidth;

        protected bool NewTestCase
        {
            get { return m_intTestNumber != m_prevTestNumber; }
        }

        protected string TestCaseNumStr
        {
            get { return m_strTestNumber; }
        }
        protected int TestCaseNumber
        {
            get { return m_intTestNumber; }
        }

        protected string TestCaseName
        {
            get { return m_testCaseName; }
        }

        protected string m_resultsDatabase = string.Empty;
        protected string ResultsDatabase
        {
            get { return m_resultsDatabase; }
        }

        protected string m_resultsFilename = string.Empty;
        protected string ResultsFilename
        {
            get { return m_resultsFilename; }
        }

        protected bool ResultsAvailable
        {
            get { return m_results != null; }
        }

        protected XmlFile m_results;
        protected XmlFile Results
        {
            get { return m_results; }
        }

        protected string m_paramFilename = string.Empty;
        protected string ParamsFilename
        {
            get { return m_paramFilename; }
        }

        protected bool ParamsAvailable
        {
            get { return m_params != null; }
        }

        protected ParameterFile m_params;
        protected ParameterFile Params
        {
            get { return m_params; }
        }
        protected XmlFile m_options;
        protected XmlFile Options
        {
            get { return m_options; }
        }
        protected double ColumnWidth
        {
            set { m_avgColumnWidth = value; }
        }

        public ReportBase()
        {
        }

        /// <summary>
        /// Call this first to initialize the DLL.  Then call GenerateOutput().
        /// </summary>
        public virtual void SetupDLL(string resultsFolderPath, string testCaseFolderPath, string testCaseName)
        {
            SetupDLL(resultsFolderPath, testCaseFolderPath, testCaseName, true);
        }

        /// <summary>
        /// Call this first to initialize the DLL.  Then call GenerateOutput().
        /// </summary>
        public virtual void SetupDLL(string resultsFolderPath, string testCaseFolderPath, string testCaseName, bool first)
        {
            try
            {
                string tmpStr = Path.GetFileName(testCaseFolderPath);
                string[] tmpStrArray = tmpStr.Split(new char[] { ' ' });
                // The old number is saved before the new one is parsed, so NewTestCase compares
                // this case with the previous call. On the first call the previous number is 0.
                m_prevTestNumber = m_intTestNumber;
                // The test number is the text before the first space in the folder's last path
                // element. For example, "42 Login check" gives 42, and a leading zero is dropped
                // in TestCaseNumStr.
                m_intTestNumber = Convert.ToInt32(tmpStrArray[0]);
                m_strTestNumber = m_intTestNumber.ToString();
                m_testCaseName = testCaseName;
                // Each setup restarts row counting at 0. It is raised to BIG_COUNT below when
                // there is nothing to report.
                m_count = 0;
                m_resultsDatabase = Path.Combine(resultsFolderPath, "Results.mdb");
                m_resultsFilename = Path.Combine(testCaseFolderPath, testCaseName + ".xml");
                if (File.Exists(m_resultsFilename))
                {
                    m_results = new XmlFile(m_resultsFilename);
                    m_options = m_results.Fragment;

                    // Options is the results file's fragment narrowed to /Results/Report/options.
                    // It is null whenever Results is null.
                    m_options.SelectAll("/Results/Report/options");
                }
                else
                {
                    m_results = null;
                    m_options = null;
                }
                m_paramFilename = Path.Combine(testCaseFolderPath, testCaseName + ".par");
                if (File.Exists(m_paramFilename))
                {
                    m_params = new ParameterFile(m_paramFilename);
                }
                else
                {
                    m_params = null;
                    // A missing parameter file marks the case as finished by pushing the row
                    // counter to BIG_COUNT, so LastRow is true before any row is produced.
                    m_count = BIG_COUNT;
                }
            }
            catch (Exception)
            {
                // Any failure during setup, including a folder name that does not start with a
                // number, also ends row output through LastRow. Fields assigned before the failure
                // keep their new values.
                m_count = BIG_COUNT;
            }
        }

        /// <summary>
        /// Creates a row with a single spanned colum
        /// </summary>
        /// <param name="htBaseFormat">Base formatting hashtable</param>
        /// <param name="rowData">ArrayList to add to</param>
        protected void AddBlankLine(Hashtable htBaseFormat,
            ArrayList rowData)
        {
            // Every cell clones the base format, so per-cell keys never leak back into the
            // caller's shared hashtable.
            Hashtable columnData = (Hashtable)htBaseFormat.Clone();
            columnData["column_count"] = FULL_WIDTH;
            // Row data is a flat list of value and format pairs. The value is always added before
            // its hashtable.
            rowData.Add("");
            rowData.Add(columnData);
        }

        /// <summary>
        /// Helper method for adding a cell to the report that is "columns" columns wide.
        /// </summary>
        protected void AddCell(string cellValue,
            int columns,
            Hashtable htBaseFormat,
            ArrayList rowData)
        {
            Hashtable htData = (Hashtable)htBaseFormat.Clone();
            htData["column_count"] = columns;
            // Cells without an explicit style get the "Wrap" style, which matches the wrap-based
            // height estimate.
            htData["styleName"] = "Wrap";
            AdjustCellHeight(cellValue, columns, ref htData);
            rowData.Add(cellValue);
            rowData.Add(htData);
        }

        /// <summary>
        /// Helper method for adding a cell to the report that is "columns" columns wide.
        /// </summary>
        protected void AddCell(int cellValue,
            int columns,
            Hashtable htBaseFormat,
            ArrayList rowData)
        {
            AddCell(cellValue.ToString(), columns, htBaseFormat, rowData);
        }
        /// <summary>
        /// Helper method for adding a cell to the report that is "columns" columns wide.
        /// </summary>
        protected void AddCell(double cellValue,
            int columns,
            Hashtable htBaseFormat,
            ArrayList rowData)
        {
            // Truncates toward zero to two decimals instead of rounding: 3.149 becomes "3.14" and
            // -0.009 becomes 0.
            double temp = Math.Truncate(cellValue * 100) / 100;
            if (temp == 0)
            {
                // A zero value is written as text with a leading apostrophe, so the spreadsheet
                // keeps "0.00" as shown and does not turn it into a plain 0.
                AddCell(@"'0.00", columns, htBaseFormat, rowData);
            }
            else
            {
                AddCell(temp.ToString("0.00"), columns, htBaseFormat, rowData);
            }
        }
        /// <summary>
        /// Helper method for adding a cell to the report that is "columns" columns wide.
        /// </summary>
        protected void AddCell(float cellValue,
            int columns,
            Hashtable htBaseFormat,
            ArrayList rowData)
        {
            // Same rule with one decimal shown. The value is cut to hundredths, and the "0.0"
            // format then rounds that to tenths: 2.99 gives "3.0".
            float temp = (float)(Math.Truncate(cellValue * 100d) / 100d);
            if (temp == 0)
            {
                // A zero value is kept as the literal text "0.0" through the leading apostrophe,
                // matching the double overload.
                AddCell(@"'0.0", columns, htBaseFormat, rowData);
            }
            else
            {
                AddCell(temp.ToString("0.0"), columns, htBaseFormat, rowData);
            }
        }
        /// <summary>
        /// Helper method for adding a cell to the report that is "columns" columns wide.
        /// </summary>
        protected void AddCell(object cellValue,
            int columns,
            Hashtable htBaseFormat,
            ArrayList rowData)
        {
            AddCell(cellValue.ToString(), columns, htBaseFormat, rowData);
        }

        /// <summary>
        /// Helper method for adding a cell to the report that is "columns" columns wide.
        /// </summary>
        protected void AddCell(string cellValue,
            int columns,
            string style,
            Hashtable htBaseFormat,
            ArrayList rowData)
        {
            Hashtable htData = (Hashtable)htBaseFormat.Clone();
            htData["column_count"] = columns;
            htData["styleName"] = style;
            AdjustCellHeight(cellValue, columns, ref htData);
            rowData.Add(cellValue);
            rowData.Add(htData);
        }
        /// <summary>
        /// Helper method for adding a cell to the report that is "columns" columns wide.
        /// </summary>
        protected void AddCell(int cellValue,
            int columns,
            string style,
            Hashtable htBaseFormat,
            ArrayList rowData)
        {
            AddCell(cellValue.ToString(), columns, style, htBaseFormat, rowData);
        }
        /// <summary>
        /// Helper method for adding a cell to the report that is "columns" columns wide.
        /// </summary>
        protected void AddCell(double cellValue,
            int columns,
            string style,
            Hashtable htBaseFormat,
            ArrayList rowData)
        {
            double temp = Math.Truncate(cellValue * 100) / 100;
            if (temp == 0)
            {
                AddCell(@"'0.00", columns, style, htBaseFormat, rowData);
            }
            else
            {
                AddCell(temp.ToString("0.00"), columns, style, htBaseFormat, rowData);
            }
        }
        /// <summary>
        /// Helper method for adding a cell to the report that is "columns" columns wide.
        /// </summary>
        protected void AddCell(float cellValue,
            int columns,
            string style,
            Hashtable htBaseFormat,
            ArrayList rowData)
        {
            float temp = (float)(Math.Truncate(cellValue * 100d) / 100d);
            if (temp == 0)
            {
                AddCell(@"'0.0", columns, style, htBaseFormat, rowData);
            }
            else
            {
                AddCell(temp.ToString("0.0"), columns, style, htBaseFormat, rowData);
            }
        }
        /// <summary>
        /// Helper method for adding a cell to the report that is "columns" columns wide.
        /// </summary>
        protected void AddCell(object cellValue,
            int columns,
            string style,
            Hashtable htBaseFormat,
            ArrayList rowData)
        {
            AddCell(cellValue.ToString(), columns, style, htBaseFormat, rowData);
        }

        /// <summary>
        /// Helper method for adding a colored cell to the report that is "columns" columns wide.
        /// </summary>
        protected void AddCellColored(string cellValue,
            int columns,
            string color,
            Hashtable htBaseFormat,
            ArrayList rowData)
        {
            Hashtable htData = (Hashtable)htBaseFormat.Clone();
            htData["column_count"] = columns;
            // Coloured cells set a wrap flag and a font colour instead of a style name, and their
            // height is still adjusted.
            htData["style_wraptext"] = true;
            htData["font_color"] = color;
            AdjustCellHeight(cellValue, columns, ref htData);
            rowData.Add(cellValue);
            rowData.Add(htData);
        }

        /// <summary>
        /// Sets htData["rowHeight"] only when the text needs more than one line. Otherwise the
        /// hashtable is left as it came, and cellValue must not be null.
        /// </summary>
        protected void AdjustCellHeight(string cellValue, int columns, ref Hashtable htData)
        {
            int lines = 1;
            // Explicit newlines take priority over length. The line count is newlines plus one,
            // and long text between the breaks is not counted as extra wrapping.
            if (cellValue.Contains("\n"))
            {
                foreach (char c in cellValue)
                {
                    if (c == '\n') lines++;
                }
            }
            else if (columns > 1 && cellValue.Length > (m_avgColumnWidth*columns))
            {
                // Wrapped text is assumed to fit 1.25 characters per width unit. With the default
                // 8.43 and 3 columns, one line holds about 31.6 characters, so a 70-character
                // value needs 3 lines.
                double d = m_avgColumnWidth * 1.25;
                lines = (int)Math.Ceiling(cellValue.Length / (columns*d));
            }
            if (lines > 1)
            {
                // Each extra line adds 12 points of height on a 3-point base: 2 lines give 27, 4
                // lines give 51. Single-line cells never set rowHeight, so they keep whatever
                // height the base format carries.
                htData["rowHeight"] = 3 + (12 * lines);
            }
        }

        /// <summary>
        /// Query the default database using the specified SQL query string.
        /// </summary>
        protected ArrayList QueryDatabase(string sqlCommand)
        {
            return QueryDatabase(sqlCommand, ResultsDatabase);
        }
        /// <summary>
        /// Query the specified database using the specified SQL query string.
        /// </summary>
        protected ArrayList QueryDatabase(string sqlCommand, string databaseFilename)
        {
            ArrayList queryResult = new ArrayList();
            // A missing database file gives an empty list and no connection attempt. A failed
            // connect or a query that returns no rows also gives an empty list.
            if (File.Exists(databaseFilename))
            {
                ReportBase.DatabaseRecord row = new ReportBase.DatabaseRecord();
                if (row.Connect(databaseFilename))
                {
                    if (row.Query(sqlCommand))
                    {
                        while (!row.EOF)
                        {
                            queryResult.Add(row.Values);
                            row.MoveNext();
                        }
                    }
                }
                // Disconnect runs whether or not the connect succeeded, so a partly opened
                // connection is closed.
                row.Disconnect();
            }
            return queryResult;
        }

        /// <summary>
        /// Query the default database using the specified SQL query string.
        /// </summary>
        protected DatabaseRecord QueryRecords(string sqlCommand)
        {
            return QueryRecords(sqlCommand, ResultsDatabase);
        }
        /// <summary>
        /// Query the specified database using the specified SQL query string.
        /// </summary>
        protected DatabaseRecord QueryRecords(string sqlCommand, string databaseFilename)
        {
            ReportBase.DatabaseRecord row = new ReportBase.DatabaseRecord();
            if (File.Exists(databaseFilename))
            {
                if (row.Connect(databaseFilename))
                {
                    row.Query(sqlCommand);
                 }
            }
            return row;
        }

        protected class DatabaseRecord
        {
            private string filename;
            private Connection connection;
            private Recordset recordset;

            public DatabaseRecord()
            {
                filename = string.Empty;
                connection = null;
                recordset = null;
            }

            public DatabaseRecord(string filename)
            {
                this.filename = filename;
                connection = null;
                recordset = null;
            }

            /// <summary>
            /// The finalizer closes the COM recordset and connection if the caller never called
            /// Disconnect.
            /// </summary>
            ~DatabaseRecord()
            {
                Disconnect();
            }

            public Fields Fields
            {
                get
                {
                    if (!EOF)
                    {
                        return recordset.Fields;
                    }
                    return null;
                }
            }

            /// <summary>
            /// Gets the current record Fields as a hashtable.
            /// </summary>
            public Hashtable Values
            {
                get
                {
                    if (!EOF)
                    {
                        Hashtable columns = new Hashtable(recordset.Fields.Count);
                        foreach (Field field in recordset.Fields)
                        {
                            columns.Add(field.Name, field.Value);
                        }
                        return columns;
                    }
                    return null;
                }
            }

            /// <summary>
            /// Gets the value of the specified field of the current row.
            /// </summary>
            public object Value(string name)
            {
                if (!EOF)
                {
                    try
                    {
                        return recordset.Fields[name].Value;
                    }
                    catch
                    {
                    }
                }
                return null;
            }

            /// <summary>
            /// Moves to the first row and returns true if no record is available (EOF).
            /// </summary>
            public bool First
            {
                get
                {
                    if (recordset != null)
                    {
                        recordset.MoveFirst();
                    }
                    // This dereferences recordset even when it is null, so it should only be
                    // called after a Query has succeeded.
                    return recordset.EOF;
                }
            }

            /// <summary>
            /// Moves to the first row and returns true if no record is available (EOF).
            /// </summary>
            public bool MoveFirst()
            {
                return First;
            }

            /// <summary>
            /// Moves to the next row and returns true if no more records are available (EOF).
            /// </summary>
            public bool Next
            {
                get
                {
                    if (!EOF)
                    {
                        recordset.MoveNext();
                    }
                    return recordset == null || recordset.EOF;
                }
            }

            /// <summary>
            /// Moves to the next row and returns true if no more records are available (EOF).
            /// </summary>
            public bool MoveNext()
            {
                return Next;
            }

            /// <summary>
            /// Return true if no more records are available.
            /// </summary>
            public bool EOF
            {
                get
                {
                    // With no recordset, this reports "at end" (true), so the accessors above
                    // do not use a null recordset.
                    if (this.recordset != null)
                    {
                        // A recordset positioned before the first row is moved to the first row,
                        // so reading EOF can change the current position.
                        if (recordset.BOF)
                        {
                            recordset.MoveFirst();
                        }
                        return recordset.EOF;
                    }
                    return true;
                }
            }

            /// <summary>
            /// Connects to the database specified in the constructor or last Connect call using the default compiled in
            /// connection string.
            /// </summary>
            /// <returns>TRUE if the database connection succeeded</returns>
            public bool Connect()
            {
                return Connect(filename);
            }

            /// <summary>
            /// Connects to the specified database using the default compiled in connection string.
            /// </summary>
            /// <param name="filename">Name of the database file to connect to</param>
            /// <returns>TRUE if the database connection succeeded</returns>
            public bool Connect(string filename)
            {
                // OLE DB Services=-2 turns off the provider's session pooling, so closing the
                // connection really releases the database file.
                string connectionString = "Provider=Microsoft.Jet.OLEDB.4.0;OLE DB Services=-2;Data Source=" + filename;
                try
                {
                    this.filename = filename;
                    // A new connection object is created on every call without closing the
                    // previous one.
                    connection = new ConnectionClass();
                    connection.Open(connectionString, "", "", 0);
                    return true;
                }
                catch (Exception)
                {
                }
                return false;
            }

            /// <summary>
            /// Disconnects from the database.
            /// </summary>
            public void Disconnect()
            {
                try
                {
                    if (recordset != null)
                    {
                        recordset.Close();
                        recordset = null;
                    }
                    if (connection != null)
                    {
                        connection.Close();
                        connection = null;
                    }
                }
                catch (Exception)
                {
                }
            }

            /// <summary>
            /// Execute a query on the connected DB.  Any previous queries are discarded.
            /// </summary>
            public bool Query(string queryString)
            {
                try
                {
                    if (connection == null)
                    {
                        Connect();
                    }
                    recordset = new RecordsetClass();
                    // A static, read-only cursor is used so that RecordCount is filled in.
                    // Forward-only cursors report -1.
                    recordset.Open(queryString, connection, CursorTypeEnum.adOpenStatic, LockTypeEnum.adLockReadOnly, 0);
                    // A query that returns no rows counts as a failure, and the caller cannot tell
                    // it apart from an exception.
                    if (recordset.RecordCount > 0)
                    {
                        return !recordset.EOF;
                    }
                    return false;
                }
                catch (Exception)
                {
                }
                return false;
            }
        }
    }

    public class XmlFragment : XmlFile
   {
      public XmlFragment(XmlFile file) : base(file)
      {
         // The root is taken from the source file's current node when it has one.
         if (Node != null)
            m_root = Node;
      }

      public XmlFragment(XmlFile file, XmlNode root) : base(file)
      {
         // A fragment built on an explicit node has no file of its own, and Save is a no-op.
         m_filename = string.Empty;
         Node = m_root = root;
      }

      private void Save()
      {
      }
   }
}
