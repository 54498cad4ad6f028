namespace CoolGraphDLS {
    
    
    public partial class CoolGraphDataSet : global::System.Data.DataSet {
        /// <summary>
        ///Represents the strongly named DataTable class.
        ///</summary>
        public partial class GraphInfoDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
            
            /// <summary>
            ///Occurs before a row is being deleted.
            ///</summary>
            public event GraphInfoRowChangeEventHandler GraphInfoRowDeleting {
                add {
                    this.graphInfoRowDeleting += value;
                }
                remove {
                    this.graphInfoRowDeleting -= value;
                }
            }
            
            /// <summary>
            ///Occurs after a row has been deleted.
            ///</summary>
            public event GraphInfoRowChangeEventHandler GraphInfoRowDeleted {
                add {
                    this.graphInfoRowDeleted += value;
                }
                remove {
                    this.graphInfoRowDeleted -= value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void AddGraphInfoRow(GraphInfoRow row) {
                this.Rows.Add(row);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public GraphInfoRow AddGraphInfoRow(string Graph_Title, GraphSettingsRow parentGraphSettingsRowByGraphSettings_GraphInfo) {
                GraphInfoRow rowGraphInfoRow = ((GraphInfoRow)(this.NewRow()));
                object[] columnValuesArray = new object[] {
                        null,
                        Graph_Title,
                        null};
                if ((parentGraphSettingsRowByGraphSettings_GraphInfo != null)) {
                    columnValuesArray[2] = parentGraphSettingsRowByGraphSettings_GraphInfo[3];
                }
                rowGraphInfoRow.ItemArray = columnValuesArray;
                this.Rows.Add(rowGraphInfoRow);
                return rowGraphInfoRow;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public GraphInfoRow FindByGraph_Info_ID(int Graph_Info_ID) {
                return ((GraphInfoRow)(this.Rows.Find(new object[] {
                            Graph_Info_ID})));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public override global::System.Data.DataTable Clone() {
                GraphInfoDataTable cln = ((GraphInfoDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Data.DataTable CreateInstance() {
                return new GraphInfoDataTable();
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal void InitVars() {
                this.columnGraph_Info_ID = base.Columns["Graph_Info_ID"];
                this.columnGraph_Title = base.Columns["Graph_Title"];
                this.columnGraph_ID = base.Columns["Graph_ID"];
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            private void InitClass() {
                this.columnGraph_Info_ID = new global::System.Data.DataColumn("Graph_Info_ID", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnGraph_Info_ID);
                this.columnGraph_Title = new global::System.Data.DataColumn("Graph_Title", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnGraph_Title);
                this.columnGraph_ID = new global::System.Data.DataColumn("Graph_ID", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnGraph_ID);
                this.Constraints.Add(new global::System.Data.UniqueConstraint("Constraint1", new global::System.Data.DataColumn[] {
                                this.columnGraph_Info_ID}, true));
                this.columnGraph_Info_ID.AutoIncrement = true;
                this.columnGraph_Info_ID.AllowDBNull = false;
                this.columnGraph_Info_ID.Unique = true;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public GraphInfoRow NewGraphInfoRow() {
                return ((GraphInfoRow)(this.NewRow()));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new GraphInfoRow(builder);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Type GetRowType() {
                return typeof(GraphInfoRow);
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.graphInfoRowChanged != null)) {
                    this.graphInfoRowChanged(this, new GraphInfoRowChangeEvent(((GraphInfoRow)(e.Row)), e.Action));
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.graphInfoRowChanging != null)) {
                    this.graphInfoRowChanging(this, new GraphInfoRowChangeEvent(((GraphInfoRow)(e.Row)), e.Action));
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.graphInfoRowDeleted != null)) {
                    this.graphInfoRowDeleted(this, new GraphInfoRowChangeEvent(((GraphInfoRow)(e.Row)), e.Action));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.graphInfoRowDeleting != null)) {
                    this.graphInfoRowDeleting(this, new GraphInfoRowChangeEvent(((GraphInfoRow)(e.Row)), e.Action));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void RemoveGraphInfoRow(GraphInfoRow row) {
                this.Rows.Remove(row);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public static global::System.Xml.Schema.XmlSchemaComplexType GetTypedTableSchema(global::System.Xml.Schema.XmlSchemaSet xs) {
                global::System.Xml.Schema.XmlSchemaComplexType type = new global::System.Xml.Schema.XmlSchemaComplexType();
                global::System.Xml.Schema.XmlSchemaSequence sequence = new global::System.Xml.Schema.XmlSchemaSequence();
                CoolGraphDataSet ds = new CoolGraphDataSet();
                global::System.Xml.Schema.XmlSchemaAny any1 = new global::System.Xml.Schema.XmlSchemaAny();
                any1.Namespace = "http://www.w3.org/2001/XMLSchema";
                any1.MinOccurs = new decimal(0);
                any1.MaxOccurs = decimal.MaxValue;
                any1.ProcessContents = global::System.Xml.Schema.XmlSchemaContentProcessing.Lax;
                sequence.Items.Add(any1);
                global::System.Xml.Schema.XmlSchemaAny any2 = new global::System.Xml.Schema.XmlSchemaAny();
                any2.Namespace = "urn:schemas-microsoft-com:xml-diffgram-v1";
                any2.MinOccurs = new decimal(1);
                any2.ProcessContents = global::System.Xml.Schema.XmlSchemaContentProcessing.Lax;
                sequence.Items.Add(any2);
                global::System.Xml.Schema.XmlSchemaAttribute attribute1 = new global::System.Xml.Schema.XmlSchemaAttribute();
                attribute1.Name = "namespace";
                attribute1.FixedValue = ds.Namespace;
                type.Attributes.Add(attribute1);
                global::System.Xml.Schema.XmlSchemaAttribute attribute2 = new global::System.Xml.Schema.XmlSchemaAttribute();
                attribute2.Name = "tableTypeName";
                attribute2.FixedValue = "GraphInfoDataTable";
                type.Attributes.Add(attribute2);
                type.Particle = sequence;
                global::System.Xml.Schema.XmlSchema dsSchema = ds.GetSchemaSerializable();
                if (xs.Contains(dsSchema.TargetNamespace)) {
                    global::System.IO.MemoryStream s1 = new global::System.IO.MemoryStream();
                    global::System.IO.MemoryStream s2 = new global::System.IO.MemoryStream();
                    try {
                        global::System.Xml.Schema.XmlSchema schema = null;
                        dsSchema.Write(s1);
                        for (global::System.Collections.IEnumerator schemas = xs.Schemas(dsSchema.TargetNamespace).GetEnumerator(); schemas.MoveNext(); ) {
                            schema = ((global::System.Xml.Schema.XmlSchema)(schemas.Current));
                            s2.SetLength(0);
                            schema.Write(s2);
                            if ((s1.Length == s2.Length)) {
                                s1.Position = 0;
                                s2.Position = 0;
                                for (; ((s1.Position != s1.Length) 
                                            && (s1.ReadByte() == s2.ReadByte())); ) {
                                    ;
                                }
                                if ((s1.Position == s1.Length)) {
                                    return type;
                                }
                            }
                        }
                    }
                    finally {
                        if ((s1 != null)) {
                            s1.Close();
                        }
                        if ((s2 != null)) {
                            s2.Close();
                        }
                    }
                }
                xs.Add(dsSchema);
                return type;
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class GraphSettingsRow : global::System.Data.DataRow {
            
            private GraphSettingsDataTable tableGraphSettings;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal GraphSettingsRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableGraphSettings = ((GraphSettingsDataTable)(this.Table));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Axis_X_Label {
                get {
                    try {
                        return ((string)(this[this.tableGraphSettings.Axis_X_LabelColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Axis_X_Label\' in table \'GraphSettings\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableGraphSettings.Axis_X_LabelColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Axis_Y_Label {
                get {
                    try {
                        return ((string)(this[this.tableGraphSettings.Axis_Y_LabelColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Axis_Y_Label\' in table \'GraphSettings\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableGraphSettings.Axis_Y_LabelColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Graph_Title {
                get {
                    try {
                        return ((string)(this[this.tableGraphSettings.Graph_TitleColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Graph_Title\' in table \'GraphSettings\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableGraphSettings.Graph_TitleColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int Graph_ID {
                get {
                    return ((int)(this[this.tableGraphSettings.Graph_IDColumn]));
                }
                set {
                    this[this.tableGraphSettings.Graph_IDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double Axis_Y_Min {
                get {
                    try {
                        return ((double)(this[this.tableGraphSettings.Axis_Y_MinColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Axis_Y_Min\' in table \'GraphSettings\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableGraphSettings.Axis_Y_MinColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double Axis_Y_Max {
                get {
                    try {
                        return ((double)(this[this.tableGraphSettings.Axis_Y_MaxColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Axis_Y_Max\' in table \'GraphSettings\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableGraphSettings.Axis_Y_MaxColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int Axis_X_Max {
                get {
                    try {
                        return ((int)(this[this.tableGraphSettings.Axis_X_MaxColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Axis_X_Max\' in table \'GraphSettings\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableGraphSettings.Axis_X_MaxColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsAxis_X_LabelNull() {
                return this.IsNull(this.tableGraphSettings.Axis_X_LabelColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetAxis_X_LabelNull() {
                this[this.tableGraphSettings.Axis_X_LabelColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsAxis_Y_LabelNull() {
                return this.IsNull(this.tableGraphSettings.Axis_Y_LabelColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetAxis_Y_LabelNull() {
                this[this.tableGraphSettings.Axis_Y_LabelColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsGraph_TitleNull() {
                return this.IsNull(this.tableGraphSettings.Graph_TitleColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetGraph_TitleNull() {
                this[this.tableGraphSettings.Graph_TitleColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsAxis_Y_MinNull() {
                return this.IsNull(this.tableGraphSettings.Axis_Y_MinColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetAxis_Y_MinNull() {
                this[this.tableGraphSettings.Axis_Y_MinColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsAxis_Y_MaxNull() {
                return this.IsNull(this.tableGraphSettings.Axis_Y_MaxColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetAxis_Y_MaxNull() {
                this[this.tableGraphSettings.Axis_Y_MaxColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsAxis_X_MaxNull() {
                return this.IsNull(this.tableGraphSettings.Axis_X_MaxColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetAxis_X_MaxNull() {
                this[this.tableGraphSettings.Axis_X_MaxColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public SeriesSettingsRow[] GetSeriesSettingsRows() {
                if ((this.Table.ChildRelations["GraphSettings_SeriesSettings"] == null)) {
                    return new SeriesSettingsRow[0];
                }
                else {
                    return ((SeriesSettingsRow[])(base.GetChildRows(this.Table.ChildRelations["GraphSettings_SeriesSettings"])));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public AnnotationsDataRow[] GetAnnotationsDataRows() {
                if ((this.Table.ChildRelations["GraphSettings_AnnotationsData"] == null)) {
                    return new AnnotationsDataRow[0];
                }
                else {
                    return ((AnnotationsDataRow[])(base.GetChildRows(this.Table.ChildRelations["GraphSettings_AnnotationsData"])));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public AxisXSettingsRow[] GetAxisXSettingsRows() {
                if ((this.Table.ChildRelations["GraphSettings_AxisXSettings"] == null)) {
                    return new AxisXSettingsRow[0];
                }
                else {
                    return ((AxisXSettingsRow[])(base.GetChildRows(this.Table.ChildRelations["GraphSettings_AxisXSettings"])));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public AxisYSettingsRow[] GetAxisYSettingsRows() {
                if ((this.Table.ChildRelations["GraphSettings_AxisYSettings"] == null)) {
                    return new AxisYSettingsRow[0];
                }
                else {
                    return ((AxisYSettingsRow[])(base.GetChildRows(this.Table.ChildRelations["GraphSettings_AxisYSettings"])));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public GraphInfoRow[] GetGraphInfoRows() {
                if ((this.Table.ChildRelations["GraphSettings_GraphInfo"] == null)) {
                    return new GraphInfoRow[0];
                }
                else {
                    return ((GraphInfoRow[])(base.GetChildRows(this.Table.ChildRelations["GraphSettings_GraphInfo"])));
                }
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class SeriesDataRow : global::System.Data.DataRow {
            
            private SeriesDataDataTable tableSeriesData;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal SeriesDataRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableSeriesData = ((SeriesDataDataTable)(this.Table));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int Data_ID {
                get {
                    return ((int)(this[this.tableSeriesData.Data_IDColumn]));
                }
                set {
                    this[this.tableSeriesData.Data_IDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int Series_ID {
                get {
                    try {
                        return ((int)(this[this.tableSeriesData.Series_IDColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Series_ID\' in table \'SeriesData\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableSeriesData.Series_IDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string X_Axis_Value {
                get {
                    try {
                        return ((string)(this[this.tableSeriesData.X_Axis_ValueColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'X_Axis_Value\' in table \'SeriesData\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableSeriesData.X_Axis_ValueColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Y_Axis_Value {
                get {
                    try {
                        return ((string)(this[this.tableSeriesData.Y_Axis_ValueColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Y_Axis_Value\' in table \'SeriesData\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableSeriesData.Y_Axis_ValueColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool ConnectPoint {
                get {
                    try {
                        return ((bool)(this[this.tableSeriesData.ConnectPointColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'ConnectPoint\' in table \'SeriesData\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableSeriesData.ConnectPointColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Connect_Style {
                get {
                    try {
                        return ((string)(this[this.tableSeriesData.Connect_StyleColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Connect_Style\' in table \'SeriesData\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableSeriesData.Connect_StyleColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Line_Style {
                get {
                    try {
                        return ((string)(this[this.tableSeriesData.Line_StyleColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Line_Style\' in table \'SeriesData\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableSeriesData.Line_StyleColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int Iteration_Number {
                get {
                    try {
                        return ((int)(this[this.tableSeriesData.Iteration_NumberColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Iteration_Number\' in table \'SeriesData\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableSeriesData.Iteration_NumberColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public SeriesSettingsRow SeriesSettingsRow {
                get {
                    return ((SeriesSettingsRow)(this.GetParentRow(this.Table.ParentRelations["SeriesSettings_SeriesData"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["SeriesSettings_SeriesData"]);
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsSeries_IDNull() {
                return this.IsNull(this.tableSeriesData.Series_IDColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetSeries_IDNull() {
                this[this.tableSeriesData.Series_IDColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsX_Axis_ValueNull() {
                return this.IsNull(this.tableSeriesData.X_Axis_ValueColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetX_Axis_ValueNull() {
                this[this.tableSeriesData.X_Axis_ValueColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsY_Axis_ValueNull() {
                return this.IsNull(this.tableSeriesData.Y_Axis_ValueColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetY_Axis_ValueNull() {
                this[this.tableSeriesData.Y_Axis_ValueColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsConnectPointNull() {
                return this.IsNull(this.tableSeriesData.ConnectPointColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetConnectPointNull() {
                this[this.tableSeriesData.ConnectPointColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsConnect_StyleNull() {
                return this.IsNull(this.tableSeriesData.Connect_StyleColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetConnect_StyleNull() {
                this[this.tableSeriesData.Connect_StyleColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsLine_StyleNull() {
                return this.IsNull(this.tableSeriesData.Line_StyleColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetLine_StyleNull() {
                this[this.tableSeriesData.Line_StyleColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsIteration_NumberNull() {
                return this.IsNull(this.tableSeriesData.Iteration_NumberColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetIteration_NumberNull() {
                this[this.tableSeriesData.Iteration_NumberColumn] = global::System.Convert.DBNull;
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class AnnotationsDataRow : global::System.Data.DataRow {
            
            private AnnotationsDataDataTable tableAnnotationsData;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal AnnotationsDataRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableAnnotationsData = ((AnnotationsDataDataTable)(this.Table));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Axis_Value {
                get {
                    try {
                        return ((string)(this[this.tableAnnotationsData.Axis_ValueColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Axis_Value\' in table \'AnnotationsData\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableAnnotationsData.Axis_ValueColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int Annotation_ID {
                get {
                    return ((int)(this[this.tableAnnotationsData.Annotation_IDColumn]));
                }
                set {
                    this[this.tableAnnotationsData.Annotation_IDColumn] = value;
                }
            }
        }
    }
}
