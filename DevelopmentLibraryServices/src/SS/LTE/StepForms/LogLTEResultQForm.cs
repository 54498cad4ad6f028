using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevelopmentLibraryServices.Instruments;

namespace DevelopmentLibraryServices.SS.LTE.StepForms
{
    /// <summary>
    /// The dialog the LTE result queue step's editor shows: one check box per result type; the
    /// checked types are the ones the queue tracks (m_EventsList) when the dialog closes.
    /// </summary>
    public class LogLTEResultQForm : Form
    {
        public List<ResultEnum> m_EventsList;
        private CheckedListBox m_Events = new CheckedListBox();

        public LogLTEResultQForm(List<ResultEnum> events)
        {
            m_EventsList = events == null ? new List<ResultEnum>() : new List<ResultEnum>(events);
            Text = "LTE Result Queue Events";
            m_Events.Dock = DockStyle.Fill;
            m_Events.CheckOnClick = true;
            foreach (ResultEnum r in Enum.GetValues(typeof(ResultEnum)))
                m_Events.Items.Add(r, m_EventsList.Contains(r));
            Controls.Add(m_Events);
            FormClosing += delegate
            {
                m_EventsList = new List<ResultEnum>();
                foreach (object r in m_Events.CheckedItems)
                    m_EventsList.Add((ResultEnum)r);
            };
        }
    }
}
