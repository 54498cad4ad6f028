using System.Drawing;
using System.Windows.Forms;

namespace DLTestCase
{
    /// <summary>
    /// A message box as a Form, so it can be shown top-most from a run's thread.
    /// </summary>
    public class MessageBoxEx : Form
    {
        /// <summary>
        /// Only YesNo gets two buttons; every other MessageBoxButtons value, OKCancel included,
        /// shows a single OK.
        /// </summary>
        public MessageBoxEx(string text, string caption, MessageBoxButtons buttons)
        {
            Text = caption;
            TopMost = true;
            StartPosition = FormStartPosition.CenterScreen;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = false;
            // GrowAndShrink lets the form fit the label and buttons, so no fixed size is set.
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;

            FlowLayoutPanel panel = new FlowLayoutPanel();
            panel.FlowDirection = FlowDirection.TopDown;
            panel.AutoSize = true;
            panel.Padding = new Padding(10);
            Label label = new Label();
            label.Text = text;
            label.AutoSize = true;
            // A height of 0 leaves height unlimited while capping width at 600, so long text wraps
            // instead of widening the box.
            label.MaximumSize = new Size(600, 0);
            panel.Controls.Add(label);

            FlowLayoutPanel buttonPanel = new FlowLayoutPanel();
            buttonPanel.AutoSize = true;
            if (buttons == MessageBoxButtons.YesNo)
            {
                buttonPanel.Controls.Add(NewButton("Yes", DialogResult.Yes));
                buttonPanel.Controls.Add(NewButton("No", DialogResult.No));
            }
            else
                buttonPanel.Controls.Add(NewButton("OK", DialogResult.OK));
            panel.Controls.Add(buttonPanel);
            Controls.Add(panel);
        }

        private Button NewButton(string text, DialogResult result)
        {
            Button b = new Button();
            b.Text = text;
            // When the form is shown with ShowDialog, clicking a button that has a DialogResult
            // closes the form and returns that result.
            b.DialogResult = result;
            return b;
        }
    }
}
