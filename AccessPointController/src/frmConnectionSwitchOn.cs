using System.Drawing;
using System.Windows.Forms;

namespace AccessPointController
{
    /// <summary>
    /// Operator prompt of ConnectionSwitchOnTest: a header, the instruction text, Next (Yes) and an
    /// optional Back (No).
    /// </summary>
    public class frmConnectionSwitchOn : Form
    {
        private Label lblHeader = new Label();
        private Label lblText = new Label();
        private Button btnNext = new Button();
        private Button btnBack = new Button();

        public frmConnectionSwitchOn()
        {
            Text = "Connection Switch On Test";
            ClientSize = new Size(420, 200);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            lblHeader.SetBounds(12, 12, 396, 24);
            lblHeader.Font = new Font(Font, FontStyle.Bold);
            lblText.SetBounds(12, 44, 396, 100);
            btnNext.Name = "btnNext";
            btnNext.Text = "Next";
            btnNext.SetBounds(333, 160, 75, 28);
            // Next closes the dialog with Yes through ShowDialog's result; no click handler is
            // involved.
            btnNext.DialogResult = DialogResult.Yes;
            btnBack.Name = "btnBack";
            btnBack.Text = "Back";
            btnBack.SetBounds(252, 160, 75, 28);
            btnBack.DialogResult = DialogResult.No;
            Controls.AddRange(new Control[] { lblHeader, lblText, btnNext, btnBack });
            // Enter presses Next.
            AcceptButton = btnNext;
        }

        /// <summary>
        /// The getter reads Control.Visible, which is false while the form itself is not shown, so
        /// read before ShowDialog it returns false even after being set true.
        /// </summary>
        public bool ShowBackBtn
        {
            get { return btnBack.Visible; }
            set { btnBack.Visible = value; }
        }

        public string Header
        {
            get { return lblHeader.Text; }
            set { lblHeader.Text = value; }
        }

        public string OnOffText
        {
            get { return lblText.Text; }
            set { lblText.Text = value; }
        }
    }
}
