using System;
using System.Diagnostics;
using System.Threading;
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
        private readonly Thread m_Owner = Thread.CurrentThread;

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
            // Before the box has a window no other thread can hand the line to the box's thread
            // (InvokeRequired is false then): such a line is dropped, not written from that thread.
            else if (Thread.CurrentThread == m_Owner || m_TextBox.IsHandleCreated)
                m_TextBox.AppendText(text);
        }
    }
}
