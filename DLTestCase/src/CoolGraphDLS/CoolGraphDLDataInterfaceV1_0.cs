using System;
using System.Drawing;
using System.Globalization;
using System.IO;

namespace CoolGraphDLS
{
    /// <summary>
    /// The chart's data interface, which the test case reaches by reflection: one graph with its
    /// axes, series, data points and annotations, each point and annotation tagged with the
    /// iteration, kept in a CoolGraphDataSet and written with its schema to CoolGraphData.xml in
    /// the result folder after every change.
    /// </summary>
    public static class CoolGraphDLDataInterfaceV1_0
    {
        /// <summary>
        /// Process-wide state; every public member touches it only under m_Lock.
        /// </summary>
        private static int m_IterationNumber = 0;
        private static string m_ResultPath = null;
        private static CoolGraphDataSet m_Data;
        private static CoolGraphDataSet.GraphSettingsRow m_Graph;
        private static readonly object m_Lock = new object();

        static CoolGraphDLDataInterfaceV1_0()
        {
            // A graph exists from first use, but nothing is written to disk before SetResultPath.
            NewGraph();
        }

        private static void NewGraph()
        {
            m_Data = new CoolGraphDataSet();
            m_Graph = m_Data.GraphSettings.NewGraphSettingsRow();
            m_Graph.Graph_Title = "";
            m_Data.GraphSettings.Rows.Add(m_Graph);
        }

        /// <summary>Starts a new graph kept in the given folder.</summary>
        public static void SetResultPath(string resultPath)
        {
            lock (m_Lock)
            {
                m_ResultPath = resultPath;
                m_IterationNumber = 0;
                NewGraph();
                // Writes the new empty graph at once, replacing any CoolGraphData.xml already in
                // that folder.
                Save();
            }
        }

        public static void ConfigureXAxis(int max)
        {
            lock (m_Lock)
            {
                // The maximum is kept both on the graph row and on its first AxisXSettings row,
                // which is created on the first call.
                m_Graph.Axis_X_Max = max;
                CoolGraphDataSet.AxisXSettingsRow row = m_Graph.GetAxisXSettingsRows().Length > 0 ? m_Graph.GetAxisXSettingsRows()[0] : null;
                if (row == null)
                {
                    row = (CoolGraphDataSet.AxisXSettingsRow)m_Data.AxisXSettings.NewRow();
                    row.Graph_ID = m_Graph.Graph_ID;
                    m_Data.AxisXSettings.Rows.Add(row);
                }
                row.Axis_X_Max = max;
                Save();
            }
        }

        public static void ConfigureYAxis(string label, double min, double max)
        {
            lock (m_Lock)
            {
                m_Graph.Axis_Y_Label = label;
                m_Graph.Axis_Y_Min = min;
                m_Graph.Axis_Y_Max = max;
                CoolGraphDataSet.AxisYSettingsRow row = m_Graph.GetAxisYSettingsRows().Length > 0 ? m_Graph.GetAxisYSettingsRows()[0] : null;
                if (row == null)
                {
                    row = (CoolGraphDataSet.AxisYSettingsRow)m_Data.AxisYSettings.NewRow();
                    row.Graph_ID = m_Graph.Graph_ID;
                    m_Data.AxisYSettings.Rows.Add(row);
                }
                row.Axis_Y_Label = label;
                row.Axis_Y_Min = min;
                row.Axis_Y_Max = max;
                Save();
            }
        }

        /// <summary>Adds a series; a series already added keeps its settings.</summary>
        public static void AddSeries(string name, string lineColor, string lineStyle, bool addToCheckList)
        {
            lock (m_Lock)
            {
                // Series are matched by label, so the first call for a name fixes its color, style
                // and check-list flag.
                if (FindSeries(name) != null)
                    return;
                CoolGraphDataSet.SeriesSettingsRow row = m_Data.SeriesSettings.NewSeriesSettingsRow();
                row.Series_Label = name;
                row.Line_Color = lineColor;
                row.Line_Style = lineStyle;
                row.Add_To_Check_List = addToCheckList;
                row.Graph_ID = m_Graph.Graph_ID;
                m_Data.SeriesSettings.Rows.Add(row);
                Save();
            }
        }

        public static void SetSeriesLineStyle(string name, string lineStyle)
        {
            lock (m_Lock)
            {
                CoolGraphDataSet.SeriesSettingsRow row = FindSeries(name);
                if (row != null)
                {
                    row.Line_Style = lineStyle;
                    Save();
                }
            }
        }

        /// <summary>One point per series: value y[i] of series names[i] at time x (OA date).</summary>
        public static void AddSeriesData(string[] names, double[] y, bool[] connect, double x)
        {
            lock (m_Lock)
            {
                for (int i = 0; i < names.Length; i++)
                {
                    CoolGraphDataSet.SeriesSettingsRow series = FindSeries(names[i]);
                    // Unknown series are skipped without notice; y and connect must be at least as
                    // long as names.
                    if (series == null)
                        continue;
                    CoolGraphDataSet.SeriesDataRow row = (CoolGraphDataSet.SeriesDataRow)m_Data.SeriesData.NewRow();
                    row.Series_ID = series.Series_ID;
                    // Stored as text in the invariant culture, so 0.5 is written "0.5" whatever
                    // the machine's locale.
                    row.X_Axis_Value = x.ToString(CultureInfo.InvariantCulture);
                    row.Y_Axis_Value = y[i].ToString(CultureInfo.InvariantCulture);
                    row.ConnectPoint = connect[i];
                    // Each point copies the series style current when it is added;
                    // SetSeriesLineStyle later leaves existing points unchanged.
                    row.Line_Style = series.Line_Style;
                    row.Iteration_Number = m_IterationNumber;
                    m_Data.SeriesData.Rows.Add(row);
                }
                // Saves once per call, even when no series matched.
                Save();
            }
        }

        public static void AddXAxisAnnotation(string label, string labelPosition, string color, string filterName, double x)
        {
            lock (m_Lock)
            {
                CoolGraphDataSet.AnnotationsDataRow row = (CoolGraphDataSet.AnnotationsDataRow)m_Data.AnnotationsData.NewRow();
                row.Graph_ID = m_Graph.Graph_ID;
                row.Annotation_Label = label;
                row.Axis_Type = "X";
                // The "enumColor_" prefix is dropped, e.g. "enumColor_Red" becomes "Red"; an
                // unknown name gives an ARGB of 0.
                row.Annotation_Color = Color.FromName(color.Replace("enumColor_", "")).ToArgb();
                row.Filter_Name = filterName;
                row.Label_Position = labelPosition;
                row.Axis_Value = x.ToString(CultureInfo.InvariantCulture);
                row.Iteration_Number = m_IterationNumber;
                m_Data.AnnotationsData.Rows.Add(row);
                Save();
            }
        }

        /// <summary>
        /// Nothing is saved here; the number only tags later points and annotations, and
        /// SetResultPath resets it to 0.
        /// </summary>
        public static void StartOfNewIteration()
        {
            lock (m_Lock)
                m_IterationNumber++;
        }

        private static CoolGraphDataSet.SeriesSettingsRow FindSeries(string name)
        {
            foreach (CoolGraphDataSet.SeriesSettingsRow row in m_Graph.GetSeriesSettingsRows())
                if (row.Series_Label == name)
                    return row;
            return null;
        }

        private static void Save()
        {
            // Without a path or with a missing folder the change stays in memory and goes out with
            // the next successful save; each save rewrites the whole data set.
            if (m_ResultPath != null && Directory.Exists(m_ResultPath))
                m_Data.WriteXml(Path.Combine(m_ResultPath, "CoolGraphData.xml"), System.Data.XmlWriteMode.WriteSchema);
        }
    }
}
