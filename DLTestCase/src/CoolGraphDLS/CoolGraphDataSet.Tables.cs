// The parts of the chart's typed DataSet that the two generated pieces beside this file
// (CoolGraphDataSet.Designer.cs, CoolGraphDataSet.Rows.Designer.cs) use and do not hold: the DataSet
// body with its tables and relations, the tables, and the row-change delegates and event types.
using System;
using System.Collections;
using System.Data;

namespace CoolGraphDLS {
    public partial class CoolGraphDataSet : DataSet {
        /// <summary>
        /// Each field is assigned once, in the constructor, and the properties below return the
        /// same instance that sits in Tables. Relations hold references to these tables' columns.
        /// </summary>
        private GraphSettingsDataTable tableGraphSettings;
        private SeriesSettingsDataTable tableSeriesSettings;
        private SeriesDataDataTable tableSeriesData;
        private AnnotationsDataDataTable tableAnnotationsData;
        private AxisXSettingsDataTable tableAxisXSettings;
        private AxisYSettingsDataTable tableAxisYSettings;
        private GraphInfoDataTable tableGraphInfo;

        /// <summary>
        /// DataSetName and each TableName below become the element names written and matched by
        /// WriteXml/ReadXml and used by Tables["..."] lookups. Renaming any of them changes that
        /// format and breaks lookups by name.
        /// </summary>
        public CoolGraphDataSet() {
            this.DataSetName = "CoolGraphDataSet";
            this.tableGraphSettings = new GraphSettingsDataTable();
            base.Tables.Add(this.tableGraphSettings);
            this.tableSeriesSettings = new SeriesSettingsDataTable();
            base.Tables.Add(this.tableSeriesSettings);
            this.tableSeriesData = new SeriesDataDataTable();
            base.Tables.Add(this.tableSeriesData);
            this.tableAnnotationsData = new AnnotationsDataDataTable();
            base.Tables.Add(this.tableAnnotationsData);
            this.tableAxisXSettings = new AxisXSettingsDataTable();
            base.Tables.Add(this.tableAxisXSettings);
            this.tableAxisYSettings = new AxisYSettingsDataTable();
            base.Tables.Add(this.tableAxisYSettings);
            this.tableGraphInfo = new GraphInfoDataTable();
            base.Tables.Add(this.tableGraphInfo);
            // Relations can only be added once both tables are in this DataSet's Tables
            // collection, so these lines must stay after every Tables.Add above. The last
            // argument, false, creates no ForeignKeyConstraint. A child row may therefore hold a
            // Graph_ID with no matching GraphSettings row, and deleting a parent neither cascades
            // nor is refused. Parent and child columns must have the same DataType (int here), or
            // the DataRelation constructor throws.
            this.Relations.Add(new DataRelation("GraphSettings_SeriesSettings", this.tableGraphSettings.Graph_IDColumn, this.tableSeriesSettings.Graph_IDColumn, false));
            this.Relations.Add(new DataRelation("GraphSettings_AnnotationsData", this.tableGraphSettings.Graph_IDColumn, this.tableAnnotationsData.Graph_IDColumn, false));
            this.Relations.Add(new DataRelation("GraphSettings_AxisXSettings", this.tableGraphSettings.Graph_IDColumn, this.tableAxisXSettings.Graph_IDColumn, false));
            this.Relations.Add(new DataRelation("GraphSettings_AxisYSettings", this.tableGraphSettings.Graph_IDColumn, this.tableAxisYSettings.Graph_IDColumn, false));
            this.Relations.Add(new DataRelation("GraphSettings_GraphInfo", this.tableGraphSettings.Graph_IDColumn, this.tableGraphInfo.Graph_IDColumn, false));
            // This is the only relation not rooted at GraphSettings: SeriesData rows hang off
            // SeriesSettings through Series_ID. Rows reach their graph only by going through their
            // series. Callers that fetch relations by name depend on these name strings.
            this.Relations.Add(new DataRelation("SeriesSettings_SeriesData", this.tableSeriesSettings.Series_IDColumn, this.tableSeriesData.Series_IDColumn, false));
        }

        public GraphSettingsDataTable GraphSettings {
            get { return this.tableGraphSettings; }
        }

        public SeriesSettingsDataTable SeriesSettings {
            get { return this.tableSeriesSettings; }
        }

        public SeriesDataDataTable SeriesData {
            get { return this.tableSeriesData; }
        }

        public AnnotationsDataDataTable AnnotationsData {
            get { return this.tableAnnotationsData; }
        }

        public AxisXSettingsDataTable AxisXSettings {
            get { return this.tableAxisXSettings; }
        }

        public AxisYSettingsDataTable AxisYSettings {
            get { return this.tableAxisYSettings; }
        }

        public GraphInfoDataTable GraphInfo {
            get { return this.tableGraphInfo; }
        }

        /// <summary>
        /// Typed table for one graph's top-level settings. Graph_ID is the parent key of five
        /// relations built in the DataSet constructor.
        /// </summary>
        public class GraphSettingsDataTable : DataTable, IEnumerable {
            private DataColumn columnGraph_ID;
            private DataColumn columnGraph_Title;
            private DataColumn columnAxis_X_Label;
            private DataColumn columnAxis_Y_Label;
            private DataColumn columnAxis_Y_Min;
            private DataColumn columnAxis_Y_Max;
            private DataColumn columnAxis_X_Max;

            public GraphSettingsDataTable() {
                this.TableName = "GraphSettings";
                this.InitClass();
            }

            public DataColumn Graph_IDColumn {
                get { return this.columnGraph_ID; }
            }

            public DataColumn Graph_TitleColumn {
                get { return this.columnGraph_Title; }
            }

            public DataColumn Axis_X_LabelColumn {
                get { return this.columnAxis_X_Label; }
            }

            public DataColumn Axis_Y_LabelColumn {
                get { return this.columnAxis_Y_Label; }
            }

            public DataColumn Axis_Y_MinColumn {
                get { return this.columnAxis_Y_Min; }
            }

            public DataColumn Axis_Y_MaxColumn {
                get { return this.columnAxis_Y_Max; }
            }

            public DataColumn Axis_X_MaxColumn {
                get { return this.columnAxis_X_Max; }
            }

            /// <summary>
            /// Count always equals Rows.Count; it is 0 for an empty table.
            /// </summary>
            public int Count {
                get { return this.Rows.Count; }
            }

            /// <summary>
            /// The cast always holds because rows come from NewRowFromBuilder. An index outside
            /// 0..Count-1 throws from Rows[index].
            /// </summary>
            public GraphSettingsRow this[int index] {
                get { return (GraphSettingsRow)this.Rows[index]; }
            }

            /// <summary>
            /// Enumeration yields rows typed as object, so foreach callers must cast each to
            /// GraphSettingsRow. Changing Rows during enumeration makes the enumerator throw.
            /// </summary>
            public IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }

            /// <summary>
            /// base.Clone builds the copy through CreateInstance and copies the schema. InitVars
            /// then rebinds the column fields by name, so the typed column properties of the copy
            /// point at the copy's own Columns entries. The cast only holds because CreateInstance
            /// returns this type.
            /// </summary>
            public override DataTable Clone() {
                GraphSettingsDataTable cln = (GraphSettingsDataTable)base.Clone();
                cln.InitVars();
                return cln;
            }

            /// <summary>
            /// DataTable calls this when it needs a fresh table of the same kind, as in Clone and
            /// Copy. Returning a plain DataTable would make the cast in Clone throw
            /// InvalidCastException.
            /// </summary>
            protected override DataTable CreateInstance() {
                return new GraphSettingsDataTable();
            }

            /// <summary>
            /// Each name here must match the one given in InitClass exactly. Columns[name] returns
            /// null for an unknown name, so a rename made in only one place leaves the matching
            /// property null after Clone.
            /// </summary>
            internal void InitVars() {
                this.columnGraph_ID = base.Columns["Graph_ID"];
                this.columnGraph_Title = base.Columns["Graph_Title"];
                this.columnAxis_X_Label = base.Columns["Axis_X_Label"];
                this.columnAxis_Y_Label = base.Columns["Axis_Y_Label"];
                this.columnAxis_Y_Min = base.Columns["Axis_Y_Min"];
                this.columnAxis_Y_Max = base.Columns["Axis_Y_Max"];
                this.columnAxis_X_Max = base.Columns["Axis_X_Max"];
            }

            private void InitClass() {
                this.columnGraph_ID = new DataColumn("Graph_ID", typeof(int));
                base.Columns.Add(this.columnGraph_ID);
                this.columnGraph_Title = new DataColumn("Graph_Title", typeof(string));
                base.Columns.Add(this.columnGraph_Title);
                this.columnAxis_X_Label = new DataColumn("Axis_X_Label", typeof(string));
                base.Columns.Add(this.columnAxis_X_Label);
                this.columnAxis_Y_Label = new DataColumn("Axis_Y_Label", typeof(string));
                base.Columns.Add(this.columnAxis_Y_Label);
                // Y limits are double here and in AxisYSettings, while Axis_X_Max is int in both
                // places. Values written into these columns are converted to the column type, and
                // a value that does not convert throws.
                this.columnAxis_Y_Min = new DataColumn("Axis_Y_Min", typeof(double));
                base.Columns.Add(this.columnAxis_Y_Min);
                this.columnAxis_Y_Max = new DataColumn("Axis_Y_Max", typeof(double));
                base.Columns.Add(this.columnAxis_Y_Max);
                this.columnAxis_X_Max = new DataColumn("Axis_X_Max", typeof(int));
                base.Columns.Add(this.columnAxis_X_Max);
                // The key columns are set up the same way in every table here. AutoIncrement with
                // the default seed 0 and step 1 numbers new rows 0, 1, 2 and so on. AllowDBNull
                // false and Unique true make a null or repeated ID fail with an exception when the
                // row is added. These flags are set after the column is in the collection, so the
                // unique constraint is created on this table.
                this.columnGraph_ID.AutoIncrement = true;
                this.columnGraph_ID.AllowDBNull = false;
                this.columnGraph_ID.Unique = true;
            }

            /// <summary>
            /// The returned row is detached; it gets its auto-increment ID now but joins the table
            /// only when passed to Rows.Add.
            /// </summary>
            public GraphSettingsRow NewGraphSettingsRow() {
                return (GraphSettingsRow)this.NewRow();
            }

            /// <summary>
            /// NewRow calls this, so every row the table creates is a GraphSettingsRow. The cast in
            /// NewGraphSettingsRow relies on that.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) {
                return new GraphSettingsRow(builder);
            }

            /// <summary>
            /// DataTable uses this type when it builds row arrays, such as the array returned by
            /// Select, so those arrays hold GraphSettingsRow elements.
            /// </summary>
            protected override Type GetRowType() {
                return typeof(GraphSettingsRow);
            }
        }

        /// <summary>
        /// Typed table for one row per series. Series_ID is the parent key for SeriesData, and
        /// Graph_ID links the series to its graph.
        /// </summary>
        public class SeriesSettingsDataTable : DataTable, IEnumerable {
            private DataColumn columnSeries_ID;
            private DataColumn columnSeries_Label;
            private DataColumn columnLine_Color;
            private DataColumn columnLine_Style;
            private DataColumn columnGraph_ID;
            private DataColumn columnAdd_To_Check_List;

            public SeriesSettingsDataTable() {
                this.TableName = "SeriesSettings";
                this.InitClass();
            }

            public DataColumn Series_IDColumn {
                get { return this.columnSeries_ID; }
            }

            public DataColumn Series_LabelColumn {
                get { return this.columnSeries_Label; }
            }

            public DataColumn Line_ColorColumn {
                get { return this.columnLine_Color; }
            }

            public DataColumn Line_StyleColumn {
                get { return this.columnLine_Style; }
            }

            public DataColumn Graph_IDColumn {
                get { return this.columnGraph_ID; }
            }

            public DataColumn Add_To_Check_ListColumn {
                get { return this.columnAdd_To_Check_List; }
            }

            public int Count {
                get { return this.Rows.Count; }
            }

            public SeriesSettingsRow this[int index] {
                get { return (SeriesSettingsRow)this.Rows[index]; }
            }

            public IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }

            /// <summary>
            /// Same rebinding as GraphSettingsDataTable.Clone: InitVars must run before the copy's
            /// column properties are used.
            /// </summary>
            public override DataTable Clone() {
                SeriesSettingsDataTable cln = (SeriesSettingsDataTable)base.Clone();
                cln.InitVars();
                return cln;
            }

            protected override DataTable CreateInstance() {
                return new SeriesSettingsDataTable();
            }

            internal void InitVars() {
                this.columnSeries_ID = base.Columns["Series_ID"];
                this.columnSeries_Label = base.Columns["Series_Label"];
                this.columnLine_Color = base.Columns["Line_Color"];
                this.columnLine_Style = base.Columns["Line_Style"];
                this.columnGraph_ID = base.Columns["Graph_ID"];
                this.columnAdd_To_Check_List = base.Columns["Add_To_Check_List"];
            }

            private void InitClass() {
                this.columnSeries_ID = new DataColumn("Series_ID", typeof(int));
                base.Columns.Add(this.columnSeries_ID);
                this.columnSeries_Label = new DataColumn("Series_Label", typeof(string));
                base.Columns.Add(this.columnSeries_Label);
                this.columnLine_Color = new DataColumn("Line_Color", typeof(string));
                base.Columns.Add(this.columnLine_Color);
                this.columnLine_Style = new DataColumn("Line_Style", typeof(string));
                base.Columns.Add(this.columnLine_Style);
                // Graph_ID here is a plain column that allows null. A series row with null
                // Graph_ID has no parent through GraphSettings_SeriesSettings, and GetParentRow
                // returns null for it.
                this.columnGraph_ID = new DataColumn("Graph_ID", typeof(int));
                base.Columns.Add(this.columnGraph_ID);
                this.columnAdd_To_Check_List = new DataColumn("Add_To_Check_List", typeof(bool));
                base.Columns.Add(this.columnAdd_To_Check_List);
                this.columnSeries_ID.AutoIncrement = true;
                this.columnSeries_ID.AllowDBNull = false;
                this.columnSeries_ID.Unique = true;
            }

            public SeriesSettingsRow NewSeriesSettingsRow() {
                return (SeriesSettingsRow)this.NewRow();
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) {
                return new SeriesSettingsRow(builder);
            }

            protected override Type GetRowType() {
                return typeof(SeriesSettingsRow);
            }
        }

        /// <summary>
        /// Typed table for individual points, one row per point. Series_ID links each point to its
        /// series.
        /// </summary>
        public class SeriesDataDataTable : DataTable, IEnumerable {
            private DataColumn columnData_ID;
            private DataColumn columnSeries_ID;
            private DataColumn columnX_Axis_Value;
            private DataColumn columnY_Axis_Value;
            private DataColumn columnConnectPoint;
            private DataColumn columnConnect_Style;
            private DataColumn columnLine_Style;
            private DataColumn columnIteration_Number;

            public SeriesDataDataTable() {
                this.TableName = "SeriesData";
                this.InitClass();
            }

            public DataColumn Data_IDColumn {
                get { return this.columnData_ID; }
            }

            public DataColumn Series_IDColumn {
                get { return this.columnSeries_ID; }
            }

            public DataColumn X_Axis_ValueColumn {
                get { return this.columnX_Axis_Value; }
            }

            public DataColumn Y_Axis_ValueColumn {
                get { return this.columnY_Axis_Value; }
            }

            public DataColumn ConnectPointColumn {
                get { return this.columnConnectPoint; }
            }

            public DataColumn Connect_StyleColumn {
                get { return this.columnConnect_Style; }
            }

            public DataColumn Line_StyleColumn {
                get { return this.columnLine_Style; }
            }

            public DataColumn Iteration_NumberColumn {
                get { return this.columnIteration_Number; }
            }

            public int Count {
                get { return this.Rows.Count; }
            }

            public SeriesDataRow this[int index] {
                get { return (SeriesDataRow)this.Rows[index]; }
            }

            public IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }

            /// <summary>
            /// Same rebinding as GraphSettingsDataTable.Clone: InitVars must run before the copy's
            /// column properties are used.
            /// </summary>
            public override DataTable Clone() {
                SeriesDataDataTable cln = (SeriesDataDataTable)base.Clone();
                cln.InitVars();
                return cln;
            }

            protected override DataTable CreateInstance() {
                return new SeriesDataDataTable();
            }

            internal void InitVars() {
                this.columnData_ID = base.Columns["Data_ID"];
                this.columnSeries_ID = base.Columns["Series_ID"];
                this.columnX_Axis_Value = base.Columns["X_Axis_Value"];
                this.columnY_Axis_Value = base.Columns["Y_Axis_Value"];
                this.columnConnectPoint = base.Columns["ConnectPoint"];
                this.columnConnect_Style = base.Columns["Connect_Style"];
                this.columnLine_Style = base.Columns["Line_Style"];
                this.columnIteration_Number = base.Columns["Iteration_Number"];
            }

            private void InitClass() {
                this.columnData_ID = new DataColumn("Data_ID", typeof(int));
                base.Columns.Add(this.columnData_ID);
                this.columnSeries_ID = new DataColumn("Series_ID", typeof(int));
                base.Columns.Add(this.columnSeries_ID);
                // Both axis values are stored as text. Sorting or comparing on them is string
                // order, so "10" sorts before "9". Numeric use requires parsing, and parsing can
                // fail on non-numeric text.
                this.columnX_Axis_Value = new DataColumn("X_Axis_Value", typeof(string));
                base.Columns.Add(this.columnX_Axis_Value);
                this.columnY_Axis_Value = new DataColumn("Y_Axis_Value", typeof(string));
                base.Columns.Add(this.columnY_Axis_Value);
                this.columnConnectPoint = new DataColumn("ConnectPoint", typeof(bool));
                base.Columns.Add(this.columnConnectPoint);
                this.columnConnect_Style = new DataColumn("Connect_Style", typeof(string));
                base.Columns.Add(this.columnConnect_Style);
                this.columnLine_Style = new DataColumn("Line_Style", typeof(string));
                base.Columns.Add(this.columnLine_Style);
                this.columnIteration_Number = new DataColumn("Iteration_Number", typeof(int));
                base.Columns.Add(this.columnIteration_Number);
                this.columnData_ID.AutoIncrement = true;
                this.columnData_ID.AllowDBNull = false;
                this.columnData_ID.Unique = true;
            }

            public SeriesDataRow NewSeriesDataRow() {
                return (SeriesDataRow)this.NewRow();
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) {
                return new SeriesDataRow(builder);
            }

            protected override Type GetRowType() {
                return typeof(SeriesDataRow);
            }
        }

        /// <summary>
        /// Typed table for annotations. Graph_ID links each annotation to a graph.
        /// </summary>
        public class AnnotationsDataDataTable : DataTable, IEnumerable {
            private DataColumn columnAnnotation_ID;
            private DataColumn columnGraph_ID;
            private DataColumn columnAnnotation_Label;
            private DataColumn columnAxis_Type;
            private DataColumn columnAnnotation_Color;
            private DataColumn columnFilter_Name;
            private DataColumn columnLabel_Position;
            private DataColumn columnIteration_Number;
            private DataColumn columnAxis_Value;

            public AnnotationsDataDataTable() {
                this.TableName = "AnnotationsData";
                this.InitClass();
            }

            public DataColumn Annotation_IDColumn {
                get { return this.columnAnnotation_ID; }
            }

            public DataColumn Graph_IDColumn {
                get { return this.columnGraph_ID; }
            }

            public DataColumn Annotation_LabelColumn {
                get { return this.columnAnnotation_Label; }
            }

            public DataColumn Axis_TypeColumn {
                get { return this.columnAxis_Type; }
            }

            public DataColumn Annotation_ColorColumn {
                get { return this.columnAnnotation_Color; }
            }

            public DataColumn Filter_NameColumn {
                get { return this.columnFilter_Name; }
            }

            public DataColumn Label_PositionColumn {
                get { return this.columnLabel_Position; }
            }

            public DataColumn Iteration_NumberColumn {
                get { return this.columnIteration_Number; }
            }

            public DataColumn Axis_ValueColumn {
                get { return this.columnAxis_Value; }
            }

            public int Count {
                get { return this.Rows.Count; }
            }

            public AnnotationsDataRow this[int index] {
                get { return (AnnotationsDataRow)this.Rows[index]; }
            }

            public IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }

            /// <summary>
            /// Same rebinding as GraphSettingsDataTable.Clone: InitVars must run before the copy's
            /// column properties are used.
            /// </summary>
            public override DataTable Clone() {
                AnnotationsDataDataTable cln = (AnnotationsDataDataTable)base.Clone();
                cln.InitVars();
                return cln;
            }

            protected override DataTable CreateInstance() {
                return new AnnotationsDataDataTable();
            }

            internal void InitVars() {
                this.columnAnnotation_ID = base.Columns["Annotation_ID"];
                this.columnGraph_ID = base.Columns["Graph_ID"];
                this.columnAnnotation_Label = base.Columns["Annotation_Label"];
                this.columnAxis_Type = base.Columns["Axis_Type"];
                this.columnAnnotation_Color = base.Columns["Annotation_Color"];
                this.columnFilter_Name = base.Columns["Filter_Name"];
                this.columnLabel_Position = base.Columns["Label_Position"];
                this.columnIteration_Number = base.Columns["Iteration_Number"];
                this.columnAxis_Value = base.Columns["Axis_Value"];
            }

            private void InitClass() {
                this.columnAnnotation_ID = new DataColumn("Annotation_ID", typeof(int));
                base.Columns.Add(this.columnAnnotation_ID);
                this.columnGraph_ID = new DataColumn("Graph_ID", typeof(int));
                base.Columns.Add(this.columnGraph_ID);
                this.columnAnnotation_Label = new DataColumn("Annotation_Label", typeof(string));
                base.Columns.Add(this.columnAnnotation_Label);
                this.columnAxis_Type = new DataColumn("Axis_Type", typeof(string));
                base.Columns.Add(this.columnAxis_Type);
                // Annotation_Color is int, unlike the string Line_Color of SeriesSettings, so the
                // two color columns cannot be filled from the same value without conversion.
                this.columnAnnotation_Color = new DataColumn("Annotation_Color", typeof(int));
                base.Columns.Add(this.columnAnnotation_Color);
                this.columnFilter_Name = new DataColumn("Filter_Name", typeof(string));
                base.Columns.Add(this.columnFilter_Name);
                this.columnLabel_Position = new DataColumn("Label_Position", typeof(string));
                base.Columns.Add(this.columnLabel_Position);
                this.columnIteration_Number = new DataColumn("Iteration_Number", typeof(int));
                base.Columns.Add(this.columnIteration_Number);
                this.columnAxis_Value = new DataColumn("Axis_Value", typeof(string));
                base.Columns.Add(this.columnAxis_Value);
                this.columnAnnotation_ID.AutoIncrement = true;
                this.columnAnnotation_ID.AllowDBNull = false;
                this.columnAnnotation_ID.Unique = true;
            }

            public AnnotationsDataRow NewAnnotationsDataRow() {
                return (AnnotationsDataRow)this.NewRow();
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) {
                return new AnnotationsDataRow(builder);
            }

            protected override Type GetRowType() {
                return typeof(AnnotationsDataRow);
            }
        }

        public class AxisXSettingsDataTable : DataTable, IEnumerable {
            private DataColumn columnAxis_X_Settings_ID;
            private DataColumn columnAxis_X_Label;
            private DataColumn columnAxis_X_Max;
            private DataColumn columnGraph_ID;

            public AxisXSettingsDataTable() {
                this.TableName = "AxisXSettings";
                this.InitClass();
            }

            public DataColumn Axis_X_Settings_IDColumn {
                get { return this.columnAxis_X_Settings_ID; }
            }

            public DataColumn Axis_X_LabelColumn {
                get { return this.columnAxis_X_Label; }
            }

            public DataColumn Axis_X_MaxColumn {
                get { return this.columnAxis_X_Max; }
            }

            public DataColumn Graph_IDColumn {
                get { return this.columnGraph_ID; }
            }

            public int Count {
                get { return this.Rows.Count; }
            }

            public AxisXSettingsRow this[int index] {
                get { return (AxisXSettingsRow)this.Rows[index]; }
            }

            public IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }

            /// <summary>
            /// Same rebinding as GraphSettingsDataTable.Clone: InitVars must run before the copy's
            /// column properties are used.
            /// </summary>
            public override DataTable Clone() {
                AxisXSettingsDataTable cln = (AxisXSettingsDataTable)base.Clone();
                cln.InitVars();
                return cln;
            }

            protected override DataTable CreateInstance() {
                return new AxisXSettingsDataTable();
            }

            internal void InitVars() {
                this.columnAxis_X_Settings_ID = base.Columns["Axis_X_Settings_ID"];
                this.columnAxis_X_Label = base.Columns["Axis_X_Label"];
                this.columnAxis_X_Max = base.Columns["Axis_X_Max"];
                this.columnGraph_ID = base.Columns["Graph_ID"];
            }

            private void InitClass() {
                this.columnAxis_X_Settings_ID = new DataColumn("Axis_X_Settings_ID", typeof(int));
                base.Columns.Add(this.columnAxis_X_Settings_ID);
                this.columnAxis_X_Label = new DataColumn("Axis_X_Label", typeof(string));
                base.Columns.Add(this.columnAxis_X_Label);
                this.columnAxis_X_Max = new DataColumn("Axis_X_Max", typeof(int));
                base.Columns.Add(this.columnAxis_X_Max);
                this.columnGraph_ID = new DataColumn("Graph_ID", typeof(int));
                base.Columns.Add(this.columnGraph_ID);
                this.columnAxis_X_Settings_ID.AutoIncrement = true;
                this.columnAxis_X_Settings_ID.AllowDBNull = false;
                this.columnAxis_X_Settings_ID.Unique = true;
            }

            public AxisXSettingsRow NewAxisXSettingsRow() {
                return (AxisXSettingsRow)this.NewRow();
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) {
                return new AxisXSettingsRow(builder);
            }

            protected override Type GetRowType() {
                return typeof(AxisXSettingsRow);
            }
        }

        public class AxisYSettingsDataTable : DataTable, IEnumerable {
            private DataColumn columnAxis_Y_Settings_ID;
            private DataColumn columnAxis_Y_Label;
            private DataColumn columnAxis_Y_Max;
            private DataColumn columnAxis_Y_Min;
            private DataColumn columnGraph_ID;
            private DataColumn columnNumber_Format_String;

            public AxisYSettingsDataTable() {
                this.TableName = "AxisYSettings";
                this.InitClass();
            }

            public DataColumn Axis_Y_Settings_IDColumn {
                get { return this.columnAxis_Y_Settings_ID; }
            }

            public DataColumn Axis_Y_LabelColumn {
                get { return this.columnAxis_Y_Label; }
            }

            public DataColumn Axis_Y_MaxColumn {
                get { return this.columnAxis_Y_Max; }
            }

            public DataColumn Axis_Y_MinColumn {
                get { return this.columnAxis_Y_Min; }
            }

            public DataColumn Graph_IDColumn {
                get { return this.columnGraph_ID; }
            }

            public DataColumn Number_Format_StringColumn {
                get { return this.columnNumber_Format_String; }
            }

            public int Count {
                get { return this.Rows.Count; }
            }

            public AxisYSettingsRow this[int index] {
                get { return (AxisYSettingsRow)this.Rows[index]; }
            }

            public IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }

            /// <summary>
            /// Same rebinding as GraphSettingsDataTable.Clone: InitVars must run before the copy's
            /// column properties are used.
            /// </summary>
            public override DataTable Clone() {
                AxisYSettingsDataTable cln = (AxisYSettingsDataTable)base.Clone();
                cln.InitVars();
                return cln;
            }

            protected override DataTable CreateInstance() {
                return new AxisYSettingsDataTable();
            }

            internal void InitVars() {
                this.columnAxis_Y_Settings_ID = base.Columns["Axis_Y_Settings_ID"];
                this.columnAxis_Y_Label = base.Columns["Axis_Y_Label"];
                this.columnAxis_Y_Max = base.Columns["Axis_Y_Max"];
                this.columnAxis_Y_Min = base.Columns["Axis_Y_Min"];
                this.columnGraph_ID = base.Columns["Graph_ID"];
                this.columnNumber_Format_String = base.Columns["Number_Format_String"];
            }

            private void InitClass() {
                this.columnAxis_Y_Settings_ID = new DataColumn("Axis_Y_Settings_ID", typeof(int));
                base.Columns.Add(this.columnAxis_Y_Settings_ID);
                this.columnAxis_Y_Label = new DataColumn("Axis_Y_Label", typeof(string));
                base.Columns.Add(this.columnAxis_Y_Label);
                this.columnAxis_Y_Max = new DataColumn("Axis_Y_Max", typeof(double));
                base.Columns.Add(this.columnAxis_Y_Max);
                this.columnAxis_Y_Min = new DataColumn("Axis_Y_Min", typeof(double));
                base.Columns.Add(this.columnAxis_Y_Min);
                this.columnGraph_ID = new DataColumn("Graph_ID", typeof(int));
                base.Columns.Add(this.columnGraph_ID);
                this.columnNumber_Format_String = new DataColumn("Number_Format_String", typeof(string));
                base.Columns.Add(this.columnNumber_Format_String);
                this.columnAxis_Y_Settings_ID.AutoIncrement = true;
                this.columnAxis_Y_Settings_ID.AllowDBNull = false;
                this.columnAxis_Y_Settings_ID.Unique = true;
            }

            public AxisYSettingsRow NewAxisYSettingsRow() {
                return (AxisYSettingsRow)this.NewRow();
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) {
                return new AxisYSettingsRow(builder);
            }

            protected override Type GetRowType() {
                return typeof(AxisYSettingsRow);
            }
        }

        public partial class GraphInfoDataTable : DataTable {
            private DataColumn columnGraph_Info_ID;
            private DataColumn columnGraph_Title;
            private DataColumn columnGraph_ID;
            /// <summary>
            /// Each field holds the combined handlers for one row event. A field is null while
            /// nothing is subscribed, so any code raising through it must check for null first.
            /// </summary>
            private GraphInfoRowChangeEventHandler graphInfoRowChanging, graphInfoRowChanged, graphInfoRowDeleting, graphInfoRowDeleted;

            /// <summary>
            /// Explicit accessors store subscribers in the private field so this table can invoke
            /// that field directly. Removing a handler that was never added leaves the field
            /// unchanged.
            /// </summary>
            public event GraphInfoRowChangeEventHandler GraphInfoRowChanging { add { this.graphInfoRowChanging += value; } remove { this.graphInfoRowChanging -= value; } }
            public event GraphInfoRowChangeEventHandler GraphInfoRowChanged { add { this.graphInfoRowChanged += value; } remove { this.graphInfoRowChanged -= value; } }

            public GraphInfoDataTable() {
                this.TableName = "GraphInfo";
                this.InitClass();
            }

            public DataColumn Graph_Info_IDColumn {
                get { return this.columnGraph_Info_ID; }
            }

            public DataColumn Graph_TitleColumn {
                get { return this.columnGraph_Title; }
            }

            public DataColumn Graph_IDColumn {
                get { return this.columnGraph_ID; }
            }

            public int Count {
                get { return this.Rows.Count; }
            }

            public GraphInfoRow this[int index] {
                get { return (GraphInfoRow)this.Rows[index]; }
            }
        }

        /// <summary>
        /// Handler signature shared by the GraphInfo row events. e carries the affected row and the
        /// DataRowAction.
        /// </summary>
        public delegate void GraphInfoRowChangeEventHandler(object sender, GraphInfoRowChangeEvent e);

        /// <summary>
        /// The row and the action are fixed at construction and are read-only afterward, so every
        /// handler of one raise sees the same values.
        /// </summary>
        public class GraphInfoRowChangeEvent : EventArgs {
            private GraphInfoRow eventRow;
            private DataRowAction eventAction;

            /// <summary>
            /// No check is made on row; a null row reaches handlers as null through Row.
            /// </summary>
            public GraphInfoRowChangeEvent(GraphInfoRow row, DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }

            public GraphInfoRow Row {
                get { return this.eventRow; }
            }

            public DataRowAction Action {
                get { return this.eventAction; }
            }
        }
    }
}
