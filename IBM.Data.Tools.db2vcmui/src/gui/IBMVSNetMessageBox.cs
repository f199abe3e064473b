/*
 * Shows a simple read-only message dialog with a text control for the message, a status label and
 * one button that closes the form. The constructor builds the controls from resources. It then
 * applies IME and font settings and turns off highlighting, the taskbar entry and the window
 * buttons. Public properties pass straight through to the inner text control, the button or the
 * form caption, so callers set the message, title, keyword lists and button text before showing
 * the form. On each resize the button and label are moved back to fixed offsets from the bottom
 * edge.
 */
namespace IBM.Data.Tools.db2vcmui.gui
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Runtime.InteropServices;

	/// <summary>
	/// Summary description for IBMVSNetMessageBox.
	/// </summary>
	[Guid("163adc65-24cb-44f9-b98b-bd0162ad1ed6")]
	public class IBMVSNetMessageBox : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button OKButton;
		private System.Windows.Forms.Label StatusBarLabel;
		private IBM.Data.Tools.db2vcmui.gui.SQLISenseCtrl MessageTextField;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public IBMVSNetMessageBox()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Set the imemode properties here.
			IBM.Data.Tools.db2vutlx._CNLS.SetControlsImeModeProperty(this);

			IBM.Data.Tools.db2vcxml.UserSettingsUtil.setFontForDialog(this);

			// This runs after InitializeComponent because the text control only exists from then
			// on. It overrides the designer's true, so messages show without highlighting unless a
			// caller turns it back on.
			MakeITColorfull = false;

			// I want simple message box here!!!!
			this.ShowInTaskbar = false;
			this.ControlBox = false;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
		}

		public string[] GrayedOutCode
		{
			get { return MessageTextField.GrayedOutCode; }
			set { MessageTextField.GrayedOutCode = value; }
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(IBMVSNetMessageBox));
			this.OKButton = new System.Windows.Forms.Button();
			this.StatusBarLabel = new System.Windows.Forms.Label();
			this.MessageTextField = new IBM.Data.Tools.db2vcmui.gui.SQLISenseCtrl();
			this.SuspendLayout();
			// 
			// OKButton
			// 
			this.OKButton.AccessibleDescription = ((string)(resources.GetObject("OKButton.AccessibleDescription")));
			this.OKButton.AccessibleName = ((string)(resources.GetObject("OKButton.AccessibleName")));
			this.OKButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("OKButton.Anchor")));
			this.OKButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("OKButton.BackgroundImage")));
			this.OKButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.OKButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("OKButton.Dock")));
			this.OKButton.Enabled = ((bool)(resources.GetObject("OKButton.Enabled")));
			this.OKButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("OKButton.FlatStyle")));
			this.OKButton.Font = ((System.Drawing.Font)(resources.GetObject("OKButton.Font")));
			this.OKButton.Image = ((System.Drawing.Image)(resources.GetObject("OKButton.Image")));
			this.OKButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("OKButton.ImageAlign")));
			this.OKButton.ImageIndex = ((int)(resources.GetObject("OKButton.ImageIndex")));
			this.OKButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("OKButton.ImeMode")));
			this.OKButton.Location = ((System.Drawing.Point)(resources.GetObject("OKButton.Location")));
			this.OKButton.Name = "OKButton";
			this.OKButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("OKButton.RightToLeft")));
			this.OKButton.Size = ((System.Drawing.Size)(resources.GetObject("OKButton.Size")));
			this.OKButton.TabIndex = ((int)(resources.GetObject("OKButton.TabIndex")));
			this.OKButton.Text = resources.GetString("OKButton.Text");
			this.OKButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("OKButton.TextAlign")));
			this.OKButton.Visible = ((bool)(resources.GetObject("OKButton.Visible")));
			this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
			// 
			// StatusBarLabel
			// 
			this.StatusBarLabel.AccessibleDescription = ((string)(resources.GetObject("StatusBarLabel.AccessibleDescription")));
			this.StatusBarLabel.AccessibleName = ((string)(resources.GetObject("StatusBarLabel.AccessibleName")));
			this.StatusBarLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("StatusBarLabel.Anchor")));
			this.StatusBarLabel.AutoSize = ((bool)(resources.GetObject("StatusBarLabel.AutoSize")));
			this.StatusBarLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("StatusBarLabel.Dock")));
			this.StatusBarLabel.Enabled = ((bool)(resources.GetObject("StatusBarLabel.Enabled")));
			this.StatusBarLabel.Font = ((System.Drawing.Font)(resources.GetObject("StatusBarLabel.Font")));
			this.StatusBarLabel.Image = ((System.Drawing.Image)(resources.GetObject("StatusBarLabel.Image")));
			this.StatusBarLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("StatusBarLabel.ImageAlign")));
			this.StatusBarLabel.ImageIndex = ((int)(resources.GetObject("StatusBarLabel.ImageIndex")));
			this.StatusBarLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("StatusBarLabel.ImeMode")));
			this.StatusBarLabel.Location = ((System.Drawing.Point)(resources.GetObject("StatusBarLabel.Location")));
			this.StatusBarLabel.Name = "StatusBarLabel";
			this.StatusBarLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("StatusBarLabel.RightToLeft")));
			this.StatusBarLabel.Size = ((System.Drawing.Size)(resources.GetObject("StatusBarLabel.Size")));
			this.StatusBarLabel.TabIndex = ((int)(resources.GetObject("StatusBarLabel.TabIndex")));
			this.StatusBarLabel.Text = resources.GetString("StatusBarLabel.Text");
			this.StatusBarLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("StatusBarLabel.TextAlign")));
			this.StatusBarLabel.Visible = ((bool)(resources.GetObject("StatusBarLabel.Visible")));
			// 
			// MessageTextField
			// 
			this.MessageTextField.AccessibleDescription = ((string)(resources.GetObject("MessageTextField.AccessibleDescription")));
			this.MessageTextField.AccessibleName = ((string)(resources.GetObject("MessageTextField.AccessibleName")));
			this.MessageTextField.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("MessageTextField.Anchor")));
			this.MessageTextField.AutoSize = ((bool)(resources.GetObject("MessageTextField.AutoSize")));
			this.MessageTextField.BackColor = System.Drawing.SystemColors.Control;
			this.MessageTextField.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("MessageTextField.BackgroundImage")));
			this.MessageTextField.BulletIndent = ((int)(resources.GetObject("MessageTextField.BulletIndent")));
			this.MessageTextField.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("MessageTextField.Dock")));
			this.MessageTextField.Enabled = ((bool)(resources.GetObject("MessageTextField.Enabled")));
			this.MessageTextField.Font = ((System.Drawing.Font)(resources.GetObject("MessageTextField.Font")));
			this.MessageTextField.GrayedOutCode = null;
			this.MessageTextField.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("MessageTextField.ImeMode")));
			this.MessageTextField.Location = ((System.Drawing.Point)(resources.GetObject("MessageTextField.Location")));
			this.MessageTextField.MakeITColorfull = true;
			this.MessageTextField.MaxLength = ((int)(resources.GetObject("MessageTextField.MaxLength")));
			this.MessageTextField.Multiline = ((bool)(resources.GetObject("MessageTextField.Multiline")));
			this.MessageTextField.Name = "MessageTextField";
			this.MessageTextField.ReadOnly = true;
			this.MessageTextField.RightMargin = ((int)(resources.GetObject("MessageTextField.RightMargin")));
			this.MessageTextField.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("MessageTextField.RightToLeft")));
			this.MessageTextField.ScrollBars = ((System.Windows.Forms.RichTextBoxScrollBars)(resources.GetObject("MessageTextField.ScrollBars")));
			this.MessageTextField.Size = ((System.Drawing.Size)(resources.GetObject("MessageTextField.Size")));
			this.MessageTextField.TabIndex = ((int)(resources.GetObject("MessageTextField.TabIndex")));
			this.MessageTextField.Text = resources.GetString("MessageTextField.Text");
			this.MessageTextField.UserDefinedKeyWords = null;
			this.MessageTextField.Visible = ((bool)(resources.GetObject("MessageTextField.Visible")));
			this.MessageTextField.WordWrap = ((bool)(resources.GetObject("MessageTextField.WordWrap")));
			this.MessageTextField.ZoomFactor = ((float)(resources.GetObject("MessageTextField.ZoomFactor")));
			// 
			// IBMVSNetMessageBox
			// 
			this.AcceptButton = this.OKButton;
			this.AccessibleDescription = ((string)(resources.GetObject("$this.AccessibleDescription")));
			this.AccessibleName = ((string)(resources.GetObject("$this.AccessibleName")));
			this.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("$this.Anchor")));
			this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																																	this.MessageTextField,
																																	this.StatusBarLabel,
																																	this.OKButton});
			this.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("$this.Dock")));
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
			this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
			this.Name = "IBMVSNetMessageBox";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.Visible = ((bool)(resources.GetObject("$this.Visible")));
			this.SizeChanged += new System.EventHandler(this.IBMVSNetMessageBox_SizeChanged);
			this.ResumeLayout(false);

		}
		#endregion

		private void OKButton_Click(object sender, System.EventArgs e)
		{
			// The button's DialogResult is Cancel, so a caller using ShowDialog gets Cancel back
			// after this close.
			this.Close();
		}

		private void IBMVSNetMessageBox_SizeChanged(object sender, System.EventArgs e)
		{
			// Keeps the button 88 pixels in from the right edge and both controls 64 pixels above
			// the bottom edge. For a 400 by 200 form, the button lands at (312, 136) and the label
			// at (8, 136).
			OKButton.Location = new Point(this.Width-88, this.Height-64);
			StatusBarLabel.Location = new Point(8, this.Height-64);
		}

		public string OKButtonText
		{
			get { return OKButton.Text; }
			set { OKButton.Text = value; }
		}

		public string[] UserDefinedKeyWords
		{
			get { return MessageTextField.UserDefinedKeyWords; }
			set { MessageTextField.UserDefinedKeyWords = value; }
		}

		public bool MakeITColorfull
		{
			get { return MessageTextField.MakeITColorfull; }
			set { MessageTextField.MakeITColorfull = value; }
		}

		public string Message
		{
			get { return MessageTextField.Text; }
			set { MessageTextField.Text = value; }
		}

		public string MsgTitle
		{
			get { return this.Text; }
			set { this.Text = value; }
		}

		public System.Windows.Forms.Label StatusBarMessage
		{
			get { return StatusBarLabel; }
			set { StatusBarLabel = value; }
		}
	}
}
