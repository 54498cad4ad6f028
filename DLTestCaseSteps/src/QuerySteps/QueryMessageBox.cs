/*
 * Shows a modal dialog with a header, a label and a list of items, and waits for the user to pick
 * one. OK or Yes records the chosen index and passes the step. Any other button fails it and sets
 * Error. Each run then forces a full garbage collection and blocks for 2.5 seconds before
 * returning.
 */
using System;
using DevelopmentLibraryServices;
using DLTestCase;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.Threading;
using System.Drawing.Design;
using System.ComponentModel.Design;
namespace DLTestCaseSteps.QuerySteps
{
    public class QueryMessageBox : CQuery
    {
        private string m_strLabel = "";
        private string m_strHeader = "";
        [Category("Options")]
        private string[] m_strItems = new string[0];
        /// <summary>
        /// Index into Items, used as the dialog's initial selection and overwritten with the user's
        /// choice.
        /// </summary>
        private int m_iSelectedItem = 0;
        private bool error = false;
        /// <summary>
        /// Starts true and is set true again after the dialog closes, so this step always reports
        /// itself finished once Query returns.
        /// </summary>
        private bool done = true;

        public QueryMessageBox() { }

        public String Label
        {
            get { return m_strLabel; }
            set
            {
                m_strLabel = value;
            }
        }

        public string Header
        {
            get { return m_strHeader; }
            set { m_strHeader = value; }
        }

        public string[] Items
        {
            get { return m_strItems; }
            set { m_strItems = value; }
        }
        [Category("Options")]
        public int SelectedItem
        {
            get { return m_iSelectedItem; }
            set { m_iSelectedItem = value; }
        }
        [XmlIgnore,Browsable(true)]
        public override bool Error
        {
            get { return error; }
        }

        [XmlIgnore, Browsable(true)]
        public override bool Done
        {
            get { return done; }
            set { done = value; }
        }

        public override DLSResultEnum Query()
        {
            DLSResultEnum result = DLSResultEnum.Pass;
            // -1 and the OK button are passed straight to the dialog's constructor.
            QueryMessageBoxDialog newDialog = new QueryMessageBoxDialog(Header, MessageBoxButtons.OK, -1);
            newDialog.Items = m_strItems;
            newDialog.SelectedItem = m_iSelectedItem;
            newDialog.Label = m_strLabel;
            DialogResult iRetValue = newDialog.ShowDialog();
            done = true;
            if (iRetValue == DialogResult.OK || iRetValue == DialogResult.Yes)
            {
                SelectedItem = newDialog.SelectedItem;
                result = DLSResultEnum.Pass;
                error = false;
                // The returned index is used to read Items directly, so Items must contain that
                // index or this line throws.
                TCRef.PostMessage(BaseDLTestCase.eEvents.INFORMATION, "User Selected: " + Items[SelectedItem]);
            }
            else
            {
                result = DLSResultEnum.Fail;
                error = true;
            }
            newDialog = null;
            GC.Collect(GC.MaxGeneration, GCCollectionMode.Forced);
            // The calling thread is blocked for a fixed 2500 ms whatever the user chose.
            System.Threading.Thread.Sleep(2500);
            return result;
        }

    }
}
