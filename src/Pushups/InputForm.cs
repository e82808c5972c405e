/*
 * Shows a borderless, topmost dialog that asks for a whole number under a message, and sizes
 * itself to fit the message text. The constructor sets the font and texts, then measures the
 * wrapped message with DrawText and resizes the form and label. OK stays disabled until the text
 * parses as an int, and the Input property parses it again for the caller. The soft keyboard is
 * switched on and off as the text box gains and loses focus.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;

namespace Pushups
{
    public class InputForm : NonFullscreenForm
    {
		// defined later, depends on form Font
        private SizeF MyAutoScaleFactor;

		// variables
		private IContainer components;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Label lblMessage;
		private System.Windows.Forms.TextBox txtInput;
		private InputPanel keyboard;
		/*----------- Pinvoke to compute the text size -------------------*/
		#region Pinvoke
		[DllImport("coredll.dll")]
		static extern IntPtr SelectObject(IntPtr hDC, IntPtr hobj);
		[DllImport("coredll.dll")]
		static extern int DrawText(IntPtr hDC, string lpString, int nCount, ref RECT lpRect, uint uFormat);
		static readonly uint DT_LEFT = 0x00000000;
		static readonly uint DT_TOP = 0x00000000;
		static readonly uint DT_WORDBREAK = 0x00000010;
		static readonly uint DT_CALCRECT = 0x00000400;
		static readonly uint DT_NOPREFIX = 0x00000800;
		[DllImport("coredll.dll")]
		static extern int DeleteObject(IntPtr HGDIOBJ);
		/// <summary>
		/// The field order Left, Top, Right, Bottom is the layout DrawText reads and writes, since
		/// the struct is passed by reference.
		/// </summary>
		struct RECT
		{
			public int Left;
			public int Top;
			public int Right;
			public int Bottom;
			public RECT(Rectangle rc)
			{
				Left = rc.Left;
				Right = rc.Right;
				Top = rc.Top;
				Bottom = rc.Bottom;
			}
		}
		#endregion

		// Color scheme
		private Color WindowColor = Color.FromArgb(86, 136, 171);
		private Font SmallFont = new Font("Courier", 9, FontStyle.Regular);
		public InputForm(string Message, string Caption)
		{
			// must call
			InitializeComponent();

			// first point is to select font and forecolor, so we can measure text
			Text = Caption;
			lblMessage.Text = Message;
			this.Font = SmallFont;
			lblMessage.ForeColor = Color.White;
			lblMessage.BackColor = WindowColor;

			// AutoScaleFactor
			MyAutoScaleFactor = new SizeF(this.AutoScaleDimensions.Width / 96, this.AutoScaleDimensions.Height / 96);

			// size form to content
			SizeFormToContent();
		}

		protected override void OnPaintBackground(PaintEventArgs e)
		{
			using (SolidBrush brush = new SolidBrush(this.WindowColor))
				e.Graphics.FillRectangle(brush, ClientRectangle);
		}

		private void InputForm_Load(object sender, EventArgs e)
		{
			txtInput.Focus();
		}

		private void txtInput_TextChanged(object sender, EventArgs e)
		{
			// enable OK only while the text is a whole number
			if (!String.IsNullOrEmpty(txtInput.Text))
			{
				try
				{
					// A negative number such as -3 passes, while a value outside the int range
					// throws and disables OK.
					int.Parse(txtInput.Text);
					btnOK.Enabled = true;
				}
				catch (Exception)
				{
					btnOK.Enabled = false;
				}
			}
			else
			{
				btnOK.Enabled = false;
			}
		}

		public int Input
		{
			get
			{
				// Throws if the text is not a whole number; OK is only enabled when it is.
				return int.Parse(txtInput.Text);
			}
			set
			{
				txtInput.Text = value.ToString();
			}
		}

		private void txtInput_GotFocus(object sender, EventArgs e)
		{
			keyboard.Enabled = true;
		}

		private void txtInput_LostFocus(object sender, EventArgs e)
		{
			keyboard.Enabled = false;
		}
		#region PInvoke sizing
		/// <summary>
		/// Returns the wrapped size of the message at the label's current width, at least as wide
		/// as the caption needs. Example: text measuring 100 wide against a caption minimum of 120
		/// gives 120; text 150 wide gives 154.
		/// </summary>
		private Size CalcTextSize()
		{
			IntPtr hDC = IntPtr.Zero;
			IntPtr hFont = IntPtr.Zero;
			RECT rect = new RECT(lblMessage.ClientRectangle);
			int minwidth;
			using (Graphics g = this.CreateGraphics())
			{
				try
				{
					// get hDC
					hDC = g.GetHdc();

					// handle to font
					hFont = lblMessage.Font.ToHfont();
					IntPtr hOld = SelectObject(hDC, hFont);

					// call with DT_CALCRECT flag to determine output size
					DrawText(hDC, lblMessage.Text, lblMessage.Text.Length, ref rect, DT_LEFT | DT_TOP | DT_CALCRECT | DT_NOPREFIX | DT_WORDBREAK);
					SelectObject(hDC, hOld);

					// minimum width is 1.5 times the caption width plus the menu height
					minwidth = (int)(g.MeasureString(this.Text, this.Font).Width * 1.5) + SystemInformation.MenuHeight;
				}
				finally
				{
					if (hFont != IntPtr.Zero)
						DeleteObject(hFont);
					if (hDC != IntPtr.Zero)
						g.ReleaseHdc(hDC);
				}
			}

			if (rect.Right - rect.Left < minwidth)
				return new Size(minwidth, rect.Bottom - rect.Top);
			else
				return new Size(rect.Right - rect.Left + (int)(MyAutoScaleFactor.Width * 4), rect.Bottom - rect.Top);
		}
		#endregion
		private void SizeFormToContent()
		{
			// size form to text
			Width = Screen.PrimaryScreen.WorkingArea.Width - 20;
			Size txtsize = CalcTextSize();

			// compute entire size
			int width = 2 * lblMessage.Left + txtsize.Width;
			int height = 2 * lblMessage.Top + txtsize.Height;

			// add room for the buttons
			height += btnOK.Top + btnOK.Height - 10;
			this.Size = new Size(width, height);

			// resize label to fit
			lblMessage.Height = txtsize.Height;
		}

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

		/// <summary>
		/// btnOK starts disabled, and the two buttons close the dialog through their DialogResult
		/// values.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new Container();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.lblMessage = new System.Windows.Forms.Label();
            this.txtInput = new System.Windows.Forms.TextBox();
            this.keyboard = new InputPanel(this.components);
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(81, 53);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(72, 20);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            // 
            // btnOK
            // 
            this.btnOK.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Enabled = false;
            this.btnOK.Location = new System.Drawing.Point(3, 53);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(72, 20);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "OK";
            // 
            // lblMessage
            // 
            this.lblMessage.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
            this.lblMessage.Location = new System.Drawing.Point(3, 3);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(150, 20);
            this.lblMessage.Text = "Please enter your name";
            // 
            // txtInput
            // 
            this.txtInput.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
            this.txtInput.Location = new System.Drawing.Point(3, 26);
            this.txtInput.Name = "txtInput";
            this.txtInput.Size = new System.Drawing.Size(150, 21);
            this.txtInput.TabIndex = 0;
            this.txtInput.TextChanged += new EventHandler(this.txtInput_TextChanged);
            this.txtInput.GotFocus += new EventHandler(this.txtInput_GotFocus);
            this.txtInput.LostFocus += new EventHandler(this.txtInput_LostFocus);
            // 
            // InputForm
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new Size(156, 76);
            this.ControlBox = false;
            this.Controls.Add(this.txtInput);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "InputForm";
            this.Text = "Enter your name";
            this.TopMost = true;
            this.Load += new EventHandler(this.InputForm_Load);
            this.ResumeLayout(false);
        }
    }
}
