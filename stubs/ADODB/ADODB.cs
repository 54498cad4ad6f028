// Stands in for the ADODB COM interop (ADO 2.x over the Jet 4.0 provider), which is Windows-only.
// Only the members the reports (Miroria.Reports' ReportBase, Miroria.Reports.CustomerReportSourceData's WiFiUtils) call. The "Data Source" of the
// connection string names a SQLite file; queries run through Mono.Data.Sqlite.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using System.Text;
using Mono.Data.Sqlite;

namespace ADODB
{
    public enum CursorTypeEnum { adOpenUnspecified = -1, adOpenForwardOnly = 0, adOpenKeyset = 1, adOpenDynamic = 2, adOpenStatic = 3 }

    public enum LockTypeEnum { adLockUnspecified = -1, adLockReadOnly = 1, adLockPessimistic = 2, adLockOptimistic = 3, adLockBatchOptimistic = 4 }

    public enum StringFormatEnum { adClipString = 2 }

    /// <summary>The connection; ConnectionClass is the creatable class, as in the interop.</summary>
    public class Connection
    {
        internal SqliteConnection Sqlite;

        public void Open(string ConnectionString, string UserID, string Password, int Options)
        {
            DbConnectionStringBuilder given = new DbConnectionStringBuilder();
            given.ConnectionString = ConnectionString;
            SqliteConnectionStringBuilder target = new SqliteConnectionStringBuilder();
            target.DataSource = (string)given["Data Source"];
            // Jet refuses a missing file; SQLite would create one.
            target.FailIfMissing = true;
            Sqlite = new SqliteConnection(target.ConnectionString);
            Sqlite.Open();
        }

        public void Close()
        {
            if (Sqlite != null) { Sqlite.Close(); Sqlite = null; }
        }
    }

    public class ConnectionClass : Connection
    {
    }

    /// <summary>A static cursor: the whole result is read on Open.</summary>
    public class Recordset
    {
        internal List<string> Names = new List<string>();
        internal List<object[]> Rows = new List<object[]>();
        internal int Position;

        public void Open(object Source, object ActiveConnection, CursorTypeEnum CursorType, LockTypeEnum LockType, int Options)
        {
            using (SqliteCommand command = new SqliteCommand((string)Source, ((Connection)ActiveConnection).Sqlite))
            using (SqliteDataReader reader = command.ExecuteReader())
            {
                Names.Clear();
                Rows.Clear();
                for (int i = 0; i < reader.FieldCount; i++) Names.Add(reader.GetName(i));
                while (reader.Read())
                {
                    object[] row = new object[reader.FieldCount];
                    reader.GetValues(row);
                    Rows.Add(row);
                }
            }
            Position = 0;
        }

        public void Close()
        {
            Rows.Clear();
        }

        public int RecordCount { get { return Rows.Count; } }

        public bool EOF { get { return Position >= Rows.Count; } }

        public bool BOF { get { return Rows.Count == 0; } }

        public void MoveFirst() { Position = 0; }

        public void MoveNext() { Position++; }

        public Fields Fields { get { return new Fields(this); } }

        /// <summary>Up to NumRows rows from the current one, columns joined by ColumnDelimeter, each
        /// row followed by RowDelimeter, null as NullExpr; moves past the rows read.</summary>
        public string GetString(StringFormatEnum StringFormat, int NumRows, string ColumnDelimeter, string RowDelimeter, string NullExpr)
        {
            StringBuilder text = new StringBuilder();
            for (int n = 0; n < NumRows && !EOF; n++, Position++)
            {
                for (int i = 0; i < Names.Count; i++)
                {
                    if (i > 0) text.Append(ColumnDelimeter);
                    object value = Rows[Position][i];
                    text.Append(value is DBNull ? NullExpr : Convert.ToString(value));
                }
                text.Append(RowDelimeter);
            }
            return text.ToString();
        }
    }

    public class RecordsetClass : Recordset
    {
    }

    /// <summary>The fields of the recordset's current row.</summary>
    public class Fields : IEnumerable
    {
        private readonly Recordset m_recordset;

        internal Fields(Recordset recordset) { m_recordset = recordset; }

        public int Count { get { return m_recordset.Names.Count; } }

        public Field this[object Index]
        {
            get
            {
                int i = m_recordset.Names.FindIndex(n => string.Equals(n, Convert.ToString(Index), StringComparison.OrdinalIgnoreCase));
                if (i < 0) throw new IndexOutOfRangeException("Item cannot be found in the collection: " + Index);
                return new Field(m_recordset, i);
            }
        }

        public IEnumerator GetEnumerator()
        {
            for (int i = 0; i < Count; i++) yield return new Field(m_recordset, i);
        }
    }

    public class Field
    {
        private readonly Recordset m_recordset;
        private readonly int m_index;

        internal Field(Recordset recordset, int index) { m_recordset = recordset; m_index = index; }

        public string Name { get { return m_recordset.Names[m_index]; } }

        public object Value { get { return m_recordset.Rows[m_recordset.Position][m_index]; } }
    }
}
