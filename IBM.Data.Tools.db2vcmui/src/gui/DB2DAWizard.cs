/*
 * Edits a DB2 data adapter's SELECT, INSERT, UPDATE and DELETE commands on working copies inside a
 * modal wizard, and writes them back into the adapter only when Finish is pressed. The constructor
 * clones the adapter's commands and connection. The page handlers then steer navigation by hand
 * over page indexes 0 to 7, skipping the option page for stored procedures and any statement page
 * whose checkbox is cleared, while m_pageStepNumber supplies the step number shown in page title
 * bars. Edit boxes and the clear, parameter and auto-generate buttons all write into the same
 * copied commands. On Finish the copies share one connection, are transferred into the adapter and
 * registered through the code bridge, and when the SELECT text changed the adapter's table and
 * column mappings are rebuilt from the tables named in the SELECT.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Drawing;
using System.Drawing.Printing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using IBM.Data.DB2;
using IBM.Data.Tools.db2vutlx;
using IBM.Data.Tools.db2vcmui.nongui.utilities;
using IBM.Data.Tools.db2vcmui.nongui;
using IBM.Data.Tools.db2vcxml;

namespace IBM.Data.Tools.db2vcmui.gui
{
	// Wizard extends ActiproSoftware.Wizard.WizardDialogForm
    [Guid("D0B1C944-99B5-4de0-AE82-A2197E252D50")]
    public partial class DB2DAWizard : ActiproSoftware.Wizard.WizardDialogForm
	{
#region Windows Component
		private ActiproSoftware.Wizard.WizardWelcomePage startPage;
		private System.Windows.Forms.Label WelcomePageDescription;
		private System.Windows.Forms.Label WelcomePageIntorLabel;
		private System.Windows.Forms.Label WelcomeClickLabel;
		private System.ComponentModel.Container components = null;
        private ActiproSoftware.Wizard.WizardPage ConnectionPage;
        private ActiproSoftware.Wizard.WizardPage SQLOptionPage;
        private System.Windows.Forms.Label SQLOptionPageDescDetail;
        private System.Windows.Forms.CheckBox GenInsertCheckBox;
        private System.Windows.Forms.CheckBox GenUpdateCheckBox;
        private System.Windows.Forms.CheckBox GenDeleteCheckBox;
        private ActiproSoftware.Wizard.WizardPage SQLSelectPage;
        private SQLISenseCtrl SelectEditBox;
        private System.Windows.Forms.Button SelectClearBtn;
        private System.Windows.Forms.Button SelectQBBtn;
        private System.Windows.Forms.Button SelParamBTN;
        /// <summary>
        /// Working copies of the adapter's four commands. The public properties below replace a
        /// null with an empty text command, so going through them keeps these non-null, while
        /// assigning the fields directly can leave them null.
        /// </summary>
        private IBM.Data.DB2.DB2Command m_db2SelectCommand;
        private IBM.Data.DB2.DB2Command m_db2InsertCommand;
        private IBM.Data.DB2.DB2Command m_db2UpdateCommand;
        private IBM.Data.DB2.DB2Command m_db2DeleteCommand;
        /// <summary>
        /// The single connection that every command is pointed at on Finish and that
        /// auto-generation uses; taken from the connection widget during initialization.
        /// </summary>
        private IBM.Data.DB2.DB2Connection m_db2Connection;
        private IBM.Data.DB2.DB2DataAdapter m_db2DataDataAdapter;
        /// <summary>
        /// Rebuilt by each auto-generate click from the current SELECT text; it is set to null
        /// first, so a failed rebuild never leaves an older builder in place.
        /// </summary>
        private IBM.Data.DB2.DB2CommandBuilder m_db2CommandBuilder;
        /// <summary>
        /// Set when the SELECT text is edited; Finish rebuilds the table mappings only when this is
        /// true.
        /// </summary>
        private bool m_selectDirty;
        protected HelpProvider helpProvider1;
        protected HelpProvider helpProvider2;
        protected HelpProvider helpProvider3;
        protected HelpProvider helpProvider4;
        protected HelpProvider helpProvider5;
        protected HelpProvider helpProvider6;
        protected HelpProvider helpProvider7;
        protected HelpProvider helpProvider8;
        protected HelpProvider helpProvider9;
        /// <summary>
        /// Step number shown in the statement pages' title bars; it is set outright on the
        /// connection, option and select back paths and moved by one on the other next and back
        /// clicks.
        /// </summary>
        private int m_pageStepNumber;
        private System.Windows.Forms.Label SelectEditBoxDescLbl;
        private ActiproSoftware.Wizard.WizardPage SQLInsertPage;
        private ActiproSoftware.Wizard.WizardPage SQLUpdatePage;
        private ActiproSoftware.Wizard.WizardPage SQLDeletePage;
        private ActiproSoftware.Wizard.WizardPage SummaryPage;
        private System.Windows.Forms.Button InsertQBBtn;
        private System.Windows.Forms.Button InsertClearBtn;
        private System.Windows.Forms.Button InsertAutoGenerateBtn;
        private System.Windows.Forms.Label InsertEditBoxDescLbl;
        private System.Windows.Forms.Button InsertParamBTN;
        private System.Windows.Forms.Button UpdateParamBtn;
        private System.Windows.Forms.Button UpdateQBBtn;
        private System.Windows.Forms.Button UpdateClearBtn;
        private System.Windows.Forms.Button DeleteParamBtn;
        private System.Windows.Forms.Button DeleteQBBtn;
        private System.Windows.Forms.Button DeleteClearBtn;
        private System.Windows.Forms.Button UpdateAutoGenerateBtn;
        private SQLISenseCtrl InsertEditBox;
        private SQLISenseCtrl UpdateEditBox;
        private System.Windows.Forms.Label UpdateEditBoxDescLbl;
        private SQLISenseCtrl DeleteEditBox;
        private System.Windows.Forms.Label DeleteEditBoxDescLbl;
        private System.Windows.Forms.Button DeleteAutoGenerateBtn;
        private DB2ConStringEditorWidget m_DB2ConnectionWidget;
        private System.Windows.Forms.ListView SummaryListView;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.Label m_conPageDetailDesc_Label;
        private System.Windows.Forms.Label FinishFinalMessageLbl;
#endregion

		/// <summary>
		/// The components must exist before internalInitialization fills their labels, text and
		/// check states.
		/// </summary>
		public DB2DAWizard(IBM.Data.DB2.DB2DataAdapter da)
		{
			InitializeComponent();

            internalInitialization(da);
		}

        private void MakeACloneOfDB2Parameters( IBM.Data.DB2.DB2Command cmdClone,  IBM.Data.DB2.DB2Command cmd)
        {
            // A command without a parameter collection leaves the target's parameters as they
            // were.
            if ( cmd.Parameters == null )
                return;
            // Clearing first keeps a reused target from ending up with both its old parameters and
            // the copied ones.
            cmdClone.Parameters.Clear();
            DB2Parameter p;

            foreach ( DB2Parameter otherp in cmd.Parameters )
            {
                // Each parameter is rebuilt from its fields, so the copy and the source hold
                // separate parameter objects.
                p = new DB2Parameter( otherp.ParameterName, otherp.DB2Type, 
                    otherp.Size, otherp.Direction, otherp.IsNullable,
                    otherp.Precision, otherp.Scale,
                    otherp.SourceColumn, otherp.SourceVersion, otherp.Value );

                cmdClone.Parameters.Add( p );
            }
        }

        /// <summary>
        /// Returns a new connection carrying the source's connection string and timeout, or null
        /// for a null source or when building the copy fails, after showing the error.
        /// </summary>
        private IBM.Data.DB2.DB2Connection MakeACloneOfDB2Connection( IBM.Data.DB2.DB2Connection con )
        {
            if ( con == null )
                return null;
            try
            {
                DB2Connection clone = new DB2Connection();
                // A connection string the new object rejects is ignored, so the copy is still
                // returned, just without that string.
                try
                {
                    clone.ConnectionString = con.ConnectionString;
                }
                catch ( Exception )
                {
                }
                clone.ConnectionTimeout = con.ConnectionTimeout;
                
                return clone;
            }
            catch ( Exception ex )
            {
                MessageBox.Show( ex.Message, CNLS.loadString( "DB2_GENERAL_ERROR" ) );
                return null;
            }
        }
        
        /// <summary>
        /// Copies text, timeout, type, parameters and updated-row source from src into target and
        /// returns target. With cloneConnection true the target gets its own copy of the
        /// connection; with false it shares src's connection object. Any failure shows a message
        /// and returns null instead of throwing.
        /// </summary>
        private IBM.Data.DB2.DB2Command _transferDB2CommandData( IBM.Data.DB2.DB2Command target, IBM.Data.DB2.DB2Command src, bool cloneConnection)
        {
            try
            {
                target.CommandText = src.CommandText;
                target.CommandTimeout = src.CommandTimeout;
                target.CommandType = src.CommandType;
                if ( cloneConnection )
                    target.Connection = MakeACloneOfDB2Connection(src.Connection);
                else
                    target.Connection = src.Connection;
                MakeACloneOfDB2Parameters( target, src );
                target.UpdatedRowSource = src.UpdatedRowSource;
                return target;

            }
            catch ( Exception ex )
            {
                MessageBox.Show( ex.Message, CNLS.loadString( "DB2_GENERAL_ERROR" ) );
                return null;

            }
        }

        /// <summary>
        /// Null in gives null out, which the command properties then turn into an empty text
        /// command; otherwise a fresh command receives the data with its own cloned connection, so
        /// edits in the wizard never touch the adapter's originals.
        /// </summary>
        private IBM.Data.DB2.DB2Command MakeACloneOfDB2Command(IBM.Data.DB2.DB2Command cmd)
        {
            if (cmd == null) 
                return null;

            IBM.Data.DB2.DB2Command target = new IBM.Data.DB2.DB2Command();
            return _transferDB2CommandData( target, cmd, true);
        }

		/// <summary>
		/// Loads labels, connection and command copies into the pages. Its order matters: labels
		/// (and the checkbox ticks inside them) come first, the copies second, the edit boxes
		/// third, and the dirty flag is reset last.
		/// </summary>
		void internalInitialization(IBM.Data.DB2.DB2DataAdapter da)
		{
            _CNLS.SetControlsImeModeProperty( (System.Windows.Forms.Control)this );
			UserSettingsUtil.setFontForControl( Wizard );

			putUpAllTheLabels();
            m_db2DataDataAdapter = da;
            // Giving the widget the adapter's existing connection lets the connection page open on
            // that connection instead of a blank one.
            if (da.SelectCommand != null && da.SelectCommand.Connection != null)
                m_DB2ConnectionWidget.DB2ConnectionInstance = da.SelectCommand.Connection;

            m_DB2ConnectionWidget.OnDBAliasConnChanged += 
              new DB2ConStringEditorWidget.OnDBAliasConnChangedEvent(On_DBAliasTextChanged);

            // A text SELECT goes through the SQL option page and so starts counting at step 2; the
            // stored procedure branch below lowers this to 1.
            WizardPageStepNumber = 2;

            m_db2Connection = m_DB2ConnectionWidget.DB2ConnectionInstance;
            // The setter turns a null result into an empty text command, so DB2SelectCommand is
            // never null here and checking its CommandType is safe.
            DB2SelectCommand = MakeACloneOfDB2Command(da.SelectCommand);
            // For text commands the other three go through the setters and always end up non-null,
            // so every statement page has a command to edit.
            if ( DB2SelectCommand.CommandType == CommandType.Text )
            {
                DB2UpdateCommand = MakeACloneOfDB2Command(da.UpdateCommand);
                DB2InsertCommand = MakeACloneOfDB2Command(da.InsertCommand);
                DB2DeleteCommand = MakeACloneOfDB2Command(da.DeleteCommand);
            }
            else
            {
                // For a stored procedure the fields are set directly so null copies stay null, and
                // the matching checkbox is cleared; the statement pages after the SELECT page are
                // then skipped because their checkbox is cleared.
                m_db2UpdateCommand = MakeACloneOfDB2Command(da.UpdateCommand);
                m_db2InsertCommand = MakeACloneOfDB2Command(da.InsertCommand);
                m_db2DeleteCommand = MakeACloneOfDB2Command(da.DeleteCommand);
                if ( m_db2InsertCommand == null )
                    GenInsertCheckBox.Checked = false;
                if ( m_db2UpdateCommand == null )
                    GenUpdateCheckBox.Checked = false;
                if ( m_db2DeleteCommand == null )
                    GenDeleteCheckBox.Checked = false;

                WizardPageStepNumber = 1;
                // The parameter dialog button on the SELECT page is hidden for stored procedures.
                SelParamBTN.Visible = false;
            }

            if ( da.SelectCommand != null )
            {
                // Edit boxes are filled only for commands the adapter actually had, so empty
                // placeholder commands show an empty box.
                SelectEditBox.Text = DB2SelectCommand.CommandText;
            }

            if ( da.InsertCommand != null )
                InsertEditBox.Text = DB2InsertCommand.CommandText;
            
            if ( da.UpdateCommand != null )
                UpdateEditBox.Text = da.UpdateCommand.CommandText;

            if ( da.DeleteCommand != null )
                DeleteEditBox.Text = DB2DeleteCommand.CommandText;
            
            // Nine providers, one for the form and one for each page, all pointed at the same help
            // topic below.
            helpProvider1 = new HelpProvider();
            helpProvider2 = new HelpProvider();
            helpProvider3 = new HelpProvider();
            helpProvider4 = new HelpProvider();
            helpProvider5 = new HelpProvider();
            helpProvider6 = new HelpProvider();
            helpProvider7 = new HelpProvider();
            helpProvider8 = new HelpProvider();
            helpProvider9 = new HelpProvider();
            
			// Dynamically set contextual help information to the pages in the Wizard
            _CNLS.RegisterDynamicHelp(helpProvider1,this, "ibmdevurf-DB2DataAdapterConfiguration.htm", "vs.ibmdb.dataadapterconfiguration");
            _CNLS.RegisterDynamicHelp(helpProvider2,startPage, "ibmdevurf-DB2DataAdapterConfiguration.htm", "vs.ibmdb.dataadapterconfiguration");
            _CNLS.RegisterDynamicHelp(helpProvider3,ConnectionPage, "ibmdevurf-DB2DataAdapterConfiguration.htm", "vs.ibmdb.dataadapterconfiguration");
            _CNLS.RegisterDynamicHelp(helpProvider4,SQLOptionPage, "ibmdevurf-DB2DataAdapterConfiguration.htm", "vs.ibmdb.dataadapterconfiguration");
            _CNLS.RegisterDynamicHelp(helpProvider5, SQLSelectPage, "ibmdevurf-DB2DataAdapterConfiguration.htm", "vs.ibmdb.dataadapterconfiguration");
            _CNLS.RegisterDynamicHelp(helpProvider6, SQLDeletePage, "ibmdevurf-DB2DataAdapterConfiguration.htm", "vs.ibmdb.dataadapterconfiguration");
            _CNLS.RegisterDynamicHelp(helpProvider7, SQLInsertPage, "ibmdevurf-DB2DataAdapterConfiguration.htm", "vs.ibmdb.dataadapterconfiguration");
            _CNLS.RegisterDynamicHelp(helpProvider8, SQLUpdatePage, "ibmdevurf-DB2DataAdapterConfiguration.htm", "vs.ibmdb.dataadapterconfiguration");
            _CNLS.RegisterDynamicHelp(helpProvider9, SummaryPage, "ibmdevurf-DB2DataAdapterConfiguration.htm", "vs.ibmdb.dataadapterconfiguration");
            
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            ControlBox = false;
            // Resetting the flag last discards any mark left by filling the SELECT edit box above,
            // so only the user's own edits cause the table mappings to be rebuilt on Finish.
            m_selectDirty = false;
        }

		/// <summary>
		/// Next is enabled only while the alias has at least one non-space character; null, empty
		/// or all-space text disables it.
		/// </summary>
		void On_DBAliasTextChanged(object sender, String dbAliasText)
		{
            if ( dbAliasText == null || dbAliasText.Trim().Length == 0 )
            {
                Wizard.NextButtonEnabled = false;
                return;
            }
            Wizard.NextButtonEnabled = true;
        }

        void takeCareOfTheWelcomePage()
        {
            TitleBarText = CNLS.loadString("NM_DAWIZARD_TITLE");
            WelcomePageIntorLabel.Text = CNLS.loadString( "NMP_DAWIZARD_WELCOME_INTRO" );
            WelcomePageDescription.Text = CNLS.loadString( "NMP_DAWIZARD_WELCOME_DESC" );
            WelcomeClickLabel.Text = CNLS.loadString( "NMP_DAWIZARD_WELCOME_CLICK" );
        }

        void takeCareOfTheConnectionPage()
        {
            ConnectionPage.PageCaption = CNLS.loadString( "NMP_DAWIZARD_CONPAGE_CAPTION" );
            ConnectionPage.PageDescription = CNLS.loadString( "NMP_DAWIZARD_CONPAGE_DESC" );
            ConnectionPage.PageTitleBarText = CNLS.loadString( "NMP_DAWIZARD_CONPAGE_TITLEBAR" );
            m_conPageDetailDesc_Label.Text = CNLS.loadString( "NMP_DAWIZARD_CONPAGE_DETAIL_DESC" );
        }

        void takeCareOfTheSQLOptionPage()
        {
            SQLOptionPage.PageCaption = CNLS.loadString( "NMP_DAWIZARD_SQLOPTPAGE_CAPTION" );
            SQLOptionPage.PageDescription = CNLS.loadString( "NMP_DAWIZARD_SQLOPTPAGE_DESC" );
            SQLOptionPage.PageTitleBarText = CNLS.loadString( "NMP_DAWIZARD_SQLOPTPAGE_TITLEBAR" );

            SQLOptionPageDescDetail.Text = CNLS.loadString( "NMP_DAWIZARD_SQLOPTPAGE_DESC_DETAIL" );
            GenUpdateCheckBox.Text = CNLS.loadString( "NMP_DAWIZARD_SQLOPTPAGE_GENUPDATE" );
            GenInsertCheckBox.Text = CNLS.loadString( "NMP_DAWIZARD_SQLOPTPAGE_GENINSERT" );
            GenDeleteCheckBox.Text = CNLS.loadString( "NMP_DAWIZARD_SQLOPTPAGE_GENDELETE" );
            // All three boxes start ticked; initialization clears some of them afterwards for
            // stored procedures whose adapter lacks that command.
            GenUpdateCheckBox.Checked = true;
            GenInsertCheckBox.Checked = true;
            GenDeleteCheckBox.Checked = true;
        }

        void takeCareOfTheSQLSelectPage()
        {
            SQLSelectPage.PageCaption = CNLS.loadString("NMP_DAWIZARD_SELECTPAGE_CAPTION");
            SQLSelectPage.PageDescription = CNLS.loadString("NMP_DAWIZARD_SELECTPAGE_DESC");
            SQLSelectPage.PageTitleBarText = CNLS.loadString("NMP_DAWIZARD_SELECTPAGE_TITLEBAR");
            SelectEditBoxDescLbl.Text = CNLS.loadString("NMP_DAWIZARD_SELECTPAGE_EDITBOX_DESC_LBL");
            SelectQBBtn.Text = CNLS.loadString("WIZ_QUERY_BUILDER_BTN");
            SelectClearBtn.Text = CNLS.loadString("WIZ_CLEAR_SQL_FIELD_BTN");
            SelParamBTN.Text = CNLS.loadString("NMP_DAWIZARD_DB2PARAM_BTN_LBL");
        }

        void takeCareOfTheSQLInsertPage()
        {
            SQLInsertPage.PageCaption = CNLS.loadString("NMP_DAWIZARD_INSERTPAGE_CAPTION");
            SQLInsertPage.PageDescription = CNLS.loadString("NMP_DAWIZARD_INSERTPAGE_DESC");
            InsertEditBoxDescLbl.Text = CNLS.loadString("NMP_DAWIZARD_INSERTPAGE_EDITBOX_DESC_LBL");
            InsertQBBtn.Text = CNLS.loadString("WIZ_QUERY_BUILDER_BTN");
            InsertClearBtn.Text = CNLS.loadString("WIZ_CLEAR_SQL_FIELD_BTN");
            InsertParamBTN.Text = CNLS.loadString("NMP_DAWIZARD_DB2PARAM_BTN_LBL");
            InsertAutoGenerateBtn.Text = CNLS.loadString("NMP_DAWIZARD_DB2AUTO_GENBTN_LBL");
        }

        void takeCareOfTheSQLUpdatePage()
        {
            SQLUpdatePage.PageCaption = CNLS.loadString("NMP_DAWIZARD_UPDATEPAGE_CAPTION");
            SQLUpdatePage.PageDescription = CNLS.loadString("NMP_DAWIZARD_UPDATEPAGE_DESC");
            UpdateEditBoxDescLbl.Text = CNLS.loadString("NMP_DAWIZARD_UPDATETEPAGE_EDITBOX_DESC_LBL");
            UpdateQBBtn.Text = CNLS.loadString("WIZ_QUERY_BUILDER_BTN");
            UpdateClearBtn.Text = CNLS.loadString("WIZ_CLEAR_SQL_FIELD_BTN");
            UpdateParamBtn.Text = CNLS.loadString("NMP_DAWIZARD_DB2PARAM_BTN_LBL");
            UpdateAutoGenerateBtn.Text = CNLS.loadString("NMP_DAWIZARD_DB2AUTO_GENBTN_LBL");
        }

        void takeCareOfTheSQLDeletePage()
        {
            SQLDeletePage.PageCaption = CNLS.loadString("NMP_DAWIZARD_DELETEPAGE_CAPTION");
            SQLDeletePage.PageDescription = CNLS.loadString("NMP_DAWIZARD_DELETEPAGE_DESC");
            DeleteEditBoxDescLbl.Text = CNLS.loadString("NMP_DAWIZARD_DELETEPAGE_EDITBOX_DESC_LBL");
            DeleteQBBtn.Text = CNLS.loadString("WIZ_QUERY_BUILDER_BTN");
            DeleteClearBtn.Text = CNLS.loadString("WIZ_CLEAR_SQL_FIELD_BTN");
            DeleteParamBtn.Text = CNLS.loadString("NMP_DAWIZARD_DB2PARAM_BTN_LBL");
            DeleteAutoGenerateBtn.Text = CNLS.loadString("NMP_DAWIZARD_DB2AUTO_GENBTN_LBL");
        }

        /// <summary>
        /// Read when a statement page is entered to format its title bar; for example, on a text
        /// SELECT the option page shows step 2, the SELECT page 3 and the INSERT page 4.
        /// </summary>
        int WizardPageStepNumber
        {
            get { return m_pageStepNumber; }
            set { m_pageStepNumber = value; }
        }

        void takeCareOfTheSummaryPage()
        {
            SummaryPage.PageCaption = CNLS.loadString("NMP_DAWIZARD_SUMMARY_CAPTION");
            SummaryPage.PageDescription = CNLS.loadString("NMP_DAWIZARD_SUMMARYPAGE_DESC");
            FinishFinalMessageLbl.Text = CNLS.loadString("NMP_DAWIZARD_SUMMARYPAGE_FIN_MSG_LBL");
            columnHeader1.Text = CNLS.loadString("WIZ_SUMMARY_SETTING_COL");
            columnHeader2.Text = CNLS.loadString("Value");
        }

        /// <summary>
        /// Sets the wizard's button texts and then the text of every page from localized strings;
        /// it runs once from initialization.
        /// </summary>
        void putUpAllTheLabels()
        {
            Wizard.HelpButtonText = CNLS.loadString( "WIZARD_HELP_BUTTON_TEXT" );
            Wizard.NextButtonText = CNLS.loadString( "WIZARD_NEXT_BUTTON_TEXT" );
            Wizard.BackButtonText = CNLS.loadString( "WIZARD_BACK_BUTTON_TEXT" );
            Wizard.FinishButtonText = CNLS.loadString( "WIZARD_FINISH_BUTTON_TEXT" );
            Wizard.CancelButtonText = CNLS.loadString( "WIZARD_CANCEL_BUTTON_TEXT" );

            takeCareOfTheWelcomePage();
            takeCareOfTheConnectionPage();
            takeCareOfTheSQLOptionPage();
            takeCareOfTheSQLSelectPage();
            takeCareOfTheSQLInsertPage();
            takeCareOfTheSQLUpdatePage();
            takeCareOfTheSQLDeletePage();
            takeCareOfTheSummaryPage();
        }

#region Dispose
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
#endregion

#region Main
		/// <summary>
		/// Lets the wizard run on its own with an empty adapter, in which case all four working
		/// commands start as empty text commands.
		/// </summary>
		[STAThread]
		static void Main() 
		{
            DB2DataAdapter da = new DB2DataAdapter();
            Application.Run( new DB2DAWizard(da) );
        }
#endregion

#region Events Overrides
		protected override void OnAfterPageSelect(System.EventArgs e) 
		{
			// Writes the selected page index and caption to the console on every page change.
			Console.WriteLine( "AFTERPAGESELECT: " + Wizard.SelectedIndex.ToString() + ", " + Wizard.SelectedPage.PageCaption );
		}

		protected override void OnBackButtonClick(ActiproSoftware.Wizard.WizardPageCancelEventArgs e) 
        {
		}

		protected override void OnBeforePageSelect(ActiproSoftware.Wizard.WizardPageCancelEventArgs e) 
        {
        }

		/// <summary>
		/// Cancel only closes the form; no working copy is written back into the adapter.
		/// </summary>
		protected override void OnCancelButtonClick(System.EventArgs e) 
		{
			Close();
		}

		protected override void OnHelpButtonClick(System.EventArgs e) 
		{
			// Help failures are swallowed so a missing help viewer or topic cannot break the
			// wizard.
			try
			{
                Help.ShowHelp(this, helpProvider1.HelpNamespace, helpProvider1.GetHelpKeyword(this));
			}
			catch(Exception) 
			{
			}
		}

		protected override void OnLayoutButtons(ActiproSoftware.Wizard.WizardLayoutButtonsEventArgs e) 
        {
        }

		protected override void OnNextButtonClick(ActiproSoftware.Wizard.WizardPageCancelEventArgs e) 
        {
		}
#endregion

        /// <summary>
        /// Replaces null with an empty text command, so after going through this setter the stored
        /// value is never null.
        /// </summary>
        public IBM.Data.DB2.DB2Command DB2SelectCommand
        {
            get { return m_db2SelectCommand; }
            set 
            { 
                if ( value == null )
                {
                    value = new IBM.Data.DB2.DB2Command();
                    value.CommandType = CommandType.Text;
                }
                m_db2SelectCommand = value; 
            }
        }

        public IBM.Data.DB2.DB2Command DB2InsertCommand
        {
            get { return m_db2InsertCommand; }
            set 
            {
                if ( value == null )
                {
                    value = new IBM.Data.DB2.DB2Command();
                    value.CommandType = CommandType.Text;
                }
                m_db2InsertCommand = value; 
            }
        }

        public IBM.Data.DB2.DB2Command DB2UpdateCommand
        {
            get { return m_db2UpdateCommand; }
            set 
            {
                if ( value == null )
                {
                    value = new IBM.Data.DB2.DB2Command();
                    value.CommandType = CommandType.Text;
                }
                m_db2UpdateCommand = value; 
            }
        }

        public IBM.Data.DB2.DB2Command DB2DeleteCommand
        {
            get { return m_db2DeleteCommand; }
            set 
            {
                if ( value == null )
                {
                    value = new IBM.Data.DB2.DB2Command();
                    value.CommandType = CommandType.Text;
                }
                m_db2DeleteCommand = value; 
            }
        }

        /// <summary>
        /// The dialog edits the working command in place; its text is then copied back into the
        /// edit box to show any change.
        /// </summary>
        void SelParamBTN_Click(object sender, System.EventArgs e)
        {
            DB2CommandInputDialog dlg = new DB2CommandInputDialog( DB2SelectCommand );
            dlg.StartPosition = FormStartPosition.CenterParent;
            dlg.ShowDialog(this);
            SelectEditBox.Text = DB2SelectCommand.CommandText;
        }

        /// <summary>
        /// Clears both the box and the command text, so an empty SELECT is kept even if the box
        /// does not report the change.
        /// </summary>
        void SelectClearBtn_Click(object sender, System.EventArgs e)
        {
            SelectEditBox.Text = null;
            DB2SelectCommand.CommandText = null;
        }

        void SelectEditBox_TextChanged(object sender, System.EventArgs e)
        {
            // Keeps the command text in step with the box and marks the SELECT dirty, which is
            // what makes Finish rebuild the table mappings.
            DB2SelectCommand.CommandText = SelectEditBox.Text;
            m_selectDirty = true;
        }

        void SelectQBBtn_Click(object sender, System.EventArgs e)
        {
            // The query builder buttons only report that the builder is not available.
            MessageBox.Show( CNLS.loadString("DB2_QB_NOT_AVAILABLE"), 
                 CNLS.loadString("DB2_GENERAL_ERROR") );            
        }

        /// <summary>
        /// Back from INSERT always lands on index 3, the SELECT page, since INSERT is reached only
        /// from it.
        /// </summary>
        void SQLInsertPage_BackButtonClick(object sender, ActiproSoftware.Wizard.WizardPageCancelEventArgs e)
        {
            WizardPageStepNumber--;
            Wizard.SelectedIndex = 3;
            // Cancelling stops the wizard's own navigation, so the index chosen here is the one
            // shown; every next and back handler below ends the same way.
            e.Cancel = true;
        }

        /// <summary>
        /// Stored procedures skip the SQL option page (index 2) and go straight to the SELECT page
        /// (index 3); both paths restart the step count at 2.
        /// </summary>
        void SQLConnectionPage_NextButtonClick(object sender, ActiproSoftware.Wizard.WizardPageCancelEventArgs e)
        {
            WizardPageStepNumber = 2;
            if ( DB2SelectCommand.CommandType == CommandType.StoredProcedure )
            {
                Wizard.SelectedIndex = 3;
            }
            else
            {
                Wizard.SelectedIndex = 2;
            }

            e.Cancel = true;
        }

        /// <summary>
        /// Loads the command into a temporary parameter widget and asks whether its parameter count
        /// matches the SQL; only the true or false answer is used, and the other values it returns
        /// are dropped.
        /// </summary>
        bool checkAndMakeSureNumParamsAreOk(DB2Command cmd)
        {
            string sql = cmd.CommandText;
            int missedParam;
            DB2ParameterWidget parameterWidget = new DB2ParameterWidget();
            parameterWidget.UpdateTheWidgetWithDB2Command(cmd);
            SortedList orphanSortedList;

            if ( ! parameterWidget.CheckIfNumberOfParamsAreOk( out missedParam, ref sql, out orphanSortedList, cmd.CommandType ) )
                return false;
            return true;
        }

        /// <summary>
        /// A command whose parameters do not match keeps the user on the INSERT page.
        /// </summary>
        void SQLInsertPage_NextButtonClick(object sender, ActiproSoftware.Wizard.WizardPageCancelEventArgs e)
        {
            if ( ! checkAndMakeSureNumParamsAreOk(DB2InsertCommand) )
            {
                e.Cancel = true;
                return;
            }
            
            WizardPageStepNumber++;
            e.Cancel = true;
            // Next goes to the first later page whose checkbox is ticked: UPDATE (5), then DELETE
            // (6), else the summary (7).
            if ( GenUpdateCheckBox.Checked )
                Wizard.SelectedIndex = 5;
            else
                if ( GenDeleteCheckBox.Checked )
                    Wizard.SelectedIndex = 6;
                else
                    Wizard.SelectedIndex = 7;
        }

        /// <summary>
        /// Each statement page sets Next as the default button on entry and puts the current step
        /// number into its title bar.
        /// </summary>
        void SQLDeletePage_Enter(object sender, System.EventArgs e)
        {
            Wizard.FormAcceptButton = ActiproSoftware.Wizard.WizardAcceptButtonDefault.NextButton;
            string[] pageNum = { WizardPageStepNumber.ToString() };
            SQLDeletePage.PageTitleBarText = CNLS.loadString("NMP_DAWIZARD_STEP_TITLEBAR", pageNum);
        }

        void Wizard_Enter(object sender, System.EventArgs e)
        {
        }

        void SQLUpdatePage_Enter(object sender, System.EventArgs e)
        {
            Wizard.FormAcceptButton = ActiproSoftware.Wizard.WizardAcceptButtonDefault.NextButton;
            string[] pageNum = { WizardPageStepNumber.ToString() };
            SQLUpdatePage.PageTitleBarText = CNLS.loadString("NMP_DAWIZARD_STEP_TITLEBAR", pageNum);
        }

        void SQLSelectPage_Enter(object sender, System.EventArgs e)
        {
            Wizard.FormAcceptButton = ActiproSoftware.Wizard.WizardAcceptButtonDefault.NextButton;
            string[] pageNum = { WizardPageStepNumber.ToString() };
            SQLSelectPage.PageTitleBarText = CNLS.loadString("NMP_DAWIZARD_STEP_TITLEBAR", pageNum);
        }

        void SQLInsertPage_Enter(object sender, System.EventArgs e)
        {
            Wizard.FormAcceptButton = ActiproSoftware.Wizard.WizardAcceptButtonDefault.NextButton;
            string[] pageNum = { WizardPageStepNumber.ToString() };
            SQLInsertPage.PageTitleBarText = CNLS.loadString("NMP_DAWIZARD_STEP_TITLEBAR", pageNum);
        }

        /// <summary>
        /// Same check as INSERT, then on to DELETE (6) when ticked, else straight to the summary
        /// (7).
        /// </summary>
        void SQLUpdatePage_NextButtonClick(object sender, ActiproSoftware.Wizard.WizardPageCancelEventArgs e)
        {
            if ( ! checkAndMakeSureNumParamsAreOk( DB2UpdateCommand ) )
            {
                e.Cancel = true;
                return;
            }
            WizardPageStepNumber++;
            e.Cancel = true;
            if ( GenDeleteCheckBox.Checked )
                Wizard.SelectedIndex = 6;
            else
                Wizard.SelectedIndex = 7;
        }

        /// <summary>
        /// Back goes to INSERT (4) if it is ticked, else to SELECT (3).
        /// </summary>
        void SQLUpdatePage_BackButtonClick(object sender, ActiproSoftware.Wizard.WizardPageCancelEventArgs e)
        {
            WizardPageStepNumber--;
            e.Cancel = true;
            if ( GenInsertCheckBox.Checked )
                Wizard.SelectedIndex = 4;
            else
                Wizard.SelectedIndex = 3;
        }

        /// <summary>
        /// Only text SELECTs are checked for parameter counts; a stored procedure passes straight
        /// on.
        /// </summary>
        void SQLSelectPage_NextButtonClick(object sender, ActiproSoftware.Wizard.WizardPageCancelEventArgs e)
        {
            if ( DB2SelectCommand.CommandType == CommandType.Text )
            {
                if (! checkAndMakeSureNumParamsAreOk( DB2SelectCommand ) )
                { 
                    e.Cancel = true;
                    return;
                }
            }
            WizardPageStepNumber++;

            e.Cancel = true;
            // Picks the first ticked statement page after SELECT; with all three cleared the
            // wizard jumps to the summary at index 7.
            if ( GenInsertCheckBox.Checked )
                Wizard.SelectedIndex = 4;
            else
                if ( GenUpdateCheckBox.Checked )
                    Wizard.SelectedIndex = 5;
                else
                    if ( GenDeleteCheckBox.Checked )
                        Wizard.SelectedIndex = 6;
                    else
                        Wizard.SelectedIndex = 7;
        }

        /// <summary>
        /// Mirrors the connection page's next step: a stored procedure returns to the connection
        /// page (1) at step 1, text returns to the option page (2) at step 2.
        /// </summary>
        void SQLSelectPage_BackButtonClick(object sender, ActiproSoftware.Wizard.WizardPageCancelEventArgs e)
        {
            if ( DB2SelectCommand.CommandType == CommandType.StoredProcedure )
            {
                WizardPageStepNumber = 1;
                Wizard.SelectedIndex = 1;
            }
            else
            {
                WizardPageStepNumber = 2;
                Wizard.SelectedIndex = 2;
            }
            e.Cancel = true;
        }

        void SQLDeletePage_BackButtonClick(object sender, ActiproSoftware.Wizard.WizardPageCancelEventArgs e)
        {
            WizardPageStepNumber--;
            e.Cancel = true;
            // Back from DELETE prefers UPDATE, then INSERT, then SELECT, the reverse of the
            // forward order.
            if ( GenUpdateCheckBox.Checked )
                Wizard.SelectedIndex = 5;
            else
                if ( GenInsertCheckBox.Checked )
                    Wizard.SelectedIndex = 4;
                else
                    Wizard.SelectedIndex = 3;
        }

        void SummaryPage_BackButtonClick(object sender, ActiproSoftware.Wizard.WizardPageCancelEventArgs e)
        {
            WizardPageStepNumber--;
            e.Cancel = true;
            // Back from the summary goes to the last ticked statement page; for example, with only
            // INSERT ticked it returns to index 4.
            if ( GenDeleteCheckBox.Checked )
                Wizard.SelectedIndex = 6;
            else
                if ( GenUpdateCheckBox.Checked )
                    Wizard.SelectedIndex = 5;
                else
                    if ( GenInsertCheckBox.Checked )
                        Wizard.SelectedIndex = 4;
                    else
                        Wizard.SelectedIndex = 3;
        }

        /// <summary>
        /// DELETE is the last statement page, so a valid command always goes on to the summary.
        /// </summary>
        void SQLDeletePage_NextButtonClick(object sender, ActiproSoftware.Wizard.WizardPageCancelEventArgs e)
        {
            if ( !checkAndMakeSureNumParamsAreOk( DB2DeleteCommand ) )
            {
                e.Cancel = true;
                return;
            }

            e.Cancel = true;
            WizardPageStepNumber++;
            Wizard.SelectedIndex = 7;
        }

        void InsertClearBtn_Click(object sender, System.EventArgs e)
        {
            InsertEditBox.Text = null;
            DB2InsertCommand.CommandText = null;
        }

        void InsertQBBtn_Click(object sender, System.EventArgs e)
        {
            MessageBox.Show( CNLS.loadString("DB2_QB_NOT_AVAILABLE"), 
                CNLS.loadString("DB2_GENERAL_ERROR") );            
        }

        void InsertParamBTN_Click(object sender, System.EventArgs e)
        {
            DB2CommandInputDialog dlg = new DB2CommandInputDialog( DB2InsertCommand );
            dlg.StartPosition = FormStartPosition.CenterParent;
            dlg.ShowDialog(this);
            InsertEditBox.Text = DB2InsertCommand.CommandText;
        }

        /// <summary>
        /// The INSERT, UPDATE and DELETE boxes write straight into their commands but, unlike the
        /// SELECT box, do not mark anything dirty.
        /// </summary>
        void InsertEditBox_TextChanged(object sender, System.EventArgs e)
        {
            DB2InsertCommand.CommandText = InsertEditBox.Text;
        }

        void UpdateEditBox_TextChanged(object sender, System.EventArgs e)
        {
            DB2UpdateCommand.CommandText = UpdateEditBox.Text;
        }

        void UpdateClearBtn_Click(object sender, System.EventArgs e)
        {
            UpdateEditBox.Text = null;
            DB2UpdateCommand.CommandText = null;
        }

        void UpdateQBBtn_Click(object sender, System.EventArgs e)
        {
            MessageBox.Show( CNLS.loadString("DB2_QB_NOT_AVAILABLE"), 
                CNLS.loadString("DB2_GENERAL_ERROR") );            
        }

        void UpdateParamBtn_Click(object sender, System.EventArgs e)
        {
            DB2CommandInputDialog dlg = new DB2CommandInputDialog( DB2UpdateCommand );
            dlg.StartPosition = FormStartPosition.CenterParent;
            dlg.ShowDialog(this);
            UpdateEditBox.Text = DB2UpdateCommand.CommandText;
        }

        void DeleteEditBox_TextChanged(object sender, System.EventArgs e)
        {
            DB2DeleteCommand.CommandText = DeleteEditBox.Text;
        }

        void DeleteClearBtn_Click(object sender, System.EventArgs e)
        {
            DeleteEditBox.Text = null;
            DB2DeleteCommand.CommandText = null;
        }

        void DeleteQBBtn_Click(object sender, System.EventArgs e)
        {
            MessageBox.Show( CNLS.loadString("DB2_QB_NOT_AVAILABLE"), 
                CNLS.loadString("DB2_GENERAL_ERROR") );            
        }

        void DeleteParamBtn_Click(object sender, System.EventArgs e)
        {
            DB2CommandInputDialog dlg = new DB2CommandInputDialog( DB2DeleteCommand );
            dlg.StartPosition = FormStartPosition.CenterParent;
            dlg.ShowDialog(this);
            DeleteEditBox.Text = DB2DeleteCommand.CommandText;
        }

        /// <summary>
        /// The summary is rebuilt on every entry, so it shows the current checkbox states; the
        /// SELECT row always reads yes.
        /// </summary>
        void SummaryPage_Enter(object sender, System.EventArgs e)
        {
            Wizard.FormAcceptButton = ActiproSoftware.Wizard.WizardAcceptButtonDefault.FinishButton;
            SummaryPage.PageTitleBarText = CNLS.loadString("WIZ_PAGE5_TITLE_BAR");

            if (SummaryListView.Items != null)
                SummaryListView.Items.Clear();
            populateTheListView(SummaryListView, CNLS.loadString("NMP_DAWIZARD_SQLOPTPAGE_GENSELECT"), CNLS.loadString("NMP_YES_LBL"));
            string val;
            if ( GenInsertCheckBox.Checked )
            {
                val = CNLS.loadString("NMP_YES_LBL");
            }
            else
            {
                val = CNLS.loadString("NMP_NO_LBL");
            }
            populateTheListView(SummaryListView, CNLS.loadString("NMP_DAWIZARD_SQLOPTPAGE_GENINSERT"), val);

            if ( GenUpdateCheckBox.Checked )
            {
                val = CNLS.loadString("NMP_YES_LBL");
            }
            else
            {
                val = CNLS.loadString("NMP_NO_LBL");
            }
            populateTheListView(SummaryListView, CNLS.loadString("NMP_DAWIZARD_SQLOPTPAGE_GENUPDATE"), val);
            if ( GenDeleteCheckBox.Checked )
            {
                val = CNLS.loadString("NMP_YES_LBL");
            }
            else
            {
                val = CNLS.loadString("NMP_NO_LBL");
            }
            populateTheListView(SummaryListView, CNLS.loadString("NMP_DAWIZARD_SQLOPTPAGE_GENDELETE"), val);
        }

        /// <summary>
        /// Adds one row with the setting in the first column and its value in the second.
        /// </summary>
        void populateTheListView(ListView lv, string attr, string val)
        {
            string[] lines = {attr, val};
            ListViewItem li = new ListViewItem(lines);
            lv.Items.Add(li);
        }

        /// <summary>
        /// A null connection adds nothing; a connection without a string is added directly;
        /// otherwise it is added only if no equal connection is already in the component tray.
        /// </summary>
        void addConnectionToTheCodeGenModel(IBMVSCodeBridge vsCodeBridge)
        {
            if ( m_db2Connection == null )
            {
                return;
            }
            if ( m_db2Connection.ConnectionString == null )
            {
                vsCodeBridge.AddToTheComponentTray( m_db2Connection, IBMDB2CodeGenCore.DB2_DEFAULT_CONNECTION_NAME );
            }
            else
            {
                if ( vsCodeBridge.ComponentExistsOnTheComponentTray( m_db2Connection.GetType(),
                                             new IBMVSCodeBridge.ComponentComparer( this.areDB2ConnectionsTheSame ) ) != null )
                    return;
                vsCodeBridge.AddToTheComponentTray( m_db2Connection, IBMDB2CodeGenCore.DB2_DEFAULT_CONNECTION_NAME );
            }
        }

        /// <summary>
        /// Used as the tray comparer; any failure, such as a component without a site or one that
        /// is not a DB2 connection, counts as not the same.
        /// </summary>
        bool areDB2ConnectionsTheSame(IComponent c)
        {
            try
            {
                DB2Connection ot = (DB2Connection)c.Site.Component;
                return IBMDB2CodeGenCore.Compare2DB2Connections( m_db2Connection, ot );
            }
            catch ( Exception )
            {
            }
            return false;
        }

        /// <summary>
        /// Moves one working command into the adapter slot and returns what the slot should hold.
        /// An empty slot takes the working command itself, which is added to the tray under the
        /// given name. A null working command disposes the slot's old command and empties the slot.
        /// Otherwise the data is copied into the existing command, which shares the working
        /// command's connection, and the working command is added to the tray and disposed.
        /// </summary>
        IBM.Data.DB2.DB2Command tfansferTheData(IBM.Data.DB2.DB2Command daCommand, IBM.Data.DB2.DB2Command cmd, IBMVSCodeBridge vsCodeBridge, string name )
        {
            if ( daCommand == null )
            {
                if ( cmd != null && vsCodeBridge != null )
                    vsCodeBridge.AddToTheComponentTray( cmd, name );
                return cmd;
            }

            if ( cmd == null )
            {
                daCommand.Dispose();
                return null;
            }
            // False shares the connection instead of cloning it, so the adapter's command ends up
            // on the connection set on Finish.
            daCommand = _transferDB2CommandData( daCommand, cmd, false );

            if ( vsCodeBridge != null )
            {
                vsCodeBridge.AddToTheComponentTray( cmd );
                cmd.Dispose();
            }
            return daCommand;
        }

        protected override void OnFinishButtonClick(System.EventArgs e) 
		{
            try
            {
                // Pointing every working command at the one connection before the transfer makes
                // all four adapter commands share it.
                DB2SelectCommand.Connection = m_db2Connection;
                if ( DB2InsertCommand != null )
                    DB2InsertCommand.Connection = m_db2Connection;
                if ( DB2UpdateCommand != null )
                    DB2UpdateCommand.Connection = m_db2Connection;
                if ( DB2DeleteCommand != null )
                    DB2DeleteCommand.Connection = m_db2Connection;

                IBMVSCodeBridge vsCodeBridge = Utilities.GetTheVSCodeGenBridgeInstance();
                if ( vsCodeBridge != null )
                    addConnectionToTheCodeGenModel( vsCodeBridge );

                if ( vsCodeBridge != null )
                    vsCodeBridge.AddService( typeof(IBM.Data.DB2.DB2DataAdapter), m_db2DataDataAdapter );

                try
                {
                    if ( vsCodeBridge != null )
                        vsCodeBridge.AddToTheComponentTray( m_db2DataDataAdapter );
                    m_db2DataDataAdapter.SelectCommand = tfansferTheData( m_db2DataDataAdapter.SelectCommand, DB2SelectCommand, vsCodeBridge, IBMDB2CodeGenCore.DEFAULT_SELECT_VAR_NAME );
                    m_db2DataDataAdapter.UpdateCommand = tfansferTheData( m_db2DataDataAdapter.UpdateCommand, DB2UpdateCommand, vsCodeBridge, IBMDB2CodeGenCore.DEFAULT_UPDATE_VAR_NAME );
                    m_db2DataDataAdapter.DeleteCommand = tfansferTheData( m_db2DataDataAdapter.DeleteCommand, DB2DeleteCommand, vsCodeBridge, IBMDB2CodeGenCore.DEFAULT_DELETE_VAR_NAME );
                    m_db2DataDataAdapter.InsertCommand = tfansferTheData( m_db2DataDataAdapter.InsertCommand, DB2InsertCommand, vsCodeBridge, IBMDB2CodeGenCore.DEFAULT_INSERT_VAR_NAME );
                }
                finally
                {
                    if ( vsCodeBridge != null )
                        vsCodeBridge.RemoveService(typeof(IBM.Data.DB2.DB2DataAdapter));
                }

                // The mappings are rebuilt only when the SELECT text was edited, and only after
                // the adapter holds the new SELECT.
                if ( m_selectDirty )
                    createTheTableMapping();
            }
            catch ( Exception ex )
            {
                MessageBox.Show( ex.Message, CNLS.loadString("DB2_GENERAL_ERROR"));
            }
            // The form closes whether or not Finish succeeded; any error has already been shown.
            Close();
		}

        /// <summary>
        /// Rebuilds the adapter's table mappings from the tables named in its SELECT. It returns
        /// without change when the SELECT, its text, or its connection string is null or the text
        /// is blank, or when no table name is found.
        /// </summary>
        void createTheTableMapping()
        {
            if ( m_db2DataDataAdapter.SelectCommand == null )
                return;
            if ( m_db2DataDataAdapter.SelectCommand.CommandText == null )
                return;
            if ( m_db2DataDataAdapter.SelectCommand.CommandText.Trim().Length == 0 )
                return;
            string conStr = m_db2DataDataAdapter.SelectCommand.Connection.ConnectionString;
            if ( conStr == null )
                return;
            string dbName, userId, pwd;
            // The parsed database name, user id and password are what the metadata query below
            // connects with.
            Utilities.ParseTheConnectionString( conStr, out dbName, out userId, out pwd );
            ArrayList tblArr = getTheTableName( m_db2DataDataAdapter.SelectCommand.CommandText );
            if ( tblArr == null || tblArr.Count == 0 )
                return;

            try
            {
                // The old mappings are cleared before any metadata is read, so a metadata failure
                // for any table leaves the adapter with no mappings at all.
                m_db2DataDataAdapter.TableMappings.Clear();

                DataTableMapping[] tableMappings = new DataTableMapping[tblArr.Count];

                for ( int i = 0; i < tblArr.Count; i++ )
                {
                    string tblName = (string)tblArr[i];
                    // Asks for at most one row, only to learn the table's column names and types.
                    string selECmd = "SELECT * from " + tblName + " fetch first 1 row only optimize for 1 row";
                    ArrayList colNameArr = null;
                    ArrayList colTypesArr = null;
                    string errorMsg;
                    if (!DbUtil.GetColumnMetaDataInfo(dbName, userId, pwd, selECmd, out colNameArr, out colTypesArr, out errorMsg))
                    {
                        MessageBox.Show(errorMsg, CNLS.loadString("DB2_GENERAL_ERROR"));
                        return;
                    }
                    DataColumnMapping[] colMapArray = new DataColumnMapping[colNameArr.Count];
                    int j;
                    string colName;
                    for (j = 0; j < colTypesArr.Count; j++)
                    {
                        colName = (string)colNameArr[j];
                        // Each column maps to a data set column of the same name.
                        colMapArray[j] = new DataColumnMapping(colName, colName);
                    }

                    string strMapTypeName;
                    // One table gets the source name "Table"; several get "Table_1", "Table_2" and
                    // so on in the order they appear in the SELECT.
                    if (tblArr.Count > 1)
                        strMapTypeName = "Table_" + (i + 1);
                    else
                        strMapTypeName = "Table";

                    // Cuts at the first period, dropping the schema; for example "MYSCHEMA.orders"
                    // becomes "orders".
                    int lastPeriod = tblName.IndexOf(".");
                    if (lastPeriod != -1)
                    {
                        tblName = tblName.Substring(lastPeriod + 1);
                    }

                    if (!tblName.StartsWith("\""))
                    {
                        // Unquoted names are trimmed and uppercased, so "orders" becomes "ORDERS";
                        // a quoted name keeps its case without the quotes, so "\"Orders\"" becomes
                        // "Orders".
                        tblName = tblName.Trim().ToUpper();
                    }
                    else
                    {
                        // Drop off the first and last quotation mark:
                        tblName = tblName.Substring(1, tblName.Length - 2);
                    }

                    tableMappings[i] = new DataTableMapping(strMapTypeName, tblName, colMapArray);
                }

                // The mappings are added together only after every table was read.
                m_db2DataDataAdapter.TableMappings.AddRange(tableMappings);
            }
            catch ( Exception ex )
            {
                MessageBox.Show( ex.Message, CNLS.loadString("DB2_GENERAL_ERROR") );
            }
        }

        /// <summary>
        /// Returns the distinct table names listed after the first "FROM" (searched without regard
        /// to case) in a trimmed and stripped copy of the statement, null when there is no "FROM",
        /// and possibly an empty list.
        /// </summary>
        ArrayList getTheTableName( string sqlStatement )
        {
            string fixedStmt = sqlStatement.Trim();
            fixedStmt = Utilities.StripOutTheExtraStuffAfterSQLFromTable( fixedStmt );

            int idxFrom = fixedStmt.ToUpper().IndexOf( "FROM" );
            if ( idxFrom == -1 )
                return null;
            ArrayList tableNameArr = new ArrayList();
            // Scanning starts just past the four letters of FROM.
            int curIdx = idxFrom+4;
            string tbl=null;
            while ( curIdx < fixedStmt.Length )
            {
                // For a stripped statement "SELECT * FROM A, B", the first call returns "A" and
                // the index right after it; the comma search then moves past the comma and the
                // next call returns "B".
                curIdx = _getTheTableName( fixedStmt, curIdx, out tbl );
                if ( tbl == null )
                    return tableNameArr;
                // A repeated name is not added again; scanning goes on from the index just past
                // it.
                if ( ! tableNameArr.Contains( tbl ) )
                {
                    tableNameArr.Add( tbl );
                    if ( curIdx < fixedStmt.Length )
                    {
                        int idxComma = fixedStmt.IndexOf( ",", curIdx );
                        // With no comma after a table, no further tables are read.
                        if ( idxComma == -1 )
                            return tableNameArr;
                        curIdx = idxComma+1;
                    }
                }
            }

            return tableNameArr;
        }

        /// <summary>
        /// Skips spaces and commas from startChar, then takes the token up to the next space or
        /// comma outside double quotes, keeping any quote characters. It returns the index just past
        /// the token. For sql " A, B", startChar 0 gives "A" and 2; a call from 3 gives "B" and 5.
        /// </summary>
        int _getTheTableName( string sql, int startChar, out string tblName )
        {
            const char QUOTE = '"';
            const char SPACE = ' ';
            const char COMMA = ',';

            tblName = null;
            if ( startChar >= sql.Length )
                return sql.Length;

            string tmpSql = sql.Substring( startChar );

            // scan through spaces/commas
            bool isDblQuotes = false;
            // After this loop prevChar holds the first character that is not a space or comma,
            // which tells whether the name opens with a quote.
            char prevChar=' ';
            foreach ( char c in tmpSql )
            {
                prevChar = c;
                if ( c == SPACE || c == COMMA )
                    startChar++;
                else
                    break;
            }

            if ( prevChar == QUOTE )
                isDblQuotes = true;

            tmpSql = sql.Substring( startChar );

            int i = 0;
            foreach ( char c in tmpSql )
            {
                if ( isDblQuotes == false )
                {
                    if ( c != SPACE && c != COMMA )
                    {
                        // A quote inside an unquoted name switches to quoted mode, so spaces after
                        // it become part of the name until the closing quote.
                        if ( c == QUOTE )
                            isDblQuotes= true;
                        i++;
                    }
                    else
                    {
                        break;
                    }
                }
                else // isDblQuotes == true
                {
                    // The opening quote sits at i equal to 0 and so cannot close the name; for
                    // "\"My Tab\" x" the token taken is "\"My Tab\"".
                    if ( c == QUOTE && i > 0 )
                        isDblQuotes = false;
                    i++;
                }
            }

            // The returned name keeps its quotes; they are removed later when the table mapping is
            // built.
            tblName = sql.Substring( startChar, i );
            return startChar+i;
        }

        /// <summary>
        /// Ticking gives the page a fresh empty text command through the setter; clearing sets the
        /// field to null so no INSERT command reaches the adapter. The UPDATE and DELETE handlers
        /// below work the same way.
        /// </summary>
        void GenInsertCheckBox_CheckedChanged(object sender, System.EventArgs e)
        {
            if (GenInsertCheckBox.Checked )
                DB2InsertCommand = null;
            else
                m_db2InsertCommand = null;
        }

        void GenUpdateCheckBox_CheckedChanged(object sender, System.EventArgs e)
        {
            if ( GenUpdateCheckBox.Checked )
                DB2UpdateCommand = null;
            else
                m_db2UpdateCommand = null;
        }

        void GenDeleteCheckBox_CheckedChanged(object sender, System.EventArgs e)
        {
            if ( GenDeleteCheckBox.Checked )
                DB2DeleteCommand = null;
            else
                m_db2DeleteCommand = null;
        }

        /// <summary>
        /// Builds a temporary adapter with the current SELECT text on the wizard's connection and
        /// wraps it in a command builder, which derives the INSERT, UPDATE and DELETE text from
        /// that SELECT. It returns false, after a message, when there is no connection or
        /// connection string or when building fails.
        /// </summary>
        bool generateSQLFromSelectStatement()
        {
            try
            {
                m_db2CommandBuilder = null;
                if (m_db2Connection == null || m_db2Connection.ConnectionString == null)
                {
                    MessageBox.Show( CNLS.loadString("NMP_DAWIZARD_NO_GEN_SQLSTMNT"), CNLS.loadString("NMP_DAWIZARD_NO_AUTO_GEN"));
                    return false;
                }
                IBM.Data.DB2.DB2DataAdapter da = new DB2DataAdapter();
                da.SelectCommand = new DB2Command(DB2SelectCommand.CommandText, m_db2Connection);
                m_db2CommandBuilder = new DB2CommandBuilder(da);
                return true;
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, CNLS.loadString("DB2_GENERAL_ERROR"));
                return false;
            }
        }

        /// <summary>
        /// Puts the generated INSERT text into the edit box, from where the box's text handler
        /// copies it into the command; the wait cursor is restored on every path.
        /// </summary>
        void InsertAutoGenerateBtn_Click(object sender, System.EventArgs e)
        {
            Cursor origCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;

            if ( ! generateSQLFromSelectStatement() )
            {
                Cursor.Current = origCursor;
                return;
            }

            try
            {
                IBM.Data.DB2.DB2Command cmd = m_db2CommandBuilder.GetInsertCommand();
                if ( cmd != null )
                    InsertEditBox.Text = cmd.CommandText;
                Cursor.Current = origCursor;

            }
            catch ( Exception ex )
            {
                Cursor.Current = origCursor;
                MessageBox.Show( ex.Message, CNLS.loadString("DB2_GENERAL_ERROR") );
            }


        }

        void UpdateAutoGenerateBtn_Click(object sender, System.EventArgs e)
        {
            Cursor origCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;

            if ( ! generateSQLFromSelectStatement() )
            {
                Cursor.Current = origCursor;
                return;
            }

            try
            {
                IBM.Data.DB2.DB2Command cmd = m_db2CommandBuilder.GetUpdateCommand();
                if ( cmd != null )
                    UpdateEditBox.Text = cmd.CommandText;
                Cursor.Current = origCursor;

            }
            catch ( Exception ex )
            {
                Cursor.Current = origCursor;
                MessageBox.Show( ex.Message, CNLS.loadString("DB2_GENERAL_ERROR") );
            }
        }
        
        void DeleteAutoGenerateBtn_Click(object sender, System.EventArgs e)
        {
            Cursor origCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;

            if ( ! generateSQLFromSelectStatement() )
            {
                Cursor.Current = origCursor;
                return;
            }

            try
            {
                IBM.Data.DB2.DB2Command cmd = m_db2CommandBuilder.GetDeleteCommand();
                if ( cmd != null )
                    DeleteEditBox.Text = cmd.CommandText;
                Cursor.Current = origCursor;

            }
            catch ( Exception ex )
            {
                Cursor.Current = origCursor;
                MessageBox.Show( ex.Message, CNLS.loadString("DB2_GENERAL_ERROR") );
            }
        }

        void SQLOptionPage_NextButtonClick(object sender, ActiproSoftware.Wizard.WizardPageCancelEventArgs e)
        {
            // The SELECT page that follows shows step 3.
            WizardPageStepNumber = 3;
        }

        void SQLOptionPage_Enter(object sender, System.EventArgs e)
        {
            // A connection without a name gets a generated one, and a string is composed and
            // pushed into the connection instance, so the later pages have a connection string to
            // work with.
            if (m_DB2ConnectionWidget.ConnectionName == null || m_DB2ConnectionWidget.ConnectionName.Trim().Length == 0)
            {
                m_DB2ConnectionWidget.ConnectionName = m_DB2ConnectionWidget.GenerateTheConnectionName();
                m_DB2ConnectionWidget.ConnectionString = m_DB2ConnectionWidget.ComposeTheConnectionString();
                m_DB2ConnectionWidget.DB2ConnectionInstance.ConnectionString = m_DB2ConnectionWidget.ConnectionString;
            }

            Wizard.FormAcceptButton = ActiproSoftware.Wizard.WizardAcceptButtonDefault.NextButton;
            string[] pageNum = { WizardPageStepNumber.ToString() };
            SQLOptionPage.PageTitleBarText = CNLS.loadString("NMP_DAWIZARD_STEP_TITLEBAR", pageNum);
        }

        /// <summary>
        /// Applies the same rule as a change of alias, so returning to this page with a blank alias
        /// disables Next again.
        /// </summary>
        void ConnectionPage_Enter(object sender, System.EventArgs e)
        {
            String detailedString = m_DB2ConnectionWidget.DBAlias;
            if ( detailedString == null || detailedString.Trim().Length == 0 )
            {
                Wizard.NextButtonEnabled = false;
                return;
            }
            Wizard.NextButtonEnabled = true;
        }
    }
}
