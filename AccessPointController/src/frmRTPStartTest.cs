using System.Drawing;
using System.Windows.Forms;

namespace AccessPointController
{
    /// <summary>
    /// Tells the operator which RTP stream to start. Next (Yes) once the stream has run, Back (No)
    /// to return to the client set-up.
    /// </summary>
    public class frmRTPStartTest : Form
    {
        /// <summary>
        /// The arguments are only shown to the operator; the answer comes back solely as the dialog
        /// result.
        /// </summary>
        public frmRTPStartTest(int PacketSize, int PacketRate, RTPTestDirection Direction, bool ShowBackBtn)
        {
            Text = "RTP Prioritization Test";
            ClientSize = new Size(420, 200);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            Label lblText = new Label();
            lblText.SetBounds(12, 12, 396, 130);
            // Direction appears as its enum member name.
            lblText.Text = "Start the " + Direction.ToString() + " RTP stream." + System.Environment.NewLine +
                "Packet size: " + PacketSize.ToString() + " bytes" + System.Environment.NewLine +
                "Packet rate: " + PacketRate.ToString() + " packets/s" + System.Environment.NewLine + System.Environment.NewLine +
                "Press Next when the test has finished.";
            Button btnNext = new Button();
            btnNext.Name = "btnNext";
            btnNext.Text = "Next";
            btnNext.SetBounds(333, 160, 75, 28);
            // Yes and No are the only results the two buttons produce; closing the window another
            // way gives Cancel.
            btnNext.DialogResult = DialogResult.Yes;
            Button btnBack = new Button();
            btnBack.Name = "btnBack";
            btnBack.Text = "Back";
            btnBack.SetBounds(252, 160, 75, 28);
            btnBack.DialogResult = DialogResult.No;
            // With ShowBackBtn false only Next can be pressed.
            btnBack.Visible = ShowBackBtn;
            Controls.AddRange(new Control[] { lblText, btnNext, btnBack });
            AcceptButton = btnNext;
        }
    }
}
