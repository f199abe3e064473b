/*
 * Shows a modal dialog for editing the text of a DB2Command and writes the edits back into that
 * same command object. The constructor stores the command, loads it into the editor widget and
 * registers help for the form and the widget. OK copies the editor's contents back into the stored
 * command and closes with an OK result only if that copy reports success. Cancel closes without
 * touching the command, and Help opens the help topic registered on the first help provider.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using IBM.Data.DB2;
using System.Resources;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.db2vcmui;
using IBM.Data.Tools.db2vcmui.nongui;
using IBM.Data.Tools.db2vcmui.nongui.utilities;
using IBM.Data.Tools.db2vutlx;


namespace IBM.Data.Tools.db2vcmui.gui
{
	[GuidAttribute("E4D7BF6C-A4F8-485f-8FC0-0C047989DC3E")]
	public class DB2CommandInputDialog : System.Windows.Forms.Form
	{


		private IBM.Data.DB2.DB2Command m_cmd;
        

        private System.Windows.Forms.Button HelpBtn;
        private System.Windows.Forms.Button OKBtn;
        private System.Windows.Forms.Button CancelBtn;

		private nmpCmdTxtEditorWidget m_DB2CmdTextEditorWidget;
		private HelpProvider helpProvider1;
        private HelpProvider helpProvider2;


		private System.ComponentModel.Container components = null;

		public DB2CommandInputDialog(IBM.Data.DB2.DB2Command cmd)
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();


			// set the controls Valid Ime mode - it is Set always to Disable, by running this common method
			IBM.Data.Tools.db2vutlx._CNLS.SetControlsImeModeProperty(this);

			// InitializeComponent must already have run, because the labels are written onto
			// buttons that it creates.
			UserSettingsUtil.setFontForDialog(this);
			putUpAllTheLabels();

			// The same instance is later updated in place by OKBtn_Click, so the caller sees the
			// edits on its own command object.
			m_cmd = cmd;

			helpProvider1 = new System.Windows.Forms.HelpProvider();
			helpProvider2 = new System.Windows.Forms.HelpProvider();

			m_DB2CmdTextEditorWidget.UpdateTheWidgetWithDB2Command(cmd);
			

			// register the control and the sub control(s) for help
			//  this dialog is invoked only from the sql command editor
			//  so we will pass in ibmdevurf-DB2CommandText.htm as the help file name.
			// for now just push in the same help keyword rather then doing individual controls

			IBM.Data.Tools.db2vutlx._CNLS.RegisterDynamicHelp(helpProvider1, this,
				"ibmdevurf-DB2CommandText.htm",
				"vs.ibmdb.commandtexteditor");
			IBM.Data.Tools.db2vutlx._CNLS.RegisterDynamicHelp(helpProvider2, this.m_DB2CmdTextEditorWidget,
				"ibmdevurf-DB2CommandText.htm",
				"vs.ibmdb.commandtexteditor");
			
			// With the control box removed there is no title-bar close button, so the dialog is
			// normally left through OK or Cancel.
			ShowInTaskbar = false;

			MaximizeBox = false;
			MinimizeBox = false;
			ControlBox = false;
		}



        private void putUpAllTheLabels()
        {
            CancelBtn.Text = CNLS.loadString("DB2CMD_DLG_CNCL_BTN_LABEL");
            HelpBtn.Text = CNLS.loadString("DB2CMD_DLG_HELP_BTN_LABEL");
            OKBtn.Text   = CNLS.loadString("DB2CMD_DLG_OK_BTN_LABEL");
            this.Text    = CNLS.loadString("DB2CMD_DLG_TITLE_LABEL");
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(DB2CommandInputDialog));
			this.OKBtn = new System.Windows.Forms.Button();
			this.CancelBtn = new System.Windows.Forms.Button();
			this.HelpBtn = new System.Windows.Forms.Button();
			this.m_DB2CmdTextEditorWidget = new nmpCmdTxtEditorWidget();
			this.SuspendLayout();
			// 
			// OKBtn
			//
			this.OKBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.OKBtn.Location = new System.Drawing.Point(352, 336);
			this.OKBtn.Name = "OKBtn";
			this.OKBtn.Size = new System.Drawing.Size(105, 24);
			this.OKBtn.TabIndex = 3;
			this.OKBtn.Click += new System.EventHandler(this.OKBtn_Click);
			// 
			// CancelBtn
			//
			this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.CancelBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.CancelBtn.Location = new System.Drawing.Point(464, 336);
			this.CancelBtn.Name = "CancelBtn";
			this.CancelBtn.Size = new System.Drawing.Size(105, 24);
			this.CancelBtn.TabIndex = 2;
			this.CancelBtn.Click += new System.EventHandler(this.CancelBtn_Click);
			// 
			// HelpBtn
			//
			this.HelpBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.HelpBtn.Location = new System.Drawing.Point(576, 336);
			this.HelpBtn.Name = "HelpBtn";
			this.HelpBtn.Size = new System.Drawing.Size(105, 24);
			this.HelpBtn.TabIndex = 1;
			this.HelpBtn.Click += new System.EventHandler(this.HelpBtn_Click);
			// 
			// m_DB2CmdTextEditorWidget
			// 
			this.m_DB2CmdTextEditorWidget.Name = "m_DB2CmdTextEditorWidget";
			this.m_DB2CmdTextEditorWidget.Size = new System.Drawing.Size(688, 329);
			this.m_DB2CmdTextEditorWidget.SQLCommandText = "";
			this.m_DB2CmdTextEditorWidget.TabIndex = 0;

			// 
			// DB2CommandInputDialog
			//

			this.AcceptButton = OKBtn;
			
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.SystemColors.ControlLight;
			this.ClientSize = new System.Drawing.Size(690, 368);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		   this.m_DB2CmdTextEditorWidget,
																		   this.HelpBtn,
																		   this.CancelBtn,
																		   this.OKBtn});
			this.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DB2CommandInputDialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Load += new System.EventHandler(this.DB2CommandInputDialog_Load);
			this.ResumeLayout(false);

		}
		#endregion

		private void DB2CommandInputDialog_Load(object sender, System.EventArgs e)
		{
		}

		private void OKBtn_Click(object sender, System.EventArgs e)
		{
			// When the update returns false, DialogResult is left unchanged and the dialog stays
			// open so the user can correct the text.
			if (m_DB2CmdTextEditorWidget.UpdateTheDB2CommandInstance(m_cmd))
			{
				this.DialogResult = System.Windows.Forms.DialogResult.OK;
				Close();
			}
		}

		private void CancelBtn_Click(object sender, System.EventArgs e)
		{
			// CancelBtn's DialogResult is set to Cancel in InitializeComponent, so the caller gets
			// Cancel as the result.
			Close();
		}

        private void HelpBtn_Click(object sender, System.EventArgs e)
        {
          // Uses the namespace and keyword held by helpProvider1, so this depends on the
          // RegisterDynamicHelp call in the constructor for this form.
          Help.ShowHelp(
            this,
            helpProvider1.HelpNamespace,
            helpProvider1.GetHelpKeyword(this)
          );
        }        	
	}

}
