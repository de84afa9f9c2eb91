/*
 * Shows a borderless modal dialog through static Show overloads that mirror MessageBox.Show; each
 * builds an instance, sets its start position, runs ShowDialog and disposes the form.
 * InitializeMessageBox fills in the caption, the message, a system icon and up to three buttons,
 * and a slot given DialogResult.None is hidden. On Load the form grows to fit the message and
 * icon, and the footer's resize handler centres the buttons that have a result. The mouse handlers
 * only switch a button's HoverState. The paint handlers draw a gradient footer and a one-pixel
 * grey border, and they keep their pen and brush in fields that Dispose releases.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace CalroVel.UI
{
	public class NTMessageBox : Form
	{
		private MessageBoxButtons _buttons;

		/// <summary>
		/// Bitmap converted from a system icon; this form disposes it, and it stays null when the
		/// icon value has no mapping.
		/// </summary>
		private Image _iconImage;

		private Image _captionImage;

		private bool _isDragging;

		private Point _dragOffset;

		/// <summary>
		/// Created on the first form paint and reused after that.
		/// </summary>
		private Pen _borderPen;

		/// <summary>
		/// Rebuilt on every footer paint because its gradient is bound to the panel rectangle; the
		/// previous brush is disposed first.
		/// </summary>
		private LinearGradientBrush _backgroundBrush;

		private IContainer components;

		private NTLabel lblMessage;

		private NTPictureBox picIcon;

		private NTButton btnButton1;

		private NTButton btnButton2;

		private NTButton btnButton3;

		private FlowLayoutPanel flpMessage;

		private NTPanel pnlBottom;

		private NTLabel lblCaption;

		private NTLabel lblClose;

		private NTLabel lblSeparator;

		private Panel pnlContent;

		/// <summary>
		/// The shorter overloads default to an empty caption, an OK button, the Asterisk icon,
		/// CenterParent and null button texts, so the buttons show their DialogResult names.
		/// </summary>
		public static DialogResult Show(string text)
		{
			return NTMessageBox.Show(text, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, FormStartPosition.CenterParent, null, null, null);
		}

		public static DialogResult Show(string text, FormStartPosition StartPosition)
		{
			return NTMessageBox.Show(text, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, StartPosition, null, null, null);
		}

		public static DialogResult Show(string text, string caption, MessageBoxButtons buttons)
		{
			return NTMessageBox.Show(text, caption, buttons, MessageBoxIcon.Asterisk, FormStartPosition.CenterParent, null, null, null);
		}

		public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
		{
			return NTMessageBox.Show(text, caption, buttons, icon, FormStartPosition.CenterParent, null, null, null);
		}

		public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, FormStartPosition StartPosition)
		{
			return NTMessageBox.Show(text, caption, buttons, icon, StartPosition, null, null, null);
		}

		public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, FormStartPosition StartPosition, string button1Text, string button2Text, string button3Text)
		{
			// The using block disposes the form once ShowDialog returns, which releases the icon
			// bitmap, pen and brush. The result comes from the button clicked, or is Cancel from
			// the close label.
			using (NTMessageBox messageBox = new NTMessageBox(text, caption, buttons, icon, button1Text, button2Text, button3Text))
			{
				// Set after construction because InitializeComponent assigns CenterParent.
				messageBox.StartPosition = StartPosition;
				return messageBox.ShowDialog();
			}
		}

		public NTMessageBox(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
		{
			this.InitializeMessageBox(text, caption, buttons, icon, null, null, null);
		}

		public NTMessageBox(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, string button1Text, string button2Text, string button3Text)
		{
			this.InitializeMessageBox(text, caption, buttons, icon, button1Text, button2Text, button3Text);
		}

		private void InitializeMessageBox(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, string button1Text, string button2Text, string button3Text)
		{
			// Must run first, because it creates every control the following lines fill in.
			this.InitializeComponent();
			this.BackColor = Color.FromArgb(244, 248, 250);
			this.Text = caption;
			this.lblCaption.Text = caption;
			this.lblMessage.Text = text;
			this._buttons = buttons;

			// MessageBoxIcon.Information, Warning and Error share values with Asterisk,
			// Exclamation and Hand, so they match here too. Any other value, such as None, hides
			// picIcon.
			switch (icon)
			{
			case MessageBoxIcon.Asterisk:
				this._iconImage = SystemIcons.Information.ToBitmap();
				break;
			case MessageBoxIcon.Exclamation:
				this._iconImage = SystemIcons.Warning.ToBitmap();
				break;
			case MessageBoxIcon.Hand:
				this._iconImage = SystemIcons.Error.ToBitmap();
				break;
			case MessageBoxIcon.Question:
				this._iconImage = SystemIcons.Question.ToBitmap();
				break;
			default:
				this._iconImage = null;
				break;
			}
			this.picIcon.Image = this._iconImage;
			this.picIcon.Visible = this._iconImage != null;

			// Every case assigns all three slots. The default case covers OK and any unlisted
			// value.
			switch (buttons)
			{
			case MessageBoxButtons.OKCancel:
				this.ConfigureButton(this.btnButton1, DialogResult.OK, button1Text);
				this.ConfigureButton(this.btnButton2, DialogResult.Cancel, button2Text);
				this.ConfigureButton(this.btnButton3, DialogResult.None, button3Text);
				break;
			case MessageBoxButtons.AbortRetryIgnore:
				this.ConfigureButton(this.btnButton1, DialogResult.Abort, button1Text);
				this.ConfigureButton(this.btnButton2, DialogResult.Retry, button2Text);
				this.ConfigureButton(this.btnButton3, DialogResult.Ignore, button3Text);
				break;
			case MessageBoxButtons.YesNoCancel:
				this.ConfigureButton(this.btnButton1, DialogResult.Yes, button1Text);
				this.ConfigureButton(this.btnButton2, DialogResult.No, button2Text);
				this.ConfigureButton(this.btnButton3, DialogResult.Cancel, button3Text);
				break;
			case MessageBoxButtons.YesNo:
				this.ConfigureButton(this.btnButton1, DialogResult.Yes, button1Text);
				this.ConfigureButton(this.btnButton2, DialogResult.No, button2Text);
				this.ConfigureButton(this.btnButton3, DialogResult.None, button3Text);
				break;
			case MessageBoxButtons.RetryCancel:
				this.ConfigureButton(this.btnButton1, DialogResult.Retry, button1Text);
				this.ConfigureButton(this.btnButton2, DialogResult.Cancel, button2Text);
				this.ConfigureButton(this.btnButton3, DialogResult.None, button3Text);
				break;
			default:
				this.ConfigureButton(this.btnButton1, DialogResult.OK, button1Text);
				this.ConfigureButton(this.btnButton2, DialogResult.None, button2Text);
				this.ConfigureButton(this.btnButton3, DialogResult.None, button3Text);
				break;
			}

			// Enter clicks the first button. Escape maps to OK for a single-button box, and
			// otherwise to whichever slot holds Cancel. YesNo and AbortRetryIgnore get no
			// CancelButton.
			this.AcceptButton = this.btnButton1;
			if (buttons == MessageBoxButtons.OK)
			{
				this.CancelButton = this.btnButton1;
			}
			else if (this.btnButton2.DialogResult == DialogResult.Cancel)
			{
				this.CancelButton = this.btnButton2;
			}
			else if (this.btnButton3.DialogResult == DialogResult.Cancel)
			{
				this.CancelButton = this.btnButton3;
			}
		}

		private void ConfigureButton(NTButton button, DialogResult result, string text)
		{
			// Returns before assigning DialogResult, so a hidden button keeps its existing value;
			// OnBottomPanelResize relies on that value being None to skip it.
			if (result == DialogResult.None)
			{
				button.Visible = false;
				return;
			}
			button.Visible = true;
			button.DialogResult = result;
			// A null or empty text falls back to the enum name, for example DialogResult.Retry
			// gives "Retry".
			button.Text = string.IsNullOrEmpty(text) ? result.ToString() : text;
		}

		private void OnMessageBoxLoad(object sender, EventArgs e)
		{
			// Grows the form and never shrinks it. For example, if the wrapped message ends at
			// 120, contentHeight is 135; against the design height of 82 the form grows by 53, and
			// the Fill-docked content panel takes up that extra height.
			int contentHeight = Math.Max(this.flpMessage.Bottom, this.picIcon.Bottom) + 15;
			if (contentHeight > this.pnlContent.Height)
			{
				this.Height += contentHeight - this.pnlContent.Height;
			}
			// Called directly so the buttons are centred even if the footer never fires a Resize.
			this.OnBottomPanelResize(this, EventArgs.Empty);
		}

		private void OnBottomPanelResize(object sender, EventArgs e)
		{
			NTButton[] buttons = new NTButton[] { this.btnButton1, this.btnButton2, this.btnButton3 };
			int totalWidth = 0;
			int count = 0;
			foreach (NTButton button in buttons)
			{
				if (button.DialogResult != DialogResult.None)
				{
					totalWidth += button.Width;
					count++;
				}
			}
			// When no button has a result, nothing is moved.
			if (count == 0)
			{
				return;
			}
			// Adds a 10-pixel gap between buttons. Two 80-wide buttons give 170, so in a 398-wide
			// footer left = (398-170)/2 = 114 and the buttons land at 114 and 204. Their tops are
			// (45-28)/2 = 8 at design size.
			totalWidth += (count - 1) * 10;
			int left = (this.pnlBottom.Width - totalWidth) / 2;
			foreach (NTButton button in buttons)
			{
				if (button.DialogResult != DialogResult.None)
				{
					button.Left = left;
					button.Top = (this.pnlBottom.Height - button.Height) / 2;
					left += button.Width + 10;
				}
			}
		}

		private void OnButtonMouseLeave(object sender, EventArgs e)
		{
			// Leaving any one button resets all three to Normal.
			this.btnButton1.HoverState = States.Normal;
			this.btnButton2.HoverState = States.Normal;
			this.btnButton3.HoverState = States.Normal;
		}

		private void OnCloseClick(object sender, EventArgs e)
		{
			// Setting DialogResult on a modal form closes it, so ShowDialog returns Cancel even
			// when no Cancel button is shown.
			this.DialogResult = DialogResult.Cancel;
		}

		private void OnButtonMouseDown(object sender, MouseEventArgs e)
		{
			NTButton nTButton = (NTButton)sender;
			MouseButtons mouseButtons = e.Button;
			// Only the left and right buttons change the state; any other mouse button leaves it
			// as it is.
			if (mouseButtons != MouseButtons.Left)
			{
				if (mouseButtons == MouseButtons.Right)
				{
					nTButton.HoverState = States.MouseRightDown;
				}
			}
			else
			{
				nTButton.HoverState = States.MouseOverAndMouseDown;
			}
		}

		private void OnButtonMouseUp(object sender, MouseEventArgs e)
		{
			NTButton nTButton = (NTButton)sender;
			MouseButtons mouseButtons = e.Button;
			if (mouseButtons != MouseButtons.Left)
			{
				if (mouseButtons == MouseButtons.Right)
				{
					nTButton.HoverState = States.MouseRightUp;
				}
			}
			else
			{
				nTButton.HoverState = States.MouseOverAndMouseUp;
			}
		}

		private void OnButtonMouseClick(object sender, MouseEventArgs e)
		{
			NTButton nTButton = (NTButton)sender;
			MouseButtons mouseButtons = e.Button;
			if (mouseButtons != MouseButtons.Left)
			{
				if (mouseButtons == MouseButtons.Right)
				{
					nTButton.HoverState = States.MouseOverAndMouseRightUp;
				}
			}
			else
			{
				// A completed left click ends back in the hover state, because the pointer is
				// still over the button.
				nTButton.HoverState = States.MouseOver;
			}
		}

		private void OnBottomPanelPaint(object sender, PaintEventArgs e)
		{
			Rectangle rect = this.pnlBottom.ClientRectangle;
			// A LinearGradientBrush cannot be built from an empty rectangle, which happens while
			// the panel has no size.
			if (rect.Width <= 0 || rect.Height <= 0)
			{
				return;
			}
			if (this._backgroundBrush != null)
			{
				this._backgroundBrush.Dispose();
			}
			this._backgroundBrush = new LinearGradientBrush(rect, Color.White, this.BackColor, LinearGradientMode.Vertical);
			e.Graphics.FillRectangle(this._backgroundBrush, rect);
		}

		private void OnFormPaint(object sender, PaintEventArgs e)
		{
			if (this._borderPen == null)
			{
				this._borderPen = new Pen(Color.FromArgb(160, 160, 160));
			}
			// The width and height are reduced by one because DrawRectangle covers one pixel more
			// than its size. The form's Padding(1) keeps docked children off this line.
			e.Graphics.DrawRectangle(this._borderPen, 0, 0, this.ClientSize.Width - 1, this.ClientSize.Height - 1);
		}

		private void OnButtonMouseEnter(object sender, EventArgs e)
		{
			((NTButton)sender).HoverState = States.MouseOver;
		}

		protected override void Dispose(bool disposing)
		{
			// The finally block makes sure base.Dispose runs even if releasing one of the
			// resources throws.
			try
			{
				if (disposing)
				{
					if (this.components != null)
					{
						this.components.Dispose();
					}
					if (this._borderPen != null)
					{
						this._borderPen.Dispose();
					}
					if (this._backgroundBrush != null)
					{
						this._backgroundBrush.Dispose();
					}
					if (this._iconImage != null)
					{
						this._iconImage.Dispose();
					}
				}
			}
			finally
			{
				base.Dispose(disposing);
			}
		}

		/// <summary>
		/// Builds a 400x160 client area: a 30-high caption strip, a 1-high separator, a content
		/// panel that fills the rest, and a 45-high footer. Docked controls are laid out in reverse
		/// order of adding, so lblCaption, which is added last, takes the top edge and the
		/// separator sits below it. lblClose is anchored rather than docked and is added first, so
		/// it draws above the caption. The message label is capped at 310 wide, so long text wraps
		/// and grows downward.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new Container();
			this.lblCaption = new NTLabel();
			this.lblClose = new NTLabel();
			this.lblSeparator = new NTLabel();
			this.pnlContent = new Panel();
			this.picIcon = new NTPictureBox();
			this.flpMessage = new FlowLayoutPanel();
			this.lblMessage = new NTLabel();
			this.pnlBottom = new NTPanel();
			this.btnButton1 = new NTButton();
			this.btnButton2 = new NTButton();
			this.btnButton3 = new NTButton();
			this.pnlContent.SuspendLayout();
			this.flpMessage.SuspendLayout();
			this.pnlBottom.SuspendLayout();
			this.SuspendLayout();

			this.lblCaption.Dock = DockStyle.Top;
			this.lblCaption.Location = new Point(1, 1);
			this.lblCaption.Name = "lblCaption";
			this.lblCaption.Padding = new Padding(10, 0, 30, 0);
			this.lblCaption.Size = new Size(398, 30);
			this.lblCaption.TextAlign = ContentAlignment.MiddleLeft;

			this.lblClose.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.lblClose.Cursor = Cursors.Hand;
			this.lblClose.Location = new Point(369, 1);
			this.lblClose.Name = "lblClose";
			this.lblClose.Size = new Size(30, 30);
			this.lblClose.Text = "×";
			this.lblClose.TextAlign = ContentAlignment.MiddleCenter;
			this.lblClose.Click += new EventHandler(this.OnCloseClick);

			this.lblSeparator.BackColor = Color.Silver;
			this.lblSeparator.Dock = DockStyle.Top;
			this.lblSeparator.Location = new Point(1, 31);
			this.lblSeparator.Name = "lblSeparator";
			this.lblSeparator.Size = new Size(398, 1);

			this.pnlContent.Controls.Add(this.flpMessage);
			this.pnlContent.Controls.Add(this.picIcon);
			this.pnlContent.Dock = DockStyle.Fill;
			this.pnlContent.Location = new Point(1, 32);
			this.pnlContent.Name = "pnlContent";
			this.pnlContent.Size = new Size(398, 82);

			this.picIcon.Location = new Point(20, 20);
			this.picIcon.Name = "picIcon";
			this.picIcon.Size = new Size(32, 32);
			this.picIcon.SizeMode = PictureBoxSizeMode.Zoom;

			this.flpMessage.AutoSize = true;
			this.flpMessage.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.flpMessage.Controls.Add(this.lblMessage);
			this.flpMessage.Location = new Point(64, 20);
			this.flpMessage.Name = "flpMessage";
			this.flpMessage.Size = new Size(310, 20);

			this.lblMessage.AutoSize = true;
			this.lblMessage.MaximumSize = new Size(310, 0);
			this.lblMessage.Name = "lblMessage";

			this.pnlBottom.Controls.Add(this.btnButton1);
			this.pnlBottom.Controls.Add(this.btnButton2);
			this.pnlBottom.Controls.Add(this.btnButton3);
			this.pnlBottom.Dock = DockStyle.Bottom;
			this.pnlBottom.Location = new Point(1, 114);
			this.pnlBottom.Name = "pnlBottom";
			this.pnlBottom.Size = new Size(398, 45);
			this.pnlBottom.Paint += new PaintEventHandler(this.OnBottomPanelPaint);
			this.pnlBottom.Resize += new EventHandler(this.OnBottomPanelResize);

			NTButton[] buttons = new NTButton[] { this.btnButton1, this.btnButton2, this.btnButton3 };
			string[] buttonNames = new string[] { "btnButton1", "btnButton2", "btnButton3" };
			for (int i = 0; i < buttons.Length; i++)
			{
				NTButton button = buttons[i];
				button.Name = buttonNames[i];
				button.Size = new Size(80, 28);
				button.MouseDown += new MouseEventHandler(this.OnButtonMouseDown);
				button.MouseUp += new MouseEventHandler(this.OnButtonMouseUp);
				button.MouseClick += new MouseEventHandler(this.OnButtonMouseClick);
				button.MouseEnter += new EventHandler(this.OnButtonMouseEnter);
				button.MouseLeave += new EventHandler(this.OnButtonMouseLeave);
			}

			this.AutoScaleDimensions = new SizeF(6f, 12f);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(400, 160);
			this.Controls.Add(this.lblClose);
			this.Controls.Add(this.pnlContent);
			this.Controls.Add(this.pnlBottom);
			this.Controls.Add(this.lblSeparator);
			this.Controls.Add(this.lblCaption);
			this.FormBorderStyle = FormBorderStyle.None;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "NTMessageBox";
			this.Padding = new Padding(1);
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Load += new EventHandler(this.OnMessageBoxLoad);
			this.Paint += new PaintEventHandler(this.OnFormPaint);
			this.pnlContent.ResumeLayout(false);
			this.pnlContent.PerformLayout();
			this.flpMessage.ResumeLayout(false);
			this.flpMessage.PerformLayout();
			this.pnlBottom.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
