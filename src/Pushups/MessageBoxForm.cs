using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Pushups
{
    /// <summary>
    /// A modal message with one button per choice, shown over its owner. Each button closes the
    /// form with its own DialogResult.
    /// </summary>
    public class MessageBoxForm : NonFullscreenForm
    {
        private MessageBoxForm(string text, string caption, Dictionary<string, DialogResult> buttons)
        {
            // A null caption gives the fixed program title, so the one-argument Show gets a title
            // too.
            this.Text = caption ?? "100 Push-ups";
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterParent;
            this.MinimizeBox = false;
            this.MaximizeBox = false;
            this.ShowInTaskbar = false;
            this.BackColor = Color.FromArgb(142, 182, 210);
            this.Font = new Font("Tahoma", 9F, FontStyle.Regular);

            Label lblMessage = new Label();
            lblMessage.ForeColor = Color.White;
            lblMessage.Location = new Point(10, 10);
            // The label is measured at its own width of 200 with word wrap, so long text gets a
            // taller label. The buttons are then placed below its Bottom.
            lblMessage.Size = new Size(200, TextRenderer.MeasureText(text, this.Font, new Size(200, 0), TextFormatFlags.WordBreak).Height);
            lblMessage.Text = text;
            this.Controls.Add(lblMessage);

            // The buttons keep the order of the dictionary, from left to right.
            int left = 10;
            foreach (KeyValuePair<string, DialogResult> choice in buttons)
            {
                Button btn = new Button();
                btn.Text = choice.Key;
                btn.DialogResult = choice.Value;
                btn.BackColor = SystemColors.Control;
                btn.Location = new Point(left, lblMessage.Bottom + 10);
                btn.Size = new Size(64, 26);
                this.Controls.Add(btn);
                left += 70;
            }
            // Width is at least 220. After n buttons left is 10 + 70n, so three buttons give 220
            // and four give 290. The height is the button row's 10 gap, 26 height and a 10 margin:
            // Bottom + 46.
            this.ClientSize = new Size(Math.Max(220, left), lblMessage.Bottom + 46);
        }

        public static DialogResult Show(IWin32Window owner, string text)
        {
            Dictionary<string, DialogResult> ok = new Dictionary<string, DialogResult>();
            ok.Add("OK", DialogResult.OK);
            return Show(owner, text, null, ok);
        }

        public static DialogResult Show(IWin32Window owner, string text, string caption, Dictionary<string, DialogResult> buttons)
        {
            // A form closed through its DialogResult is hidden, not disposed, so the using
            // disposes it once ShowDialog returns.
            using (MessageBoxForm form = new MessageBoxForm(text, caption, buttons))
            {
                return form.ShowDialog(owner);
            }
        }
    }
}
