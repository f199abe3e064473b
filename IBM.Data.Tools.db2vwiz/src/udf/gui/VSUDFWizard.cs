/*
 * Runs a Windows Forms wizard that builds a SQL user-defined function by reusing the
 * stored-procedure wizard and overriding its hooks, strings and XPath locations. The constructors
 * run the base first, then initializeNonGui, which seeds one SQL statement in m_spManager and
 * binds the return-column list box to the manager's returned-column list. HandleSpecificXMLReading
 * restores the output type and statements from a saved /UDF document. Leaving the SQL page runs
 * _decideTheNextSQLWizardPage, which checks the SQL against the scalar or table output type, gets
 * its result-set types, and lays out the return-type page. That page shows one editable type for a
 * scalar function and an ordered column list for a table function. Two fields carry the shared
 * state: m_currentSQL, the single statement being edited, and m_currentColumn, the column in the
 * detail controls, whose paramOrderPosition the list box handlers keep in step.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using System.Xml;
using System.Runtime.InteropServices;
using System.ComponentModel;
using IBM.Data.DB2;

using IBM.Data.Tools.db2vdbax;
using IBM.Data.Tools.db2vcmui;
using IBM.Data.Tools.db2vcmui.eventargs;
using IBM.Data.Tools.db2vcmui.nongui.utilities;
using IBM.Data.Tools.db2vutlx;

using IBM.Data.Tools.db2vwiz.sp.gui;
using IBM.Data.Tools.db2vwiz.sp.nongui;
using IBM.Data.Tools.db2vwiz.udf.nongui;
namespace IBM.Data.Tools.db2vwiz.udf.gui
{
	[GuidAttribute("7BA1BBB4-757D-4b34-9F06-8783C014198C")]
	public partial class VSUDFWizard : VSStoredProcWizard
	{
		#region temporatyvariables

		/// <summary>
		/// Return column shown in the detail controls. Writing the field directly, as most handlers
		/// do, skips the CurrentColumn setter, so UDFReturnType is not updated by that write.
		/// </summary>
		VSSPParam m_currentColumn = null;
		#endregion

		#region publicinterface

    /// <summary>
    /// The base constructor runs first. initializeNonGui then dereferences m_spManager and the page
    /// controls, so it relies on the base having created them.
    /// </summary>
    public VSUDFWizard ( string connXML, string xmlFileName, string udfFileName) : base ( connXML, xmlFileName, udfFileName)
		{
			initializeNonGui ( connXML, null, xmlFileName, udfFileName);
		}

    public VSUDFWizard ( string connXML, string xmlFileName, string udfFileName, string platform ) : base ( connXML, xmlFileName, udfFileName, platform )
		{
			initializeNonGui ( connXML, platform, xmlFileName, udfFileName);
		}
		
	/// <summary>
	/// dbVendor only reaches the base constructor; initializeNonGui does not receive it.
	/// </summary>
	public VSUDFWizard ( string connXML, string xmlFileName, string udfFileName, String platform, String dbVendor ) : base ( connXML, xmlFileName, udfFileName, platform, dbVendor )
			{
				initializeNonGui( connXML, platform, xmlFileName, udfFileName);
			}

		#endregion

		#region nongui

		
		/// <summary>
		/// Makes the wizard's manager a VSUDFManager. Its constructor takes platform before the two
		/// file names, unlike the order of this method's parameters.
		/// </summary>
		protected override VSSPManager CreateAManager ( string connXML, string SPXmlFileName, string SPCodeFileName, string platform, String dbVendor)
		{
		return new VSUDFManager ( connXML, platform, SPXmlFileName, SPCodeFileName, dbVendor );
		}


		private void initializeNonGui ( string connXML, string platform, string xmlFileName, string udfFileName)
		{

			
			// The form and each wizard page get the same help topic and keyword pair, so context
			// help is identical on every page.
			_CNLS.RegisterDynamicHelp(helpProvider0,this,"ibmdevurf-SQLUDF.htm", "vs.ibmdb.udfcreate");
			_CNLS.RegisterDynamicHelp(helpProvider1,WelcomePage,"ibmdevurf-SQLUDF.htm", "vs.ibmdb.udfcreate");
		   	_CNLS.RegisterDynamicHelp(helpProvider2,NamePage,"ibmdevurf-SQLUDF.htm", "vs.ibmdb.udfcreate");
			_CNLS.RegisterDynamicHelp(helpProvider3,SQLPage,"ibmdevurf-SQLUDF.htm", "vs.ibmdb.udfcreate");
			_CNLS.RegisterDynamicHelp(helpProvider4,UDFReturnTypePage,"ibmdevurf-SQLUDF.htm", "vs.ibmdb.udfcreate");
			_CNLS.RegisterDynamicHelp(helpProvider5,ParametersPage,"ibmdevurf-SQLUDF.htm", "vs.ibmdb.udfcreate");
			_CNLS.RegisterDynamicHelp(helpProvider6,ProcOptionPage,"ibmdevurf-SQLUDF.htm", "vs.ibmdb.udfcreate");
			_CNLS.RegisterDynamicHelp(helpProvider7,SQLDDLScriptPage,"ibmdevurf-SQLUDF.htm", "vs.ibmdb.udfcreate");
			_CNLS.RegisterDynamicHelp(helpProvider8,SummaryPage,"ibmdevurf-SQLUDF.htm", "vs.ibmdb.udfcreate");
			
			// Seeds the one statement this wizard edits, keyed by its own Name in
			// SQLStatementsList, and mirrors its name and text into the SQL page fields.
			m_currentSQL = m_spManager.CreateASQLStatement ((string)null);
			m_spManager.SQLStatementsList.Add ( m_currentSQL.Name, m_currentSQL);
			SQLStatementField.Text = m_currentSQL.SQLStatement;
			SQLNameField.Text = m_currentSQL.Name;

			// Column order is edited through this numeric control rather than the move buttons,
			// which are hidden below.
			TableUDFReturnColumnsListBox.RegisterNumericUpDownControl ( TblColumnOrderNumericCtl);
			TableUDFReturnColumnsListBox.ListBoxItemObjectCollection = m_spManager.UDFReturnedColumsList;
			TableUDFReturnColumnsListBox.ItemMoveUpButton.Visible = false;
			TableUDFReturnColumnsListBox.ItemMoveDownButton.Visible = false;
		}


		/// <summary>
		/// If /UDF/TYPE is missing, outTypeNode is null and the resulting NullReferenceException
		/// reaches the caller through the catch. Only an exact match with the SCALAR enum name
		/// gives scalar; any other text means table.
		/// </summary>
		protected override void HandleSpecificXMLReading ( XmlDocument XMLDoc)
		{
			try
			{
				XmlNode outTypeNode = XMLDoc.SelectSingleNode ( "/UDF/TYPE");
				string tempString = outTypeNode.InnerText;
				
				if ( tempString.Equals ( VSSPManager.UDFOutPutType.SCALAR.ToString()))
					m_spManager.OutPutType =CNLS.loadString("WIS_UDF_OUT_SCALAR_TYPE");
				else
					m_spManager.OutPutType = CNLS.loadString ( "WIS_UDF_OUT_TABLE_TYPE");

				UDFOutPutTypeComboBox.SelectedItem = m_spManager.OutPutType;
				
				// Matches every SQL_STATEMENT below /UDF/SQL_STATEMENTS. The list is cleared only
				// when at least one is found, so the default statement from initializeNonGui
				// survives a document without any.
				XmlNodeList sqlStatements = XMLDoc.SelectNodes ( XMLRootToken + "SQL_STATEMENTS//SQL_STATEMENT");
				if ( sqlStatements.Count !=0)
					m_spManager.SQLStatementsList.Clear ();

				// Each node replaces m_currentSQL and overwrites the fields, so after the loop the
				// page shows the last statement read.
				foreach ( XmlNode sqlNode in sqlStatements)
				{
					m_currentSQL = m_spManager.CreateASQLStatement ( sqlNode);
					m_spManager.SQLStatementsList.Add ( m_currentSQL.Name, m_currentSQL);
					SQLNameField.Text = m_currentSQL.Name;
					tempString = m_currentSQL.SQLReturnType;
					
					SQLReturnTypeComboBox.SelectedItem = tempString;
					SQLStatementField.Text = m_currentSQL.SQLStatement;
				
				}
				
			}
		
			catch ( Exception e )
			{
				throw e;
			}
		}

 
		#region abstractproperties


		protected override string InvalidXMLMessage
		{
			get{ return CNLS.loadString("WIZ_UDF_INVALID_XML"); }
		}

		protected override string FunSchemaXpath
		{
			get{ return "/UDF/FUNCSCHEMA";}
		}

		protected override string XMLRootToken
		{
			get{ return "/UDF/";}
		}


		protected override string FunNameFieldXpath
		{
			get{ return "/UDF/FUNCNAME";}
		}


		protected override string WizardWelcomePageTitle
		{
			get{ return CNLS.loadString("MAIN_UDF_WIZARD_TITLE");}
		}

		protected override string WizardWelcomePageMessage
		{
			get{ return CNLS.loadString("WIZ_UDF_WELCOME_MAIN");}
		}

		protected override string WizardWelcomePageMessageDetail1
		{
			get{ return CNLS.loadString("WIZ_UDF_WELCOME_DETAIL");}
		}

		protected override string WizardPage1Caption
		{
			get{ return CNLS.loadString("WIZ_UDF_PAGE1_CAPTION");}
		}

		protected override string WizardPage1Description
		{
			get{ return CNLS.loadString("WIZ_UDF_PAGE1_DESCRIPTION");}
		}

		protected override string WizardPage1NameLabel
		{
			get{ return CNLS.loadString ( "WIZ_UDF_NAME");}
		}

		/// <summary>
		/// Builds the summary text of the return type, for example the output type + ": (D0, D1)"
		/// for two table columns whose formal descriptions are D0 and D1. SortedList's indexer
		/// looks up by key, not position, so this relies on keys being the integers 0..Count-1.
		/// </summary>
		protected override string ProcOutPutTypeString
		{
			get
			{
				string proc =  m_spManager.OutPutType + ": ";
				System.Collections.SortedList sortedList = m_spManager.ReorganizeTheColumnListBasedOnParamOrder ();
				VSSPParam tempParam;
				
				// The scalar check comes before the empty check, so a scalar function reads entry
				// 0 even when the list is empty.
				if ( m_spManager.OutPutTypeXML.Equals ( VSSPManager.UDFOutPutType.SCALAR ))
				{	
					tempParam = (VSSPParam ) sortedList[0];
					return proc + tempParam.GetDataTypeFormalDesc ( true, false);
				}

				// A table function with no columns shows the "returns nothing" text instead of
				// empty brackets.
				if ( sortedList.Count==0)
					return proc + CNLS.loadString("WIZ_UDF_RTRNS_NOTHING");

				proc += "(";
				int i;
				int lastIndex = sortedList.Count-1;

				for ( i = 0; i < sortedList.Count; i++)
				{
					tempParam = (VSSPParam ) sortedList[i];
					proc += tempParam.GetDataTypeFormalDesc ( true, false);
					
					if ( i!= lastIndex)
						proc += ", ";
				}

				proc +=")"; 
				return proc;
			}
		}

		protected override string SQLPageCaptionDescription
		{
			get
			{
				if ( m_spManager.OutPutTypeXML.Equals ( VSSPManager.UDFOutPutType.SCALAR))
					return CNLS.loadString ( "WIZ_UDF_PAGE2_SCALAR_DESCRIPTION");

				else
					return CNLS.loadString ( "WIZ_UDF_PAGE2_TABLE_DESCRIPTION");
			}
		}

		protected override string WizParamPageTitle
		{
			get{ return CNLS.loadString("WIZ_UDF_PAGE3_DESCRIPTION");}
		}
		
		protected override string WizDropStatementLabel
		{
			get{ return CNLS.loadString("WIZ_UDF_GEN_DROP");}
		}

		protected override string WizOptionPageDesc
		{
			get{ return CNLS.loadString("WIZ_UDF_PAGE4_DESCRIPTION");}
		}


		protected override string SummaryProcNameLabel
		{
			get{ return CNLS.loadString("SUMMARY_UDF_NAME");}
		}


		protected override string SummaryDropGenLabel
		{
			get{ return CNLS.loadString("SUMMARY_UDF_GEN_DROP_STMNT");}
		}


		protected override string SummaryPageDescription
		{
			get{ return CNLS.loadString("WIZ_UDF_PAGE5_DESCRIPTION");}
		}

		protected override string MessageBoxTitleText
		{
			get{ return CNLS.loadString("UDF_WIZ_GENERATED_CODE_TITLE");}
		}

		protected override string SummaryErrorTypeLabel
		{
			get{ return null;}
		}

		protected override string WizOptionPageTitle
		{
			get{ return CNLS.loadString("WIZ_UDF_PAGE4_CAPTION");}
		}

		protected override string ParamWizPageTitleBar
		{
			get{ return CNLS.loadString("WIZ_PAGE3_UDF_TITLE_BAR");}
		}

		protected override string OptionPageTitletext
		{
			get{ return CNLS.loadString("WIZ_PAGE4_UDF_TITLE_BAR");}
		}

		protected override string SQLDDLPageDesc
		{
			get{ return CNLS.loadString("WIZ_SCRIPT_UDF_PG_DESC");}
		}
		
		protected override string SQLDDLPageTitleBar
		{
			get{ return CNLS.loadString("WIZ_PAGE5_UDF_TITLE_BAR");}
		}


		#endregion 


		
		/// <summary>
		/// Builds this form's own components and then rearranges the inherited controls. Point and
		/// Size are structs copied on assignment, so reusing thisPt and thisSz for several controls
		/// is harmless.
		/// </summary>
		protected override void PostBaseGUIInitialization()
		{
			InitializeComponent ();

			AdvancedOptionButton.Visible = false;
			
			Point thisPt = new Point ( 8, 168);
			CommentLabel.Location = thisPt; 

			thisPt.X = 8;
			thisPt.Y = 184; 
			CommentTextField.Location = thisPt;
		
			Size thisSz = new Size( 664,88);
			CommentTextField.Size = thisSz;

			UDFOutPutTypeLabel.Visible = true;

			// OS/390 gets no output-type choice, only a fixed label showing the scalar type.
			if ( !(m_spManager.OS390))
			{	
				UDFOutPutTypeComboBox.Visible = true;
				UDFOutPutTypeComboBox.Items.Add ( CNLS.loadString("WIS_UDF_OUT_SCALAR_TYPE"));
				UDFOutPutTypeComboBox.Items.Add ( CNLS.loadString("WIS_UDF_OUT_TABLE_TYPE"));
				UDFOutPutTypeComboBox.SelectedItem = CNLS.loadString("WIS_UDF_OUT_SCALAR_TYPE");
			}

			else
			{
				UDFORtrnTypeLabel.Visible = true;
				UDFORtrnTypeLabel.Text = CNLS.loadString ( "WIS_UDF_OUT_SCALAR_TYPE");
			}

			// The SQL detail group fills the page. The statement list, placeholder and return-type
			// controls are hidden because this wizard edits exactly one statement.
			thisPt.X =0; 
			thisPt.Y = 0;
			SQLDetailGroupBox.Location = thisPt;
			   
			thisSz = new Size ( 680,280);
			SQLDetailGroupBox.Size = thisSz;
			SQLDetailGroupBox.Enabled = true;
			SQLListBox.Visible = false;
			SQLExecutionLabel.Visible = false;
			SQLPlacerField.Visible = false;
			SQLReturnTypeLabel.Visible	=false;
			SQLReturnTypeComboBox.Visible = false;

			thisPt.X = 16;
			thisPt.Y = 63; 
			SQLStatementLabel.Location = thisPt;
 
			thisPt.X = 16;
			thisPt.Y = 80;

			thisSz = new Size ( 648, 160);
		    SQLStatementField.Size = thisSz;
			SQLStatementField.Location = thisPt;

			// Right-aligns the clear button against the statement field: 16 + 648 - 103 = 561, and
			// moves it up 11 pixels from where it was. The query-builder button then sits 113 to
			// its left, at 448.
			thisPt.X = SQLStatementField.Location.X + SQLStatementField.Size.Width - 103;
			thisPt.Y = SQLClearSQLFieldButton.Location.Y-11;
			SQLClearSQLFieldButton.Location = thisPt;

			thisPt.X -= 113; 
			SQLQueryBuilderButton.Location = thisPt;

			// The parameter mode is shown but cannot be changed.
			ParamModeComboBox.DropDownStyle = ComboBoxStyle.Simple;
			ParamModeComboBox.Enabled = false;
			SQLErrorsComboBox.Visible = false;
			SQLErrorsLabel.Visible = false;

			
			UDFReturnTypePage.PageCaption  = CNLS.loadString ("WIZ_UDF_RETURN_TYPE_CAPTION");
			UDFReturnTypePage.PageDescription = CNLS.loadString ("WIZ_UDF_SCALAR_RETURN_TYPE_DESC");
			UDFReturnTypePage.PageTitleBarText =CNLS.loadString("WIZ_UDF_RTRN_TITLE_BAR");
			UDFReturnType.ParamSQLTypeLabel.Text = CNLS.loadString ( "WIZ_UDF_COL_RTRN_TYPE");
			// DropDown style lets the type text be typed freely, so
			// populateTheDataTypeComboBoxAccordingly can set a Text that is not among the items.
			UDFReturnType.ParamSQLTypeComboBox.DropDownStyle = ComboBoxStyle.DropDown;
			TableUDFReturnColumnsListBox.ListBoxLabel = CNLS.loadString ( "WIZ_RTRN_UDF_COLUMNS");
			TblColumnOrderLbl.Text = CNLS.loadString ( "WIZ_SQL_ORDER");
			UDFReturnTypeGroupBox.Text = CNLS.loadString ( "WIZ_RTRN_UDF_DETAIL_GROUPBOX");
			ShowInTaskbar = false;
			ControlBox = false;
		}




		/// <summary>
		/// Only the name and statement are refreshed; the return-type combo on the SQL page is
		/// hidden in PostBaseGUIInitialization.
		/// </summary>
		protected override void FillInTheSQLRelatedGUIControls()
		{
			SQLNameField.Text = m_currentSQL.Name; 
			SQLStatementField.Text = m_currentSQL.SQLStatement;
		}


		/// <summary>
		/// Cancels the default back step and always jumps to page index 3, the page
		/// _decideTheNextSQLWizardPage shows after the SQL page.
		/// </summary>
		protected override void DecideThePreviousParametersWizardPage(object sender, CancelEventArgs e)
		{
			e.Cancel = true;
			Wizard.SelectedIndex = 3;
			return;
		}


		/// <summary>
		/// Offers the column's promotional types in SortedList key order. With none, or when the
		/// column is marked promotable to all, the full list from MakeTheDtypePromotableToAll is
		/// used instead.
		/// </summary>
		private void populateTheDataTypeComboBoxAccordingly ( VSSPParam param)
		{
			UDFReturnType.ParamSQLTypeComboBox.Items.Clear();
			SortedList dataTypes = param.PromotionalDataTypes;

			if ( dataTypes == null || dataTypes.Count == 0 || param.IsDtypePromotableToAll)
				dataTypes = param.MakeTheDtypePromotableToAll();

			foreach ( string value in dataTypes.Keys)
				UDFReturnType.ParamSQLTypeComboBox.Items.Add ( value);

			UDFReturnType.ParamSQLTypeComboBox.Text = param.Type;
		}


		/// <summary>
		/// Setting this keeps m_currentColumn and the UDFReturnType control pointing at the same
		/// column.
		/// </summary>
		private VSSPParam CurrentColumn
		{	
			get { return m_currentColumn;}

			set 
			{
				m_currentColumn = value;
				UDFReturnType.IBMDB2DataTypeObject = value;
			}
		}


		/// <summary>
		/// Order matters: the combo is filled before SetTheParamTypeAttrs(false) applies the
		/// column's attributes to the control.
		/// </summary>
		private void setTheCurrentDataTypeWrapper ( VSSPParam param)
		{
			CurrentColumn = param;
			populateTheDataTypeComboBoxAccordingly ( param);
			UDFReturnType.IBMDB2DataTypeObject = param;
			UDFReturnType.SetTheParamTypeAttrs ( false);
		}


		/// <summary>
		/// Rebuilds the table column list after the SQL changes. Columns marked promotable to all
		/// (those made with the Add button) are kept in their old order, keyed by
		/// paramOrderPosition - 1. The list is then cleared and the SQL result columns
		/// dtypes[0..Count-1] are added. The kept columns are appended with numbering that starts
		/// at the SQL column count, and any whose name is already listed is skipped. Example: SQL
		/// returns A and B, the user added X; the list becomes A, B, X. SortedList.Add throws if
		/// two kept columns share a position.
		/// </summary>
		private void takeOutTheSQLColumnsFromTheReturnedList  ( SortedList dtypes)
		{
			SortedList	tempList = new SortedList();

			foreach ( string key in  TableUDFReturnColumnsListBox.ListBoxItemObjectCollection.Keys)
			{	
				VSSPParam tempUDFParam = (VSSPParam)TableUDFReturnColumnsListBox.ListBoxItemObjectCollection[key];
			
				if ( tempUDFParam.IsDtypePromotableToAll)
					tempList.Add ( tempUDFParam.paramOrderPosition-1, tempUDFParam);

			}

			m_currentColumn = null;
			TableUDFReturnColumnsListBox.Clear ();
		
			// Selection-change handling is switched off while the list is rebuilt and back on
			// before index 0 is selected below.
			TableUDFReturnColumnsListBox.IgnoreSelectedIndexChanged = true;
		
			if ( dtypes != null)
			{
				for (int i = 0; i < dtypes.Count; i++)
				{
					m_currentColumn = (VSSPParam) dtypes [i];
					TableUDFReturnColumnsListBox.AddToTheListBox ( m_currentColumn, m_currentColumn.paramName);
				}
			}

			int entryCount = TableUDFReturnColumnsListBox.NumberOfItemsInTheListBox;
		
			foreach ( int key in tempList.Keys)
			{
				
				m_currentColumn = (VSSPParam) tempList[key];
				m_currentColumn.paramOrderPosition = entryCount;

				if ( !TableUDFReturnColumnsListBox.CheckForDuplicate ( m_currentColumn.paramName))
				{	
					TableUDFReturnColumnsListBox.AddToTheListBox ( m_currentColumn, m_currentColumn.paramName);
					entryCount++;
				}
			}
		
			TableUDFReturnColumnsListBox.IgnoreSelectedIndexChanged = false;
		
			// With SQL columns, the detail controls show the first one. Without any SQL columns
			// and with nothing kept, m_currentColumn stays null and the controls are cleared.
			if ( dtypes != null)
				setTheCurrentDataTypeWrapper( (VSSPParam) dtypes[0]);

			if ( m_currentColumn != null)
			{
				TableUDFReturnColumnsListBox.SelectedListBoxItemIndex = 0;
				ReturnColumnNameField.Text = m_currentColumn.paramName;
				TableUDFReturnColumnsListBox.Enabled = true;
				UDFReturnTypeGroupBox.Enabled = true;
			}

			else
				makeGuiControlsNull();

		}

	
		/// <summary>
		/// Finishing early needs return columns. If there are none yet, the SQL page logic runs
		/// without changing pages to build them, and its result decides whether finishing may go
		/// on.
		/// </summary>
		protected override bool PreMatureFinishAction()
		{
			if  ( m_spManager.UDFReturnedColumsList.Count !=0)
				return true;
			
			CancelEventArgs e = new CancelEventArgs();

			return _decideTheNextSQLWizardPage( this, e, false);
		}
		
	
		protected override bool DecideTheNextSQLWizardPage( object sender, CancelEventArgs e)
		{
			return _decideTheNextSQLWizardPage ( this, e, true);
		}


		/// <summary>
		/// Shared by Next and early Finish. display says whether to switch pages and lay out the
		/// table controls. It returns false, with navigation cancelled, when the wizard must stay
		/// on the SQL page.
		/// </summary>
		private bool _decideTheNextSQLWizardPage ( object sender, CancelEventArgs e, bool display)
		{
			// The normalized text is written back to both the field and the statement before its
			// command type is decided, so validation sees the same text the user now sees.
			SQLStatementField.Text = m_currentSQL.SQLStatement = Utilities.SpecialUpperCase( SQLStatementField.Text.Trim(), '"');
			m_currentSQL.DecideSQLCommandType();

			//  SEE WHETHER THE SQL STATEMENT ADHERES TO THE RETURN TYPE OF THE 
			//  UDF - IF NOT DISPLAY AN ACCORDING ERROR MESSAGE

			string errorMsg = m_currentSQL.ValidateForReturnType ( m_spManager.OutPutTypeXML);
			
			// On a mismatch the statement is emptied and the wizard goes back to the SQL page,
			// index 2.
			if ( errorMsg != null)
			{
				MessageBox.Show ( this, errorMsg , CNLS.loadString("ERR_INVALID_UDF_SQL"));
				SQLStatementField.Text = null;
				m_currentSQL.SQLStatement = null;
				Wizard.SelectedIndex = 2;
				e.Cancel = true;
				return false;

			}

			// The [0] below is a key lookup, so it tests whether the first result column exists.
			SortedList	returnedCols = m_spManager.GetTheSQLStatementsResultSetDataTypes();


            String fieldValue = SQLStatementField.Text;
			// If no result-set types come back but the user typed SQL or the output is scalar, the
			// wizard stays on the SQL page with no message of its own. Empty SQL for table output
			// falls through.
			if ( returnedCols == null || returnedCols[0] == null)
			{
                if ((fieldValue != null && fieldValue.Trim() != "") || m_spManager.OutPutTypeXML.Equals(VSSPManager.UDFOutPutType.SCALAR))
                {
				    e.Cancel = true;
				    Wizard.SelectedIndex = 2;
				    return false;
                }
			}


			// The default navigation is always cancelled; the page is chosen here, and only when
			// display is true.
			e.Cancel = true;

            if(display)
			    Wizard.SelectedIndex = 3;


			UDFReturnTypePage.SuspendLayout();

			// A scalar function can only get here with returnedCols[0] present, because the check
			// above returns for scalar output when it is missing.
			if ( m_spManager.OutPutTypeXML.Equals ( VSSPManager.UDFOutPutType.SCALAR))
			{
				
				UDFReturnTypeGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
				Point thisPt = new Point ( 16, 24);
				UDFReturnType.Location = thisPt;
				UDFReturnTypePage.PageDescription = CNLS.loadString ( "WIZ_UDF_SCALAR_RETURN_TYPE_DESC");
				UDFReturnType.ParamSQLTypeLabel.Visible = false;
				UDFReturnTypeGroupBox.Text = CNLS.loadString ( "WIZ_PAGE_RETURN_UDF_TYPE");
				UDFReturnTypeGroupBox.Enabled = true;
				ReturnColumnNameLable.Visible = false;
				ReturnColumnNameField.Visible = false;
				TblColumnOrderLbl.Visible = false;
				TblColumnOrderNumericCtl.Visible = false;
				TableUDFReturnColumnsListBox.Visible = false;

				// The hidden list still holds the single scalar result so the rest of the wizard
				// sees one return column.
				TableUDFReturnColumnsListBox.Clear ();

				VSSPParam parameter = (VSSPParam) returnedCols[0];
				TableUDFReturnColumnsListBox.IgnoreSelectedIndexChanged = true;
				m_currentColumn = parameter;
				TableUDFReturnColumnsListBox.AddToTheListBox ( m_currentColumn, m_currentColumn.paramName);
				TableUDFReturnColumnsListBox.IgnoreSelectedIndexChanged = false;
				
				setTheCurrentDataTypeWrapper  ( parameter);
			}
			else
			{
                // Table layout is applied only when the page is shown. Column rebuilding below
                // happens either way, so early Finish still gets its columns.
                if (display)
                {
                    Point thisPt = new Point(8, 80);
                    UDFReturnType.ParamSQLTypeLabel.Visible = true;
                    UDFReturnTypeGroupBox.Text = CNLS.loadString("WIZ_RTRN_UDF_DETAIL_GROUPBOX");
                    UDFReturnTypePage.PageDescription = CNLS.loadString("WIZ_UDF_TABLE_RETURN_TYPE_DESC");
                    UDFReturnType.Location = thisPt;
                    UDFReturnTypeGroupBox.Dock = DockStyle.None;
                    TableUDFReturnColumnsListBox.Visible = true;
                    ReturnColumnNameLable.Visible = true;
                    ReturnColumnNameField.Visible = true;
                    TblColumnOrderLbl.Visible = true;
                    UDFReturnTypeGroupBox.Enabled = true;
                    TblColumnOrderNumericCtl.Visible = true;
                }
				ReturnColumnNameField.Text = null;

                // With no result columns (empty SQL for a table function), only the columns the
                // user added by hand are kept.
                if (( returnedCols == null)||(returnedCols.Count ==0))
                {
                    takeOutTheSQLColumnsFromTheReturnedList(null);
                }
                else
                {
				    takeOutTheSQLColumnsFromTheReturnedList ( returnedCols);
                }
			}
            if (display)
                UDFReturnTypePage.ResumeLayout(true);
            return true;
		}


		#endregion

		#region event handling

		#region SQLPage


		/// <summary>
		/// A blank name reverts to the current one. A rename first updates the parameters that
		/// point at the old SQL name, then re-keys the list: it removes the entry under the old
		/// Name before the Name changes.
		/// </summary>
		protected override void SQLNameField_LostFocus(object sender, System.EventArgs e)
		{
			if (  SQLNameField.Text == null || SQLNameField.Text.Trim().Equals( ""))
			{
				SQLNameField.Text = m_currentSQL.Name;
				return;
			}
			
			if ( !m_currentSQL.Name.Equals ( SQLNameField.Text.Trim()))
			{
				m_spManager.UpdateTheParamsSQLOrigin ( m_currentSQL.Name, SQLNameField.Text.Trim());
				m_spManager.SQLStatementsList.Remove ( m_currentSQL.Name);
				m_currentSQL.Name = SQLNameField.Text;
				m_spManager.SQLStatementsList.Add ( m_currentSQL.Name,m_currentSQL);
			}
		}

		protected override void SQLNameField_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			ValidateTheNameField( SQLNameField, CNLS.loadString ( "ERR_SQL_NAME_TOO_LONG"), CNLS.loadString("ERR_TITLE_NAME_TOO_LONG"));
		}

		/// <summary>
		/// Marks the text as edited on every key release; the text itself is stored on LostFocus.
		/// </summary>
		protected override void SQLStatementField_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			m_currentSQL.SQLTextDirty = true;
		}


		protected override void SQLStatementField_Leave(object sender, System.EventArgs e)
		{

		}


		/// <summary>
		/// Applies the same normalization and command-type step as _decideTheNextSQLWizardPage.
		/// </summary>
		protected override void SQLStatementField_LostFocus(object sender, System.EventArgs e)
		{	
			m_currentSQL.SQLStatement = Utilities.SpecialUpperCase( SQLStatementField.Text.Trim(),  '"');
			m_currentSQL.DecideSQLCommandType();
		}

		#endregion

		#region UDFReturnTypePage

        /// <summary>
        /// Updates the output type from the combo. It returns early when no statement exists yet. A
        /// blank statement gets the default for the new type, with OS/390 having its own scalar
        /// default. A non-blank statement is replaced only when its uppercased tokens match the
        /// other type's default, so SQL the user has edited is left alone.
        /// </summary>
        protected override void UDFOutPutTypeComboBox_SelectedValueChanged(object sender, System.EventArgs e)
        {
            m_spManager.OutPutType = UDFOutPutTypeComboBox.Text.Trim();

            if (m_currentSQL == null)
                return;

            String newSQL = m_currentSQL.SQLStatement;
            if (newSQL == null || newSQL.Trim().Length == 0)
            {
                if (m_spManager.OutPutTypeXML.Equals(VSSPManager.UDFOutPutType.TABLE))
                    m_currentSQL.SQLStatement = VSUDFSQLStmnt.DEFAULT_TABLE_UDF_STATEMENT;
                else if (m_spManager.OS390)
                    m_currentSQL.SQLStatement = VSUDFSQLStmnt.DEFAULT_OS390_STATEMENT;
				else
					m_currentSQL.SQLStatement = VSUDFSQLStmnt.DEFAULT_SCALAR_UDF_STATEMENT;

                SQLStatementField.Text = m_currentSQL.SQLStatement;
                m_currentSQL.SQLTextDirty = true;

                return;
            }

            newSQL = newSQL.Trim().ToUpper();
            // The statement is split on spaces and line breaks, while the default is split on
            // spaces only. StringArrayEquals gets delimStrings along with the two arrays.
            String[] check = newSQL.Split(new char[] { ' ', '\r', '\n' });
            String[] delimStrings = { "", "\r\n", "\r", "\n" };

            if (m_spManager.OutPutTypeXML.Equals(VSSPManager.UDFOutPutType.TABLE))
            {
                if (Utilities.StringArrayEquals(check, VSUDFSQLStmnt.DEFAULT_SCALAR_UDF_STATEMENT.Split(new char[] { ' ' }), delimStrings))
                {
                    m_currentSQL.SQLStatement = VSUDFSQLStmnt.DEFAULT_TABLE_UDF_STATEMENT;
                    SQLStatementField.Text = m_currentSQL.SQLStatement;
                    m_currentSQL.SQLTextDirty = true;
                    return;
                }
            }
            else
            {
                if (Utilities.StringArrayEquals(check, VSUDFSQLStmnt.DEFAULT_TABLE_UDF_STATEMENT.Split(new char[] { ' ' }), delimStrings))
                {
                    m_currentSQL.SQLStatement = VSUDFSQLStmnt.DEFAULT_SCALAR_UDF_STATEMENT;
                    SQLStatementField.Text = m_currentSQL.SQLStatement;
                    m_currentSQL.SQLTextDirty = true;
                }
            }
        }


        /// <summary>
        /// Type changes on the return-type control need no extra work in this wizard.
        /// </summary>
        protected override void UDFReturnType_OnSQLTypeChanged(object sender, System.EventArgs e)
        {

            return;
        }


        #endregion 

		#region UDFTableMode

		/// <summary>
		/// Index -1 means nothing is selected, so the detail controls are cleared and disabled.
		/// Otherwise the event carries the selected column.
		/// </summary>
		protected override void TableUDFReturnColumnsListBox_OnSelectedItemChanged(object sender, EventArgs ee)
		{
			if ( TableUDFReturnColumnsListBox.SelectedListBoxItemIndex == -1)
			{
				makeGuiControlsNull();
				return;
			}
			IBMVSNetEventArgs e = ( IBMVSNetEventArgs) ee;


			m_currentColumn = (VSUDFParam ) e.EventDataObject;
			fillInTheGuiControls();
		}

	
		/// <summary>
		/// Expects m_currentColumn to be non-null; every caller sets it first.
		/// </summary>
		private void fillInTheGuiControls ()
		{
			setTheCurrentDataTypeWrapper ( m_currentColumn);
			ReturnColumnNameField.Text = m_currentColumn.paramName;
			
			UDFReturnTypeGroupBox.Enabled = true;
		}


		private void makeGuiControlsNull ()
		{
			ReturnColumnNameField.Text = null;
			UDFReturnType.ParamSQLTypeComboBox.Text = null;
			TblColumnOrderNumericCtl.Text = "";
			UDFReturnTypeGroupBox.Enabled = false;
		}


		/// <summary>
		/// Checks the column name as it is typed, against the list box entries.
		/// </summary>
		protected override void ReturnColumnNameField_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			nameValidator ( ReturnColumnNameField, TableUDFReturnColumnsListBox, CNLS.loadString ( "ERR_RTRN_NAME_TOO_LONG"), CNLS.loadString("ERR_TITLE_NAME_TOO_LONG")); 
		}


		/// <summary>
		/// Copies the event's StringData into the parameter's name after the list box replaces an
		/// entry.
		/// </summary>
		protected override void TableUDFReturnColumnsListBox_OnReplaceItemAfter(object sender, EventArgs ee)
		{
			IBMVSNetEventArgs e = ( IBMVSNetEventArgs) ee;
			if ( e.EventDataObject == null)
				return;

			VSSPParam param = (VSSPParam) e.EventDataObject;
			string originalName = e.StringData;
			param.paramName = originalName;
		}
	

		/// <summary>
		/// Shows the duplicate-name message; returning true reports the duplicate as handled.
		/// </summary>
		protected override bool TableUDFReturnColumnsListBox_OnDuplcateItemEncountered(object sender, string key)
		{
			MessageBox.Show ( CNLS.loadString("ERR_DUPLICATE_RETRN_NAME"), CNLS.loadString ( "WIZ_DUP_MSG_TITLE"));
			return true;
		}


		/// <summary>
		/// A blank name reverts to the column's current name. Otherwise the list entry is renamed
		/// from the old name to the new one. The column takes the new name only when the list
		/// accepts it (for example, not a duplicate); if not, the field is reset.
		/// </summary>
		protected override void ReturnColumnNameField_LostFocus(object sender, EventArgs e)
		{
			if ( ReturnColumnNameField.Text == null|| ReturnColumnNameField.Text.Trim().Equals(""))
			{
				ReturnColumnNameField.Text = m_currentColumn.paramName;
				TableUDFReturnColumnsListBox.ReplaceTheListBoxEntry ( ReturnColumnNameField.Text, null, true);
				return;
			}
		
			string origText = m_currentColumn.paramName;

			if ( TableUDFReturnColumnsListBox.ReplaceTheListBoxEntry ( ReturnColumnNameField.Text, origText, false))
				m_currentColumn.paramName= ReturnColumnNameField.Text;

			else
				ReturnColumnNameField.Text = m_currentColumn.paramName;
		}


		/// <summary>
		/// Hand-added columns are marked promotable to all. That flag is what
		/// takeOutTheSQLColumnsFromTheReturnedList uses to keep them when the SQL result columns
		/// are rebuilt.
		/// </summary>
		protected override void TableUDFReturnColumnsListBox_OnAddClickButton(object sender, EventArgs e)
		{
			m_currentColumn = m_spManager.CreateAParameter ( null, null);
			m_currentColumn.IsDtypePromotableToAll = true;
			m_currentColumn.MakeTheDtypePromotableToAll();
			TableUDFReturnColumnsListBox.AddToTheListBox ( m_currentColumn, m_currentColumn.paramName);
		}


		/// <summary>
		/// Numbers the new column by the item count. Elsewhere positions are e.Index + 1, that is,
		/// 1-based.
		/// </summary>
		protected override void TableUDFReturnColumnsListBox_OnAddListItem(object sender, EventArgs e)
		{
			m_currentColumn.paramOrderPosition = TableUDFReturnColumnsListBox.NumberOfItemsInTheListBox;
		}


		/// <summary>
		/// Each move handler, before and after, gives the moved column position e.Index + 1.
		/// </summary>
		protected override void TableUDFReturnColumnsListBox_OnMoveDownListItemAfter(object sender, EventArgs ee)
		{
			IBMVSNetEventArgs e = ( IBMVSNetEventArgs) ee;
			m_currentColumn = (VSSPParam) e.EventDataObject;
			m_currentColumn.paramOrderPosition = e.Index +1;
		}


		protected override void TableUDFReturnColumnsListBox_OnMoveDownListItemBefore(object sender, EventArgs ee)
		{
			IBMVSNetEventArgs e = ( IBMVSNetEventArgs) ee;
			m_currentColumn = ( VSSPParam) e.EventDataObject;
			m_currentColumn.paramOrderPosition = e.Index + 1;
		}


		protected override void TableUDFReturnColumnsListBox_OnMoveUpListItemAfter(object sender, EventArgs ee)
		{
			IBMVSNetEventArgs e = ( IBMVSNetEventArgs) ee;
			m_currentColumn = (VSSPParam) e.EventDataObject;
			m_currentColumn.paramOrderPosition = (e.Index)+1;
		}


		protected override void TableUDFReturnColumnsListBox_OnMoveUpListItemBefore(object sender, EventArgs ee)
		{
			IBMVSNetEventArgs e = ( IBMVSNetEventArgs) ee;
			m_currentColumn = (VSSPParam) e.EventDataObject;
			m_currentColumn.paramOrderPosition = (e.Index) + 1;
		}

		/// <summary>
		/// After a removal the remaining current column is renumbered from the selected index
		/// (1-based), and the details are refreshed. An empty list clears the controls.
		/// </summary>
		protected override void TableUDFReturnColumnsListBox_OnRemoveListItemAfter(object sender, EventArgs e)
		{
			if ( TableUDFReturnColumnsListBox.NumberOfItemsInTheListBox == 0)
			{
				makeGuiControlsNull();
				return;
			}

			m_currentColumn.paramOrderPosition = TableUDFReturnColumnsListBox.SelectedListBoxItemIndex+1;
			fillInTheGuiControls();
		}

		
		/// <summary>
		/// Removal is never vetoed.
		/// </summary>
		protected override bool TableUDFReturnColumnsListBox_OnRemoveListItemBefore( object sender, IBMVSNetEventArgs arg)
		{
			return true;
		}


		/// <summary>
		/// Each item shifted up by a removal gets position e.Index + 1, so the numbering stays
		/// contiguous.
		/// </summary>
		protected override void TableUDFReturnColumnsListBox_OnRemoveShuffleUp(object sender, EventArgs ee)
		{
			IBMVSNetEventArgs e = ( IBMVSNetEventArgs) ee;
			if ( e.EventDataObject == null)
				return;

			VSSPParam param = (VSSPParam) e.EventDataObject;
			param.paramOrderPosition = e.Index+1;
		}
		#endregion

		#endregion

	   #region  LabelsAndFieldsToRedefineByOSSpecifics

		protected override string SummarySpecificNameLabel
		{
			get {return CNLS.loadString ( "SUMMARY_SPECIFIC_NAME");}
		}

		protected override string ColIdSpecNameLabel
		{
			get { return CNLS.loadString ( "WIZ_SPECIFIC_NAME");}
		}

		#endregion

		#region inherited methods which were not indeed necessary

		/// <summary>
		/// Has an empty body, so calling it on this wizard does nothing.
		/// </summary>
		protected override void SummarizeTheOS390Options()
		{

		}

		#endregion
	}


}
