/*
 * A two-tab user control that edits one shared settings object holding stored procedure and build
 * options. The constructor creates the settings and the controls, then localizes the labels and
 * fills the combo boxes. SetUpTheGUI loads XML into the settings, and RefreshControls pushes every
 * stored value into the controls through private property setters that write both the control and
 * the settings. Change handlers copy user edits back into the same settings object. Some handlers
 * trim the text and write it back, and Leave handlers append required fixed options. ToString
 * returns the settings serialized to XML.
 */
namespace IBM.Data.Tools.db2vcmui.gui
{
	using System;
	using System.Drawing;
	using System.Collections;
	using System.ComponentModel;
	using System.Windows.Forms;
	using IBM.Data.Tools.db2vcmui.nongui;
	using System.Xml;
	using IBM.Data.Tools.db2vutlx;
	using IBM.Data.DB2;
	/// <summary>
	/// Summary description for OS390Options.
	/// </summary>
	[System.Runtime.InteropServices.GuidAttribute("3323E82C-D1A0-4969-9F10-739258408DE9")]	 
	public class OS390Options : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// The single settings instance that every handler and private property reads and writes.
		/// The OS390SetupObject setter replaces it, and the public getter hands out this same
		/// instance.
		/// </summary>
		private IBM.Data.Tools.db2vcmui.nongui.OS390Settings m_os390Setting;
		private System.Windows.Forms.Label RuntimeOptionsLabel;
		private System.Windows.Forms.TextBox RunTimeOptionsTextField;
		private System.Windows.Forms.Label WMLEnvLabel;
		private System.Windows.Forms.TextBox WMLTextField;
		private System.Windows.Forms.CheckBox StayResidentCheckBox;
		private System.Windows.Forms.ComboBox ExternalUtilityComboBox;
		private System.Windows.Forms.Label BuiltUtilieyLabel;
		private System.Windows.Forms.Label CompileOptionsLabel;
		private System.Windows.Forms.Label PreCompileOptionsLabel;
		private System.Windows.Forms.Label BuildOwnerLabel;
		private System.Windows.Forms.ComboBox BuildUtilityComboBox;
		private System.Windows.Forms.TextBox BuildOwnerTextField;
		private System.Windows.Forms.TextBox PreCompileOptionsTextField;
		private System.Windows.Forms.TextBox CompileOptionsTextField;
		private System.Windows.Forms.Label PreLinkOptionsLabel;
		private System.Windows.Forms.Label LinkOptionsLabel;
		private System.Windows.Forms.TextBox PreLinkOptionsTextField;
		private System.Windows.Forms.TextBox LinkOptionsTextField;
     		private System.Windows.Forms.TabControl OS390BuildOptions;
		private System.Windows.Forms.TabPage OS390CreateOPTs;
		private System.Windows.Forms.TabPage OS390BuildOpts;
		private System.Windows.Forms.TextBox BindOptionsTextField;
		private System.Windows.Forms.Label BindOptionsLabel;
		private System.Windows.Forms.Label ExternalSecurityLabel;

		protected System.Windows.Forms.HelpProvider helpProvider1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
        /// <summary>
        /// helpProvider1 is registered on the control itself and helpProvider2 on the tab control,
        /// both with the same help topic.
        /// </summary>
        protected System.Windows.Forms.HelpProvider helpProvider2;


		/// <summary>
		/// InitializeComponent must run before the IME and label steps, because both of them work
		/// on the controls it creates.
		/// </summary>
		public OS390Options()
		{
			// The settings must exist before putUpAllTheLabelsAndDefaultValues, which reads the
			// build utility list and the runtime options from them.
			m_os390Setting  = new IBM.Data.Tools.db2vcmui.nongui.OS390Settings();
			
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			
			// set the IME mode of the controls

			_CNLS.SetControlsImeModeProperty(this);
			
			// put up the labels and default values etc
			
			this.putUpAllTheLabelsAndDefaultValues();

		}

		/// <summary>
		/// Loads the XML into the settings, then pushes them into the controls. Each call creates
		/// new help providers.
		/// </summary>
		public void SetUpTheGUI(XmlNode XMLNode)
		{
			// Loading must come before RefreshControls, or the controls would show the values from
			// before the XML was read.
			m_os390Setting.SetUpWithInitialData(XMLNode);
			this.RefreshControls();
			// register the help 
			this.helpProvider1  = new System.Windows.Forms.HelpProvider();
            this.helpProvider2 = new System.Windows.Forms.HelpProvider();
			
			IBM.Data.Tools.db2vutlx._CNLS.RegisterDynamicHelp( this.helpProvider1  , this, "ibmdevurf-zOSOptions.htm", "vs.ibmdb.spcreate.zosoptions"            ) ;
		    IBM.Data.Tools.db2vutlx._CNLS.RegisterDynamicHelp( this.helpProvider2  , this.OS390BuildOptions, "ibmdevurf-zOSOptions.htm", "vs.ibmdb.spcreate.zosoptions"            ) ;
			
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(OS390Options));
            this.OS390BuildOptions = new System.Windows.Forms.TabControl();
            this.OS390CreateOPTs = new System.Windows.Forms.TabPage();
            this.ExternalUtilityComboBox = new System.Windows.Forms.ComboBox();
            this.ExternalSecurityLabel = new System.Windows.Forms.Label();
            this.StayResidentCheckBox = new System.Windows.Forms.CheckBox();
            this.WMLTextField = new System.Windows.Forms.TextBox();
            this.WMLEnvLabel = new System.Windows.Forms.Label();
            this.RunTimeOptionsTextField = new System.Windows.Forms.TextBox();
            this.RuntimeOptionsLabel = new System.Windows.Forms.Label();
            this.OS390BuildOpts = new System.Windows.Forms.TabPage();
            this.LinkOptionsTextField = new System.Windows.Forms.TextBox();
            this.PreLinkOptionsTextField = new System.Windows.Forms.TextBox();
            this.BindOptionsTextField = new System.Windows.Forms.TextBox();
            this.BindOptionsLabel = new System.Windows.Forms.Label();
            this.PreLinkOptionsLabel = new System.Windows.Forms.Label();
            this.LinkOptionsLabel = new System.Windows.Forms.Label();
            this.CompileOptionsTextField = new System.Windows.Forms.TextBox();
            this.PreCompileOptionsTextField = new System.Windows.Forms.TextBox();
            this.BuildOwnerTextField = new System.Windows.Forms.TextBox();
            this.BuildUtilityComboBox = new System.Windows.Forms.ComboBox();
            this.BuildOwnerLabel = new System.Windows.Forms.Label();
            this.PreCompileOptionsLabel = new System.Windows.Forms.Label();
            this.CompileOptionsLabel = new System.Windows.Forms.Label();
            this.BuiltUtilieyLabel = new System.Windows.Forms.Label();
            this.OS390BuildOptions.SuspendLayout();
            this.OS390CreateOPTs.SuspendLayout();
            this.OS390BuildOpts.SuspendLayout();
            this.SuspendLayout();
            // 
            // OS390BuildOptions
            // 
            this.OS390BuildOptions.AccessibleDescription = ((string)(resources.GetObject("OS390BuildOptions.AccessibleDescription")));
            this.OS390BuildOptions.AccessibleName = ((string)(resources.GetObject("OS390BuildOptions.AccessibleName")));
            this.OS390BuildOptions.Alignment = ((System.Windows.Forms.TabAlignment)(resources.GetObject("OS390BuildOptions.Alignment")));
            this.OS390BuildOptions.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("OS390BuildOptions.Anchor")));
            this.OS390BuildOptions.Appearance = ((System.Windows.Forms.TabAppearance)(resources.GetObject("OS390BuildOptions.Appearance")));
            this.OS390BuildOptions.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("OS390BuildOptions.BackgroundImage")));
            this.OS390BuildOptions.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                             this.OS390CreateOPTs,
                                                                                             this.OS390BuildOpts});
            this.OS390BuildOptions.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("OS390BuildOptions.Dock")));
            this.OS390BuildOptions.Enabled = ((bool)(resources.GetObject("OS390BuildOptions.Enabled")));
            this.OS390BuildOptions.Font = ((System.Drawing.Font)(resources.GetObject("OS390BuildOptions.Font")));
            this.OS390BuildOptions.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("OS390BuildOptions.ImeMode")));
            this.OS390BuildOptions.ItemSize = ((System.Drawing.Size)(resources.GetObject("OS390BuildOptions.ItemSize")));
            this.OS390BuildOptions.Location = ((System.Drawing.Point)(resources.GetObject("OS390BuildOptions.Location")));
            this.OS390BuildOptions.Multiline = true;
            this.OS390BuildOptions.Name = "OS390BuildOptions";
            this.OS390BuildOptions.Padding = ((System.Drawing.Point)(resources.GetObject("OS390BuildOptions.Padding")));
            this.OS390BuildOptions.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("OS390BuildOptions.RightToLeft")));
            this.OS390BuildOptions.SelectedIndex = 0;
            this.OS390BuildOptions.ShowToolTips = ((bool)(resources.GetObject("OS390BuildOptions.ShowToolTips")));
            this.OS390BuildOptions.Size = ((System.Drawing.Size)(resources.GetObject("OS390BuildOptions.Size")));
            this.OS390BuildOptions.TabIndex = ((int)(resources.GetObject("OS390BuildOptions.TabIndex")));
            this.OS390BuildOptions.Text = resources.GetString("OS390BuildOptions.Text");
            this.OS390BuildOptions.Visible = ((bool)(resources.GetObject("OS390BuildOptions.Visible")));
            // 
            // OS390CreateOPTs
            // 
            this.OS390CreateOPTs.AccessibleDescription = ((string)(resources.GetObject("OS390CreateOPTs.AccessibleDescription")));
            this.OS390CreateOPTs.AccessibleName = ((string)(resources.GetObject("OS390CreateOPTs.AccessibleName")));
            this.OS390CreateOPTs.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("OS390CreateOPTs.Anchor")));
            this.OS390CreateOPTs.AutoScroll = ((bool)(resources.GetObject("OS390CreateOPTs.AutoScroll")));
            this.OS390CreateOPTs.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("OS390CreateOPTs.AutoScrollMargin")));
            this.OS390CreateOPTs.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("OS390CreateOPTs.AutoScrollMinSize")));
            this.OS390CreateOPTs.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("OS390CreateOPTs.BackgroundImage")));
            this.OS390CreateOPTs.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                           this.ExternalUtilityComboBox,
                                                                                           this.ExternalSecurityLabel,
                                                                                           this.StayResidentCheckBox,
                                                                                           this.WMLTextField,
                                                                                           this.WMLEnvLabel,
                                                                                           this.RunTimeOptionsTextField,
                                                                                           this.RuntimeOptionsLabel});
            this.OS390CreateOPTs.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("OS390CreateOPTs.Dock")));
            this.OS390CreateOPTs.Enabled = ((bool)(resources.GetObject("OS390CreateOPTs.Enabled")));
            this.OS390CreateOPTs.Font = ((System.Drawing.Font)(resources.GetObject("OS390CreateOPTs.Font")));
            this.OS390CreateOPTs.ImageIndex = ((int)(resources.GetObject("OS390CreateOPTs.ImageIndex")));
            this.OS390CreateOPTs.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("OS390CreateOPTs.ImeMode")));
            this.OS390CreateOPTs.Location = ((System.Drawing.Point)(resources.GetObject("OS390CreateOPTs.Location")));
            this.OS390CreateOPTs.Name = "OS390CreateOPTs";
            this.OS390CreateOPTs.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("OS390CreateOPTs.RightToLeft")));
            this.OS390CreateOPTs.Size = ((System.Drawing.Size)(resources.GetObject("OS390CreateOPTs.Size")));
            this.OS390CreateOPTs.TabIndex = ((int)(resources.GetObject("OS390CreateOPTs.TabIndex")));
            this.OS390CreateOPTs.Text = resources.GetString("OS390CreateOPTs.Text");
            this.OS390CreateOPTs.ToolTipText = resources.GetString("OS390CreateOPTs.ToolTipText");
            this.OS390CreateOPTs.Visible = ((bool)(resources.GetObject("OS390CreateOPTs.Visible")));
            // 
            // ExternalUtilityComboBox
            // 
            this.ExternalUtilityComboBox.AccessibleDescription = ((string)(resources.GetObject("ExternalUtilityComboBox.AccessibleDescription")));
            this.ExternalUtilityComboBox.AccessibleName = ((string)(resources.GetObject("ExternalUtilityComboBox.AccessibleName")));
            this.ExternalUtilityComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ExternalUtilityComboBox.Anchor")));
            this.ExternalUtilityComboBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ExternalUtilityComboBox.BackgroundImage")));
            this.ExternalUtilityComboBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ExternalUtilityComboBox.Dock")));
            this.ExternalUtilityComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ExternalUtilityComboBox.Enabled = ((bool)(resources.GetObject("ExternalUtilityComboBox.Enabled")));
            this.ExternalUtilityComboBox.Font = ((System.Drawing.Font)(resources.GetObject("ExternalUtilityComboBox.Font")));
            this.ExternalUtilityComboBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ExternalUtilityComboBox.ImeMode")));
            this.ExternalUtilityComboBox.IntegralHeight = ((bool)(resources.GetObject("ExternalUtilityComboBox.IntegralHeight")));
            this.ExternalUtilityComboBox.ItemHeight = ((int)(resources.GetObject("ExternalUtilityComboBox.ItemHeight")));
            this.ExternalUtilityComboBox.Location = ((System.Drawing.Point)(resources.GetObject("ExternalUtilityComboBox.Location")));
            this.ExternalUtilityComboBox.MaxDropDownItems = ((int)(resources.GetObject("ExternalUtilityComboBox.MaxDropDownItems")));
            this.ExternalUtilityComboBox.MaxLength = ((int)(resources.GetObject("ExternalUtilityComboBox.MaxLength")));
            this.ExternalUtilityComboBox.Name = "ExternalUtilityComboBox";
            this.ExternalUtilityComboBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ExternalUtilityComboBox.RightToLeft")));
            this.ExternalUtilityComboBox.Size = ((System.Drawing.Size)(resources.GetObject("ExternalUtilityComboBox.Size")));
            this.ExternalUtilityComboBox.TabIndex = ((int)(resources.GetObject("ExternalUtilityComboBox.TabIndex")));
            this.ExternalUtilityComboBox.Text = resources.GetString("ExternalUtilityComboBox.Text");
            this.ExternalUtilityComboBox.Visible = ((bool)(resources.GetObject("ExternalUtilityComboBox.Visible")));
            this.ExternalUtilityComboBox.SelectedIndexChanged += new System.EventHandler(this.ExternalUtilityComboBox_SelectedIndexChanged);
            // 
            // ExternalSecurityLabel
            // 
            this.ExternalSecurityLabel.AccessibleDescription = ((string)(resources.GetObject("ExternalSecurityLabel.AccessibleDescription")));
            this.ExternalSecurityLabel.AccessibleName = ((string)(resources.GetObject("ExternalSecurityLabel.AccessibleName")));
            this.ExternalSecurityLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ExternalSecurityLabel.Anchor")));
            this.ExternalSecurityLabel.AutoSize = ((bool)(resources.GetObject("ExternalSecurityLabel.AutoSize")));
            this.ExternalSecurityLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ExternalSecurityLabel.Dock")));
            this.ExternalSecurityLabel.Enabled = ((bool)(resources.GetObject("ExternalSecurityLabel.Enabled")));
            this.ExternalSecurityLabel.Font = ((System.Drawing.Font)(resources.GetObject("ExternalSecurityLabel.Font")));
            this.ExternalSecurityLabel.Image = ((System.Drawing.Image)(resources.GetObject("ExternalSecurityLabel.Image")));
            this.ExternalSecurityLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ExternalSecurityLabel.ImageAlign")));
            this.ExternalSecurityLabel.ImageIndex = ((int)(resources.GetObject("ExternalSecurityLabel.ImageIndex")));
            this.ExternalSecurityLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ExternalSecurityLabel.ImeMode")));
            this.ExternalSecurityLabel.Location = ((System.Drawing.Point)(resources.GetObject("ExternalSecurityLabel.Location")));
            this.ExternalSecurityLabel.Name = "ExternalSecurityLabel";
            this.ExternalSecurityLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ExternalSecurityLabel.RightToLeft")));
            this.ExternalSecurityLabel.Size = ((System.Drawing.Size)(resources.GetObject("ExternalSecurityLabel.Size")));
            this.ExternalSecurityLabel.TabIndex = ((int)(resources.GetObject("ExternalSecurityLabel.TabIndex")));
            this.ExternalSecurityLabel.Text = resources.GetString("ExternalSecurityLabel.Text");
            this.ExternalSecurityLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ExternalSecurityLabel.TextAlign")));
            this.ExternalSecurityLabel.Visible = ((bool)(resources.GetObject("ExternalSecurityLabel.Visible")));
            // 
            // StayResidentCheckBox
            // 
            this.StayResidentCheckBox.AccessibleDescription = ((string)(resources.GetObject("StayResidentCheckBox.AccessibleDescription")));
            this.StayResidentCheckBox.AccessibleName = ((string)(resources.GetObject("StayResidentCheckBox.AccessibleName")));
            this.StayResidentCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("StayResidentCheckBox.Anchor")));
            this.StayResidentCheckBox.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("StayResidentCheckBox.Appearance")));
            this.StayResidentCheckBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("StayResidentCheckBox.BackgroundImage")));
            this.StayResidentCheckBox.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("StayResidentCheckBox.CheckAlign")));
            this.StayResidentCheckBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("StayResidentCheckBox.Dock")));
            this.StayResidentCheckBox.Enabled = ((bool)(resources.GetObject("StayResidentCheckBox.Enabled")));
            this.StayResidentCheckBox.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("StayResidentCheckBox.FlatStyle")));
            this.StayResidentCheckBox.Font = ((System.Drawing.Font)(resources.GetObject("StayResidentCheckBox.Font")));
            this.StayResidentCheckBox.Image = ((System.Drawing.Image)(resources.GetObject("StayResidentCheckBox.Image")));
            this.StayResidentCheckBox.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("StayResidentCheckBox.ImageAlign")));
            this.StayResidentCheckBox.ImageIndex = ((int)(resources.GetObject("StayResidentCheckBox.ImageIndex")));
            this.StayResidentCheckBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("StayResidentCheckBox.ImeMode")));
            this.StayResidentCheckBox.Location = ((System.Drawing.Point)(resources.GetObject("StayResidentCheckBox.Location")));
            this.StayResidentCheckBox.Name = "StayResidentCheckBox";
            this.StayResidentCheckBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("StayResidentCheckBox.RightToLeft")));
            this.StayResidentCheckBox.Size = ((System.Drawing.Size)(resources.GetObject("StayResidentCheckBox.Size")));
            this.StayResidentCheckBox.TabIndex = ((int)(resources.GetObject("StayResidentCheckBox.TabIndex")));
            this.StayResidentCheckBox.Text = resources.GetString("StayResidentCheckBox.Text");
            this.StayResidentCheckBox.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("StayResidentCheckBox.TextAlign")));
            this.StayResidentCheckBox.Visible = ((bool)(resources.GetObject("StayResidentCheckBox.Visible")));
            this.StayResidentCheckBox.CheckedChanged += new System.EventHandler(this.StayResidentCheckBox_CheckedChanged);
            // 
            // WMLTextField
            // 
            this.WMLTextField.AccessibleDescription = ((string)(resources.GetObject("WMLTextField.AccessibleDescription")));
            this.WMLTextField.AccessibleName = ((string)(resources.GetObject("WMLTextField.AccessibleName")));
            this.WMLTextField.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("WMLTextField.Anchor")));
            this.WMLTextField.AutoSize = ((bool)(resources.GetObject("WMLTextField.AutoSize")));
            this.WMLTextField.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("WMLTextField.BackgroundImage")));
            this.WMLTextField.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("WMLTextField.Dock")));
            this.WMLTextField.Enabled = ((bool)(resources.GetObject("WMLTextField.Enabled")));
            this.WMLTextField.Font = ((System.Drawing.Font)(resources.GetObject("WMLTextField.Font")));
            this.WMLTextField.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("WMLTextField.ImeMode")));
            this.WMLTextField.Location = ((System.Drawing.Point)(resources.GetObject("WMLTextField.Location")));
            this.WMLTextField.MaxLength = ((int)(resources.GetObject("WMLTextField.MaxLength")));
            this.WMLTextField.Multiline = ((bool)(resources.GetObject("WMLTextField.Multiline")));
            this.WMLTextField.Name = "WMLTextField";
            this.WMLTextField.PasswordChar = ((char)(resources.GetObject("WMLTextField.PasswordChar")));
            this.WMLTextField.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("WMLTextField.RightToLeft")));
            this.WMLTextField.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("WMLTextField.ScrollBars")));
            this.WMLTextField.Size = ((System.Drawing.Size)(resources.GetObject("WMLTextField.Size")));
            this.WMLTextField.TabIndex = ((int)(resources.GetObject("WMLTextField.TabIndex")));
            this.WMLTextField.Text = resources.GetString("WMLTextField.Text");
            this.WMLTextField.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("WMLTextField.TextAlign")));
            this.WMLTextField.Visible = ((bool)(resources.GetObject("WMLTextField.Visible")));
            this.WMLTextField.WordWrap = ((bool)(resources.GetObject("WMLTextField.WordWrap")));
            this.WMLTextField.TextChanged += new System.EventHandler(this.WMLTextField_TextChanged);
            // 
            // WMLEnvLabel
            // 
            this.WMLEnvLabel.AccessibleDescription = ((string)(resources.GetObject("WMLEnvLabel.AccessibleDescription")));
            this.WMLEnvLabel.AccessibleName = ((string)(resources.GetObject("WMLEnvLabel.AccessibleName")));
            this.WMLEnvLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("WMLEnvLabel.Anchor")));
            this.WMLEnvLabel.AutoSize = ((bool)(resources.GetObject("WMLEnvLabel.AutoSize")));
            this.WMLEnvLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("WMLEnvLabel.Dock")));
            this.WMLEnvLabel.Enabled = ((bool)(resources.GetObject("WMLEnvLabel.Enabled")));
            this.WMLEnvLabel.Font = ((System.Drawing.Font)(resources.GetObject("WMLEnvLabel.Font")));
            this.WMLEnvLabel.Image = ((System.Drawing.Image)(resources.GetObject("WMLEnvLabel.Image")));
            this.WMLEnvLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("WMLEnvLabel.ImageAlign")));
            this.WMLEnvLabel.ImageIndex = ((int)(resources.GetObject("WMLEnvLabel.ImageIndex")));
            this.WMLEnvLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("WMLEnvLabel.ImeMode")));
            this.WMLEnvLabel.Location = ((System.Drawing.Point)(resources.GetObject("WMLEnvLabel.Location")));
            this.WMLEnvLabel.Name = "WMLEnvLabel";
            this.WMLEnvLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("WMLEnvLabel.RightToLeft")));
            this.WMLEnvLabel.Size = ((System.Drawing.Size)(resources.GetObject("WMLEnvLabel.Size")));
            this.WMLEnvLabel.TabIndex = ((int)(resources.GetObject("WMLEnvLabel.TabIndex")));
            this.WMLEnvLabel.Text = resources.GetString("WMLEnvLabel.Text");
            this.WMLEnvLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("WMLEnvLabel.TextAlign")));
            this.WMLEnvLabel.Visible = ((bool)(resources.GetObject("WMLEnvLabel.Visible")));
            // 
            // RunTimeOptionsTextField
            // 
            this.RunTimeOptionsTextField.AccessibleDescription = ((string)(resources.GetObject("RunTimeOptionsTextField.AccessibleDescription")));
            this.RunTimeOptionsTextField.AccessibleName = ((string)(resources.GetObject("RunTimeOptionsTextField.AccessibleName")));
            this.RunTimeOptionsTextField.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("RunTimeOptionsTextField.Anchor")));
            this.RunTimeOptionsTextField.AutoSize = ((bool)(resources.GetObject("RunTimeOptionsTextField.AutoSize")));
            this.RunTimeOptionsTextField.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("RunTimeOptionsTextField.BackgroundImage")));
            this.RunTimeOptionsTextField.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("RunTimeOptionsTextField.Dock")));
            this.RunTimeOptionsTextField.Enabled = ((bool)(resources.GetObject("RunTimeOptionsTextField.Enabled")));
            this.RunTimeOptionsTextField.Font = ((System.Drawing.Font)(resources.GetObject("RunTimeOptionsTextField.Font")));
            this.RunTimeOptionsTextField.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("RunTimeOptionsTextField.ImeMode")));
            this.RunTimeOptionsTextField.Location = ((System.Drawing.Point)(resources.GetObject("RunTimeOptionsTextField.Location")));
            this.RunTimeOptionsTextField.MaxLength = ((int)(resources.GetObject("RunTimeOptionsTextField.MaxLength")));
            this.RunTimeOptionsTextField.Multiline = ((bool)(resources.GetObject("RunTimeOptionsTextField.Multiline")));
            this.RunTimeOptionsTextField.Name = "RunTimeOptionsTextField";
            this.RunTimeOptionsTextField.PasswordChar = ((char)(resources.GetObject("RunTimeOptionsTextField.PasswordChar")));
            this.RunTimeOptionsTextField.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("RunTimeOptionsTextField.RightToLeft")));
            this.RunTimeOptionsTextField.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("RunTimeOptionsTextField.ScrollBars")));
            this.RunTimeOptionsTextField.Size = ((System.Drawing.Size)(resources.GetObject("RunTimeOptionsTextField.Size")));
            this.RunTimeOptionsTextField.TabIndex = ((int)(resources.GetObject("RunTimeOptionsTextField.TabIndex")));
            this.RunTimeOptionsTextField.Text = resources.GetString("RunTimeOptionsTextField.Text");
            this.RunTimeOptionsTextField.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("RunTimeOptionsTextField.TextAlign")));
            this.RunTimeOptionsTextField.Visible = ((bool)(resources.GetObject("RunTimeOptionsTextField.Visible")));
            this.RunTimeOptionsTextField.WordWrap = ((bool)(resources.GetObject("RunTimeOptionsTextField.WordWrap")));
            this.RunTimeOptionsTextField.TextChanged += new System.EventHandler(this.RunTimeOptionsTextField_TextChanged);
            this.RunTimeOptionsTextField.Leave += new System.EventHandler(this.RunTimeOptionsTextField_Leave);
            // 
            // RuntimeOptionsLabel
            // 
            this.RuntimeOptionsLabel.AccessibleDescription = ((string)(resources.GetObject("RuntimeOptionsLabel.AccessibleDescription")));
            this.RuntimeOptionsLabel.AccessibleName = ((string)(resources.GetObject("RuntimeOptionsLabel.AccessibleName")));
            this.RuntimeOptionsLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("RuntimeOptionsLabel.Anchor")));
            this.RuntimeOptionsLabel.AutoSize = ((bool)(resources.GetObject("RuntimeOptionsLabel.AutoSize")));
            this.RuntimeOptionsLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("RuntimeOptionsLabel.Dock")));
            this.RuntimeOptionsLabel.Enabled = ((bool)(resources.GetObject("RuntimeOptionsLabel.Enabled")));
            this.RuntimeOptionsLabel.Font = ((System.Drawing.Font)(resources.GetObject("RuntimeOptionsLabel.Font")));
            this.RuntimeOptionsLabel.Image = ((System.Drawing.Image)(resources.GetObject("RuntimeOptionsLabel.Image")));
            this.RuntimeOptionsLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("RuntimeOptionsLabel.ImageAlign")));
            this.RuntimeOptionsLabel.ImageIndex = ((int)(resources.GetObject("RuntimeOptionsLabel.ImageIndex")));
            this.RuntimeOptionsLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("RuntimeOptionsLabel.ImeMode")));
            this.RuntimeOptionsLabel.Location = ((System.Drawing.Point)(resources.GetObject("RuntimeOptionsLabel.Location")));
            this.RuntimeOptionsLabel.Name = "RuntimeOptionsLabel";
            this.RuntimeOptionsLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("RuntimeOptionsLabel.RightToLeft")));
            this.RuntimeOptionsLabel.Size = ((System.Drawing.Size)(resources.GetObject("RuntimeOptionsLabel.Size")));
            this.RuntimeOptionsLabel.TabIndex = ((int)(resources.GetObject("RuntimeOptionsLabel.TabIndex")));
            this.RuntimeOptionsLabel.Text = resources.GetString("RuntimeOptionsLabel.Text");
            this.RuntimeOptionsLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("RuntimeOptionsLabel.TextAlign")));
            this.RuntimeOptionsLabel.Visible = ((bool)(resources.GetObject("RuntimeOptionsLabel.Visible")));
            // 
            // OS390BuildOpts
            // 
            this.OS390BuildOpts.AccessibleDescription = ((string)(resources.GetObject("OS390BuildOpts.AccessibleDescription")));
            this.OS390BuildOpts.AccessibleName = ((string)(resources.GetObject("OS390BuildOpts.AccessibleName")));
            this.OS390BuildOpts.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("OS390BuildOpts.Anchor")));
            this.OS390BuildOpts.AutoScroll = ((bool)(resources.GetObject("OS390BuildOpts.AutoScroll")));
            this.OS390BuildOpts.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("OS390BuildOpts.AutoScrollMargin")));
            this.OS390BuildOpts.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("OS390BuildOpts.AutoScrollMinSize")));
            this.OS390BuildOpts.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("OS390BuildOpts.BackgroundImage")));
            this.OS390BuildOpts.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                         this.LinkOptionsTextField,
                                                                                         this.PreLinkOptionsTextField,
                                                                                         this.BindOptionsTextField,
                                                                                         this.BindOptionsLabel,
                                                                                         this.PreLinkOptionsLabel,
                                                                                         this.LinkOptionsLabel,
                                                                                         this.CompileOptionsTextField,
                                                                                         this.PreCompileOptionsTextField,
                                                                                         this.BuildOwnerTextField,
                                                                                         this.BuildUtilityComboBox,
                                                                                         this.BuildOwnerLabel,
                                                                                         this.PreCompileOptionsLabel,
                                                                                         this.CompileOptionsLabel,
                                                                                         this.BuiltUtilieyLabel});
            this.OS390BuildOpts.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("OS390BuildOpts.Dock")));
            this.OS390BuildOpts.Enabled = ((bool)(resources.GetObject("OS390BuildOpts.Enabled")));
            this.OS390BuildOpts.Font = ((System.Drawing.Font)(resources.GetObject("OS390BuildOpts.Font")));
            this.OS390BuildOpts.ImageIndex = ((int)(resources.GetObject("OS390BuildOpts.ImageIndex")));
            this.OS390BuildOpts.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("OS390BuildOpts.ImeMode")));
            this.OS390BuildOpts.Location = ((System.Drawing.Point)(resources.GetObject("OS390BuildOpts.Location")));
            this.OS390BuildOpts.Name = "OS390BuildOpts";
            this.OS390BuildOpts.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("OS390BuildOpts.RightToLeft")));
            this.OS390BuildOpts.Size = ((System.Drawing.Size)(resources.GetObject("OS390BuildOpts.Size")));
            this.OS390BuildOpts.TabIndex = ((int)(resources.GetObject("OS390BuildOpts.TabIndex")));
            this.OS390BuildOpts.Text = resources.GetString("OS390BuildOpts.Text");
            this.OS390BuildOpts.ToolTipText = resources.GetString("OS390BuildOpts.ToolTipText");
            this.OS390BuildOpts.Visible = ((bool)(resources.GetObject("OS390BuildOpts.Visible")));
            // 
            // LinkOptionsTextField
            // 
            this.LinkOptionsTextField.AccessibleDescription = ((string)(resources.GetObject("LinkOptionsTextField.AccessibleDescription")));
            this.LinkOptionsTextField.AccessibleName = ((string)(resources.GetObject("LinkOptionsTextField.AccessibleName")));
            this.LinkOptionsTextField.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("LinkOptionsTextField.Anchor")));
            this.LinkOptionsTextField.AutoSize = ((bool)(resources.GetObject("LinkOptionsTextField.AutoSize")));
            this.LinkOptionsTextField.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("LinkOptionsTextField.BackgroundImage")));
            this.LinkOptionsTextField.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("LinkOptionsTextField.Dock")));
            this.LinkOptionsTextField.Enabled = ((bool)(resources.GetObject("LinkOptionsTextField.Enabled")));
            this.LinkOptionsTextField.Font = ((System.Drawing.Font)(resources.GetObject("LinkOptionsTextField.Font")));
            this.LinkOptionsTextField.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("LinkOptionsTextField.ImeMode")));
            this.LinkOptionsTextField.Location = ((System.Drawing.Point)(resources.GetObject("LinkOptionsTextField.Location")));
            this.LinkOptionsTextField.MaxLength = ((int)(resources.GetObject("LinkOptionsTextField.MaxLength")));
            this.LinkOptionsTextField.Multiline = ((bool)(resources.GetObject("LinkOptionsTextField.Multiline")));
            this.LinkOptionsTextField.Name = "LinkOptionsTextField";
            this.LinkOptionsTextField.PasswordChar = ((char)(resources.GetObject("LinkOptionsTextField.PasswordChar")));
            this.LinkOptionsTextField.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("LinkOptionsTextField.RightToLeft")));
            this.LinkOptionsTextField.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("LinkOptionsTextField.ScrollBars")));
            this.LinkOptionsTextField.Size = ((System.Drawing.Size)(resources.GetObject("LinkOptionsTextField.Size")));
            this.LinkOptionsTextField.TabIndex = ((int)(resources.GetObject("LinkOptionsTextField.TabIndex")));
            this.LinkOptionsTextField.Text = resources.GetString("LinkOptionsTextField.Text");
            this.LinkOptionsTextField.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("LinkOptionsTextField.TextAlign")));
            this.LinkOptionsTextField.Visible = ((bool)(resources.GetObject("LinkOptionsTextField.Visible")));
            this.LinkOptionsTextField.WordWrap = ((bool)(resources.GetObject("LinkOptionsTextField.WordWrap")));
            this.LinkOptionsTextField.TextChanged += new System.EventHandler(this.LinkOptionsTextField_TextChanged);
            // 
            // PreLinkOptionsTextField
            // 
            this.PreLinkOptionsTextField.AccessibleDescription = ((string)(resources.GetObject("PreLinkOptionsTextField.AccessibleDescription")));
            this.PreLinkOptionsTextField.AccessibleName = ((string)(resources.GetObject("PreLinkOptionsTextField.AccessibleName")));
            this.PreLinkOptionsTextField.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("PreLinkOptionsTextField.Anchor")));
            this.PreLinkOptionsTextField.AutoSize = ((bool)(resources.GetObject("PreLinkOptionsTextField.AutoSize")));
            this.PreLinkOptionsTextField.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PreLinkOptionsTextField.BackgroundImage")));
            this.PreLinkOptionsTextField.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("PreLinkOptionsTextField.Dock")));
            this.PreLinkOptionsTextField.Enabled = ((bool)(resources.GetObject("PreLinkOptionsTextField.Enabled")));
            this.PreLinkOptionsTextField.Font = ((System.Drawing.Font)(resources.GetObject("PreLinkOptionsTextField.Font")));
            this.PreLinkOptionsTextField.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("PreLinkOptionsTextField.ImeMode")));
            this.PreLinkOptionsTextField.Location = ((System.Drawing.Point)(resources.GetObject("PreLinkOptionsTextField.Location")));
            this.PreLinkOptionsTextField.MaxLength = ((int)(resources.GetObject("PreLinkOptionsTextField.MaxLength")));
            this.PreLinkOptionsTextField.Multiline = ((bool)(resources.GetObject("PreLinkOptionsTextField.Multiline")));
            this.PreLinkOptionsTextField.Name = "PreLinkOptionsTextField";
            this.PreLinkOptionsTextField.PasswordChar = ((char)(resources.GetObject("PreLinkOptionsTextField.PasswordChar")));
            this.PreLinkOptionsTextField.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("PreLinkOptionsTextField.RightToLeft")));
            this.PreLinkOptionsTextField.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("PreLinkOptionsTextField.ScrollBars")));
            this.PreLinkOptionsTextField.Size = ((System.Drawing.Size)(resources.GetObject("PreLinkOptionsTextField.Size")));
            this.PreLinkOptionsTextField.TabIndex = ((int)(resources.GetObject("PreLinkOptionsTextField.TabIndex")));
            this.PreLinkOptionsTextField.Text = resources.GetString("PreLinkOptionsTextField.Text");
            this.PreLinkOptionsTextField.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("PreLinkOptionsTextField.TextAlign")));
            this.PreLinkOptionsTextField.Visible = ((bool)(resources.GetObject("PreLinkOptionsTextField.Visible")));
            this.PreLinkOptionsTextField.WordWrap = ((bool)(resources.GetObject("PreLinkOptionsTextField.WordWrap")));
            this.PreLinkOptionsTextField.TextChanged += new System.EventHandler(this.PreLinkOptionsTextField_TextChanged);
            // 
            // BindOptionsTextField
            // 
            this.BindOptionsTextField.AccessibleDescription = ((string)(resources.GetObject("BindOptionsTextField.AccessibleDescription")));
            this.BindOptionsTextField.AccessibleName = ((string)(resources.GetObject("BindOptionsTextField.AccessibleName")));
            this.BindOptionsTextField.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("BindOptionsTextField.Anchor")));
            this.BindOptionsTextField.AutoSize = ((bool)(resources.GetObject("BindOptionsTextField.AutoSize")));
            this.BindOptionsTextField.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("BindOptionsTextField.BackgroundImage")));
            this.BindOptionsTextField.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("BindOptionsTextField.Dock")));
            this.BindOptionsTextField.Enabled = ((bool)(resources.GetObject("BindOptionsTextField.Enabled")));
            this.BindOptionsTextField.Font = ((System.Drawing.Font)(resources.GetObject("BindOptionsTextField.Font")));
            this.BindOptionsTextField.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("BindOptionsTextField.ImeMode")));
            this.BindOptionsTextField.Location = ((System.Drawing.Point)(resources.GetObject("BindOptionsTextField.Location")));
            this.BindOptionsTextField.MaxLength = ((int)(resources.GetObject("BindOptionsTextField.MaxLength")));
            this.BindOptionsTextField.Multiline = ((bool)(resources.GetObject("BindOptionsTextField.Multiline")));
            this.BindOptionsTextField.Name = "BindOptionsTextField";
            this.BindOptionsTextField.PasswordChar = ((char)(resources.GetObject("BindOptionsTextField.PasswordChar")));
            this.BindOptionsTextField.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("BindOptionsTextField.RightToLeft")));
            this.BindOptionsTextField.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("BindOptionsTextField.ScrollBars")));
            this.BindOptionsTextField.Size = ((System.Drawing.Size)(resources.GetObject("BindOptionsTextField.Size")));
            this.BindOptionsTextField.TabIndex = ((int)(resources.GetObject("BindOptionsTextField.TabIndex")));
            this.BindOptionsTextField.Text = resources.GetString("BindOptionsTextField.Text");
            this.BindOptionsTextField.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("BindOptionsTextField.TextAlign")));
            this.BindOptionsTextField.Visible = ((bool)(resources.GetObject("BindOptionsTextField.Visible")));
            this.BindOptionsTextField.WordWrap = ((bool)(resources.GetObject("BindOptionsTextField.WordWrap")));
            this.BindOptionsTextField.TextChanged += new System.EventHandler(this.BindOptionsTextField_TextChanged);
            this.BindOptionsTextField.Leave += new System.EventHandler(this.BindOptionsTextField_Leave);
            // 
            // BindOptionsLabel
            // 
            this.BindOptionsLabel.AccessibleDescription = ((string)(resources.GetObject("BindOptionsLabel.AccessibleDescription")));
            this.BindOptionsLabel.AccessibleName = ((string)(resources.GetObject("BindOptionsLabel.AccessibleName")));
            this.BindOptionsLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("BindOptionsLabel.Anchor")));
            this.BindOptionsLabel.AutoSize = ((bool)(resources.GetObject("BindOptionsLabel.AutoSize")));
            this.BindOptionsLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("BindOptionsLabel.Dock")));
            this.BindOptionsLabel.Enabled = ((bool)(resources.GetObject("BindOptionsLabel.Enabled")));
            this.BindOptionsLabel.Font = ((System.Drawing.Font)(resources.GetObject("BindOptionsLabel.Font")));
            this.BindOptionsLabel.Image = ((System.Drawing.Image)(resources.GetObject("BindOptionsLabel.Image")));
            this.BindOptionsLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("BindOptionsLabel.ImageAlign")));
            this.BindOptionsLabel.ImageIndex = ((int)(resources.GetObject("BindOptionsLabel.ImageIndex")));
            this.BindOptionsLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("BindOptionsLabel.ImeMode")));
            this.BindOptionsLabel.Location = ((System.Drawing.Point)(resources.GetObject("BindOptionsLabel.Location")));
            this.BindOptionsLabel.Name = "BindOptionsLabel";
            this.BindOptionsLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("BindOptionsLabel.RightToLeft")));
            this.BindOptionsLabel.Size = ((System.Drawing.Size)(resources.GetObject("BindOptionsLabel.Size")));
            this.BindOptionsLabel.TabIndex = ((int)(resources.GetObject("BindOptionsLabel.TabIndex")));
            this.BindOptionsLabel.Text = resources.GetString("BindOptionsLabel.Text");
            this.BindOptionsLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("BindOptionsLabel.TextAlign")));
            this.BindOptionsLabel.Visible = ((bool)(resources.GetObject("BindOptionsLabel.Visible")));
            // 
            // PreLinkOptionsLabel
            // 
            this.PreLinkOptionsLabel.AccessibleDescription = ((string)(resources.GetObject("PreLinkOptionsLabel.AccessibleDescription")));
            this.PreLinkOptionsLabel.AccessibleName = ((string)(resources.GetObject("PreLinkOptionsLabel.AccessibleName")));
            this.PreLinkOptionsLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("PreLinkOptionsLabel.Anchor")));
            this.PreLinkOptionsLabel.AutoSize = ((bool)(resources.GetObject("PreLinkOptionsLabel.AutoSize")));
            this.PreLinkOptionsLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("PreLinkOptionsLabel.Dock")));
            this.PreLinkOptionsLabel.Enabled = ((bool)(resources.GetObject("PreLinkOptionsLabel.Enabled")));
            this.PreLinkOptionsLabel.Font = ((System.Drawing.Font)(resources.GetObject("PreLinkOptionsLabel.Font")));
            this.PreLinkOptionsLabel.Image = ((System.Drawing.Image)(resources.GetObject("PreLinkOptionsLabel.Image")));
            this.PreLinkOptionsLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("PreLinkOptionsLabel.ImageAlign")));
            this.PreLinkOptionsLabel.ImageIndex = ((int)(resources.GetObject("PreLinkOptionsLabel.ImageIndex")));
            this.PreLinkOptionsLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("PreLinkOptionsLabel.ImeMode")));
            this.PreLinkOptionsLabel.Location = ((System.Drawing.Point)(resources.GetObject("PreLinkOptionsLabel.Location")));
            this.PreLinkOptionsLabel.Name = "PreLinkOptionsLabel";
            this.PreLinkOptionsLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("PreLinkOptionsLabel.RightToLeft")));
            this.PreLinkOptionsLabel.Size = ((System.Drawing.Size)(resources.GetObject("PreLinkOptionsLabel.Size")));
            this.PreLinkOptionsLabel.TabIndex = ((int)(resources.GetObject("PreLinkOptionsLabel.TabIndex")));
            this.PreLinkOptionsLabel.Text = resources.GetString("PreLinkOptionsLabel.Text");
            this.PreLinkOptionsLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("PreLinkOptionsLabel.TextAlign")));
            this.PreLinkOptionsLabel.Visible = ((bool)(resources.GetObject("PreLinkOptionsLabel.Visible")));
            // 
            // LinkOptionsLabel
            // 
            this.LinkOptionsLabel.AccessibleDescription = ((string)(resources.GetObject("LinkOptionsLabel.AccessibleDescription")));
            this.LinkOptionsLabel.AccessibleName = ((string)(resources.GetObject("LinkOptionsLabel.AccessibleName")));
            this.LinkOptionsLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("LinkOptionsLabel.Anchor")));
            this.LinkOptionsLabel.AutoSize = ((bool)(resources.GetObject("LinkOptionsLabel.AutoSize")));
            this.LinkOptionsLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("LinkOptionsLabel.Dock")));
            this.LinkOptionsLabel.Enabled = ((bool)(resources.GetObject("LinkOptionsLabel.Enabled")));
            this.LinkOptionsLabel.Font = ((System.Drawing.Font)(resources.GetObject("LinkOptionsLabel.Font")));
            this.LinkOptionsLabel.Image = ((System.Drawing.Image)(resources.GetObject("LinkOptionsLabel.Image")));
            this.LinkOptionsLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LinkOptionsLabel.ImageAlign")));
            this.LinkOptionsLabel.ImageIndex = ((int)(resources.GetObject("LinkOptionsLabel.ImageIndex")));
            this.LinkOptionsLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("LinkOptionsLabel.ImeMode")));
            this.LinkOptionsLabel.Location = ((System.Drawing.Point)(resources.GetObject("LinkOptionsLabel.Location")));
            this.LinkOptionsLabel.Name = "LinkOptionsLabel";
            this.LinkOptionsLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("LinkOptionsLabel.RightToLeft")));
            this.LinkOptionsLabel.Size = ((System.Drawing.Size)(resources.GetObject("LinkOptionsLabel.Size")));
            this.LinkOptionsLabel.TabIndex = ((int)(resources.GetObject("LinkOptionsLabel.TabIndex")));
            this.LinkOptionsLabel.Text = resources.GetString("LinkOptionsLabel.Text");
            this.LinkOptionsLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LinkOptionsLabel.TextAlign")));
            this.LinkOptionsLabel.Visible = ((bool)(resources.GetObject("LinkOptionsLabel.Visible")));
            this.LinkOptionsLabel.Click += new System.EventHandler(this.LinkOptionsLabel_Click);
            // 
            // CompileOptionsTextField
            // 
            this.CompileOptionsTextField.AccessibleDescription = ((string)(resources.GetObject("CompileOptionsTextField.AccessibleDescription")));
            this.CompileOptionsTextField.AccessibleName = ((string)(resources.GetObject("CompileOptionsTextField.AccessibleName")));
            this.CompileOptionsTextField.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("CompileOptionsTextField.Anchor")));
            this.CompileOptionsTextField.AutoSize = ((bool)(resources.GetObject("CompileOptionsTextField.AutoSize")));
            this.CompileOptionsTextField.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("CompileOptionsTextField.BackgroundImage")));
            this.CompileOptionsTextField.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("CompileOptionsTextField.Dock")));
            this.CompileOptionsTextField.Enabled = ((bool)(resources.GetObject("CompileOptionsTextField.Enabled")));
            this.CompileOptionsTextField.Font = ((System.Drawing.Font)(resources.GetObject("CompileOptionsTextField.Font")));
            this.CompileOptionsTextField.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("CompileOptionsTextField.ImeMode")));
            this.CompileOptionsTextField.Location = ((System.Drawing.Point)(resources.GetObject("CompileOptionsTextField.Location")));
            this.CompileOptionsTextField.MaxLength = ((int)(resources.GetObject("CompileOptionsTextField.MaxLength")));
            this.CompileOptionsTextField.Multiline = ((bool)(resources.GetObject("CompileOptionsTextField.Multiline")));
            this.CompileOptionsTextField.Name = "CompileOptionsTextField";
            this.CompileOptionsTextField.PasswordChar = ((char)(resources.GetObject("CompileOptionsTextField.PasswordChar")));
            this.CompileOptionsTextField.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("CompileOptionsTextField.RightToLeft")));
            this.CompileOptionsTextField.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("CompileOptionsTextField.ScrollBars")));
            this.CompileOptionsTextField.Size = ((System.Drawing.Size)(resources.GetObject("CompileOptionsTextField.Size")));
            this.CompileOptionsTextField.TabIndex = ((int)(resources.GetObject("CompileOptionsTextField.TabIndex")));
            this.CompileOptionsTextField.Text = resources.GetString("CompileOptionsTextField.Text");
            this.CompileOptionsTextField.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("CompileOptionsTextField.TextAlign")));
            this.CompileOptionsTextField.Visible = ((bool)(resources.GetObject("CompileOptionsTextField.Visible")));
            this.CompileOptionsTextField.WordWrap = ((bool)(resources.GetObject("CompileOptionsTextField.WordWrap")));
            this.CompileOptionsTextField.TextChanged += new System.EventHandler(this.CompileOptionsTextField_TextChanged);
            this.CompileOptionsTextField.Leave += new System.EventHandler(this.CompileOptionsTextField_Leave);
            // 
            // PreCompileOptionsTextField
            // 
            this.PreCompileOptionsTextField.AccessibleDescription = ((string)(resources.GetObject("PreCompileOptionsTextField.AccessibleDescription")));
            this.PreCompileOptionsTextField.AccessibleName = ((string)(resources.GetObject("PreCompileOptionsTextField.AccessibleName")));
            this.PreCompileOptionsTextField.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("PreCompileOptionsTextField.Anchor")));
            this.PreCompileOptionsTextField.AutoSize = ((bool)(resources.GetObject("PreCompileOptionsTextField.AutoSize")));
            this.PreCompileOptionsTextField.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PreCompileOptionsTextField.BackgroundImage")));
            this.PreCompileOptionsTextField.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("PreCompileOptionsTextField.Dock")));
            this.PreCompileOptionsTextField.Enabled = ((bool)(resources.GetObject("PreCompileOptionsTextField.Enabled")));
            this.PreCompileOptionsTextField.Font = ((System.Drawing.Font)(resources.GetObject("PreCompileOptionsTextField.Font")));
            this.PreCompileOptionsTextField.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("PreCompileOptionsTextField.ImeMode")));
            this.PreCompileOptionsTextField.Location = ((System.Drawing.Point)(resources.GetObject("PreCompileOptionsTextField.Location")));
            this.PreCompileOptionsTextField.MaxLength = ((int)(resources.GetObject("PreCompileOptionsTextField.MaxLength")));
            this.PreCompileOptionsTextField.Multiline = ((bool)(resources.GetObject("PreCompileOptionsTextField.Multiline")));
            this.PreCompileOptionsTextField.Name = "PreCompileOptionsTextField";
            this.PreCompileOptionsTextField.PasswordChar = ((char)(resources.GetObject("PreCompileOptionsTextField.PasswordChar")));
            this.PreCompileOptionsTextField.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("PreCompileOptionsTextField.RightToLeft")));
            this.PreCompileOptionsTextField.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("PreCompileOptionsTextField.ScrollBars")));
            this.PreCompileOptionsTextField.Size = ((System.Drawing.Size)(resources.GetObject("PreCompileOptionsTextField.Size")));
            this.PreCompileOptionsTextField.TabIndex = ((int)(resources.GetObject("PreCompileOptionsTextField.TabIndex")));
            this.PreCompileOptionsTextField.Text = resources.GetString("PreCompileOptionsTextField.Text");
            this.PreCompileOptionsTextField.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("PreCompileOptionsTextField.TextAlign")));
            this.PreCompileOptionsTextField.Visible = ((bool)(resources.GetObject("PreCompileOptionsTextField.Visible")));
            this.PreCompileOptionsTextField.WordWrap = ((bool)(resources.GetObject("PreCompileOptionsTextField.WordWrap")));
            this.PreCompileOptionsTextField.TextChanged += new System.EventHandler(this.PreCompileOptionsTextField_TextChanged);
            // 
            // BuildOwnerTextField
            // 
            this.BuildOwnerTextField.AccessibleDescription = ((string)(resources.GetObject("BuildOwnerTextField.AccessibleDescription")));
            this.BuildOwnerTextField.AccessibleName = ((string)(resources.GetObject("BuildOwnerTextField.AccessibleName")));
            this.BuildOwnerTextField.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("BuildOwnerTextField.Anchor")));
            this.BuildOwnerTextField.AutoSize = ((bool)(resources.GetObject("BuildOwnerTextField.AutoSize")));
            this.BuildOwnerTextField.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("BuildOwnerTextField.BackgroundImage")));
            this.BuildOwnerTextField.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("BuildOwnerTextField.Dock")));
            this.BuildOwnerTextField.Enabled = ((bool)(resources.GetObject("BuildOwnerTextField.Enabled")));
            this.BuildOwnerTextField.Font = ((System.Drawing.Font)(resources.GetObject("BuildOwnerTextField.Font")));
            this.BuildOwnerTextField.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("BuildOwnerTextField.ImeMode")));
            this.BuildOwnerTextField.Location = ((System.Drawing.Point)(resources.GetObject("BuildOwnerTextField.Location")));
            this.BuildOwnerTextField.MaxLength = ((int)(resources.GetObject("BuildOwnerTextField.MaxLength")));
            this.BuildOwnerTextField.Multiline = ((bool)(resources.GetObject("BuildOwnerTextField.Multiline")));
            this.BuildOwnerTextField.Name = "BuildOwnerTextField";
            this.BuildOwnerTextField.PasswordChar = ((char)(resources.GetObject("BuildOwnerTextField.PasswordChar")));
            this.BuildOwnerTextField.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("BuildOwnerTextField.RightToLeft")));
            this.BuildOwnerTextField.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("BuildOwnerTextField.ScrollBars")));
            this.BuildOwnerTextField.Size = ((System.Drawing.Size)(resources.GetObject("BuildOwnerTextField.Size")));
            this.BuildOwnerTextField.TabIndex = ((int)(resources.GetObject("BuildOwnerTextField.TabIndex")));
            this.BuildOwnerTextField.Text = resources.GetString("BuildOwnerTextField.Text");
            this.BuildOwnerTextField.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("BuildOwnerTextField.TextAlign")));
            this.BuildOwnerTextField.Visible = ((bool)(resources.GetObject("BuildOwnerTextField.Visible")));
            this.BuildOwnerTextField.WordWrap = ((bool)(resources.GetObject("BuildOwnerTextField.WordWrap")));
            this.BuildOwnerTextField.TextChanged += new System.EventHandler(this.BuildOwnerTextField_TextChanged);
            // 
            // BuildUtilityComboBox
            // 
            this.BuildUtilityComboBox.AccessibleDescription = ((string)(resources.GetObject("BuildUtilityComboBox.AccessibleDescription")));
            this.BuildUtilityComboBox.AccessibleName = ((string)(resources.GetObject("BuildUtilityComboBox.AccessibleName")));
            this.BuildUtilityComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("BuildUtilityComboBox.Anchor")));
            this.BuildUtilityComboBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("BuildUtilityComboBox.BackgroundImage")));
            this.BuildUtilityComboBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("BuildUtilityComboBox.Dock")));
            this.BuildUtilityComboBox.Enabled = ((bool)(resources.GetObject("BuildUtilityComboBox.Enabled")));
            this.BuildUtilityComboBox.Font = ((System.Drawing.Font)(resources.GetObject("BuildUtilityComboBox.Font")));
            this.BuildUtilityComboBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("BuildUtilityComboBox.ImeMode")));
            this.BuildUtilityComboBox.IntegralHeight = ((bool)(resources.GetObject("BuildUtilityComboBox.IntegralHeight")));
            this.BuildUtilityComboBox.ItemHeight = ((int)(resources.GetObject("BuildUtilityComboBox.ItemHeight")));
            this.BuildUtilityComboBox.Location = ((System.Drawing.Point)(resources.GetObject("BuildUtilityComboBox.Location")));
            this.BuildUtilityComboBox.MaxDropDownItems = ((int)(resources.GetObject("BuildUtilityComboBox.MaxDropDownItems")));
            this.BuildUtilityComboBox.MaxLength = ((int)(resources.GetObject("BuildUtilityComboBox.MaxLength")));
            this.BuildUtilityComboBox.Name = "BuildUtilityComboBox";
            this.BuildUtilityComboBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("BuildUtilityComboBox.RightToLeft")));
            this.BuildUtilityComboBox.Size = ((System.Drawing.Size)(resources.GetObject("BuildUtilityComboBox.Size")));
            this.BuildUtilityComboBox.Sorted = true;
            this.BuildUtilityComboBox.TabIndex = ((int)(resources.GetObject("BuildUtilityComboBox.TabIndex")));
            this.BuildUtilityComboBox.Text = resources.GetString("BuildUtilityComboBox.Text");
            this.BuildUtilityComboBox.Visible = ((bool)(resources.GetObject("BuildUtilityComboBox.Visible")));
            this.BuildUtilityComboBox.SelectedIndexChanged += new System.EventHandler(this.BuildUtilityComboBox_SelectedIndexChanged);
            this.BuildUtilityComboBox.Leave += new System.EventHandler(this.BuildUtilityComboBox_Leave);
            // 
            // BuildOwnerLabel
            // 
            this.BuildOwnerLabel.AccessibleDescription = ((string)(resources.GetObject("BuildOwnerLabel.AccessibleDescription")));
            this.BuildOwnerLabel.AccessibleName = ((string)(resources.GetObject("BuildOwnerLabel.AccessibleName")));
            this.BuildOwnerLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("BuildOwnerLabel.Anchor")));
            this.BuildOwnerLabel.AutoSize = ((bool)(resources.GetObject("BuildOwnerLabel.AutoSize")));
            this.BuildOwnerLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("BuildOwnerLabel.Dock")));
            this.BuildOwnerLabel.Enabled = ((bool)(resources.GetObject("BuildOwnerLabel.Enabled")));
            this.BuildOwnerLabel.Font = ((System.Drawing.Font)(resources.GetObject("BuildOwnerLabel.Font")));
            this.BuildOwnerLabel.Image = ((System.Drawing.Image)(resources.GetObject("BuildOwnerLabel.Image")));
            this.BuildOwnerLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("BuildOwnerLabel.ImageAlign")));
            this.BuildOwnerLabel.ImageIndex = ((int)(resources.GetObject("BuildOwnerLabel.ImageIndex")));
            this.BuildOwnerLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("BuildOwnerLabel.ImeMode")));
            this.BuildOwnerLabel.Location = ((System.Drawing.Point)(resources.GetObject("BuildOwnerLabel.Location")));
            this.BuildOwnerLabel.Name = "BuildOwnerLabel";
            this.BuildOwnerLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("BuildOwnerLabel.RightToLeft")));
            this.BuildOwnerLabel.Size = ((System.Drawing.Size)(resources.GetObject("BuildOwnerLabel.Size")));
            this.BuildOwnerLabel.TabIndex = ((int)(resources.GetObject("BuildOwnerLabel.TabIndex")));
            this.BuildOwnerLabel.Text = resources.GetString("BuildOwnerLabel.Text");
            this.BuildOwnerLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("BuildOwnerLabel.TextAlign")));
            this.BuildOwnerLabel.Visible = ((bool)(resources.GetObject("BuildOwnerLabel.Visible")));
            // 
            // PreCompileOptionsLabel
            // 
            this.PreCompileOptionsLabel.AccessibleDescription = ((string)(resources.GetObject("PreCompileOptionsLabel.AccessibleDescription")));
            this.PreCompileOptionsLabel.AccessibleName = ((string)(resources.GetObject("PreCompileOptionsLabel.AccessibleName")));
            this.PreCompileOptionsLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("PreCompileOptionsLabel.Anchor")));
            this.PreCompileOptionsLabel.AutoSize = ((bool)(resources.GetObject("PreCompileOptionsLabel.AutoSize")));
            this.PreCompileOptionsLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("PreCompileOptionsLabel.Dock")));
            this.PreCompileOptionsLabel.Enabled = ((bool)(resources.GetObject("PreCompileOptionsLabel.Enabled")));
            this.PreCompileOptionsLabel.Font = ((System.Drawing.Font)(resources.GetObject("PreCompileOptionsLabel.Font")));
            this.PreCompileOptionsLabel.Image = ((System.Drawing.Image)(resources.GetObject("PreCompileOptionsLabel.Image")));
            this.PreCompileOptionsLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("PreCompileOptionsLabel.ImageAlign")));
            this.PreCompileOptionsLabel.ImageIndex = ((int)(resources.GetObject("PreCompileOptionsLabel.ImageIndex")));
            this.PreCompileOptionsLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("PreCompileOptionsLabel.ImeMode")));
            this.PreCompileOptionsLabel.Location = ((System.Drawing.Point)(resources.GetObject("PreCompileOptionsLabel.Location")));
            this.PreCompileOptionsLabel.Name = "PreCompileOptionsLabel";
            this.PreCompileOptionsLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("PreCompileOptionsLabel.RightToLeft")));
            this.PreCompileOptionsLabel.Size = ((System.Drawing.Size)(resources.GetObject("PreCompileOptionsLabel.Size")));
            this.PreCompileOptionsLabel.TabIndex = ((int)(resources.GetObject("PreCompileOptionsLabel.TabIndex")));
            this.PreCompileOptionsLabel.Text = resources.GetString("PreCompileOptionsLabel.Text");
            this.PreCompileOptionsLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("PreCompileOptionsLabel.TextAlign")));
            this.PreCompileOptionsLabel.Visible = ((bool)(resources.GetObject("PreCompileOptionsLabel.Visible")));
            // 
            // CompileOptionsLabel
            // 
            this.CompileOptionsLabel.AccessibleDescription = ((string)(resources.GetObject("CompileOptionsLabel.AccessibleDescription")));
            this.CompileOptionsLabel.AccessibleName = ((string)(resources.GetObject("CompileOptionsLabel.AccessibleName")));
            this.CompileOptionsLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("CompileOptionsLabel.Anchor")));
            this.CompileOptionsLabel.AutoSize = ((bool)(resources.GetObject("CompileOptionsLabel.AutoSize")));
            this.CompileOptionsLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("CompileOptionsLabel.Dock")));
            this.CompileOptionsLabel.Enabled = ((bool)(resources.GetObject("CompileOptionsLabel.Enabled")));
            this.CompileOptionsLabel.Font = ((System.Drawing.Font)(resources.GetObject("CompileOptionsLabel.Font")));
            this.CompileOptionsLabel.Image = ((System.Drawing.Image)(resources.GetObject("CompileOptionsLabel.Image")));
            this.CompileOptionsLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CompileOptionsLabel.ImageAlign")));
            this.CompileOptionsLabel.ImageIndex = ((int)(resources.GetObject("CompileOptionsLabel.ImageIndex")));
            this.CompileOptionsLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("CompileOptionsLabel.ImeMode")));
            this.CompileOptionsLabel.Location = ((System.Drawing.Point)(resources.GetObject("CompileOptionsLabel.Location")));
            this.CompileOptionsLabel.Name = "CompileOptionsLabel";
            this.CompileOptionsLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("CompileOptionsLabel.RightToLeft")));
            this.CompileOptionsLabel.Size = ((System.Drawing.Size)(resources.GetObject("CompileOptionsLabel.Size")));
            this.CompileOptionsLabel.TabIndex = ((int)(resources.GetObject("CompileOptionsLabel.TabIndex")));
            this.CompileOptionsLabel.Text = resources.GetString("CompileOptionsLabel.Text");
            this.CompileOptionsLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CompileOptionsLabel.TextAlign")));
            this.CompileOptionsLabel.Visible = ((bool)(resources.GetObject("CompileOptionsLabel.Visible")));
            // 
            // BuiltUtilieyLabel
            // 
            this.BuiltUtilieyLabel.AccessibleDescription = ((string)(resources.GetObject("BuiltUtilieyLabel.AccessibleDescription")));
            this.BuiltUtilieyLabel.AccessibleName = ((string)(resources.GetObject("BuiltUtilieyLabel.AccessibleName")));
            this.BuiltUtilieyLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("BuiltUtilieyLabel.Anchor")));
            this.BuiltUtilieyLabel.AutoSize = ((bool)(resources.GetObject("BuiltUtilieyLabel.AutoSize")));
            this.BuiltUtilieyLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("BuiltUtilieyLabel.Dock")));
            this.BuiltUtilieyLabel.Enabled = ((bool)(resources.GetObject("BuiltUtilieyLabel.Enabled")));
            this.BuiltUtilieyLabel.Font = ((System.Drawing.Font)(resources.GetObject("BuiltUtilieyLabel.Font")));
            this.BuiltUtilieyLabel.Image = ((System.Drawing.Image)(resources.GetObject("BuiltUtilieyLabel.Image")));
            this.BuiltUtilieyLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("BuiltUtilieyLabel.ImageAlign")));
            this.BuiltUtilieyLabel.ImageIndex = ((int)(resources.GetObject("BuiltUtilieyLabel.ImageIndex")));
            this.BuiltUtilieyLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("BuiltUtilieyLabel.ImeMode")));
            this.BuiltUtilieyLabel.Location = ((System.Drawing.Point)(resources.GetObject("BuiltUtilieyLabel.Location")));
            this.BuiltUtilieyLabel.Name = "BuiltUtilieyLabel";
            this.BuiltUtilieyLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("BuiltUtilieyLabel.RightToLeft")));
            this.BuiltUtilieyLabel.Size = ((System.Drawing.Size)(resources.GetObject("BuiltUtilieyLabel.Size")));
            this.BuiltUtilieyLabel.TabIndex = ((int)(resources.GetObject("BuiltUtilieyLabel.TabIndex")));
            this.BuiltUtilieyLabel.Text = resources.GetString("BuiltUtilieyLabel.Text");
            this.BuiltUtilieyLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("BuiltUtilieyLabel.TextAlign")));
            this.BuiltUtilieyLabel.Visible = ((bool)(resources.GetObject("BuiltUtilieyLabel.Visible")));
            // 
            // OS390Options
            // 
            this.AccessibleDescription = ((string)(resources.GetObject("$this.AccessibleDescription")));
            this.AccessibleName = ((string)(resources.GetObject("$this.AccessibleName")));
            this.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("$this.Anchor")));
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                          this.OS390BuildOptions});
            this.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("$this.Dock")));
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.Name = "OS390Options";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
            this.TabIndex = ((int)(resources.GetObject("$this.TabIndex")));
            this.Visible = ((bool)(resources.GetObject("$this.Visible")));
            this.Load += new System.EventHandler(this.OS390Options_Load);
            this.OS390BuildOptions.ResumeLayout(false);
            this.OS390CreateOPTs.ResumeLayout(false);
            this.OS390BuildOpts.ResumeLayout(false);
            this.ResumeLayout(false);
        }
		#endregion

		// i18n the labels and fill the drop down values
		private void putUpAllTheLabelsAndDefaultValues()
		{

			// The localized strings replace any label text the designer resources set.
			RuntimeOptionsLabel.Text 	= CNLS.loadString("CTL_RUNTIME_OPTIONS");
			WMLEnvLabel.Text 			= CNLS.loadString("CTL_WLM_ENV");
			StayResidentCheckBox.Text 	= CNLS.loadString("CTL_STAY_RESIDENT");

			ExternalSecurityLabel.Text 	= CNLS.loadString("CTL_EXTERNAL_SECURITY");
			BuiltUtilieyLabel.Text		= CNLS.loadString("CTL_BUILD_UTILITY");
			CompileOptionsLabel.Text	= CNLS.loadString("CTL_COMPILE_OPTIONS");
			BuildOwnerLabel.Text 		= CNLS.loadString("CTL_BUILD_OWNER");
			PreCompileOptionsLabel.Text	= CNLS.loadString("CTL_PRECOMPILE_OPTIONS");
			PreLinkOptionsLabel.Text	= CNLS.loadString("CTL_PRELINK_OPTIONS");
			LinkOptionsLabel.Text 		= CNLS.loadString("CTL_LINK_OPTIONS");
			BindOptionsLabel.Text 		= CNLS.loadString("CTL_BIND_OPTIONS");
			
			OS390CreateOPTs.Text 		= CNLS.loadString("CTL_STORED_PROCEDURE");
			OS390BuildOpts.Text  		= CNLS.loadString("CTL_BUILD_OPTIONS");
			// put up the combo            
			ExternalUtilityComboBox.Items.Add(IBM.Data.Tools.db2vcmui.nongui.OS390Settings.CTL_UTIL_DB2);
			// These three constants are the only items in this combo, so the ExternalUtility
			// setter can select a stored value only if it equals one of them.
			ExternalUtilityComboBox.Items.Add(IBM.Data.Tools.db2vcmui.nongui.OS390Settings.CTL_UTIL_USER);
			ExternalUtilityComboBox.Items.Add(IBM.Data.Tools.db2vcmui.nongui.OS390Settings.CTL_UTIL_DEFINER);
			// Going through the property setter also writes the list back into the settings and
			// fills the combo from its keys.
			BuildUtilityList =  m_os390Setting.OS390BuildUtilityList;

			// This assignment fires RunTimeOptionsTextField_TextChanged, which stores the trimmed
			// text back into the settings.
			RunTimeOptionsTextField.Text = m_os390Setting.OS390RunTimeOptions;
		}


		/// <summary>
		/// The WLM text is stored untrimmed, unlike the runtime, compile and bind fields.
		/// </summary>
		private void WMLTextField_TextChanged(object sender, System.EventArgs e)
		{		
			m_os390Setting.OS390WLMEnv = WMLTextField.Text;
		}

		/// <summary>
		/// SelectedItem is null when nothing is selected, so null can be stored.
		/// </summary>
		private void ExternalUtilityComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The cast holds because this combo holds only the string constants added in
			// putUpAllTheLabelsAndDefaultValues.
			m_os390Setting.OS390ExternalUtility = (string) ExternalUtilityComboBox.SelectedItem;
		}

		private void StayResidentCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			m_os390Setting.OS390StayResident = StayResidentCheckBox.Checked;
		}

		private void RunTimeOptionsTextField_TextChanged(object sender, System.EventArgs e)
		{
			// Writing the trimmed text back at the end raises TextChanged again. This equality
			// check ends that second pass, so the handler does not recurse.
			if(RunTimeOptionsTextField.Text.Trim().Equals(m_os390Setting.OS390RunTimeOptions))
				return;
			// Example: typing " X " stores "X", and writing "X" back fires this handler again,
			// which then returns at the equality check.
			m_os390Setting.OS390RunTimeOptions = RunTimeOptionsTextField.Text.Trim();
			RunTimeOptionsTextField.Text = m_os390Setting.OS390RunTimeOptions ?? "";
		}

		/// <summary>
		/// Build owner, precompile, prelink and link text is stored as typed, with no trimming.
		/// </summary>
		private void BuildOwnerTextField_TextChanged(object sender, System.EventArgs e)
		{
			m_os390Setting.OS390BuildOwner =  BuildOwnerTextField.Text;
		}

		private void PreCompileOptionsTextField_TextChanged(object sender, System.EventArgs e)
		{
			m_os390Setting.OS390PreCompileOptions = PreCompileOptionsTextField.Text;			
		}

		private void CompileOptionsTextField_TextChanged(object sender, System.EventArgs e)
		{
			// The same trim-and-write-back guard as the runtime handler, but without a null
			// fallback on the write-back.
			if(CompileOptionsTextField.Text.Trim().Equals(m_os390Setting.OS390CompileOptions))
				return;
			m_os390Setting.OS390CompileOptions = CompileOptionsTextField.Text.Trim() ;
			CompileOptionsTextField.Text = m_os390Setting.OS390CompileOptions;
					
		}

		private void PreLinkOptionsTextField_TextChanged(object sender, System.EventArgs e)
		{
			m_os390Setting.OS390PreLinkOptions = PreLinkOptionsTextField.Text;

		}

		private void LinkOptionsTextField_TextChanged(object sender, System.EventArgs e)
		{
			m_os390Setting.OS390LinkOptions = LinkOptionsTextField.Text;
		}

		private void BindOptionsTextField_TextChanged(object sender, System.EventArgs e)
		{
			if(BindOptionsTextField.Text.Trim().Equals(m_os390Setting.OS390BindOptions))
				return;
			m_os390Setting.OS390BindOptions = BindOptionsTextField.Text.Trim();
			BindOptionsTextField.Text = m_os390Setting.OS390BindOptions;
		}


		/// <summary>
		/// Load only repaints. Values reach the controls through SetUpTheGUI or RefreshControls.
		/// </summary>
		private void OS390Options_Load(object sender, System.EventArgs e)
		{
			this.Refresh();

		}

		/// <summary>
		/// Reassigning the same object re-runs the OS390SetupObject setter and rewrites every
		/// control from the stored values.
		/// </summary>
		public void ForcedSelfUpdate()
		{
			this.OS390SetupObject = m_os390Setting;	
		}


		/// <summary>
		/// The keys are the names shown in the combo. This control never reads the values, except
		/// that it adds one when the user types a new name.
		/// </summary>
		private SortedList BuildUtilityList
		{
			get
			{
				return m_os390Setting.OS390BuildUtilityList;
			}

			set
			{
				m_os390Setting.OS390BuildUtilityList = value;
				// Clearing the items also drops any current selection, which is why BuildUtility
				// is assigned after this list.
				this.BuildUtilityComboBox.Items.Clear();
				
				// Every key must be a string; the foreach cast throws on any other key type.
				foreach( string item in m_os390Setting.OS390BuildUtilityList.Keys)
				{
					this.BuildUtilityComboBox.Items.Add(item);
				}

			}

		}

		private string RunTimeOptions
		{
			get
			{
				return m_os390Setting.OS390RunTimeOptions	;			
			}
			set
			{
				// The chained assignment stores value itself, not the trimmed text. For " A ", the
				// text box handler stores "A" and shows "A", then this line overwrites the
				// settings with " A ".
				m_os390Setting.OS390RunTimeOptions = RunTimeOptionsTextField.Text = value;
			}
		}

		private string WLMEnv
		{
			get
			{
				return m_os390Setting.OS390WLMEnv;
			}
			set
			{
				// The WLM handler stores the raw text, so here the control and the settings end up
				// with the same string.
				m_os390Setting.OS390WLMEnv = WMLTextField.Text = value;
			}
		}
		private string ExternalUtility
		{
			get
			{
				return m_os390Setting.OS390ExternalUtility;
			}
			set
			{
				// The settings receive the passed value whether or not the combo found a matching
				// item.
				this.ExternalUtilityComboBox.SelectedItem = value;
				m_os390Setting.OS390ExternalUtility =value;
				
			}
		}

		private bool StayResident
		{
			get
			{
				return m_os390Setting.OS390StayResident;
			}
			set
			{
				// CheckedChanged fires only if the state actually changes, so the next line stores
				// the value either way.
				this.StayResidentCheckBox.Checked = value;
				m_os390Setting.OS390StayResident = value;
			}

		}

		private string BuildUtility
		{
			get
			{
				return m_os390Setting.OS390BuildUtility;
			}
			set
			{
				// Setting SelectedItem raises SelectedIndexChanged, which stores the combo text.
				// The next line then stores the passed value anyway.
				this.BuildUtilityComboBox.SelectedItem = value;
				m_os390Setting.OS390BuildUtility =value;
			}
		}

		private string BuildOwner
		{
			get
			{
				return m_os390Setting.OS390BuildOwner;
			}
			set
			{
				m_os390Setting.OS390BuildOwner = BuildOwnerTextField.Text = value;
				
			}

		}

		private string PreCompileOptions
		{		
			get
			{
				return m_os390Setting.OS390PreCompileOptions;
			}
			set
			{
				m_os390Setting.OS390PreCompileOptions= PreCompileOptionsTextField.Text = value;
			}

		}

		private string CompileOptions
		{
			get
			{
				return m_os390Setting.OS390CompileOptions;
			}
			set
			{
				// A null or whitespace value is replaced with the fixed compile options, so the
				// field is never left empty.
				if(value == null || value.Trim()=="")
				{
					value = m_os390Setting.FixedCompileOptions;
				}
				
				// Setting the text fires the compile handler, which trims it, but the settings
				// receive the untrimmed value from the chain.
				m_os390Setting.OS390CompileOptions=CompileOptionsTextField.Text = value;
			}
		}

		private string PreLinkOptions
		{
			get
			{
				return m_os390Setting.OS390PreLinkOptions;
			}
			set
			{
				m_os390Setting.OS390PreLinkOptions= PreLinkOptionsTextField.Text = value;
			}

		}

		private string LinkOptions
		{
			get
			{
				return m_os390Setting.OS390LinkOptions	;			
			}
			set
			{
				m_os390Setting.OS390LinkOptions= LinkOptionsTextField.Text = value;
			}

		}

		private string BindOptions
		{
			get
			{
				return m_os390Setting.OS390BindOptions;
			}
			set
			{
				// A null or whitespace value is replaced with the fixed bind options.
				if(value == null || value.Trim()=="")
				{
					value = m_os390Setting.FixedBindOptions;
				}
				// As with compile options, the bind handler trims the text while the chained
				// assignment stores the value as passed.
				m_os390Setting.OS390BindOptions= BindOptionsTextField.Text = value;
			}


		}

		/// <summary>
		/// Reassigning the current object re-pushes every stored value into the controls without
		/// replacing the settings.
		/// </summary>
		public void RefreshControls()
		{
			OS390SetupObject = m_os390Setting;
		}

		public OS390Settings OS390SetupObject
		{
			get
			{
				return m_os390Setting;
			}
			// The settings object is swapped in first. Each property below sets a control's text,
			// which fires the handlers, and those handlers must write into this new object rather
			// than the old one.
			set
			{
				m_os390Setting = value;
				// Each assignment goes through a private setter, so both the control and the
				// settings are rewritten. Handlers that fire along the way write into the new
				// object.
				RunTimeOptions = value.OS390RunTimeOptions;
				WLMEnv = value.OS390WLMEnv;
				ExternalUtility = value.OS390ExternalUtility;
				StayResident = value.OS390StayResident;
				BuildOwner = value.OS390BuildOwner;

				PreCompileOptions = value.OS390PreCompileOptions;
				CompileOptions = value.OS390CompileOptions;
				PreLinkOptions = value.OS390PreLinkOptions;
				LinkOptions = value.OS390LinkOptions;
				BindOptions = value.OS390BindOptions;
				// The list has to come before BuildUtility. Its setter clears and refills the
				// combo items, which would drop a selection made earlier. SelectedItem also only
				// matches an item that is already in Items.
				BuildUtilityList =value.OS390BuildUtilityList;
				BuildUtility = value.OS390BuildUtility;
			}
		}

		/// <summary>
		/// Nothing happens while both the stored build utility and the combo are blank. A blank
		/// combo gets the stored name back; any other entry is trimmed and upper-cased.
		/// </summary>
		private void BuildUtilityComboBox_Leave(object sender, System.EventArgs e)
		{
			// Example: with no stored name, leaving a blank or space-only combo changes nothing.
			if((m_os390Setting.OS390BuildUtility==null || m_os390Setting.OS390BuildUtility=="")
				&& (this.BuildUtilityComboBox.Text==null || this.BuildUtilityComboBox.Text.Trim()==""))
				return;
			
			// Only an exactly empty combo text gets the stored name back. Text made only of spaces
			// falls through and is stored trimmed, which can be an empty string.
			if(this.BuildUtilityComboBox.Text==null || this.BuildUtilityComboBox.Text=="")
			{
				this.BuildUtilityComboBox.Text=m_os390Setting.OS390BuildUtility;
				return;
			}

			// The lookup below is case-sensitive. An existing key "abc" entered as "abc" becomes
			// "ABC", is not found, and is added as a new entry.
			m_os390Setting.OS390BuildUtility = BuildUtilityComboBox.Text.Trim().ToUpper();


			BuildUtilityComboBox.Text= m_os390Setting.OS390BuildUtility;
			// check if the user has changed it,we need to update the key value pair as well
			if(!BuildUtilityComboBox.Items.Contains(m_os390Setting.OS390BuildUtility.Trim().ToUpper()))
				//if user changed the utility then we have to add the new utility
			{
				// The combo is sorted, so the new name is inserted in order. Selecting it then
				// fires SelectedIndexChanged, which stores the same name.
				this.BuildUtilityComboBox.Items.Add(m_os390Setting.OS390BuildUtility);
				this.BuildUtilityComboBox.SelectedItem = m_os390Setting.OS390BuildUtility;
				// A name the user types is stored with the same string as both key and value.
				m_os390Setting.OS390BuildUtilityList.Add(m_os390Setting.OS390BuildUtility, m_os390Setting.OS390BuildUtility);
			}
		}

		/// <summary>
		/// Only trims the text; upper-casing happens on Leave.
		/// </summary>
		private void BuildUtilityComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// This also fires when code sets SelectedItem, in the BuildUtility setter and in the
			// Leave handler.
			m_os390Setting.OS390BuildUtility = BuildUtilityComboBox.Text.Trim();
		}

		private void LinkOptionsLabel_Click(object sender, System.EventArgs e)
		{
		
		}

		/// <summary>
		/// Returns the settings as XML, not a display name.
		/// </summary>
		public override string ToString()
		{
			// Callers that need the settings as text use this string.
			return this.m_os390Setting.ToXML(true);
		}

		/// <summary>
		/// Makes sure a required option appears in the field. If the field is blank, it becomes the
		/// forced value. Otherwise ",value" is appended only when the value is not already a
		/// substring. For example, "SOURCE" with forced "RENT" becomes "SOURCE,RENT", and running
		/// it again changes nothing.
		/// </summary>
		private void forceTheValue(System.Windows.Forms.TextBox field, string forcedValue)
		{
			string opt = forcedValue;
			string currentValue = field.Text;
			if (currentValue==null) 
			{
				field.Text = opt;
				return;
			}

			currentValue = currentValue.Trim();
			if (currentValue=="") 
			{
				field.Text = opt;
				return;
			}


			// The check is a case-sensitive substring search. With forced "RENT", "NORENT" already
			// contains it, so nothing is appended, while "rent" is not a match, so ",RENT" is
			// appended. The append fires TextChanged, which trims the text and stores it.
			if (opt!=null && currentValue.IndexOf(opt)==-1)
				field.Text += ("," + opt);
		}

		private void CompileOptionsTextField_Leave(object sender, System.EventArgs e)
		{
			// This runs when focus leaves the field, after TextChanged has already stored the
			// user's trimmed text.
			forceTheValue(CompileOptionsTextField, m_os390Setting.FixedCompileOptions);
		}

		private void BindOptionsTextField_Leave(object sender, System.EventArgs e)
		{
			// Re-adds the fixed bind options the same way, so they appear in the field and,
			// through TextChanged, in the settings.
			forceTheValue(BindOptionsTextField, m_os390Setting.FixedBindOptions);
		}

		/// <summary>
		/// Leave handlers re-add the fixed options the user may have deleted while editing.
		/// </summary>
		private void RunTimeOptionsTextField_Leave(object sender, System.EventArgs e)
		{
			// For an empty runtime field, the fixed runtime options become the whole field text.
			forceTheValue(RunTimeOptionsTextField, m_os390Setting.FixedRunTimeOptions);
		}
	}
}
