using System;
using System.Drawing;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using IBM.Data.Tools.db2vwiz.sp.nongui;
using IBM.Data.DB2;

using IBM.Data.Tools.db2vcxml;

namespace IBM.Data.Tools.db2vwiz.cutomdialogues
{
	/// <summary>
	/// This is a dialog wrapper for all the options, that one can set when building a stored procedure.
	/// This dialog hosts the BldStoredProcOptionsWidget, which provides its UI.
	/// </summary>
	[Guid("A516E953-2713-44c2-932B-05AAC77DE642")]
	public class BldStoredProcOptionsDlgInput : System.Windows.Forms.Form
	{
		/// <summary>
		/// Needed Fields
		/// </summary>
		/// 
		private System.Windows.Forms.Button CancelButtonn;
		private System.Windows.Forms.Button OKButton;
		private System.Windows.Forms.Button ResetBtn;
		public BldStoredProcOptionsWidget SPBldOptionsWidget;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Simple Constructor, no parameters are required to get the default behavior.
		/// Since there is no connection object, no previous values can be got. The connection
		/// is required to store and fetch previous values.
		/// </summary>
		public BldStoredProcOptionsDlgInput()
		{
			InitializeComponent();
			internalInitialization ( null, null );
		}

		/// <summary>
		/// Parameterised Constructor
		/// </summary>
		/// <param name="connXML">XML string referring to the connection</param>
		public BldStoredProcOptionsDlgInput( string connXML )
		{
			InitializeComponent();
			internalInitialization ( connXML, null );
		}
		
		/// <summary>
		/// Parameterised Constructor
		/// </summary>
		/// <param name="conn">Connection Object</param>
		public BldStoredProcOptionsDlgInput( ModelConn conn )
		{
			InitializeComponent();
			internalInitialization ( null, conn );
		}

		/// <summary>
		/// Common code shared between contstructors.
		/// </summary>
		/// <param name="conn">Connection Object</param>
		private void internalInitialization ( string connXML, ModelConn conn )
		{
			UserSettingsUtil.setFontForDialog(this);
			putUpAllTheLabels();
			// A connection object takes precedence over the XML string. Either way the widget
			// builds its own parser and, when connected, loads the server values and snapshots
			// them.
			if( conn != null )
				SPBldOptionsWidget.ModelConnObject = conn;
			else
				SPBldOptionsWidget.ConnectionXML = connXML;
			// The dialog offers Reset and OK in place of the widget's Refresh button.
			SPBldOptionsWidget.ShowRefresh = false;
			this.ShowInTaskbar = false;
			this.ControlBox = false;
			this.MinimizeBox = false;
			this.MaximizeBox = false;
		}
		
		/// <summary>
		/// Simple Method  to load all the strings required from the resource file
		/// </summary>
		private void putUpAllTheLabels()
		{
			CancelButtonn.Text = CNLS.loadString( "BTN_CANCEL_TEXT" );
			OKButton.Text = CNLS.loadString( "BTN_OK_TEXT" );
			this.Text = CNLS.loadString( "BLD_SP_OPTION_TITLE" );
			ResetBtn.Text = CNLS.loadString( "Reset" );
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(BldStoredProcOptionsDlgInput));
			this.CancelButtonn = new System.Windows.Forms.Button();
			this.OKButton = new System.Windows.Forms.Button();
			this.ResetBtn = new System.Windows.Forms.Button();
			this.SPBldOptionsWidget = new IBM.Data.Tools.db2vwiz.cutomdialogues.BldStoredProcOptionsWidget();
			this.SuspendLayout();
			// 
			// CancelButtonn
			// 
			this.CancelButtonn.DialogResult = DialogResult.Cancel;
			this.CancelButtonn.Location = new System.Drawing.Point(552, 232);
			this.CancelButtonn.Name = "CancelButtonn";
			this.CancelButtonn.Size = new System.Drawing.Size(96, 24);
			this.CancelButtonn.TabIndex = 1;
			this.CancelButtonn.Click += new System.EventHandler(this.CancelButtonn_Click);
			// 
			// OKButton
			// 
			this.OKButton.DialogResult = DialogResult.OK;
			this.OKButton.Location = new System.Drawing.Point(344, 232);
			this.OKButton.Name = "OKButton";
			this.OKButton.Size = new System.Drawing.Size(96, 24);
			this.OKButton.TabIndex = 2;
			this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
			// 
			// ResetBtn
			// 
			this.ResetBtn.Location = new System.Drawing.Point(448, 232);
			this.ResetBtn.Name = "ResetBtn";
			this.ResetBtn.Size = new System.Drawing.Size(96, 24);
			this.ResetBtn.TabIndex = 3;
			this.ResetBtn.Click += new System.EventHandler(this.ResetBtn_Click);
			// 
			// SPBldOptionsWidget
			// 
			this.SPBldOptionsWidget.CompileEnvirnoment = null;
			this.SPBldOptionsWidget.CompileOptions = null;
			this.SPBldOptionsWidget.ConnectionXML = null;
			this.SPBldOptionsWidget.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World, ((System.Byte)(0)));
			this.SPBldOptionsWidget.KeepFilesOnServer = false;
			this.SPBldOptionsWidget.Location = new System.Drawing.Point(8, 0);
			this.SPBldOptionsWidget.ModelConnObject = null;
			this.SPBldOptionsWidget.Name = "SPBldOptionsWidget";
			this.SPBldOptionsWidget.PreCompileOptions = null;
			this.SPBldOptionsWidget.Size = new System.Drawing.Size(640, 216);
			this.SPBldOptionsWidget.TabIndex = 4;
			// 
			// BldStoredProcOptionsDlgInput
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 15);
			this.CancelButton = this.CancelButtonn;
			this.ClientSize = new System.Drawing.Size(658, 266);
			this.Controls.Add(this.SPBldOptionsWidget);
			this.Controls.Add(this.ResetBtn);
			this.Controls.Add(this.OKButton);
			this.Controls.Add(this.CancelButtonn);
			this.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World, ((System.Byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "BldStoredProcOptionsDlgInput";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Load += new System.EventHandler(this.BldStoredProcOptionsDlgInput_Load);
			this.ResumeLayout(false);

		}
		#endregion

		private void CancelButtonn_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void OKButton_Click(object sender, System.EventArgs e)
		{
			// Values are written before closing; without a connection nothing is stored, yet the
			// dialog still returns OK.
			SPBldOptionsWidget.StoreTheWidgetValues();
			this.Close();
		}

		private void ResetBtn_Click(object sender, System.EventArgs e)
		{
			// Reset writes the snapshot back to the server at once, so pressing Cancel afterwards
			// does not undo it.
			SPBldOptionsWidget.ResetTheValues();
		}

		private void BldStoredProcOptionsDlgInput_Load(object sender, System.EventArgs e)
		{
			// Load takes the snapshot that Reset returns to. With a connection this also rereads
			// the server, so values set through the widget properties before the dialog is shown
			// can be replaced by the server's.
			SPBldOptionsWidget.SaveForLaterResetting();
		}
	}
}
