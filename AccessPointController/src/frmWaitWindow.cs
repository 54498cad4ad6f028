using System.Drawing;
using System.Windows.Forms;

namespace AccessPointController
{
    /// <summary>
    /// Shows the message with the seconds left and closes itself when they have run out.
    /// </summary>
    public class frmWaitWindow : Form
    {
        private Label lblRemaining = new Label();
        private Timer tmrCountdown = new Timer();
        private int _remaining;

        public frmWaitWindow(int WaitPeriod, string Message, string Title)
        {
            _remaining = WaitPeriod;
            Text = Title;
            ClientSize = new Size(360, 130);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            // Kept above other windows so the countdown stays visible.
            TopMost = true;
            Label lblMessage = new Label();
            lblMessage.SetBounds(12, 12, 336, 70);
            lblMessage.Text = Message;
            lblRemaining.SetBounds(12, 90, 336, 24);
            lblRemaining.Text = _remaining.ToString() + " s";
            Controls.AddRange(new Control[] { lblMessage, lblRemaining });
            tmrCountdown.Interval = 1000;
            // One tick per second; a WaitPeriod of 5 closes the form after about five ticks.
            tmrCountdown.Tick += delegate
            {
                _remaining--;
                lblRemaining.Text = _remaining.ToString() + " s";
                if (_remaining <= 0)
                {
                    tmrCountdown.Stop();
                    // Setting DialogResult on a modal form closes it.
                    DialogResult = DialogResult.OK;
                }
            };
            // The countdown starts only once the form is visible, so time before showing is not
            // counted; a WaitPeriod of zero or less closes at once without starting the timer.
            Shown += delegate
            {
                if (_remaining <= 0)
                {
                    DialogResult = DialogResult.OK;
                }
                else
                {
                    tmrCountdown.Start();
                }
            };
        }
    }
}
