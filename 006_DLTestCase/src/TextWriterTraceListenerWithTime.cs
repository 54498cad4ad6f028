using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace DLTestCase
{
    /// <summary>
    /// Writes each trace line, stamped with the time, to a text box (the editor's trace tab).
    /// </summary>
    public class TextWriterTraceListenerWithTime : TraceListener
    {
        private TextBox m_TextBox;
        private bool m_NewLine = true;

        public TextWriterTraceListenerWithTime(TextBox textBox)
        {
            m_TextBox = textBox;
        }

        public override void Write(string message)
        {
            if (m_NewLine)
                message = DateTime.Now.ToString("HH:mm:ss.fff") + " " + message;
            m_NewLine = false;
            Append(message);
        }

        public override void WriteLine(string message)
        {
            Write(message + Environment.NewLine);
            m_NewLine = true;
        }

        private void Append(string text)
        {
            if (m_TextBox.IsDisposed)
                return;
            // A line traced by a finalizer at the process's end finds the display gone (disposed or its
            // window destroyed): it is dropped.
            if (m_TextBox.InvokeRequired)
                try { m_TextBox.BeginInvoke(new Action<string>(m_TextBox.AppendText), text); }
                catch (InvalidOperationException) { }
            else
                m_TextBox.AppendText(text);
        }
    }
}
