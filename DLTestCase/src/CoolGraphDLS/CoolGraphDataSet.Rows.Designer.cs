namespace CoolGraphDLS {
    using System;
    
    
    /// <summary>
    ///Represents a strongly typed in-memory cache of data.
    ///</summary>
    public partial class CoolGraphDataSet : global::System.Data.DataSet {
        
        
        public partial class AnnotationsDataRow : global::System.Data.DataRow {
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int Graph_ID {
                get {
                    try {
                        return ((int)(this[this.tableAnnotationsData.Graph_IDColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Graph_ID\' in table \'AnnotationsData\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableAnnotationsData.Graph_IDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Annotation_Label {
                get {
                    try {
                        return ((string)(this[this.tableAnnotationsData.Annotation_LabelColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Annotation_Label\' in table \'AnnotationsData\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableAnnotationsData.Annotation_LabelColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Axis_Type {
                get {
                    try {
                        return ((string)(this[this.tableAnnotationsData.Axis_TypeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Axis_Type\' in table \'AnnotationsData\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableAnnotationsData.Axis_TypeColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int Annotation_Color {
                get {
                    try {
                        return ((int)(this[this.tableAnnotationsData.Annotation_ColorColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Annotation_Color\' in table \'AnnotationsData\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableAnnotationsData.Annotation_ColorColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Filter_Name {
                get {
                    try {
                        return ((string)(this[this.tableAnnotationsData.Filter_NameColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Filter_Name\' in table \'AnnotationsData\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableAnnotationsData.Filter_NameColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Label_Position {
                get {
                    try {
                        return ((string)(this[this.tableAnnotationsData.Label_PositionColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Label_Position\' in table \'AnnotationsData\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableAnnotationsData.Label_PositionColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int Iteration_Number {
                get {
                    try {
                        return ((int)(this[this.tableAnnotationsData.Iteration_NumberColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Iteration_Number\' in table \'AnnotationsData\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableAnnotationsData.Iteration_NumberColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public GraphSettingsRow GraphSettingsRow {
                get {
                    return ((GraphSettingsRow)(this.GetParentRow(this.Table.ParentRelations["GraphSettings_AnnotationsData"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["GraphSettings_AnnotationsData"]);
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsAxis_ValueNull() {
                return this.IsNull(this.tableAnnotationsData.Axis_ValueColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetAxis_ValueNull() {
                this[this.tableAnnotationsData.Axis_ValueColumn] = global::System.Convert.DBNull;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsGraph_IDNull() {
                return this.IsNull(this.tableAnnotationsData.Graph_IDColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetGraph_IDNull() {
                this[this.tableAnnotationsData.Graph_IDColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsAnnotation_LabelNull() {
                return this.IsNull(this.tableAnnotationsData.Annotation_LabelColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetAnnotation_LabelNull() {
                this[this.tableAnnotationsData.Annotation_LabelColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsAxis_TypeNull() {
                return this.IsNull(this.tableAnnotationsData.Axis_TypeColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetAxis_TypeNull() {
                this[this.tableAnnotationsData.Axis_TypeColumn] = global::System.Convert.DBNull;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsAnnotation_ColorNull() {
                return this.IsNull(this.tableAnnotationsData.Annotation_ColorColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetAnnotation_ColorNull() {
                this[this.tableAnnotationsData.Annotation_ColorColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsFilter_NameNull() {
                return this.IsNull(this.tableAnnotationsData.Filter_NameColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetFilter_NameNull() {
                this[this.tableAnnotationsData.Filter_NameColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsLabel_PositionNull() {
                return this.IsNull(this.tableAnnotationsData.Label_PositionColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetLabel_PositionNull() {
                this[this.tableAnnotationsData.Label_PositionColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsIteration_NumberNull() {
                return this.IsNull(this.tableAnnotationsData.Iteration_NumberColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetIteration_NumberNull() {
                this[this.tableAnnotationsData.Iteration_NumberColumn] = global::System.Convert.DBNull;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class SeriesSettingsRow : global::System.Data.DataRow {
            
            private SeriesSettingsDataTable tableSeriesSettings;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal SeriesSettingsRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableSeriesSettings = ((SeriesSettingsDataTable)(this.Table));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Series_Label {
                get {
                    try {
                        return ((string)(this[this.tableSeriesSettings.Series_LabelColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Series_Label\' in table \'SeriesSettings\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableSeriesSettings.Series_LabelColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Line_Color {
                get {
                    try {
                        return ((string)(this[this.tableSeriesSettings.Line_ColorColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Line_Color\' in table \'SeriesSettings\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableSeriesSettings.Line_ColorColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Line_Style {
                get {
                    try {
                        return ((string)(this[this.tableSeriesSettings.Line_StyleColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Line_Style\' in table \'SeriesSettings\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableSeriesSettings.Line_StyleColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int Series_ID {
                get {
                    return ((int)(this[this.tableSeriesSettings.Series_IDColumn]));
                }
                set {
                    this[this.tableSeriesSettings.Series_IDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int Graph_ID {
                get {
                    try {
                        return ((int)(this[this.tableSeriesSettings.Graph_IDColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Graph_ID\' in table \'SeriesSettings\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableSeriesSettings.Graph_IDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Add_To_Check_List {
                get {
                    try {
                        return ((bool)(this[this.tableSeriesSettings.Add_To_Check_ListColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Add_To_Check_List\' in table \'SeriesSettings\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableSeriesSettings.Add_To_Check_ListColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public GraphSettingsRow GraphSettingsRow {
                get {
                    return ((GraphSettingsRow)(this.GetParentRow(this.Table.ParentRelations["GraphSettings_SeriesSettings"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["GraphSettings_SeriesSettings"]);
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsSeries_LabelNull() {
                return this.IsNull(this.tableSeriesSettings.Series_LabelColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetSeries_LabelNull() {
                this[this.tableSeriesSettings.Series_LabelColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsLine_ColorNull() {
                return this.IsNull(this.tableSeriesSettings.Line_ColorColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetLine_ColorNull() {
                this[this.tableSeriesSettings.Line_ColorColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsLine_StyleNull() {
                return this.IsNull(this.tableSeriesSettings.Line_StyleColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetLine_StyleNull() {
                this[this.tableSeriesSettings.Line_StyleColumn] = global::System.Convert.DBNull;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsGraph_IDNull() {
                return this.IsNull(this.tableSeriesSettings.Graph_IDColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetGraph_IDNull() {
                this[this.tableSeriesSettings.Graph_IDColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsAdd_To_Check_ListNull() {
                return this.IsNull(this.tableSeriesSettings.Add_To_Check_ListColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetAdd_To_Check_ListNull() {
                this[this.tableSeriesSettings.Add_To_Check_ListColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public SeriesDataRow[] GetSeriesDataRows() {
                if ((this.Table.ChildRelations["SeriesSettings_SeriesData"] == null)) {
                    return new SeriesDataRow[0];
                }
                else {
                    return ((SeriesDataRow[])(base.GetChildRows(this.Table.ChildRelations["SeriesSettings_SeriesData"])));
                }
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class AxisXSettingsRow : global::System.Data.DataRow {
            
            private AxisXSettingsDataTable tableAxisXSettings;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal AxisXSettingsRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableAxisXSettings = ((AxisXSettingsDataTable)(this.Table));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int Axis_X_Settings_ID {
                get {
                    return ((int)(this[this.tableAxisXSettings.Axis_X_Settings_IDColumn]));
                }
                set {
                    this[this.tableAxisXSettings.Axis_X_Settings_IDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Axis_X_Label {
                get {
                    try {
                        return ((string)(this[this.tableAxisXSettings.Axis_X_LabelColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Axis_X_Label\' in table \'AxisXSettings\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableAxisXSettings.Axis_X_LabelColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int Axis_X_Max {
                get {
                    try {
                        return ((int)(this[this.tableAxisXSettings.Axis_X_MaxColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Axis_X_Max\' in table \'AxisXSettings\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableAxisXSettings.Axis_X_MaxColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int Graph_ID {
                get {
                    try {
                        return ((int)(this[this.tableAxisXSettings.Graph_IDColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Graph_ID\' in table \'AxisXSettings\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableAxisXSettings.Graph_IDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public GraphSettingsRow GraphSettingsRow {
                get {
                    return ((GraphSettingsRow)(this.GetParentRow(this.Table.ParentRelations["GraphSettings_AxisXSettings"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["GraphSettings_AxisXSettings"]);
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsAxis_X_LabelNull() {
                return this.IsNull(this.tableAxisXSettings.Axis_X_LabelColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetAxis_X_LabelNull() {
                this[this.tableAxisXSettings.Axis_X_LabelColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsAxis_X_MaxNull() {
                return this.IsNull(this.tableAxisXSettings.Axis_X_MaxColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetAxis_X_MaxNull() {
                this[this.tableAxisXSettings.Axis_X_MaxColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsGraph_IDNull() {
                return this.IsNull(this.tableAxisXSettings.Graph_IDColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetGraph_IDNull() {
                this[this.tableAxisXSettings.Graph_IDColumn] = global::System.Convert.DBNull;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class AxisYSettingsRow : global::System.Data.DataRow {
            
            private AxisYSettingsDataTable tableAxisYSettings;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal AxisYSettingsRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableAxisYSettings = ((AxisYSettingsDataTable)(this.Table));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int Axis_Y_Settings_ID {
                get {
                    return ((int)(this[this.tableAxisYSettings.Axis_Y_Settings_IDColumn]));
                }
                set {
                    this[this.tableAxisYSettings.Axis_Y_Settings_IDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Axis_Y_Label {
                get {
                    try {
                        return ((string)(this[this.tableAxisYSettings.Axis_Y_LabelColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Axis_Y_Label\' in table \'AxisYSettings\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableAxisYSettings.Axis_Y_LabelColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double Axis_Y_Max {
                get {
                    try {
                        return ((double)(this[this.tableAxisYSettings.Axis_Y_MaxColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Axis_Y_Max\' in table \'AxisYSettings\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableAxisYSettings.Axis_Y_MaxColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double Axis_Y_Min {
                get {
                    try {
                        return ((double)(this[this.tableAxisYSettings.Axis_Y_MinColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Axis_Y_Min\' in table \'AxisYSettings\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableAxisYSettings.Axis_Y_MinColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int Graph_ID {
                get {
                    try {
                        return ((int)(this[this.tableAxisYSettings.Graph_IDColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Graph_ID\' in table \'AxisYSettings\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableAxisYSettings.Graph_IDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Number_Format_String {
                get {
                    try {
                        return ((string)(this[this.tableAxisYSettings.Number_Format_StringColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Number_Format_String\' in table \'AxisYSettings\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableAxisYSettings.Number_Format_StringColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public GraphSettingsRow GraphSettingsRow {
                get {
                    return ((GraphSettingsRow)(this.GetParentRow(this.Table.ParentRelations["GraphSettings_AxisYSettings"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["GraphSettings_AxisYSettings"]);
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsAxis_Y_LabelNull() {
                return this.IsNull(this.tableAxisYSettings.Axis_Y_LabelColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetAxis_Y_LabelNull() {
                this[this.tableAxisYSettings.Axis_Y_LabelColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsAxis_Y_MaxNull() {
                return this.IsNull(this.tableAxisYSettings.Axis_Y_MaxColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetAxis_Y_MaxNull() {
                this[this.tableAxisYSettings.Axis_Y_MaxColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsAxis_Y_MinNull() {
                return this.IsNull(this.tableAxisYSettings.Axis_Y_MinColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetAxis_Y_MinNull() {
                this[this.tableAxisYSettings.Axis_Y_MinColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsGraph_IDNull() {
                return this.IsNull(this.tableAxisYSettings.Graph_IDColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetGraph_IDNull() {
                this[this.tableAxisYSettings.Graph_IDColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsNumber_Format_StringNull() {
                return this.IsNull(this.tableAxisYSettings.Number_Format_StringColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetNumber_Format_StringNull() {
                this[this.tableAxisYSettings.Number_Format_StringColumn] = global::System.Convert.DBNull;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class GraphInfoRow : global::System.Data.DataRow {
            
            private GraphInfoDataTable tableGraphInfo;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal GraphInfoRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableGraphInfo = ((GraphInfoDataTable)(this.Table));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int Graph_Info_ID {
                get {
                    return ((int)(this[this.tableGraphInfo.Graph_Info_IDColumn]));
                }
                set {
                    this[this.tableGraphInfo.Graph_Info_IDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Graph_Title {
                get {
                    try {
                        return ((string)(this[this.tableGraphInfo.Graph_TitleColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Graph_Title\' in table \'GraphInfo\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableGraphInfo.Graph_TitleColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int Graph_ID {
                get {
                    try {
                        return ((int)(this[this.tableGraphInfo.Graph_IDColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Graph_ID\' in table \'GraphInfo\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableGraphInfo.Graph_IDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public GraphSettingsRow GraphSettingsRow {
                get {
                    return ((GraphSettingsRow)(this.GetParentRow(this.Table.ParentRelations["GraphSettings_GraphInfo"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["GraphSettings_GraphInfo"]);
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsGraph_TitleNull() {
                return this.IsNull(this.tableGraphInfo.Graph_TitleColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetGraph_TitleNull() {
                this[this.tableGraphInfo.Graph_TitleColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsGraph_IDNull() {
                return this.IsNull(this.tableGraphInfo.Graph_IDColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetGraph_IDNull() {
                this[this.tableGraphInfo.Graph_IDColumn] = global::System.Convert.DBNull;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class GraphSettingsRowChangeEvent : global::System.EventArgs {
            
            private GraphSettingsRow eventRow;
            
            private global::System.Data.DataRowAction eventAction;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public GraphSettingsRowChangeEvent(GraphSettingsRow row, global::System.Data.DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public GraphSettingsRow Row {
                get {
                    return this.eventRow;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataRowAction Action {
                get {
                    return this.eventAction;
                }
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class SeriesDataRowChangeEvent : global::System.EventArgs {
            
            private SeriesDataRow eventRow;
            
            private global::System.Data.DataRowAction eventAction;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public SeriesDataRowChangeEvent(SeriesDataRow row, global::System.Data.DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public SeriesDataRow Row {
                get {
                    return this.eventRow;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataRowAction Action {
                get {
                    return this.eventAction;
                }
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class AnnotationsDataRowChangeEvent : global::System.EventArgs {
            
            private AnnotationsDataRow eventRow;
            
            private global::System.Data.DataRowAction eventAction;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public AnnotationsDataRowChangeEvent(AnnotationsDataRow row, global::System.Data.DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public AnnotationsDataRow Row {
                get {
                    return this.eventRow;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataRowAction Action {
                get {
                    return this.eventAction;
                }
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class SeriesSettingsRowChangeEvent : global::System.EventArgs {
            
            private SeriesSettingsRow eventRow;
            
            private global::System.Data.DataRowAction eventAction;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public SeriesSettingsRowChangeEvent(SeriesSettingsRow row, global::System.Data.DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public SeriesSettingsRow Row {
                get {
                    return this.eventRow;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataRowAction Action {
                get {
                    return this.eventAction;
                }
            }
        }
    }
}
