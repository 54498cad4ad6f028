using System;
using System.Data;
using System.IO;

namespace CoolGraphDLS
{
    /// <summary>
    /// The chart's data interface, which the test case reaches by reflection: axes, series, data
    /// points and annotations, each tagged with the iteration, kept in a DataSet of the chart's
    /// tables and written to CoolGraphData.xml in the result folder after every change.
    /// </summary>
    public static class CoolGraphDLDataInterfaceV1_0
    {
        private static int m_IterationNumber = 0;
        private static string m_ResultPath = null;
        private static DataSet m_Data = NewDataSet();

        private static DataSet NewDataSet()
        {
            DataSet ds = new DataSet("CoolGraphDataSet");
            AddTable(ds, "AxisXSettings", "Axis_X_Max");
            AddTable(ds, "AxisYSettings", "Axis_Y_Label", "Axis_Y_Min", "Axis_Y_Max");
            AddTable(ds, "SeriesSettings", "Series_ID", "Line_Color", "Line_Style", "Add_To_Check_List");
            AddTable(ds, "SeriesData", "Series_ID", "X_Axis_Value", "Y_Axis_Value", "ConnectPoint", "Iteration_Number");
            AddTable(ds, "AnnotationsData", "Annotation_Label", "Label_Position", "Annotation_Color", "Filter_Name", "Axis_Value", "Iteration_Number");
            return ds;
        }

        private static void AddTable(DataSet ds, string name, params string[] columns)
        {
            DataTable t = ds.Tables.Add(name);
            foreach (string c in columns)
                t.Columns.Add(c);
        }

        /// <summary>Starts a new chart kept in the given folder.</summary>
        public static void SetResultPath(string resultPath)
        {
            lock (m_Data)
            {
                m_ResultPath = resultPath;
                m_IterationNumber = 0;
                m_Data.Clear();
                Save();
            }
        }

        public static void ConfigureXAxis(int max)
        {
            Set("AxisXSettings", max);
        }

        public static void ConfigureYAxis(string label, double min, double max)
        {
            Set("AxisYSettings", label, min, max);
        }

        /// <summary>Adds a series; a series already added keeps its settings.</summary>
        public static void AddSeries(string name, string lineColor, string lineStyle, bool addToCheckList)
        {
            lock (m_Data)
            {
                if (m_Data.Tables["SeriesSettings"].Select("Series_ID = '" + name.Replace("'", "''") + "'").Length == 0)
                    Add("SeriesSettings", name, lineColor, lineStyle, addToCheckList);
            }
        }

        public static void SetSeriesLineStyle(string name, string lineStyle)
        {
            lock (m_Data)
            {
                foreach (DataRow row in m_Data.Tables["SeriesSettings"].Select("Series_ID = '" + name.Replace("'", "''") + "'"))
                    row["Line_Style"] = lineStyle;
                Save();
            }
        }

        /// <summary>One point per series: value y[i] of series names[i] at time x (OA date).</summary>
        public static void AddSeriesData(string[] names, double[] y, bool[] connect, double x)
        {
            lock (m_Data)
            {
                for (int i = 0; i < names.Length; i++)
                    m_Data.Tables["SeriesData"].Rows.Add(names[i], x, y[i], connect[i], m_IterationNumber);
                Save();
            }
        }

        public static void AddXAxisAnnotation(string label, string labelPosition, string color, string filterName, double x)
        {
            Add("AnnotationsData", label, labelPosition, color, filterName, x, m_IterationNumber);
        }

        public static void StartOfNewIteration()
        {
            lock (m_Data)
                m_IterationNumber++;
        }

        private static void Set(string table, params object[] values)
        {
            lock (m_Data)
            {
                m_Data.Tables[table].Rows.Clear();
                Add(table, values);
            }
        }

        private static void Add(string table, params object[] values)
        {
            lock (m_Data)
            {
                m_Data.Tables[table].Rows.Add(values);
                Save();
            }
        }

        private static void Save()
        {
            if (m_ResultPath != null && Directory.Exists(m_ResultPath))
                m_Data.WriteXml(Path.Combine(m_ResultPath, "CoolGraphData.xml"), XmlWriteMode.WriteSchema);
        }
    }
}
