using System;
using System.Windows.Forms;

namespace DLTestCase
{
    /// <summary>
    /// The editor's search box: each Find selects the next step whose name matches the pattern.
    /// </summary>
    public class SearchForm : Form
    {
        /// <summary>
        /// Internal so the test case, which receives this form as sender, can read the pattern from
        /// it.
        /// </summary>
        internal TextBox textBoxSearch;
        private Button buttonSearch;
        private BaseTestCase m_TestCase;

        public SearchForm(BaseTestCase testCase)
        {
            m_TestCase = testCase;
            Text = "Search";
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ClientSize = new System.Drawing.Size(300, 32);

            textBoxSearch = new TextBox();
            textBoxSearch.SetBounds(6, 6, 200, 20);
            buttonSearch = new Button();
            buttonSearch.Text = "Find";
            buttonSearch.SetBounds(212, 4, 80, 24);
            buttonSearch.Click += new EventHandler(buttonSearch_Click);
            // AcceptButton makes Enter in the text box run Find, the same as clicking it.
            AcceptButton = buttonSearch;

            Controls.Add(textBoxSearch);
            Controls.Add(buttonSearch);
        }

        private void buttonSearch_Click(object sender, EventArgs e)
        {
            // Forwards to the test case with this form as sender; the matching and selection
            // happen there.
            m_TestCase.seachButton_Click(this, e);
        }
    }
}
