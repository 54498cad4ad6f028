using System.Drawing;
using System.Windows.Forms;

namespace AccessPointController
{
    /// <summary>
    /// The operator types in the seven QoS results, in the order RTPPrioritizationTest reads them.
    /// Next (Yes) hands them over, Back (No) returns to the stream.
    /// </summary>
    public class frmRTPResultEntry : Form
    {
        /// <summary>
        /// Index i here is index i of QoSResults; reordering these names changes which value the
        /// test reads as which result.
        /// </summary>
        private static readonly string[] Names = { "BE1 Mbps Initial", "BE1 Mbps Final", "BE1 % Change",
            "VI Mbps Initial", "VI Mbps Final", "VI % Change", "BE2 Mbps Final" };
        private TextBox[] txtResults = new TextBox[Names.Length];

        public frmRTPResultEntry()
        {
            Text = "RTP Prioritization Test - Results";
            // One 30-pixel row per name plus 40 for the buttons; seven names give a height of 250.
            ClientSize = new Size(300, 40 + 30 * Names.Length);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            for (int i = 0; i < Names.Length; i++)
            {
                Label lbl = new Label();
                lbl.Text = Names[i];
                lbl.SetBounds(12, 12 + 30 * i, 150, 24);
                txtResults[i] = new TextBox();
                // Named txtResult0 to txtResult6, matching the order of Names.
                txtResults[i].Name = "txtResult" + i.ToString();
                txtResults[i].SetBounds(170, 10 + 30 * i, 118, 24);
                Controls.Add(lbl);
                Controls.Add(txtResults[i]);
            }
            Button btnNext = new Button();
            btnNext.Name = "btnNext";
            btnNext.Text = "Next";
            // The buttons sit one row below the last text box: 12 + 30 * 7 = 222.
            btnNext.SetBounds(213, 12 + 30 * Names.Length, 75, 24);
            btnNext.DialogResult = DialogResult.Yes;
            Button btnBack = new Button();
            btnBack.Name = "btnBack";
            btnBack.Text = "Back";
            btnBack.SetBounds(132, 12 + 30 * Names.Length, 75, 24);
            btnBack.DialogResult = DialogResult.No;
            Controls.Add(btnNext);
            Controls.Add(btnBack);
            AcceptButton = btnNext;
        }

        /// <summary>
        /// The entered values; text that is not a number throws.
        /// </summary>
        public double[] QoSResults
        {
            get
            {
                double[] results = new double[txtResults.Length];
                for (int i = 0; i < txtResults.Length; i++)
                {
                    // Parsing uses the current culture, so the decimal separator the operator must
                    // type follows the machine's locale; an empty box throws as well.
                    results[i] = double.Parse(txtResults[i].Text);
                }
                return results;
            }
        }
    }
}
