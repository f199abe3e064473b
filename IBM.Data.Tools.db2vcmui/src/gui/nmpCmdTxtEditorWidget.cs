/*
 * Edits a DB2 command's SQL text on one tab and its parameters on another, keeping the two in step
 * through a parameter widget. When the text box loses focus, its text is handed to the parameter
 * widget so the parameters can be reflected from it. The widget can raise an event asking for a
 * string in the text to be replaced. Callers load a command with UpdateTheWidgetWithDB2Command and
 * write the edits back with UpdateTheDB2CommandInstance. Tab and button labels come from localized
 * strings, and both the control and its tab control are registered for dynamic help.
 */
namespace IBM.Data.Tools.db2vcmui.gui
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
  using System.Runtime.InteropServices;

	using IBM.Data.DB2;

	using IBM.Data.Tools.db2vcmui.eventargs;
	using System.ComponentModel;

	[Guid("685b6943-d3fb-4203-a056-9c96f65c8dcd")]

	/// <summary> 
	/// Summary description for nmpCmdTxtEditorWidget.
	/// </summary>
	public class nmpCmdTxtEditorWidget : System.Windows.Forms.UserControl
	{
		private IBM.Data.Tools.db2vcmui.gui.SQLISenseCtrl SQLRichTextBox;
		private System.Windows.Forms.TabControl CommandTextTabControl;
		private System.Windows.Forms.TabPage CommandTextPage;
		private System.Windows.Forms.TabPage CommandParamPage;
    private System.Windows.Forms.Button ClearBtn;
    private System.Windows.Forms.Button QBBtn;
		private DB2ParameterWidget m_db2ParameterWidget;

		//add help provider
		System.Windows.Forms.HelpProvider helpProvider1;
		System.Windows.Forms.HelpProvider helpProvider2;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public nmpCmdTxtEditorWidget()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// This needs the pages and buttons created by InitializeComponent, so it must follow
			// that call.
			putUpAllTheLabels();

			//add help provider
			helpProvider1 = new System.Windows.Forms.HelpProvider();
			helpProvider2 = new System.Windows.Forms.HelpProvider();

			//register dynamic help
			IBM.Data.Tools.db2vutlx._CNLS.RegisterDynamicHelp(helpProvider1,this,
												"ibmdevurf-DB2CommandText.htm","vs.ibmdb.commandtexteditor");
			IBM.Data.Tools.db2vutlx._CNLS.RegisterDynamicHelp(helpProvider2,CommandTextTabControl,
												"ibmdevurf-DB2CommandText.htm","vs.ibmdb.commandtexteditor");
		}

		private void putUpAllTheLabels()
		{
			CommandTextPage.Text = CNLS.loadString("NMP_DB2CMD_PAGE_LBL");
			CommandParamPage.Text = CNLS.loadString("NMP_DB2PARAM_PAGE_LBL");
			ClearBtn.Text = CNLS.loadString("NMP_DB2CMD_CLEAR_BTN_PAGE_LBL");
			QBBtn.Text = CNLS.loadString("NMP_DB2CMD_QB_BTN_PAGE_LBL");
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

#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.CommandTextTabControl = new System.Windows.Forms.TabControl();
			this.CommandTextPage = new System.Windows.Forms.TabPage();
			this.SQLRichTextBox = new IBM.Data.Tools.db2vcmui.gui.SQLISenseCtrl();
			this.QBBtn = new System.Windows.Forms.Button();
			this.ClearBtn = new System.Windows.Forms.Button();
			this.CommandParamPage = new System.Windows.Forms.TabPage();
			this.m_db2ParameterWidget = new IBM.Data.Tools.db2vcmui.gui.DB2ParameterWidget();
			this.CommandTextTabControl.SuspendLayout();
			this.CommandTextPage.SuspendLayout();
			this.CommandParamPage.SuspendLayout();
			this.SuspendLayout();
			// 
			// CommandTextTabControl
			// 
			this.CommandTextTabControl.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.CommandTextPage,
				this.CommandParamPage});
			this.CommandTextTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.CommandTextTabControl.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World, ((System.Byte)(0)));
			this.CommandTextTabControl.Name = "CommandTextTabControl";
			this.CommandTextTabControl.SelectedIndex = 0;
			this.CommandTextTabControl.Size = new System.Drawing.Size(680, 328);
			this.CommandTextTabControl.TabIndex = 0;
			// 
			// CommandTextPage
			// 
			this.CommandTextPage.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.SQLRichTextBox,
				this.QBBtn,
				this.ClearBtn});
			this.CommandTextPage.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World, ((System.Byte)(0)));
			this.CommandTextPage.Location = new System.Drawing.Point(4, 23);
			this.CommandTextPage.Name = "CommandTextPage";
			this.CommandTextPage.Size = new System.Drawing.Size(672, 301);
			this.CommandTextPage.TabIndex = 0;
			// 
			// SQLRichTextBox
			// 
			this.SQLRichTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.SQLRichTextBox.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World, ((System.Byte)(0)));
			this.SQLRichTextBox.GrayedOutCode = null;
			this.SQLRichTextBox.MakeITColorfull = true;
			this.SQLRichTextBox.Name = "SQLRichTextBox";
			this.SQLRichTextBox.Size = new System.Drawing.Size(672, 264);
			this.SQLRichTextBox.TabIndex = 0;
			this.SQLRichTextBox.Text = "";
			this.SQLRichTextBox.UserDefinedKeyWords = null;
			this.SQLRichTextBox.Leave += new System.EventHandler(this.CommandParamPage_Enter);
			// 
			// QBBtn
			// 
			this.QBBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.QBBtn.Location = new System.Drawing.Point(448, 272);
			this.QBBtn.Name = "QBBtn";
			this.QBBtn.Size = new System.Drawing.Size(105, 24);
			this.QBBtn.TabIndex = 2;
			this.QBBtn.Visible = false;
			this.QBBtn.Click += new System.EventHandler(this.QBBtn_Click);
			// 
			// ClearBtn
			// 
			this.ClearBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.ClearBtn.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World, ((System.Byte)(0)));
			this.ClearBtn.Location = new System.Drawing.Point(568, 272);
			this.ClearBtn.Name = "ClearBtn";
			this.ClearBtn.Size = new System.Drawing.Size(105, 24);
			this.ClearBtn.TabIndex = 1;
			this.ClearBtn.Click += new System.EventHandler(this.ClearBtn_Click);
			// 
			// CommandParamPage
			// 
			this.CommandParamPage.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.m_db2ParameterWidget});
			this.CommandParamPage.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World, ((System.Byte)(0)));
			this.CommandParamPage.Location = new System.Drawing.Point(4, 23);
			this.CommandParamPage.Name = "CommandParamPage";
			this.CommandParamPage.Size = new System.Drawing.Size(672, 301);
			this.CommandParamPage.TabIndex = 1;
			// 
			// m_db2ParameterWidget
			// 
			this.m_db2ParameterWidget.CurrentParam = null;
			this.m_db2ParameterWidget.Name = "m_db2ParameterWidget";
			this.m_db2ParameterWidget.Size = new System.Drawing.Size(704, 296);
			this.m_db2ParameterWidget.TabIndex = 0;
			this.m_db2ParameterWidget.CommandTextReplaceParamEvent += new IBM.Data.Tools.db2vcmui.gui.DB2ParameterWidget.CommandTextReplaceEvent(this.CmdTextParamReplaceHandler);
			// 
			// nmpCmdTxtEditorWidget
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.CommandTextTabControl});
			this.Name = "nmpCmdTxtEditorWidget";
			this.Size = new System.Drawing.Size(680, 328);
			this.CommandTextTabControl.ResumeLayout(false);
			this.CommandTextPage.ResumeLayout(false);
			this.CommandParamPage.ResumeLayout(false);
			this.ResumeLayout(false);

		}
#endregion

		private void ClearBtn_Click(object sender, System.EventArgs e)
		{
			SQLRichTextBox.Text = null;
		}

		public String SQLCommandText
		{
			get { return this.SQLRichTextBox.Text; }
			set { SQLRichTextBox.Text = value; }
		}

		/// <summary>
		/// Despite its name, this is wired to the text box's Leave event, so the parameter list is
		/// rebuilt from the current text each time focus leaves the editor.
		/// </summary>
		private void CommandParamPage_Enter(object sender, System.EventArgs e)
		{
			m_db2ParameterWidget.AutoReflectTheParameters(SQLRichTextBox.Text);
		}

		//
		// The new stuff!!!! For the auto DB2Parameter reflection stuff.
		//
		//
		public bool UpdateTheDB2CommandInstance(DB2Command cmd)
		{
			// A null command counts as success and nothing is changed.
			if (null == cmd)
				return true;

			// make a local copy.
			String cmdTxt = SQLCommandText;

			// The widget may rewrite the text through the reference. The rewritten text goes back
			// into the editor even when the result is false, but the command only receives it when
			// the result is true.
			bool bRes = m_db2ParameterWidget.UpdateTheDB2CommandInstance(cmd, ref cmdTxt);

			// assign it back.
			SQLCommandText = cmdTxt;

			if (bRes)
				cmd.CommandText = cmdTxt;

			return bRes;
		}

		public void UpdateTheWidgetWithDB2Command(DB2Command cmd)
		{
			if (null == cmd)
				return;

			// The widget takes in the command and returns its command text, which then replaces
			// the editor's content.
			SQLCommandText = m_db2ParameterWidget.UpdateTheWidgetWithDB2Command(cmd);
		}

		private void CmdTextParamReplaceHandler(Object sender, IBMVSNetEventArgs arg)
		{
			String replacestr = (String) arg.EventDataObject;

			// old one.
			SQLRichTextBox.Text = SQLRichTextBox.Text.Replace(arg.StringData, replacestr);
		}

		private void QBBtn_Click(object sender, System.EventArgs e)
		{
			// The designer leaves QBBtn hidden, so this message only appears if something makes
			// the button visible.
			MessageBox.Show(CNLS.loadString("DB2_QB_NOT_AVAILABLE"));
		}
	}
}
