/*
 * Runs a multi-page wizard that collects the definition of a stored procedure: its names, SQL
 * statements, parameters, code-fragment files, DDL script header and trailer, and a summary. Every
 * edit is pushed at once into a VSSPManager, which holds the model. On Finish the wizard asks that
 * manager for the generated code and XML. Each constructor runs InitializeComponent, then
 * BaseGUIInitialization, which builds the manager through the overridable CreateAManager, then
 * PostBaseGUIInitialization, which needs that manager. m_currentParam and m_currentSQL mark the
 * items shown in the detail group boxes, and one reentry flag is shared by both fill routines.
 * SetUpTheWizard can reload the whole state from XML once construction is done.
 */
namespace IBM.Data.Tools.db2vwiz.sp.gui
{
	using System;
	using System.Drawing;
	using System.Collections;
	using System.ComponentModel;
	using System.Windows.Forms;
	using IBM.Data.Tools.db2vwiz.sp.nongui;
	using System.Xml;
	using IBM.Data.Tools.db2vcmui.nongui;
	using IBM.Data.Tools.db2vcmui.gui;
	using System.Runtime.InteropServices;
	using System.Runtime.CompilerServices;
	using IBM.Data.Tools.db2vutlx;
	using IBM.Data.Tools.db2vcmui.eventargs;
	using IBM.Data.Tools.db2vcmui.nongui.utilities;
	using IBM.Data.Tools.db2vcxml;
	using ActiproSoftware.Wizard;
	using IBM.Data.DB2;

	/// <summary>
	/// Summary description for VSSPGUI.
	/// </summary>
	[GuidAttribute("CE16A0D6-FDEF-46d8-8F7F-1B7D73926543")]
	public partial class VSStoredProcWizard : WizardDialogForm
	{
		protected ActiproSoftware.Wizard.WizardWelcomePage WelcomePage;
		protected ActiproSoftware.Wizard.WizardPage NamePage;
		protected ActiproSoftware.Wizard.WizardPage SQLPage;
		protected System.Windows.Forms.Label CommentLabel;
		private System.Windows.Forms.TextBox NameTextField;
		protected System.Windows.Forms.TextBox CommentTextField;
		protected ActiproSoftware.Wizard.WizardPage ParametersPage;
		protected ActiproSoftware.Wizard.WizardPage SummaryPage;
		private System.Windows.Forms.TextBox SpecificNameTextField;
		private System.Windows.Forms.TextBox SchemaNameTextField;
		private System.Windows.Forms.ListView SummaryListView;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.Label SpecificNameLabel;
		private System.Windows.Forms.Label SchemaNameLabel;
		private System.Windows.Forms.GroupBox ParamParameterGroupBox;
		protected System.Windows.Forms.TextBox ParamNameField;
		private System.Windows.Forms.Label ParamNameLabel;
		protected System.Windows.Forms.GroupBox SQLDetailGroupBox;
		protected System.Windows.Forms.TextBox SQLNameField;
		private System.Windows.Forms.Label SQLNameLabel;
		protected System.Windows.Forms.Label SQLStatementLabel;
		protected System.Windows.Forms.Button SQLQueryBuilderButton;
		protected System.Windows.Forms.Button SQLClearSQLFieldButton;
		private System.Windows.Forms.GroupBox StoredProcGeneralOptionGroupBox;
		private System.Windows.Forms.Button HeaderFragmentButton;
		private System.Windows.Forms.TextBox HeaderFragmentField;
		private System.Windows.Forms.Label OpheaderFragLabel;
		private System.Windows.Forms.Button PreReturnFragmentButton;
		private System.Windows.Forms.TextBox PreReturnFragmentField;
		private System.Windows.Forms.Label OpPreReturnFrag;
		private System.Windows.Forms.Button ExceptionHandlerButton;
		private System.Windows.Forms.TextBox ExceptionHandlerField;
		private System.Windows.Forms.Label OpExcepHandLabel;
		private System.Windows.Forms.Button VarFragDeclButton;
		private System.Windows.Forms.TextBox VarDeclFragmentField;
		private System.Windows.Forms.Label OpVarDeclLabel;
		private System.Windows.Forms.NumericUpDown ParamPositionField;
		private IBMVSNetListBox ParamListBox;
		protected IBMVSNetListBox SQLListBox;
		/// <summary>
		/// Generated procedure text, set only by Wizard_FinishButtonClick and read back through
		/// DB2WizCode or GetGeneratedCode; it stays null if the wizard was cancelled.
		/// </summary>
		public string m_procedureCode;
		/// <summary>
		/// XML form of the finished definition, filled by Wizard_FinishButtonClick right after the
		/// code and exposed through DB2WizXML or GetXML.
		/// </summary>
		public string m_procedureXML;
		/// <summary>
		/// Parameter shown in the parameter detail controls; assign it through CurrentParam so the
		/// data type widget is bound to the same object.
		/// </summary>
		private VSSPParam m_currentParam;
		/// <summary>
		/// Statement shown in the SQL detail controls; the SQL handlers read and write through it
		/// without checking for null, so the list is seeded with one statement during construction.
		/// </summary>
		protected VSSPSQLStmnt m_currentSQL;
		/// <summary>
		/// Model behind every page; the TextChanged, CheckedChanged and selection handlers write
		/// into it, and Finish, the summary page and the preview read from it.
		/// </summary>
		protected VSSPManager m_spManager;
		/// <summary>
		/// When true, edits to the procedure name are copied into the specific name field; it is
		/// recomputed on Enter and Leave from whether the two fields currently hold the same text.
		/// </summary>
		bool m_autoSpecificNameReflect = false;
		/// <summary>
		/// Advanced-options dialog, created only when the manager reports OS390 and null otherwise,
		/// so every use is guarded by that flag or by a null check.
		/// </summary>
		private IBM.Data.Tools.db2vcmui.gui.OS390Form m_os390Form;
		/// <summary>
		/// Set only by the Cancel handler, so Finish or any other close leaves it false.
		/// </summary>
		private bool m_didCancel = false;
		/// <summary>
		/// Besides its page registrations, helpProvider0 is the provider the Help button asks for
		/// the keyword of the form itself.
		/// </summary>
		protected System.Windows.Forms.HelpProvider helpProvider0;
		protected System.Windows.Forms.HelpProvider helpProvider1;
		protected System.Windows.Forms.HelpProvider helpProvider2;
		protected System.Windows.Forms.HelpProvider helpProvider3;
		protected System.Windows.Forms.HelpProvider helpProvider4;
		protected System.Windows.Forms.HelpProvider helpProvider5;
		protected System.Windows.Forms.HelpProvider helpProvider6;
		protected System.Windows.Forms.HelpProvider helpProvider7;
		protected System.Windows.Forms.HelpProvider helpProvider8;
		protected System.Windows.Forms.NumericUpDown SQLPlacerField;
		protected System.Windows.Forms.Label SQLExecutionLabel;
		private System.Windows.Forms.Label ProcedureNameLabel;
		protected System.Windows.Forms.Label SQLReturnTypeLabel;
		protected System.Windows.Forms.ComboBox SQLReturnTypeComboBox;
		protected System.Windows.Forms.ComboBox ParamModeComboBox;
		private System.Windows.Forms.Label ParamModeLabel;
		protected System.Windows.Forms.ComboBox SQLErrorsComboBox;
		protected System.Windows.Forms.Label SQLErrorsLabel;
		protected ActiproSoftware.Wizard.WizardPage ProcOptionPage;
		protected System.Windows.Forms.Button AdvancedOptionButton;
		private System.Windows.Forms.Label WelComePageMainLabel;
		private System.Windows.Forms.Label WelcomeDetailLabel;
		private System.Windows.Forms.Label WelcomeDetail2Label;
		/// <summary>
		/// Reentry guard shared by fillInTheParamRelatedGUIControls and
		/// FillInTheSQLRelatedGUIControls; setting controls fires change handlers, and while either
		/// routine runs, any nested call to either one returns at once.
		/// </summary>
		private bool m_alreadyInProcessOfExecuting = false;
		private System.Windows.Forms.Label ParamOrderLabel;
		private System.Windows.Forms.Button ShowGenCodeButton;
		protected System.Windows.Forms.ComboBox UDFOutPutTypeComboBox;
		private System.Windows.Forms.TextBox ParamCommentField;
		private IBMDB2DataTypeWidget ParameterType;
		private System.Windows.Forms.Label ParamCommentLabel;
		protected ActiproSoftware.Wizard.WizardPage UDFReturnTypePage;
		protected IBMVSNetListBox TableUDFReturnColumnsListBox;
		protected GroupBox UDFReturnTypeGroupBox;
		protected TextBox ReturnColumnNameField;
		protected Label ReturnColumnNameLable;
		protected IBMDB2DataTypeWidget UDFReturnType;
		private System.Windows.Forms.GroupBox DDLScriptGroupBox;
		private System.Windows.Forms.TextBox SQLScriptDDLHeaderField;
		private System.Windows.Forms.Label SQLScriptDDLHeaderLabel;
		private System.Windows.Forms.TextBox SQLScriptDDLTrailerField;
		private System.Windows.Forms.Label SQLScriptDDLTrailerLabel;
		protected ActiproSoftware.Wizard.WizardPage SQLDDLScriptPage;
		private System.Windows.Forms.Button ScriptTrailerFileButton;
		private System.Windows.Forms.Button ScriptHeaderFileButton;
		protected SQLISenseCtrl SQLStatementField;
		protected System.Windows.Forms.Label UDFOutPutTypeLabel;
		private System.Windows.Forms.CheckBox OPDropCheckBox;
		private System.Windows.Forms.CheckBox OPGrantCheckBox;
		protected System.Windows.Forms.Label TblColumnOrderLbl;
		protected System.Windows.Forms.NumericUpDown TblColumnOrderNumericCtl;
		protected System.Windows.Forms.Label UDFORtrnTypeLabel;
		private System.ComponentModel.Container components = null;


		/// <summary>
		/// Passes nulls for every setting, leaving the manager to work without connection XML, file
		/// names, platform or vendor.
		/// </summary>
		public VSStoredProcWizard()
		{
			// InitializeComponent must come first because both initialization steps use the
			// designer-created controls.
			InitializeComponent();
			BaseGUIInitialization(null, null, null, null, null);
			PostBaseGUIInitialization();
		}

		/// <summary>
		/// Same sequence, with the connection XML and the target XML and code file names handed to
		/// the manager; platform and vendor stay null.
		/// </summary>
		public VSStoredProcWizard(string connXML, string SPXmlFileName, string SPCodeFileName)
		{
			InitializeComponent();
			BaseGUIInitialization(connXML, SPXmlFileName, SPCodeFileName, null, null);
			PostBaseGUIInitialization();
		}

		public VSStoredProcWizard(string connXML, string SPXmlFileName, string SPCodeFileName, string platform)
		{
			InitializeComponent();
			BaseGUIInitialization(connXML, SPXmlFileName, SPCodeFileName, platform, null);
			PostBaseGUIInitialization();
		}

		/// <summary>
		/// Full form of the constructor: the three-step initialization order is the same in every
		/// overload, and only the values passed on to CreateAManager differ.
		/// </summary>
		public VSStoredProcWizard(string connXML, string SPXmlFileName, string SPCodeFileName, string platform, string dbVendor)
		{
			InitializeComponent();
			BaseGUIInitialization(connXML, SPXmlFileName, SPCodeFileName, platform, dbVendor);
			PostBaseGUIInitialization();
		}

		/// <summary>
		/// Lets the host tell a Cancel apart from a Finish after the modal dialog returns.
		/// </summary>
		public bool WasWizardCancelled()
		{
			return m_didCancel;
		}

		/// <summary>
		/// When file_or_string is false, XMLString is parsed as XML text; when true, it is taken as
		/// a path to a file.
		/// </summary>
		public virtual void SetUpTheWizard(string XMLString, bool file_or_string)
		{
			System.IO.FileStream m_fileStream = null;

			XmlDocument m_xmlDoc = new XmlDocument();
			if (!file_or_string)
				m_xmlDoc.LoadXml(XMLString);
			else
			{
				// The existence check gets a one-element array, so the returned name is either
				// that trimmed path or null.
				string fileNames = validateTheFileExistence(new string[]{XMLString.Trim()});
				if(fileNames != null)
				{
					// A missing file is reported and the method returns without touching any
					// wizard state.
					System.Windows.Forms.MessageBox.Show(CNLS.loadString("ERR_FILE_NOT_FOUND") + " " + fileNames, CNLS.loadString("ERR_FL_NT_FND_TITLE"));
					return;
				}
				// The stream is opened read-only and allows other readers, and it is closed only
				// after the document has been applied to the wizard.
				m_fileStream = new System.IO.FileStream(XMLString, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read);
				m_xmlDoc.Load(m_fileStream);
			}
			SetUpTheWizard(m_xmlDoc);
			if (m_fileStream != null)
				m_fileStream.Close();
		}

		/// <summary>
		/// Overridable XPath of the routine name, so a subclass can read a different root element
		/// while reusing SetUpTheWizard.
		/// </summary>
		protected virtual string FunNameFieldXpath
		{
			get
			{
				return "/SP/PROCNAME";
			}
		}

		protected virtual string FunSchemaXpath
		{
			get
			{
				return "/SP/PROCSCHEMA";
			}
		}

		/// <summary>
		/// Prefix joined to element names, so "/SP/" plus "SPECIFICNAME" gives "/SP/SPECIFICNAME";
		/// it must end with a slash for those joins to work.
		/// </summary>
		protected virtual string XMLRootToken
		{
			get
			{
				return "/SP/";
			}
		}

		/// <summary>
		/// Each element is required: a missing node leaves m_xmlNode null, its InnerText throws,
		/// and the catch below reports it, with every field read before that point keeping its new
		/// value.
		/// </summary>
		public virtual void SetUpTheWizard(XmlDocument XMLDoc)
		{
			try
			{
				XmlNode m_xmlNode = XMLDoc.SelectSingleNode(FunNameFieldXpath);
				// The chained assignment updates the manager and the control with the same text;
				// the control's TextChanged handler then writes the same value into the manager
				// again.
				NameTextField.Text = m_spManager.SPName = m_xmlNode.InnerText;

				m_xmlNode = XMLDoc.SelectSingleNode(XMLRootToken + "SPECIFICNAME");
				SpecificNameTextField.Text = m_spManager.SpecificName = m_xmlNode.InnerText;

				m_xmlNode = XMLDoc.SelectSingleNode(FunSchemaXpath);
				SchemaNameTextField.Text = m_spManager.SchemaName = m_xmlNode.InnerText;

				m_xmlNode = XMLDoc.SelectSingleNode(XMLRootToken + "COMMENT");
				CommentTextField.Text = m_spManager.Comment = m_xmlNode.InnerText;

				m_xmlNode = XMLDoc.SelectSingleNode(XMLRootToken + "HEADER_FRAG_FILE");
				HeaderFragmentField.Text = m_spManager.HeaderFragFile = m_xmlNode.InnerText;

				m_xmlNode = XMLDoc.SelectSingleNode(XMLRootToken + "VAR_DEL_FRAG_FILE");
				VarDeclFragmentField.Text = m_spManager.VariableDeclFragFile = m_xmlNode.InnerText;

				m_xmlNode = XMLDoc.SelectSingleNode(XMLRootToken + "EXCEPTION_FRAG_FILE");
				ExceptionHandlerField.Text = m_spManager.ExceptionHandlerFile = m_xmlNode.InnerText;

				m_xmlNode = XMLDoc.SelectSingleNode(XMLRootToken + "PRE_RETURN_FRAG_FILE");
				PreReturnFragmentField.Text = m_spManager.PreReturnFragFile = m_xmlNode.InnerText;

				m_xmlNode = XMLDoc.SelectSingleNode(XMLRootToken + "SQL_DDL_SCRIPT_HEADER");
				SQLScriptDDLHeaderField.Text = m_spManager.DDLSCriptHeader = m_xmlNode.InnerText;

				m_xmlNode = XMLDoc.SelectSingleNode(XMLRootToken + "SQL_DDL_SCRIPT_TRAILER");
				SQLScriptDDLTrailerField.Text = m_spManager.DDLSCriptTrailer = m_xmlNode.InnerText;

				m_xmlNode = XMLDoc.SelectSingleNode(XMLRootToken + "GENERATE_GRANT");
				// XmlConvert.ToBoolean accepts only "true", "false", "1" or "0" (surrounding
				// whitespace allowed); any other text throws and ends the load through the catch.
				OPGrantCheckBox.Checked = m_spManager.GenerateGrantPermissionStmnt = XmlConvert.ToBoolean(m_xmlNode.InnerText);

				m_xmlNode = XMLDoc.SelectSingleNode(XMLRootToken + "GENERATE_DROP");
				OPDropCheckBox.Checked = m_spManager.GenerateDropStmnt = XmlConvert.ToBoolean(m_xmlNode.InnerText);

				// Selection-change events are suppressed during the bulk add so the detail
				// controls are not refilled for every parameter; parameters are appended to what
				// the list already holds, without clearing it first.
				ParamListBox.IgnoreSelectedIndexChanged = true;
				// The double slash matches COLUMN elements at any depth below COLUMNS, taken in
				// document order.
				XmlNodeList m_xmlNodeList = XMLDoc.SelectNodes(XMLRootToken + "COLUMNS//COLUMN");
				foreach (XmlNode m_paramNode in m_xmlNodeList)
				{
					m_currentParam = m_spManager.CreateAParameter(m_paramNode);
					ParamListBox.AddToTheListBox(m_currentParam, m_currentParam.paramName);
				}
				ParamListBox.IgnoreSelectedIndexChanged = false;

				// Hook for the elements that only this kind of routine has; anything it throws
				// lands in the catch below.
				HandleSpecificXMLReading(XMLDoc);
			}
			catch (Exception e)
			{
				// Every failure, a missing node included, ends here as a message box built from
				// InvalidXMLMessage plus the exception text, and nothing is thrown on to the
				// caller.
				System.Windows.Forms.MessageBox.Show(InvalidXMLMessage + "\r\n" + e.Message, CNLS.loadString("WIZ_INVALID_XML_TITLE"));
			}
		}

		protected virtual string InvalidXMLMessage
		{
			get
			{
				return CNLS.loadString("WIZ_SP_INVALID_XML");
			}
		}

		/// <summary>
		/// Reads the error type, the SQL statements and the OS390 options; exceptions are passed up
		/// to SetUpTheWizard, which reports them.
		/// </summary>
		protected virtual void HandleSpecificXMLReading(XmlDocument XMLDoc)
		{
			try
			{
				XmlNode m_xmlNode = XMLDoc.SelectSingleNode("/SP/ERROR_TYPE");
				SQLErrorsComboBox.SelectedItem = m_spManager.ErrorsType = m_xmlNode.InnerText;

				XmlNodeList m_xmlNodeList = XMLDoc.SelectNodes(XMLRootToken + "SQL_STATEMENTS//SQL_STATEMENT");
				SQLListBox.IgnoreSelectedIndexChanged = true;
				// The list is cleared only when the XML holds statements, so the empty statement
				// added by PostBaseGUIInitialization is replaced in that case and otherwise kept.
				if (m_xmlNodeList.Count != 0)
				{
					SQLListBox.Clear();
					clearAllSQLWidgets();
					// The detail group stays disabled after clearing until a later selection
					// refills it through FillInTheSQLRelatedGUIControls.
					SQLDetailGroupBox.Enabled = false;
				}

				foreach (XmlNode m_sqlNode in m_xmlNodeList)
				{
					m_currentSQL = m_spManager.CreateASQLStatement(m_sqlNode);
					SQLListBox.AddToTheListBox(m_currentSQL, m_currentSQL.Name);
				}
				SQLListBox.IgnoreSelectedIndexChanged = false;

				// The OS390OPTIONS node, which is null when the element is absent, is handed to
				// the advanced form only when that form exists.
				m_xmlNode = m_xmlNode = XMLDoc.SelectSingleNode("/SP/OS390OPTIONS");
				if (m_os390Form != null)
					m_os390Form.SetUpTheGUI(m_xmlNode);
			}
			catch (Exception e)
			{
				throw e;
			}
		}

		/// <summary>
		/// Factory hook: subclasses return their own manager. The argument order changes here, with
		/// platform placed before the two file names in the VSSPManager constructor.
		/// </summary>
		protected virtual VSSPManager CreateAManager(string connXML, string SPXmlFileName, string SPCodeFileName, string platform, string dbVendor)
		{
			return new VSSPManager(connXML, platform, SPXmlFileName, SPCodeFileName, dbVendor);
		}


		/// <summary>
		/// Sets up help, the manager and its event, list bindings, localized text,
		/// platform-specific layout and the initial names, in that order; every later step reads
		/// m_spManager, so the manager must be created before them.
		/// </summary>
		protected virtual void BaseGUIInitialization(string connXML, string SPXmlFileName, string SPCodeFileName, string platform, string dbVendor)
		{
			_CNLS.SetControlsImeModeProperty(this);
			UserSettingsUtil.setFontForControl(Wizard);
			helpProvider0 = new HelpProvider();
			helpProvider1 = new HelpProvider();
			helpProvider2 = new HelpProvider();
			helpProvider3 = new HelpProvider();
			helpProvider4 = new HelpProvider();
			helpProvider5 = new HelpProvider();
			helpProvider6 = new HelpProvider();
			helpProvider7 = new HelpProvider();
			helpProvider8 = new HelpProvider();

			// helpProvider0 is registered both on the form and on the welcome page, and the other
			// providers are registered one per page.
			_CNLS.RegisterDynamicHelp(helpProvider0, this, "ibmdevurf-SQLSP.htm", "vs.ibmdb.spcreate");
			_CNLS.RegisterDynamicHelp(helpProvider0, WelcomePage, "ibmdevurf-SQLSP.htm", "vs.ibmdb.spcreate");
			_CNLS.RegisterDynamicHelp(helpProvider1, WelcomePage, "ibmdevurf-SQLSP.htm", "vs.ibmdb.spcreate");
			_CNLS.RegisterDynamicHelp(helpProvider2, NamePage, "ibmdevurf-SQLSP.htm", "vs.ibmdb.spcreate");
			_CNLS.RegisterDynamicHelp(helpProvider3, SQLPage, "ibmdevurf-SQLSP.htm", "vs.ibmdb.spcreate");
			_CNLS.RegisterDynamicHelp(helpProvider4, UDFReturnTypePage, "ibmdevurf-SQLSP.htm", "vs.ibmdb.spcreate");
			_CNLS.RegisterDynamicHelp(helpProvider5, ParametersPage, "ibmdevurf-SQLSP.htm", "vs.ibmdb.spcreate");
			_CNLS.RegisterDynamicHelp(helpProvider6, ProcOptionPage, "ibmdevurf-SQLSP.htm", "vs.ibmdb.spcreate");
			_CNLS.RegisterDynamicHelp(helpProvider7, SQLDDLScriptPage, "ibmdevurf-SQLSP.htm", "vs.ibmdb.spcreate");
			_CNLS.RegisterDynamicHelp(helpProvider8, SummaryPage, "ibmdevurf-SQLSP.htm", "vs.ibmdb.spcreate");

			m_spManager = CreateAManager(connXML, SPXmlFileName, SPCodeFileName, platform, dbVendor);
			// Errors raised by the manager are shown as message boxes through OnNonGuiErrorEvent.
			m_spManager.OnErrorEvent += new EventHandler(OnNonGuiErrorEvent);
			ParameterType.OS390 = m_spManager.OS390;
			ParameterType.AS400 = m_spManager.AS400;
			// Ties the position spinner to the parameter list and hands the list box the manager's
			// ParametersList as the collection it manages.
			ParamListBox.RegisterNumericUpDownControl(ParamPositionField);
			ParamListBox.ListBoxItemObjectCollection = m_spManager.ParametersList;
			// Runs before adjustForOS390Series so that the labels and combo box items exist before
			// the platform-specific layout and visibility are applied.
			putUpAllTheLocalizedLabelsAndString();
			adjustForOS390Series();
			NameTextField.Text = m_spManager.SPName;

			// Without OS390, the specific name starts as a copy of the procedure name; with OS390
			// the field labeled as the collection ID starts with the fixed literal "TEST" in both
			// the control and the manager.
			if (!m_spManager.OS390)
				SpecificNameTextField.Text = m_spManager.SpecificName = m_spManager.SPName;
			else
			{
				SpecificNameTextField.Text = "TEST";
				m_spManager.SpecificName = SpecificNameTextField.Text;
			}
			// The form is hidden from the taskbar and its title-bar control box is removed, so it
			// is closed through the wizard's own Cancel or Finish buttons.
			ShowInTaskbar = false;
			ControlBox = false;
			// Finds the Next button by matching its text against the localized string that
			// putUpTheMainWizardPage has already assigned; only direct children of exact type
			// Button are checked, and the loop stops at the first match.
			foreach (Control aControl in Wizard.Controls)
			{
				if (aControl.GetType().Equals(typeof(System.Windows.Forms.Button)))
				{
					if (aControl.Text.Equals(CNLS.loadString("WIZARD_NEXT_BUTTON_TEXT")))
					{
						aControl.Focus();
						break;
					}
				}
			}
		}

		/// <summary>
		/// Shows or hides platform-specific controls and wires up the advanced-options form, and
		/// caps the name field lengths from the manager's limits.
		/// </summary>
		protected void adjustForOS390Series()
		{
			ParameterType.AdjustForOS390();
			if (m_spManager.OS390)
			{
				AdvancedOptionButton.Visible = true;
				m_os390Form = new IBM.Data.Tools.db2vcmui.gui.OS390Form();
				m_os390Form.OnClickCancelButton += new EventHandler(m_OS390Form_OnClickCancelButton);
				m_spManager.OS390SetUpObject = m_os390Form.OS390NonGuiSettingObject;
				// The connection's DefaultBuildOwner becomes the initial build owner only when it
				// exists and is not blank.
				if (m_spManager.MetaDataparser.ModelConnInstance != null && m_spManager.MetaDataparser.ModelConnInstance.DefaultBuildOwner != null && m_spManager.MetaDataparser.ModelConnInstance.DefaultBuildOwner.Trim().Length != 0)
				{
					m_spManager.OS390SetUpObject.OS390BuildOwner = m_spManager.MetaDataparser.ModelConnInstance.DefaultBuildOwner;
				}
				adjustTheCommentFieldForOS390(true);
			}
			else
			{
				// Without OS390, the grant checkbox is hidden when DBVersionNumber is below 8.
				if (m_spManager.DBVersionNumber < 8)
					OPGrantCheckBox.Visible = false;
				AdvancedOptionButton.Visible = false;
				m_os390Form = null;
				m_spManager.OS390SetUpObject = null;
				// AS400 gets the same lowered comment layout as OS390; any other platform gets the
				// taller layout.
				adjustTheCommentFieldForOS390(m_spManager.AS400);
			}
			// MaxLength is one above the real limit so that the extra character reaches the
			// TextChanged handlers, which show the too-long message and truncate. For example, if
			// MaxProcNameLength were 128, the box would accept 129 characters, and the 129th would
			// trigger the message and be cut back to 128.
			SpecificNameTextField.MaxLength = m_spManager.MaxGeneralNameLength + 1;
			NameTextField.MaxLength = m_spManager.MaxProcNameLength + 1;
		}

		/// <summary>
		/// Moves the parameter comment box and its label while keeping the box's bottom edge at 272
		/// in both layouts (188 + 84 and 160 + 112), so only its top edge and its height change.
		/// </summary>
		private void adjustTheCommentFieldForOS390(bool moveItDown)
		{
			Point p;
			if (moveItDown)
			{
				p = new System.Drawing.Point(ParamCommentField.Location.X, 188);
				ParamCommentField.Location = p;
				p.X = ParamCommentLabel.Location.X;
				p.Y = 172;
				ParamCommentLabel.Location = p;
				ParamCommentField.Height = 84;
			}
			else
			{
				p = new System.Drawing.Point(ParamCommentField.Location.X, 160);
				ParamCommentField.Location = p;
				p.X = ParamCommentLabel.Location.X;
				p.Y = 144;
				ParamCommentLabel.Location = p;
				ParamCommentField.Height = 112;
			}
		}

		/// <summary>
		/// Null until Finish has produced code.
		/// </summary>
		public string DB2WizCode
		{
			get
			{
				return m_procedureCode;
			}
		}

		public string DB2WizXML
		{
			get
			{
				return m_procedureXML;
			}
		}

		/// <summary>
		/// Method form of DB2WizCode, returning the same field.
		/// </summary>
		public string GetGeneratedCode()
		{
			return DB2WizCode;
		}

		public string GetXML()
		{
			return DB2WizXML;
		}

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

		/// <summary>
		/// Runs the wizard alone as a desktop application with no connection XML, using the
		/// three-argument constructor.
		/// </summary>
		[STAThread]
		static void Main()
		{
			Application.Run(new VSStoredProcWizard(null, @"c:\temp\junk.xml", @"c:\temp\spCodeJunk.db2proc"));
		}

		/// <summary>
		/// The flag lets the caller tell this close apart from a Finish, and RestoreNameIDNumbers
		/// is called on the manager only along this path.
		/// </summary>
		private void Wizard_CancelButtonClick(object sender, System.EventArgs e)
		{
			m_didCancel = true;
			if (m_spManager != null)
			{
				m_spManager.RestoreNameIDNumbers();
			}
			Close();
		}

		private void Wizard_BeforePageSelect(object sender, ActiproSoftware.Wizard.WizardPageCancelEventArgs e)
		{
		}

		private void Wizard_AfterPageSelect(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Adds one summary row whose first column is the setting label and whose second column is
		/// its value.
		/// </summary>
		private void populateTheListView(ListView lv, string attr, string val)
		{

			string[] items ={attr, val};

			ListViewItem item = new ListViewItem(items);
			lv.Items.Add(item);
		}

		/// <summary>
		/// Going back undoes the summary page's switch of the accept button to Finish, so Enter
		/// again means Next.
		/// </summary>
		private void Wizard_BackButtonClick(object sender, ActiproSoftware.Wizard.WizardPageCancelEventArgs e)
		{
			Wizard.FormAcceptButton = ActiproSoftware.Wizard.WizardAcceptButtonDefault.NextPageButton;
		}

		/// <summary>
		/// Any exception from Help.ShowHelp is discarded, which leaves the wizard open.
		/// </summary>
		private void Wizard_HelpButtonClick(object sender, System.EventArgs e)
		{
			try
			{
				Help.ShowHelp(this, helpProvider0.HelpNamespace, helpProvider0.GetHelpKeyword(this));
			}
			catch{ }
		}

		private void Wizard_NextButtonClick(object sender, ActiproSoftware.Wizard.WizardPageCancelEventArgs e)
		{
		}

		/// <summary>
		/// Setting null clears the text; the mode combo box's change handler may then write the
		/// cleared value into CurrentParam.
		/// </summary>
		private void clearAllParamWidgets()
		{
			ParameterType.Type = null;
			ParamNameField.Text = null;
			ParamCommentField.Text = null;
			ParamModeComboBox.Text = null;
		}

		/// <summary>
		/// With an empty list the detail group is cleared and disabled; otherwise it shows
		/// CurrentParam, whose fields must already be set.
		/// </summary>
		private void fillInTheParamRelatedGUIControls()
		{
			if (m_alreadyInProcessOfExecuting)
				return;
			m_alreadyInProcessOfExecuting = true;
			if (ParamListBox.NumberOfItemsInTheListBox == 0)
			{
				clearAllParamWidgets();
				ParamParameterGroupBox.Enabled = false;
			}
			else
			{
				ParamParameterGroupBox.Enabled = true;
				// Setting SelectedItem fires ParamModeComboBox_SelectedIndexChanged, which writes
				// the same mode back into CurrentParam.
				ParamModeComboBox.SelectedItem = CurrentParam.paramMode;
				ParameterType.SetTheParamTypeAttrs(false);
				ParamNameField.Text = (string)CurrentParam.paramName;
				ParamCommentField.Text = (string)CurrentParam.paramComment;
			}
			m_alreadyInProcessOfExecuting = false;
		}

		/// <summary>
		/// The file filter offers three choices in order: *.db2 and *.sql files, *.txt files, and
		/// all files.
		/// </summary>
		private string selectAFile()
		{
			string dbFiles = CNLS.loadString("DB2FILES") + " (*.db2;*.sql)|*.db2;*.sql|" + CNLS.loadString("TEXTFILES") + " (*.txt)|*.txt|" + CNLS.loadString("ALLFILES") + " (*.*)|*.*";
			return Utilities.SelectAFileDlg(dbFiles, CNLS.loadString("WIZ_SELECT_FILE"), this);
		}

		/// <summary>
		/// Each fragment button writes the chosen path into its text box, whose TextChanged handler
		/// then stores it in the manager; the focus then moves to that box.
		/// </summary>
		private void VarFragDeclButton_Click(object sender, System.EventArgs e)
		{
			VarDeclFragmentField.Text = selectAFile();
			VarDeclFragmentField.Focus();
		}

		private void ExceptionHandlerButton_Click(object sender, System.EventArgs e)
		{
			ExceptionHandlerField.Text = selectAFile();
			ExceptionHandlerField.Focus();
		}

		private void HeaderFragmentButton_Click(object sender, System.EventArgs e)
		{
			HeaderFragmentField.Text = selectAFile();
			HeaderFragmentField.Focus();
		}

		private void PreReturnFragmentButton_Click(object sender, System.EventArgs e)
		{
			PreReturnFragmentField.Text = selectAFile();
			PreReturnFragmentField.Focus();
		}

		/// <summary>
		/// A blank procedure name is not accepted: the field gets back the manager's last name. A
		/// blank specific name is filled from GetAName, and mirroring is then re-enabled only if
		/// the two names now match.
		/// </summary>
		private void NameTextField_Leave(object sender, System.EventArgs e)
		{
			if (NameTextField.Text == null || NameTextField.Text == "")
			{
				NameTextField.Text = m_spManager.SPName;
			}
			else
			{
				m_spManager.SPName = NameTextField.Text;
			}

			if (SpecificNameTextField.Text == "")
			{
				SpecificNameTextField.Text = m_spManager.GetAName();
			}
			if (SpecificNameTextField.Text.Equals(NameTextField.Text))
			{
				m_autoSpecificNameReflect = true;
			}
			else
			{
				m_autoSpecificNameReflect = false;
			}
		}

		private void SQLQueryBuilderButton_Click(object sender, System.EventArgs e)
		{
			MessageBox.Show(CNLS.loadString("DB2_QB_NOT_AVAILABLE"));
		}

		/// <summary>
		/// Creates a parameter with null name and type arguments and lists it under whatever
		/// paramName the manager gave it.
		/// </summary>
		private void ParamListBox_OnAddClickButton(object sender, System.EventArgs e)
		{
			CurrentParam = m_spManager.CreateAParameter((string)null, (string)null);
			ParamListBox.AddToTheListBox(CurrentParam, CurrentParam.paramName);
		}

		/// <summary>
		/// The setter binds the type widget to the new parameter before storing it, so type edits
		/// go to the same object. SetUpTheWizard writes m_currentParam directly and does not do
		/// this binding.
		/// </summary>
		protected VSSPParam CurrentParam
		{
			get
			{
				return m_currentParam;
			}
			set
			{
				ParameterType.IBMDB2DataTypeObject = value;
				m_currentParam = value;
			}
		}

		/// <summary>
		/// Returns when nothing is selected (index -1) or when the event carries no object; the
		/// cast needs the list box to send IBMVSNetEventArgs.
		/// </summary>
		private void ParamListBox_OnSelectedItemChanged(object sender, System.EventArgs ee)
		{
			if (ParamListBox.SelectedListBoxItemIndex == -1)
				return;
			IBMVSNetEventArgs e = (IBMVSNetEventArgs) ee;
			if (e.EventDataObject == null)
				return;
			CurrentParam = (VSSPParam) e.EventDataObject;
			fillInTheParamRelatedGUIControls();
		}

		protected virtual void SQLNameField_KeyUp(object sender, KeyEventArgs e)
		{
			nameValidator(SQLNameField, SQLListBox, CNLS.loadString("ERR_SQL_NAME_TOO_LONG"), CNLS.loadString("ERR_TITLE_NAME_TOO_LONG"));
		}

		protected virtual void ParamNameField_KeyUp(object sender, KeyEventArgs e)
		{
			nameValidator(ParamNameField, ParamListBox, CNLS.loadString("ERR_PARAM_NAME_TOO_LONG"), CNLS.loadString("ERR_TITLE_PARAM_NAME_LONG"));
		}

		/// <summary>
		/// With an empty list there is no entry to rename, so nothing runs. Otherwise the name is
		/// truncated if needed and the shown entry is refreshed on every key press, while
		/// committing the name to the model waits for LostFocus.
		/// </summary>
		protected void nameValidator(TextBox field, IBMVSNetListBox listBox, string err, string title)
		{
			if (listBox.NumberOfItemsInTheListBox == 0)
				return;
			ValidateTheNameField(field, err, title);
			listBox.ReplaceTheListBoxEntry(field.Text, null, true);

		}

		/// <summary>
		/// Null or whitespace-only text is left alone. Longer text is cut to MaxGeneralNameLength
		/// characters after trimming: with a limit of 8, "  ABCDEFGHIJ" trims to 10 characters and
		/// becomes "ABCDEFGH". Text within the limit is left untrimmed in the field.
		/// </summary>
		protected virtual void ValidateTheNameField(TextBox field, string err, string title)
		{
			string newName = field.Text;
			if (newName == null)
				return;
			newName = newName.Trim();
			if (newName == "")
				return;
			int maxLen = m_spManager.MaxGeneralNameLength;
			if (newName.Length > maxLen)
			{
				field.Text = newName.Substring(0, maxLen);
				MessageBox.Show(err, title);
				return;
			}
		}


		/// <summary>
		/// A blank name puts the stored name back. Otherwise the rename goes to the model only when
		/// ReplaceTheListBoxEntry returns true, and the field is reset to the stored name when it
		/// returns false.
		/// </summary>
		private void ParamNameField_LostFocus(object sender, System.EventArgs e)
		{
			if (ParamNameField.Text == null || ParamNameField.Text.Trim().Equals(""))
			{
				ParamNameField.Text = CurrentParam.paramName;
				ParamListBox.ReplaceTheListBoxEntry(ParamNameField.Text, null, true);
			}
			else
			{
				string oldParamName = CurrentParam.paramName;
				if (ParamListBox.ReplaceTheListBoxEntry(ParamNameField.Text, oldParamName, false))
				{
					CurrentParam.paramName = ParamNameField.Text;
				}
				else
				{
					ParamNameField.Text = CurrentParam.paramName;
				}
			}
		}

		/// <summary>
		/// Same commit-or-revert rule as for parameter names, applied to the current SQL statement.
		/// </summary>
		protected virtual void SQLNameField_LostFocus(object sender, System.EventArgs e)
		{
			if (SQLNameField.Text == null || SQLNameField.Text.Trim().Equals(""))
			{
				SQLNameField.Text = m_currentSQL.Name;
				SQLListBox.ReplaceTheListBoxEntry(SQLNameField.Text, null, true);
			}
			else
			{
				string oldParamName = m_currentSQL.Name;
				if (SQLListBox.ReplaceTheListBoxEntry(SQLNameField.Text, oldParamName, false))
				{
					m_currentSQL.Name = SQLNameField.Text;
				}
				else
				{
					SQLNameField.Text = m_currentSQL.Name;
				}
			}
		}

		/// <summary>
		/// Shows the duplicate-parameter message and returns true to the list box.
		/// </summary>
		private bool ParamListBox_OnDuplcateItemEncountered(object sender, string key)
		{
			MessageBox.Show(CNLS.loadString("WIZ_DUPLICATE_PARAM"), CNLS.loadString("WIZ_DUP_MSG_TITLE"));
			return true;
		}

		/// <summary>
		/// SQLOrder is one-based: if the list box reports index 2 as selected after the add, the
		/// new statement gets order 3.
		/// </summary>
		private void createAndAddANewSQLStatementToTheSQLListBox()
		{
			m_currentSQL = m_spManager.CreateASQLStatement((string)null);
			SQLListBox.AddToTheListBox(m_currentSQL, m_currentSQL.Name);
			m_currentSQL.SQLOrder = SQLListBox.SelectedListBoxItemIndex + 1;
		}

		private void SQLListBox_OnAddClickButton(object sender, System.EventArgs e)
		{
			createAndAddANewSQLStatementToTheSQLListBox();
		}

		private bool SQLListBox_OnDuplcateItemEncountered(object sender, string key)
		{
			MessageBox.Show(CNLS.loadString("WIZ_DUPLICATE_SQL"), CNLS.loadString("WIZ_DUP_SQL_MSG_TITLE"));
			return true;
		}

		/// <summary>
		/// After a removal, the statement held in m_currentSQL takes its order from the index the
		/// list box now reports as selected, and the detail controls are refilled.
		/// </summary>
		private void SQLListBox_OnRemoveListItemAfter(object sender, System.EventArgs e)
		{
			m_currentSQL.SQLOrder = SQLListBox.SelectedListBoxItemIndex + 1;
			FillInTheSQLRelatedGUIControls();
		}

		/// <summary>
		/// The return-type check always runs, even for an empty list, so the return-type controls
		/// are disabled once no statement remains.
		/// </summary>
		protected virtual void FillInTheSQLRelatedGUIControls()
		{
			if (m_alreadyInProcessOfExecuting)
				return;
			m_alreadyInProcessOfExecuting = true;
			if (SQLListBox.NumberOfItemsInTheListBox == 0)
			{
				clearAllSQLWidgets();
				SQLDetailGroupBox.Enabled = false;
			}
			else
			{
				SQLDetailGroupBox.Enabled = true;
				SQLNameField.Text = m_currentSQL.Name;
				SQLStatementField.Text = m_currentSQL.SQLStatement;
				SQLReturnTypeComboBox.SelectedItem = m_currentSQL.SQLReturnType;
			}
			checkAndMakeChangesBasedOnSQL();
			m_alreadyInProcessOfExecuting = false;
		}

		private void clearAllSQLWidgets()
		{
			SQLStatementField.Text = null;
			SQLNameField.Text = null;
			SQLReturnTypeComboBox.SelectedItem = null;
		}

		/// <summary>
		/// Same guards as the parameter selection handler; the chosen statement becomes
		/// m_currentSQL before the controls are refilled.
		/// </summary>
		private void SQLListBox_OnSelectedItemChanged(object sender, System.EventArgs ee)
		{
			if (SQLListBox.SelectedListBoxItemIndex == -1)
				return;
			IBMVSNetEventArgs e = (IBMVSNetEventArgs) ee;
			if (e.EventDataObject == null)
				return;
			m_currentSQL = (VSSPSQLStmnt) e.EventDataObject;
			FillInTheSQLRelatedGUIControls();
		}

		/// <summary>
		/// Clears both the model text and the field, marks the statement dirty, and the return-type
		/// check then disables the return-type controls because the text is now empty.
		/// </summary>
		private void SQLClearSQLFieldButton_Click(object sender, System.EventArgs e)
		{
			m_currentSQL.SQLStatement = SQLStatementField.Text = null;
			m_currentSQL.SQLTextDirty = true;
			checkAndMakeChangesBasedOnSQL();
		}

		protected virtual void SQLStatementField_TextChanged(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// The specific name mirrors the procedure name only while mirroring is on and the name
		/// still fits MaxGeneralNameLength. An over-long procedure name is truncated, and that
		/// assignment fires this handler again with legal text.
		/// </summary>
		private void NameTextField_TextChanged(object sender, System.EventArgs e)
		{
			if (m_autoSpecificNameReflect)
			{
				if (NameTextField.Text.Length <= m_spManager.MaxGeneralNameLength)
					SpecificNameTextField.Text = NameTextField.Text;
			}
			if (NameTextField.Text.Length > m_spManager.MaxProcNameLength)
			{
				if (m_spManager.AS400)
					MessageBox.Show(CNLS.loadString("ERR_AS400_NAME_TOO_LONG"), CNLS.loadString("ERR_TITLE_NAME_TOO_LONG"));
				else
					MessageBox.Show(CNLS.loadString("ERR_PROC_NAME_TOO_LONG"), CNLS.loadString("ERR_TITLE_NAME_TOO_LONG"));
				NameTextField.Text = NameTextField.Text.Substring(0, m_spManager.MaxProcNameLength);
			}
		}

		/// <summary>
		/// Text over MaxGeneralNameLength is first replaced by the manager's last stored specific
		/// name, then the message is shown; each Text assignment fires this handler again, and the
		/// last line stores whatever text remains.
		/// </summary>
		private void SpecificNameTextField_TextChanged(object sender, System.EventArgs e)
		{
			if (SpecificNameTextField.Text.Length > m_spManager.MaxGeneralNameLength)
			{
				SpecificNameTextField.Text = m_spManager.SpecificName;
				if (m_spManager.AS400)
					MessageBox.Show(CNLS.loadString("ERR_AS400_NAME_TOO_LONG"), CNLS.loadString("ERR_TITLE_NAME_TOO_LONG"));
				else
					MessageBox.Show(CNLS.loadString("ERR_SPECIFIC_NAME_TOO_LONG"), CNLS.loadString("ERR_TITLE_NAME_TOO_LONG"));
				SpecificNameTextField.Text = SpecificNameTextField.Text.Substring(0, m_spManager.MaxGeneralNameLength);
			}
			m_spManager.SpecificName = SpecificNameTextField.Text;
		}

		/// <summary>
		/// These TextChanged and CheckedChanged handlers copy each edit into the manager right
		/// away, so the summary page and Finish always read the current control values.
		/// </summary>
		private void SchemaNameTextField_TextChanged(object sender, System.EventArgs e)
		{
			m_spManager.SchemaName = SchemaNameTextField.Text;
		}

		private void CommentTextField_TextChanged(object sender, System.EventArgs e)
		{
			m_spManager.Comment = CommentTextField.Text;
		}

		private void SQLErrorsComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			m_spManager.ErrorsType = (string) SQLErrorsComboBox.SelectedItem;
		}

		private void OPGrantCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			m_spManager.GenerateGrantPermissionStmnt = OPGrantCheckBox.Checked;
		}

		private void OPDropCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			m_spManager.GenerateDropStmnt = OPDropCheckBox.Checked;
		}

		private void VarDeclFragmentField_TextChanged(object sender, System.EventArgs e)
		{
			m_spManager.VariableDeclFragFile = VarDeclFragmentField.Text;
		}

		private void ExceptionHandlerField_TextChanged(object sender, System.EventArgs e)
		{
			m_spManager.ExceptionHandlerFile = ExceptionHandlerField.Text;
		}

		private void HeaderFragmentField_TextChanged(object sender, System.EventArgs e)
		{
			m_spManager.HeaderFragFile = HeaderFragmentField.Text;
		}

		private void PreReturnFragmentField_TextChanged(object sender, System.EventArgs e)
		{
			m_spManager.PreReturnFragFile = PreReturnFragmentField.Text;
		}

		/// <summary>
		/// Applies the same defaulting and mirroring rules as leaving the name field before moving
		/// on, then refreshes the SQL page description from the overridable property.
		/// </summary>
		private void NamePage_NextButtonClick(object sender, ActiproSoftware.Wizard.WizardPageCancelEventArgs e)
		{
			NameTextField_Leave(sender, System.EventArgs.Empty);
			SQLPage.PageDescription = SQLPageCaptionDescription;
		}

		/// <summary>
		/// Mirroring is decided when the field is entered: if both fields hold "P1", typing "P12"
		/// copies the new text into the specific name field; if they differ, the specific name
		/// stays as it is.
		/// </summary>
		private void NameTextField_Enter(object sender, System.EventArgs e)
		{
			if (SpecificNameTextField.Text.Equals(NameTextField.Text))
			{
				m_autoSpecificNameReflect = true;
			}
			else
			{
				m_autoSpecificNameReflect = false;
			}
		}

		/// <summary>
		/// A blank specific name gets a name from GetAName, and mirroring is then switched on only
		/// if it matches the procedure name.
		/// </summary>
		private void SpecificNameTextField_Leave(object sender, System.EventArgs e)
		{
			if (SpecificNameTextField.Text == "")
			{
				SpecificNameTextField.Text = m_spManager.GetAName();
			}
			if (SpecificNameTextField.Text.Equals(NameTextField.Text))
			{
				m_autoSpecificNameReflect = true;
			}
			else
			{
				m_autoSpecificNameReflect = false;
			}
		}

		/// <summary>
		/// Stores the combo box's Text, not its SelectedItem, into the current statement.
		/// </summary>
		private void SQLReturnTypeComboBox_SelectedValueChanged(object sender, System.EventArgs e)
		{
			m_currentSQL.SQLReturnType = SQLReturnTypeComboBox.Text;
		}

		private void ParamModeComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			CurrentParam.paramMode = (string) ParamModeComboBox.SelectedItem;
		}

		/// <summary>
		/// The default null makes the summary page leave out the output-type row; subclasses return
		/// a label to show it.
		/// </summary>
		protected virtual string ProcOutPutTypeString
		{
			get
			{
				return null;
			}
		}

		/// <summary>
		/// Blocks the move to the next page when any non-empty fragment path does not exist; only
		/// the first missing path is reported.
		/// </summary>
		private void ProcOptionPage_NextButtonClick(object sender, ActiproSoftware.Wizard.WizardPageCancelEventArgs e)
		{
			string fileNames = validateTheFileExistence(new string[]{HeaderFragmentField.Text, VarDeclFragmentField.Text, ExceptionHandlerField.Text, PreReturnFragmentField.Text});
			if(fileNames != null)
			{
				System.Windows.Forms.MessageBox.Show(CNLS.loadString("ERR_FILE_NOT_FOUND") + " " + fileNames, CNLS.loadString("ERR_FL_NT_FND_TITLE"));
				e.Cancel = true;
				return;
			}

		}

		protected virtual string SummaryErrorTypeLabel
		{
			get
			{
				return CNLS.loadString("SUMMARY_ERROR_TYPE");
			}
		}

		protected virtual string SummaryDropGenLabel
		{
			get
			{
				return CNLS.loadString("SUMMARY_SP_GEN_DROP_STMNT");
			}
		}

		protected virtual string SummaryProcNameLabel
		{
			get
			{
				return CNLS.loadString("SUMMARY_PROC_NAME");
			}
		}

		/// <summary>
		/// With OS390 the summary row for this field is labeled as the collection ID.
		/// </summary>
		protected virtual string SummarySpecificNameLabel
		{
			get
			{
				if (m_spManager.OS390)
					return CNLS.loadString("SUMMARY_COLLID_NAME");
				else
					return CNLS.loadString("SUMMARY_SPECIFIC_NAME");
			}
		}

		/// <summary>
		/// A null or empty value appears in the summary as the localized NO_KEYWORD text instead of
		/// an empty cell.
		/// </summary>
		private void displayFragmentationFiles(string label, string val)
		{
			if (val == null || val.Equals(""))
				val = CNLS.loadString("NO_KEYWORD");
			populateTheListView(SummaryListView, label, val);
		}

		/// <summary>
		/// A blank schema is filled from the manager's ModelSchemaName before the name page
		/// appears.
		/// </summary>
		private void WelcomePage_NextButtonClick(object sender, ActiproSoftware.Wizard.WizardPageCancelEventArgs e)
		{
			if (SchemaNameTextField.Text == null || SchemaNameTextField.Text == "")
			{
				SchemaNameTextField.Text = m_spManager.SchemaName = m_spManager.ModelSchemaName;
			}
		}

		/// <summary>
		/// The last line shows the manager's value again, so the field always ends up matching what
		/// the manager holds.
		/// </summary>
		private void SchemaNameTextField_Leave(object sender, System.EventArgs e)
		{
			if (SchemaNameTextField.Text == null || SchemaNameTextField.Text == "")
			{
				SchemaNameTextField.Text = m_spManager.SchemaName = m_spManager.ModelSchemaName;
			}
			else
			{
				m_spManager.SchemaName = SchemaNameTextField.Text;
			}
			SchemaNameTextField.Text = m_spManager.SchemaName;
		}

		/// <summary>
		/// Loads the grant, drop and error-type controls from the manager so the options page shows
		/// the model's current values.
		/// </summary>
		private void ParametersPage_NextButtonClick(object sender, ActiproSoftware.Wizard.WizardPageCancelEventArgs e)
		{
			OPGrantCheckBox.Checked = m_spManager.GenerateGrantPermissionStmnt;
			OPDropCheckBox.Checked = m_spManager.GenerateDropStmnt;
			SQLErrorsComboBox.SelectedItem = m_spManager.ErrorsType;
		}

		/// <summary>
		/// Fills the localized text page by page, starting with the wizard buttons.
		/// </summary>
		private void putUpAllTheLocalizedLabelsAndString()
		{
			putUpTheMainWizardPage();
			putUpTheWelComePageLabels();
			putUpTheSPNamePageLabels();
			putUpTheSPSQLPageLabels();
			putUpTheParameterPageLabels();
			putUpTheOptionPageLabels();
			putUpTheDDLScriptOptionLabels();
			putUpTheSummaryPageLabels();
		}

		protected virtual string SQLDDLPageDesc
		{
			get
			{
				return CNLS.loadString("WIZ_SCRIPT_SP_PG_DESC");
			}
		}

		protected virtual string SQLDDLPageTitleBar
		{
			get
			{
				return CNLS.loadString("WIZ_PAGE5_SP_TITLE_BAR");
			}
		}

		private void putUpTheDDLScriptOptionLabels()
		{
			DDLScriptGroupBox.Text = CNLS.loadString("WIZ_SQL_DDL_SCRIPTS");
			SQLDDLScriptPage.PageDescription = SQLDDLPageDesc;
			SQLDDLScriptPage.PageTitleBarText = SQLDDLPageTitleBar;
			SQLDDLScriptPage.PageCaption = CNLS.loadString("WIZ_SCRIPT_PG_CAPTION");
			SQLScriptDDLHeaderLabel.Text = CNLS.loadString("WIZ_SCRIPT_HEADER");
			SQLScriptDDLTrailerLabel.Text = CNLS.loadString("WIZ_SCRIPT_TRAILER");
			SQLScriptDDLHeaderLabel.TabStop = false;
			SQLScriptDDLTrailerLabel.TabStop = false;
		}

		/// <summary>
		/// These overridable text properties let a subclass reuse the pages and their layout with
		/// its own strings.
		/// </summary>
		protected virtual string WizardWelcomePageTitle
		{
			get
			{
				return CNLS.loadString("MAIN_SP_WIZARD_TITLE");
			}
		}

		protected virtual string WizardWelcomePageMessage
		{
			get
			{
				return CNLS.loadString("WIZ_SP_WELCOME_MAIN");
			}
		}

		protected virtual string WizardWelcomePageMessageDetail1
		{
			get
			{
				return CNLS.loadString("WIZ_SP_WELCOME_DETAIL");
			}
		}

		protected virtual string WizardPage1Caption
		{
			get
			{
				return CNLS.loadString("WIZ_SP_PAGE1_CAPTION");
			}
		}

		protected virtual string WizardPage1Description
		{
			get
			{
				return CNLS.loadString("WIZ_SP_PAGE1_DESCRIPTION");
			}
		}
		protected virtual string WizardPage1NameLabel
		{
			get
			{
				return CNLS.loadString("WIZ_PROC_NAME");
			}
		}

		protected virtual string SQLPageCaptionDescription
		{
			get
			{
				return CNLS.loadString("WIZ_SP_PAGE2_DESCRIPTION");
			}
		}

		/// <summary>
		/// Binds the SQL list to the manager's statement collection and adds one empty statement,
		/// so m_currentSQL is set before any SQL handler runs.
		/// </summary>
		protected virtual void PostBaseGUIInitialization()
		{
			SQLListBox.RegisterNumericUpDownControl(SQLPlacerField);
			SQLListBox.ListBoxItemObjectCollection = m_spManager.SQLStatementsList;
			createAndAddANewSQLStatementToTheSQLListBox();
		}

		protected virtual string ColIdSpecNameLabel
		{
			get
			{
				if (m_spManager.OS390)
					return CNLS.loadString("WZ_COLLECTION_ID_LABEL");
				else
					return CNLS.loadString("WIZ_SPECIFIC_NAME");
			}
		}

		/// <summary>
		/// Labels are taken out of the tab order so that Tab moves only between input controls.
		/// </summary>
		private void putUpTheSPNamePageLabels()
		{
			NamePage.PageCaption = WizardPage1Caption;
			NamePage.PageDescription = WizardPage1Description;
			NamePage.PageTitleBarText = CNLS.loadString("WIZ_PAGE1_TITLE_BAR");
			ProcedureNameLabel.Text = WizardPage1NameLabel;
			SpecificNameLabel.Text = ColIdSpecNameLabel;
			SchemaNameLabel.Text = CNLS.loadString("WIZ_SCHEMA_NAME");
			CommentLabel.Text = CNLS.loadString("WIZ_COMMENT");
			UDFOutPutTypeLabel.Text = CNLS.loadString("WIS_UDF_OOUTPUT_TYPE");
			ProcedureNameLabel.TabStop = false;
			SpecificNameLabel.TabStop = false;
			SchemaNameLabel.TabStop = false;
			CommentLabel.TabStop = false;
			UDFOutPutTypeLabel.TabStop = false;
			UDFOutPutTypeLabel.TabStop = false;
			CommentLabel.TabStop = false;
		}

		/// <summary>
		/// The Next button text set here must match the string BaseGUIInitialization searches for
		/// when it gives the Next button the initial focus.
		/// </summary>
		private void putUpTheMainWizardPage()
		{
			TitleBarText = WizardWelcomePageTitle;
			Wizard.HelpButtonText = CNLS.loadString("WIZARD_HELP_BUTTON_TEXT");
			Wizard.NextButtonText = CNLS.loadString("WIZARD_NEXT_BUTTON_TEXT");
			Wizard.BackButtonText = CNLS.loadString("WIZARD_BACK_BUTTON_TEXT");
			Wizard.FinishButtonText = CNLS.loadString("WIZARD_FINISH_BUTTON_TEXT");
			Wizard.CancelButtonText = CNLS.loadString("WIZARD_CANCEL_BUTTON_TEXT");
		}

		private void putUpTheWelComePageLabels()
		{
			WelComePageMainLabel.Text = WizardWelcomePageMessage;
			WelcomeDetailLabel.Text = WizardWelcomePageMessageDetail1;
			WelcomeDetail2Label.Text = CNLS.loadString("WIZ_WELCOME_DETAIL2");
			WelComePageMainLabel.TabStop = false;
			WelcomeDetailLabel.TabStop = false;
			WelcomeDetail2Label.TabStop = false;
		}

		private void putUpTheSPSQLPageLabels()
		{
			SQLPage.PageCaption = CNLS.loadString("WIZ_PAGE2_CAPTION");
			SQLPage.PageDescription = SQLPageCaptionDescription;
			SQLPage.PageTitleBarText = CNLS.loadString("WIZ_PAGE2_TITLE_BAR");
			SQLListBox.ListBoxLabel =  CNLS.loadString("WIZ_STATEMENTS_LABEL");
			SQLListBox.AddButtonText = CNLS.loadString("WIZ_ADD_SQL_BUTTON_T");
			SQLListBox.RemoveButtonText = CNLS.loadString("WIZ_REMOVE_SQL_BUTTON_T");
			SQLDetailGroupBox.Text = CNLS.loadString("WIZ_STATEMENT_DETAILS");
			SQLNameLabel.Text = CNLS.loadString("WIZ_SQL_NAME");
			SQLExecutionLabel.Text = CNLS.loadString("WIZ_SQL_ORDER");
			SQLReturnTypeLabel.Text = CNLS.loadString("WIZ_SQL_RETURN_TYPE");
			SQLQueryBuilderButton.Text = CNLS.loadString("WIZ_QUERY_BUILDER_BTN");
			SQLClearSQLFieldButton.Text = CNLS.loadString("WIZ_CLEAR_SQL_FIELD_BTN");
			// The return-type choices are added in a fixed order: client, caller, none.
			SQLReturnTypeComboBox.Items.Add(CNLS.loadString("SP_SQL_RETURN_CLIENT"));
			SQLReturnTypeComboBox.Items.Add(CNLS.loadString("SP_SQL_RETURN_CALLER"));
			SQLReturnTypeComboBox.Items.Add(CNLS.loadString("SP_SQL_RETURN_NONE"));
			SQLStatementLabel.Text = CNLS.loadString("WIZ_SQL_STATEMENT");
			SQLNameLabel.TabStop = false;
			SQLExecutionLabel.TabStop = false;
			SQLReturnTypeLabel.TabStop = false;
		}

		private void putUpTheSummaryPageLabels()
		{
			SummaryPage.PageCaption = CNLS.loadString("WIZ_PAGE5_CAPTION");
			SummaryPage.PageDescription = SummaryPageDescription;
			SummaryPage.PageTitleBarText = CNLS.loadString("WIZ_PAGE5_TITLE_BAR");
			columnHeader1.Text = CNLS.loadString("WIZ_SUMMARY_SETTING_COL");
			columnHeader2.Text = CNLS.loadString("Value");
			ShowGenCodeButton.Text = CNLS.loadString("WIZ_SHOW_GEN_CODE_BTN");
			// Loads the manager's error types into the combo box and selects the SQL-exception
			// type as the default.
			SQLErrorsComboBox.Items.AddRange(VSSPManager.SP_ERROR_TYPES);
			SQLErrorsComboBox.SelectedItem = VSSPManager.SP_SQL_EXCEPTION_ERROR;
		}

		protected virtual string SummaryPageDescription
		{
			get
			{
				return CNLS.loadString("WIZ_SP_PAGE5_DESCRIPTION");
			}
		}

		protected virtual string OptionPageTitletext
		{
			get
			{
				return CNLS.loadString("WIZ_PAGE4_SP_TITLE_BAR");
			}
		}

		private void putUpTheOptionPageLabels()
		{
			ProcOptionPage.PageCaption = WizOptionPageTitle;
			ProcOptionPage.PageDescription = WizOptionPageDesc;
			ProcOptionPage.PageTitleBarText = OptionPageTitletext;
			StoredProcGeneralOptionGroupBox.Text = CNLS.loadString("WIZ_FRAGMENT_LABEL");
			OpheaderFragLabel.Text = CNLS.loadString("WIZ_FRAG_HEADER");
			OpVarDeclLabel.Text = CNLS.loadString("WIZ_FRAG_VAR");
			OpExcepHandLabel.Text = CNLS.loadString("WIZ_FRAG_ERROR");
			OpPreReturnFrag.Text = CNLS.loadString("WIZ_PRE_RETURN");
			OPGrantCheckBox.Text = CNLS.loadString("WIZ_GEN_GRANT");
			OPDropCheckBox.Text = WizDropStatementLabel;
			SQLErrorsLabel.Text = CNLS.loadString("WIZ_ERRORS");
			AdvancedOptionButton.Text = CNLS.loadString("WIZ_ADVANCED_OPTIONS");
			OpheaderFragLabel.TabStop = false;
			OpVarDeclLabel.TabStop = false;
			OpExcepHandLabel.TabStop = false;
			SQLErrorsLabel.TabStop = false;
		}

		protected virtual string WizOptionPageTitle
		{
			get
			{
				return CNLS.loadString("WIZ_SP_PAGE4_CAPTION");
			}
		}

		protected virtual string WizOptionPageDesc
		{
			get
			{
				return CNLS.loadString("WIZ_SP_PAGE4_DESCRIPTION");
			}
		}

		protected virtual string WizParamPageTitle
		{
			get
			{
				return CNLS.loadString("WIZ_SP_PAGE3_DESCRIPTION");
			}
		}

		protected virtual string WizDropStatementLabel
		{
			get
			{
				return CNLS.loadString("WIZ_SP_GEN_DROP");
			}
		}

		protected virtual string ParamWizPageTitleBar
		{
			get
			{
				return CNLS.loadString("WIZ_PAGE3_SP_TITLE_BAR");
			}
		}

		private void putUpTheParameterPageLabels()
		{
			ParametersPage.PageCaption = CNLS.loadString("WIZ_PAGE3_CAPTION");
			ParametersPage.PageDescription = WizParamPageTitle;
			ParametersPage.PageTitleBarText = ParamWizPageTitleBar;
			ParamListBox.ListBoxLabel = CNLS.loadString("WIZ_PARAMETERS_LABEL");
			ParamParameterGroupBox.Text = CNLS.loadString("WIZ_PARAMETER_DETAILS");
			ParamListBox.AddButtonText = CNLS.loadString("WIZ_ADD_PRM_BUTTON_T");
			ParamListBox.RemoveButtonText = CNLS.loadString("WIZ_REMOVE_PRM_BUTTON_T");
			TableUDFReturnColumnsListBox.AddButtonText = CNLS.loadString("WIZ_ADD_PRM_BUTTON_T");
			TableUDFReturnColumnsListBox.RemoveButtonText = CNLS.loadString("WIZ_REMOVE_PRM_BUTTON_T");
			ReturnColumnNameLable.Text = CNLS.loadString("WIZ_PARAM_NAME");
			ParamNameLabel.Text = CNLS.loadString("WIZ_PARAM_NAME");
			ParamOrderLabel.Text = CNLS.loadString("WIZ_PARAM_ORDER");
			ParamModeLabel.Text = CNLS.loadString("WIZ_PARAM_MODE");
			ParamCommentLabel.Text = CNLS.loadString("WIZ_PARAM_COMMENT");
			// The parameter modes are added in order: in, out, in-out.
			ParamModeComboBox.Items.Add(CNLS.loadString("PARAM_TYPE_IN"));
			ParamModeComboBox.Items.Add(CNLS.loadString("PARAM_TYPE_OUT"));
			ParamModeComboBox.Items.Add(CNLS.loadString("PARAM_TYPE_IN_OUT"));
			ParamNameLabel.TabStop = false;
			ParamOrderLabel.TabStop = false;
			ParamModeLabel.TabStop = false;
			ParamCommentLabel.TabStop = false;
			ReturnColumnNameLable.TabStop = false;
		}

		/// <summary>
		/// Hook checked at the start of Finish: returning false leaves the wizard open and produces
		/// no code or XML.
		/// </summary>
		protected virtual bool PreMatureFinishAction()
		{
			return true;
		}

		/// <summary>
		/// Copies the name field into the manager, in case its Leave handler never ran, then asks
		/// for the final code with GetCode(true), then the XML, and closes.
		/// </summary>
		private void Wizard_FinishButtonClick(object sender, System.EventArgs e)
		{
			if (!PreMatureFinishAction())
				return;
			m_spManager.SPName = NameTextField.Text;
			m_procedureCode = m_spManager.GetCode(true);
			m_procedureXML = m_spManager.GetXML();
			Close();
		}

		/// <summary>
		/// Cancels the wizard's own back step and selects Wizard index 2 instead; subclasses
		/// override this to pick another target page.
		/// </summary>
		protected virtual void DecideThePreviousParametersWizardPage(object sender, System.ComponentModel.CancelEventArgs e)
		{
			e.Cancel=true;
			Wizard.SelectedIndex = 2;
		}

		/// <summary>
		/// Cancels the default forward step and selects index 4. Returning true lets
		/// SQLPage_NextButtonClick go on to add parameters; an override that returns false skips
		/// that.
		/// </summary>
		protected virtual bool DecideTheNextSQLWizardPage(object sender, System.ComponentModel.CancelEventArgs e)
		{
			e.Cancel = true;
			Wizard.SelectedIndex = 4;
			return true;
		}

		/// <summary>
		/// After the custom back jump, the SQL detail controls are refilled from m_currentSQL.
		/// </summary>
		private void ParametersPage_BackButtonClick(object sender, ActiproSoftware.Wizard.WizardPageCancelEventArgs e)
		{
			DecideThePreviousParametersWizardPage(sender, e);
			FillInTheSQLRelatedGUIControls();
		}

		/// <summary>
		/// Parameters the manager finds in the SQL statements are added in the SortedList's key
		/// order, and names already listed are skipped. For keys "A" and "B" with "A" already
		/// present, only "B" is added, and it becomes CurrentParam.
		/// </summary>
		private void SQLPage_NextButtonClick(object sender, ActiproSoftware.Wizard.WizardPageCancelEventArgs e)
		{
			if (!DecideTheNextSQLWizardPage(sender, e))
				return;
			SortedList params1 =  m_spManager.GetTheSQLStatementsParameters();
			if (params1 == null || params1.Count == 0)
				return;
			foreach (string aKey in params1.Keys)
			{
				if (ParamListBox.CheckForDuplicate(aKey))
					continue;
				CurrentParam = (VSSPParam) params1[aKey];
				ParamListBox.AddToTheListBox(CurrentParam, CurrentParam.paramName);
			}
		}

		/// <summary>
		/// Move handlers store the new one-based position from e.Index; the After variants also
		/// make the moved item the current one.
		/// </summary>
		private void ParamListBox_OnMoveUpListItemBefore(object sender, System.EventArgs ee)
		{
			IBMVSNetEventArgs e = (IBMVSNetEventArgs) ee;
			VSSPParam param = (VSSPParam) e.EventDataObject;
			param.paramOrderPosition = e.Index + 1;
		}

		private void ParamListBox_OnMoveUpListItemAfter(object sender, System.EventArgs ee)
		{
			IBMVSNetEventArgs e = (IBMVSNetEventArgs) ee;
			VSSPParam param = CurrentParam =(VSSPParam) e.EventDataObject;
			param.paramOrderPosition = e.Index + 1;
		}

		private void SQLListBox_OnMoveDownListItemAfter(object sender, System.EventArgs ee)
		{
			IBMVSNetEventArgs e = (IBMVSNetEventArgs) ee;
			VSSPSQLStmnt stmnt = m_currentSQL = (VSSPSQLStmnt) e.EventDataObject;
			stmnt.SQLOrder = e.Index + 1;
		}

		private void SQLListBox_OnMoveDownListItemBefore(object sender, System.EventArgs ee)
		{
			IBMVSNetEventArgs e = (IBMVSNetEventArgs) ee;
			VSSPSQLStmnt stmnt = (VSSPSQLStmnt) e.EventDataObject;
			stmnt.SQLOrder = e.Index + 1;
		}

		/// <summary>
		/// A parameter with entries in its Origin cannot be removed. For keys "S1" and "S2", the
		/// text builds as " S1, S2," and the trailing comma is cut to give " S1, S2"; returning
		/// false stops the removal.
		/// </summary>
		private bool ParamListBox_OnRemoveListItemBefore(object sender, IBMVSNetEventArgs arg)
		{
			VSSPParam param = (VSSPParam) arg.EventDataObject;
			if (param.Origin == null || param.Origin.Count == 0)
				return true;
			string locations = "";
			foreach (string aString in param.Origin.Keys)
			{
				locations = locations + " " + aString;
				locations = locations + ",";
			}
			locations = locations.Substring(0, locations.Length - 1);
			MessageBox.Show(CNLS.loadString("CAN_NOT_REMOVE_PARAM") + locations, CNLS.loadString("PARAM_REMOVAL_NOT_ALLOWED"));
			return false;
		}

		/// <summary>
		/// After a removal, the current parameter is renumbered from the index now selected, and
		/// the detail controls are refilled.
		/// </summary>
		private void ParamListBox_OnRemoveListItemAfter(object sender, System.EventArgs e)
		{
			CurrentParam.paramOrderPosition = ParamListBox.SelectedListBoxItemIndex + 1;
			fillInTheParamRelatedGUIControls();
		}

		/// <summary>
		/// Before a statement goes, it is marked dirty and its name is passed to
		/// ParamSQLOriginRemoval; returning true lets the removal go ahead.
		/// </summary>
		private bool SQLListBox_OnRemoveListItemBefore(object sender, IBMVSNetEventArgs arg)
		{
			VSSPSQLStmnt stmnt = (VSSPSQLStmnt) arg.EventDataObject;
			stmnt.SQLTextDirty = true;
			m_spManager.ParamSQLOriginRemoval(stmnt.Name);
			return true;
		}

		/// <summary>
		/// On rename, the event carries the old name in StringData, and the manager gets both names
		/// so it can update the parameters' origin entries.
		/// </summary>
		private void SQLListBox_OnReplaceItemBefore(object sender, System.EventArgs ee)
		{
			IBMVSNetEventArgs e = (IBMVSNetEventArgs) ee;
			VSSPSQLStmnt stmnt = (VSSPSQLStmnt) e.EventDataObject;
			string oldName = e.StringData;
			m_spManager.UpdateTheParamsSQLOrigin(stmnt.Name, oldName);
		}

		protected virtual void SQLStatementField_Leave(object sender, System.EventArgs e)
		{

		}


		/// <summary>
		/// The model receives the trimmed text after Utilities.SpecialUpperCase with the
		/// double-quote character, while the field keeps what was typed; the command type is then
		/// decided from the stored text.
		/// </summary>
		protected virtual void SQLStatementField_LostFocus(object sender, System.EventArgs e)
		{
			m_currentSQL.SQLStatement = Utilities.SpecialUpperCase(SQLStatementField.Text.Trim(), '"');
			checkAndMakeChangesBasedOnSQL();
			m_currentSQL.DecideSQLCommandType();
		}

		/// <summary>
		/// A statement counts as returning results only when its trimmed, upper-cased text starts
		/// with SELECT: "  select * from t" does, and text starting with WITH does not. For such
		/// statements the stored return type is selected again; for all others it is cleared and
		/// the return-type controls are disabled.
		/// </summary>
		public void checkAndMakeChangesBasedOnSQL()
		{
			bool resultSentBack = false;
			if (SQLStatementField.Text != null && SQLStatementField.Text != "")
			{
				string text = SQLStatementField.Text.Trim().ToUpper();
				resultSentBack = text.StartsWith("SELECT");
			}
			SQLReturnTypeComboBox.Enabled = resultSentBack;
			SQLReturnTypeLabel.Enabled = resultSentBack;
			if (!resultSentBack)
			{
				// not a select
				SQLReturnTypeComboBox.SelectedItem = null;
			}
			else
			{
				SQLReturnTypeComboBox.SelectedItem = m_currentSQL.SQLReturnType;
			}
		}

		/// <summary>
		/// A new parameter is placed last: adding the third one sets its position to 3.
		/// </summary>
		private void ParamListBox_OnAddListItem(object sender, System.EventArgs e)
		{
			CurrentParam.paramOrderPosition = ParamListBox.NumberOfItemsInTheListBox;
		}


		/// <summary>
		/// Preview uses GetCode(false), while Finish uses GetCode(true). The status line is filled
		/// with the procedure name, the current OS user name and the current time.
		/// </summary>
		private void ShowGenCodeButton_Click(object sender, System.EventArgs e)
		{
			string genCode = m_spManager.GetCode(false);
			IBMVSNetMessageBox m_messageBox = new IBMVSNetMessageBox();
			m_messageBox.MakeITColorfull = true;
			m_messageBox.UserDefinedKeyWords = VSSPCodeGenManager.SPUDFKeyWords;
			m_messageBox.GrayedOutCode = VSSPCodeGenManager.GrayedOutCode;
			m_messageBox.Message = genCode;
			m_messageBox.OKButtonText = CNLS.loadString("SP_WIZ_OK");
			m_messageBox.MsgTitle = MessageBoxTitleText;
			string userName = System.Environment.UserName;
			string[] args = new string[]{m_spManager.SPName, userName, System.DateTime.Now.ToString()};
			m_messageBox.StatusBarMessage.Text = CNLS.loadString("WZ_SP_STATUS_MSG_GENERATED_CODE", args);
			m_messageBox.ShowDialog();
		}

		protected virtual string MessageBoxTitleText
		{
			get
			{
				return CNLS.loadString("SP_WIZ_GENERATED_CODE_TITLE");
			}
		}


		/// <summary>
		/// This button is visible only with OS390, which is also the only case where m_os390Form
		/// exists.
		/// </summary>
		private void AdvancedOptionButton_Click(object sender, System.EventArgs e)
		{
			m_os390Form.ShowAndInitializeDialog(this);
		}

		/// <summary>
		/// On cancel, the manager takes the settings object carried by the event from the advanced
		/// form.
		/// </summary>
		private void m_OS390Form_OnClickCancelButton(object sender, System.EventArgs e)
		{
			IBMVSNetEventArgs ne = (IBMVSNetEventArgs) e;
			m_spManager.OS390SetUpObject = (OS390Settings) ne.EventDataObject;
		}

		/// <summary>
		/// After a removal, each item that moves up gets the one-based position of its new index;
		/// events with no object are ignored.
		/// </summary>
		private void ParamListBox_OnRemoveShuffleUp(object sender, System.EventArgs ee)
		{
			IBMVSNetEventArgs e = (IBMVSNetEventArgs) ee;
			if (e.EventDataObject == null)
				return;
			VSSPParam param = (VSSPParam) e.EventDataObject;
			param.paramOrderPosition = e.Index + 1;
		}

		private void SQLListBox_OnRemoveShuffleUp(object sender, System.EventArgs ee)
		{
			IBMVSNetEventArgs e = (IBMVSNetEventArgs) ee;
			if (e.EventDataObject == null)
				return;
			VSSPSQLStmnt stmnt = (VSSPSQLStmnt) e.EventDataObject;
			stmnt.SQLOrder= e.Index + 1;
		}

		/// <summary>
		/// After a parameter rename, the manager is given the parameter and its old name so the SQL
		/// that refers to the parameter can be updated.
		/// </summary>
		private void ParamListBox_OnReplaceItemAfter(object sender, System.EventArgs ee)
		{
			IBMVSNetEventArgs e = (IBMVSNetEventArgs) ee;
			if (e.EventDataObject == null)
				return;
			VSSPParam param = (VSSPParam) e.EventDataObject;
			string oldParamname = e.StringData;
			m_spManager.UpdateSQLReferencedParamName(param, oldParamname);
		}

		/// <summary>
		/// Each key press re-checks whether the statement is a SELECT and marks its text dirty.
		/// </summary>
		protected virtual void SQLStatementField_KeyUp(object sender, KeyEventArgs e)
		{
			checkAndMakeChangesBasedOnSQL();
			m_currentSQL.SQLTextDirty = true;
		}

		protected virtual void UDFOutPutTypeComboBox_SelectedValueChanged(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Comments over 255 characters are refused: pasting 300 characters brings the message and
		/// puts back the stored comment, and that assignment fires this handler again with text
		/// within the limit.
		/// </summary>
		private void ParamCommentField_TextChanged(object sender, System.EventArgs e)
		{
			if(ParamCommentField.Text.Length > 255)
			{
				MessageBox.Show(CNLS.loadString("ERR_PARAM_COMMENT_TOO_LONG"), CNLS.loadString("ERR_PARAM_COMM_TITLE"));
				ParamCommentField.Text = CurrentParam.paramComment;
				return;
			}
			CurrentParam.paramComment = ParamCommentField.Text;
		}

		protected virtual void UDFReturnType_OnSQLTypeChanged(object sender, System.EventArgs e)
		{

		}

		#region Unused UDF Return Columns

		protected virtual void TableUDFReturnColumnsListBox_OnSelectedItemChanged(object sender, System.EventArgs e)
		{

		}

		protected virtual void ReturnColumnNameField_KeyUp(object sender, KeyEventArgs e)
		{

		}

		protected virtual void TableUDFReturnColumnsListBox_OnReplaceItemAfter(object sender, System.EventArgs e)
		{

		}

		protected virtual bool TableUDFReturnColumnsListBox_OnDuplcateItemEncountered(object sender, string key)
		{
			return true;
		}

		protected virtual void ReturnColumnNameField_LostFocus(object sender, System.EventArgs e)
		{

		}
		#endregion

		/// <summary>
		/// The manager's error events carry the message text in EventDataObject and the caption in
		/// StringData.
		/// </summary>
		protected virtual void OnNonGuiErrorEvent(object sender, EventArgs ee)
		{
			IBMVSNetEventArgs e = (IBMVSNetEventArgs) ee;
			string message = (string) e.EventDataObject;
			string caption = e.StringData;
			MessageBox.Show(message, caption);
		}

		/// <summary>
		/// The DDL script header and trailer paths follow the same copy-on-every-edit rule as the
		/// fragment fields.
		/// </summary>
		private void SQLScriptDDLHeaderField_TextChanged(object sender, System.EventArgs e)
		{
			m_spManager.DDLSCriptHeader = SQLScriptDDLHeaderField.Text;
		}

		private void SQLScriptDDLTrailerField_TextChanged(object sender, System.EventArgs e)
		{
			m_spManager.DDLSCriptTrailer = SQLScriptDDLTrailerField.Text;
		}

		private void ScriptHeaderFileButton_Click(object sender, System.EventArgs e)
		{
			SQLScriptDDLHeaderField.Text = selectAFile();
			SQLScriptDDLHeaderField.Focus();
		}

		private void ScriptTrailerFileButton_Click(object sender, System.EventArgs e)
		{
			SQLScriptDDLTrailerField.Text = selectAFile();
			SQLScriptDDLTrailerField.Focus();
		}

		/// <summary>
		/// Returns the first path that is non-empty and does not exist, or null when there is none;
		/// null or empty entries are skipped, so {"", "a.sql"} with a.sql missing returns "a.sql".
		/// </summary>
		private string validateTheFileExistence(string[] fileNames)
		{
			for (int i = 0; i < fileNames.Length; i++)
			{
				string aFile = fileNames[i];
				if (aFile != null && aFile.Length != 0 && !System.IO.File.Exists(aFile))
					return aFile;
			}
			return null;
		}

		/// <summary>
		/// Checks both script paths, then rebuilds the summary rows from scratch so that revisiting
		/// the page does not repeat them, and makes Enter mean Finish.
		/// </summary>
		private void SQLDDLScriptPage_NextButtonClick(object sender, ActiproSoftware.Wizard.WizardPageCancelEventArgs e)
		{
			string fileNames = validateTheFileExistence(new string[]{SQLScriptDDLHeaderField.Text, SQLScriptDDLTrailerField.Text});
			if(fileNames != null)
			{
				System.Windows.Forms.MessageBox.Show(CNLS.loadString("ERR_FILE_NOT_FOUND") + " " + fileNames, CNLS.loadString("ERR_FL_NT_FND_TITLE") );
				e.Cancel = true;
				return;
			}
			if(SummaryListView.Items != null)
				SummaryListView.Items.Clear();
			populateTheListView(SummaryListView, SummaryProcNameLabel, m_spManager.SPName);
			populateTheListView(SummaryListView, SummarySpecificNameLabel, m_spManager.SpecificName);
			populateTheListView(SummaryListView, CNLS.loadString("SUMMARY_SCHEMA_NAME"), m_spManager.SchemaName);
			string udfOutPutLabel = ProcOutPutTypeString;
			if(udfOutPutLabel != null)
			{
				populateTheListView(SummaryListView, CNLS.loadString("WIZ_UDF_OUTPUT_TYPE"), udfOutPutLabel);
			}
			string yesOrNo;
			if (m_spManager.GenerateGrantPermissionStmnt)
			{
				yesOrNo = CNLS.loadString("YES_KEYWORD");
			}
			else
			{
				yesOrNo = CNLS.loadString("NO_KEYWORD");
			}
			populateTheListView(SummaryListView, CNLS.loadString("SUMMARY_GEN_GRANT_STMNT"), yesOrNo);
			if (m_spManager.GenerateDropStmnt)
			{
				yesOrNo = CNLS.loadString("YES_KEYWORD");
			}
			else
			{
				yesOrNo = CNLS.loadString("NO_KEYWORD");
			}
			populateTheListView(SummaryListView, SummaryDropGenLabel, yesOrNo);
			// An override that returns null for SummaryErrorTypeLabel leaves the error-type row
			// out.
			if (SummaryErrorTypeLabel != null)
			{
				populateTheListView(SummaryListView, CNLS.loadString("SUMMARY_ERROR_TYPE"), m_spManager.ErrorsType);
			}
			displayFragmentationFiles(CNLS.loadString("SUMMARY_DDL_HEADER_FILE"), m_spManager.DDLSCriptHeader);
			displayFragmentationFiles(CNLS.loadString("SUMMARY_HEADER_DECL_FILE"), m_spManager.HeaderFragFile);
			displayFragmentationFiles(CNLS.loadString("SUMMARY_VARIABLE_DECL_FILE"), m_spManager.VariableDeclFragFile);
			displayFragmentationFiles(CNLS.loadString("SUMMARY_ERROR_DECL_FILE"), m_spManager.ExceptionHandlerFile);
			displayFragmentationFiles(CNLS.loadString("SUMMARY_PRE_RETURN_FILE"), m_spManager.PreReturnFragFile);
			displayFragmentationFiles(CNLS.loadString("SUMMARY_DDL_TRAILER_FILE"), m_spManager.DDLSCriptTrailer);
			SummarizeTheOS390Options();
			Wizard.FormAcceptButton = ActiproSoftware.Wizard.WizardAcceptButtonDefault.FinishButton;
		}

		/// <summary>
		/// With OS390, reads every value from OS390SetUpObject, which adjustForOS390Series set up;
		/// for some labels the '&amp;' access-key marker is removed before they are shown.
		/// </summary>
		protected virtual void SummarizeTheOS390Options()
		{
			if(!m_spManager.OS390)
				return;
			string newLeadIn = CNLS.loadString("CTL_WLM_ENV");
			newLeadIn = Utilities.TakeOutTheChar(newLeadIn, '&');
			populateTheListView(SummaryListView, newLeadIn,  m_spManager.OS390SetUpObject.OS390WLMEnv);

			newLeadIn = CNLS.loadString("CTL_STAY_RESIDENT");
			newLeadIn = Utilities.TakeOutTheChar(newLeadIn, '&');
			populateTheListView(SummaryListView, newLeadIn, m_spManager.OS390SetUpObject.OS390StayResident.ToString());

			newLeadIn = CNLS.loadString("CTL_EXTERNAL_SECURITY");
			populateTheListView(SummaryListView, newLeadIn, m_spManager.OS390SetUpObject.OS390ExternalUtility);

			newLeadIn = CNLS.loadString("CTL_BUILD_UTILITY");
			populateTheListView(SummaryListView, newLeadIn,  m_spManager.OS390SetUpObject.OS390BuildUtility);

			newLeadIn = CNLS.loadString("CTL_PRECOMPILE_OPTIONS");
			populateTheListView(SummaryListView, newLeadIn,  m_spManager.OS390SetUpObject.OS390PreCompileOptions);

			newLeadIn = CNLS.loadString("CTL_COMPILE_OPTIONS");
			populateTheListView(SummaryListView, newLeadIn,  m_spManager.OS390SetUpObject.OS390CompileOptions);

			newLeadIn = CNLS.loadString("CTL_PRELINK_OPTIONS");
			populateTheListView(SummaryListView, newLeadIn,  m_spManager.OS390SetUpObject.OS390PreLinkOptions);

			newLeadIn = CNLS.loadString("CTL_LINK_OPTIONS");
			populateTheListView(SummaryListView, newLeadIn,  m_spManager.OS390SetUpObject.OS390LinkOptions);

			newLeadIn = CNLS.loadString("CTL_BUILD_OWNER");
			populateTheListView(SummaryListView, newLeadIn, m_spManager.OS390SetUpObject.OS390BuildOwner);

			newLeadIn = CNLS.loadString("CTL_BIND_OPTIONS");
			populateTheListView(SummaryListView, newLeadIn,  m_spManager.OS390SetUpObject.OS390BindOptions);

			newLeadIn = CNLS.loadString("CTL_RUNTIME_OPTIONS");
			newLeadIn = Utilities.TakeOutTheChar(newLeadIn, '&');
			populateTheListView(SummaryListView, newLeadIn,  m_spManager.OS390SetUpObject.OS390RunTimeOptions);
		}

		#region unused UDF return Columns

		/// <summary>
		/// Empty virtual handlers for the table return-column list box; a subclass overrides them
		/// to give that list its behavior.
		/// </summary>
		protected virtual void TableUDFReturnColumnsListBox_OnAddClickButton(object sender, System.EventArgs e)
		{

		}

		protected virtual void TableUDFReturnColumnsListBox_OnAddListItem(object sender, System.EventArgs e)
		{

		}

		protected virtual void TableUDFReturnColumnsListBox_OnMoveDownListItemAfter(object sender, System.EventArgs e)
		{

		}

		protected virtual void TableUDFReturnColumnsListBox_OnMoveDownListItemBefore(object sender, System.EventArgs e)
		{

		}

		protected virtual void TableUDFReturnColumnsListBox_OnMoveUpListItemAfter(object sender, System.EventArgs e)
		{

		}

		protected virtual void TableUDFReturnColumnsListBox_OnMoveUpListItemBefore(object sender, System.EventArgs e)
		{

		}

		protected virtual void TableUDFReturnColumnsListBox_OnRemoveListItemAfter(object sender, System.EventArgs e)
		{

		}


		protected virtual bool TableUDFReturnColumnsListBox_OnRemoveListItemBefore(object sender, IBMVSNetEventArgs arg)
		{
			return true;
		}

		protected virtual void TableUDFReturnColumnsListBox_OnRemoveShuffleUp(object sender, System.EventArgs e)
		{

		}
		#endregion
	}
}
