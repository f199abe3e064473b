namespace IBM.Data.Tools.db2vwiz.sp.gui
{
	using System.Drawing;
	using System.Windows.Forms;
	using ActiproSoftware.Wizard;
	using IBM.Data.Tools.db2vcmui.gui;

	/// <summary>
	/// The designer half of the wizard: the pages, their controls and the wiring of the handlers.
	/// The page order is fixed: the SQL page is index 2, the UDF return type page index 3 (skipped
	/// by the stored procedure wizard) and the parameters page index 4.
	/// </summary>
	public partial class VSStoredProcWizard
	{
		private void InitializeComponent()
		{
			this.WelcomePage = new WizardWelcomePage();
			this.NamePage = new WizardPage();
			this.SQLPage = new WizardPage();
			this.UDFReturnTypePage = new WizardPage();
			this.ParametersPage = new WizardPage();
			this.ProcOptionPage = new WizardPage();
			this.SQLDDLScriptPage = new WizardPage();
			this.SummaryPage = new WizardPage();
			this.WelComePageMainLabel = new Label();
			this.WelcomeDetailLabel = new Label();
			this.WelcomeDetail2Label = new Label();
			this.ProcedureNameLabel = new Label();
			this.NameTextField = new TextBox();
			this.SpecificNameLabel = new Label();
			this.SpecificNameTextField = new TextBox();
			this.SchemaNameLabel = new Label();
			this.SchemaNameTextField = new TextBox();
			this.UDFOutPutTypeLabel = new Label();
			this.UDFOutPutTypeComboBox = new ComboBox();
			this.UDFORtrnTypeLabel = new Label();
			this.CommentLabel = new Label();
			this.CommentTextField = new TextBox();
			this.SQLListBox = new IBMVSNetListBox();
			this.SQLDetailGroupBox = new GroupBox();
			this.SQLNameLabel = new Label();
			this.SQLNameField = new TextBox();
			this.SQLExecutionLabel = new Label();
			this.SQLPlacerField = new NumericUpDown();
			this.SQLReturnTypeLabel = new Label();
			this.SQLReturnTypeComboBox = new ComboBox();
			this.SQLStatementLabel = new Label();
			this.SQLStatementField = new SQLISenseCtrl();
			this.SQLQueryBuilderButton = new Button();
			this.SQLClearSQLFieldButton = new Button();
			this.TableUDFReturnColumnsListBox = new IBMVSNetListBox();
			this.UDFReturnTypeGroupBox = new GroupBox();
			this.ReturnColumnNameLable = new Label();
			this.ReturnColumnNameField = new TextBox();
			this.TblColumnOrderLbl = new Label();
			this.TblColumnOrderNumericCtl = new NumericUpDown();
			this.UDFReturnType = new IBMDB2DataTypeWidget();
			this.ParamListBox = new IBMVSNetListBox();
			this.ParamParameterGroupBox = new GroupBox();
			this.ParamNameLabel = new Label();
			this.ParamNameField = new TextBox();
			this.ParamOrderLabel = new Label();
			this.ParamPositionField = new NumericUpDown();
			this.ParamModeLabel = new Label();
			this.ParamModeComboBox = new ComboBox();
			this.ParameterType = new IBMDB2DataTypeWidget();
			this.ParamCommentLabel = new Label();
			this.ParamCommentField = new TextBox();
			this.StoredProcGeneralOptionGroupBox = new GroupBox();
			this.OpheaderFragLabel = new Label();
			this.HeaderFragmentField = new TextBox();
			this.HeaderFragmentButton = new Button();
			this.OpVarDeclLabel = new Label();
			this.VarDeclFragmentField = new TextBox();
			this.VarFragDeclButton = new Button();
			this.OpExcepHandLabel = new Label();
			this.ExceptionHandlerField = new TextBox();
			this.ExceptionHandlerButton = new Button();
			this.OpPreReturnFrag = new Label();
			this.PreReturnFragmentField = new TextBox();
			this.PreReturnFragmentButton = new Button();
			this.SQLErrorsLabel = new Label();
			this.SQLErrorsComboBox = new ComboBox();
			this.OPDropCheckBox = new CheckBox();
			this.OPGrantCheckBox = new CheckBox();
			this.AdvancedOptionButton = new Button();
			this.DDLScriptGroupBox = new GroupBox();
			this.SQLScriptDDLHeaderLabel = new Label();
			this.SQLScriptDDLHeaderField = new TextBox();
			this.ScriptHeaderFileButton = new Button();
			this.SQLScriptDDLTrailerLabel = new Label();
			this.SQLScriptDDLTrailerField = new TextBox();
			this.ScriptTrailerFileButton = new Button();
			this.SummaryListView = new ListView();
			this.columnHeader1 = new ColumnHeader();
			this.columnHeader2 = new ColumnHeader();
			this.ShowGenCodeButton = new Button();
			this.SuspendLayout();
			//
			// WelcomePage
			//
			this.WelComePageMainLabel.Font = new Font("Arial", 12F, FontStyle.Bold);
			this.WelComePageMainLabel.SetBounds(16, 16, 656, 48);
			this.WelcomeDetailLabel.SetBounds(16, 80, 656, 120);
			this.WelcomeDetail2Label.SetBounds(16, 216, 656, 64);
			this.WelcomePage.Controls.AddRange(new Control[] { this.WelComePageMainLabel, this.WelcomeDetailLabel, this.WelcomeDetail2Label });
			this.WelcomePage.NextButtonClick += new WizardPageCancelEventHandler(this.WelcomePage_NextButtonClick);
			//
			// NamePage: on the UDF wizard the comment moves down under the output type.
			//
			this.ProcedureNameLabel.SetBounds(8, 8, 320, 16);
			this.NameTextField.SetBounds(8, 24, 664, 20);
			this.NameTextField.TextChanged += new System.EventHandler(this.NameTextField_TextChanged);
			this.NameTextField.Enter += new System.EventHandler(this.NameTextField_Enter);
			this.NameTextField.Leave += new System.EventHandler(this.NameTextField_Leave);
			this.SpecificNameLabel.SetBounds(8, 52, 320, 16);
			this.SpecificNameTextField.SetBounds(8, 68, 664, 20);
			this.SpecificNameTextField.TextChanged += new System.EventHandler(this.SpecificNameTextField_TextChanged);
			this.SpecificNameTextField.Leave += new System.EventHandler(this.SpecificNameTextField_Leave);
			this.SchemaNameLabel.SetBounds(8, 96, 320, 16);
			this.SchemaNameTextField.SetBounds(8, 112, 664, 20);
			this.SchemaNameTextField.TextChanged += new System.EventHandler(this.SchemaNameTextField_TextChanged);
			this.SchemaNameTextField.Leave += new System.EventHandler(this.SchemaNameTextField_Leave);
			this.UDFOutPutTypeLabel.SetBounds(8, 144, 144, 16);
			this.UDFOutPutTypeLabel.Visible = false;
			this.UDFOutPutTypeComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			this.UDFOutPutTypeComboBox.SetBounds(160, 140, 200, 21);
			this.UDFOutPutTypeComboBox.Visible = false;
			this.UDFOutPutTypeComboBox.SelectedValueChanged += new System.EventHandler(this.UDFOutPutTypeComboBox_SelectedValueChanged);
			this.UDFORtrnTypeLabel.SetBounds(160, 144, 200, 16);
			this.UDFORtrnTypeLabel.Visible = false;
			this.CommentLabel.SetBounds(8, 140, 320, 16);
			this.CommentTextField.Multiline = true;
			this.CommentTextField.SetBounds(8, 156, 664, 116);
			this.CommentTextField.TextChanged += new System.EventHandler(this.CommentTextField_TextChanged);
			this.NamePage.Controls.AddRange(new Control[] { this.ProcedureNameLabel, this.NameTextField, this.SpecificNameLabel, this.SpecificNameTextField,
				this.SchemaNameLabel, this.SchemaNameTextField, this.UDFOutPutTypeLabel, this.UDFOutPutTypeComboBox, this.UDFORtrnTypeLabel,
				this.CommentLabel, this.CommentTextField });
			this.NamePage.NextButtonClick += new WizardPageCancelEventHandler(this.NamePage_NextButtonClick);
			//
			// SQLPage: the statement list and the selected statement's details.
			//
			this.SQLListBox.SetBounds(0, 0, 216, 272);
			this.SQLListBox.OnAddClickButton += new System.EventHandler(this.SQLListBox_OnAddClickButton);
			this.SQLListBox.OnDuplcateItemEncountered += new IBMVSNetListBox.DuplcateItemEncountered(this.SQLListBox_OnDuplcateItemEncountered);
			this.SQLListBox.OnSelectedItemChanged += new System.EventHandler(this.SQLListBox_OnSelectedItemChanged);
			this.SQLListBox.OnMoveDownListItemBefore += new System.EventHandler(this.SQLListBox_OnMoveDownListItemBefore);
			this.SQLListBox.OnMoveDownListItemAfter += new System.EventHandler(this.SQLListBox_OnMoveDownListItemAfter);
			this.SQLListBox.OnMoveUpListItemBefore += new System.EventHandler(this.SQLListBox_OnMoveDownListItemBefore);
			this.SQLListBox.OnMoveUpListItemAfter += new System.EventHandler(this.SQLListBox_OnMoveDownListItemAfter);
			this.SQLListBox.OnRemoveListItemBefore += new IBMVSNetListBox.BoolReturnTypeEvent(this.SQLListBox_OnRemoveListItemBefore);
			this.SQLListBox.OnRemoveListItemAfter += new System.EventHandler(this.SQLListBox_OnRemoveListItemAfter);
			this.SQLListBox.OnRemoveShuffleUp += new System.EventHandler(this.SQLListBox_OnRemoveShuffleUp);
			this.SQLListBox.OnReplaceItemBefore += new System.EventHandler(this.SQLListBox_OnReplaceItemBefore);
			this.SQLDetailGroupBox.SetBounds(224, 0, 456, 280);
			this.SQLNameLabel.SetBounds(8, 16, 200, 16);
			this.SQLNameField.SetBounds(8, 32, 200, 20);
			this.SQLNameField.KeyUp += new KeyEventHandler(this.SQLNameField_KeyUp);
			this.SQLNameField.LostFocus += new System.EventHandler(this.SQLNameField_LostFocus);
			this.SQLExecutionLabel.SetBounds(216, 16, 72, 16);
			this.SQLPlacerField.SetBounds(216, 32, 64, 20);
			this.SQLReturnTypeLabel.SetBounds(288, 16, 160, 16);
			this.SQLReturnTypeComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			this.SQLReturnTypeComboBox.SetBounds(288, 32, 160, 21);
			this.SQLReturnTypeComboBox.SelectedValueChanged += new System.EventHandler(this.SQLReturnTypeComboBox_SelectedValueChanged);
			this.SQLStatementLabel.SetBounds(8, 60, 200, 16);
			this.SQLStatementField.SetBounds(8, 76, 440, 168);
			this.SQLStatementField.WordWrap = false;
			this.SQLStatementField.TextChanged += new System.EventHandler(this.SQLStatementField_TextChanged);
			this.SQLStatementField.KeyUp += new KeyEventHandler(this.SQLStatementField_KeyUp);
			this.SQLStatementField.Leave += new System.EventHandler(this.SQLStatementField_Leave);
			this.SQLStatementField.LostFocus += new System.EventHandler(this.SQLStatementField_LostFocus);
			this.SQLQueryBuilderButton.SetBounds(240, 252, 96, 23);
			this.SQLQueryBuilderButton.Click += new System.EventHandler(this.SQLQueryBuilderButton_Click);
			this.SQLClearSQLFieldButton.SetBounds(344, 252, 96, 23);
			this.SQLClearSQLFieldButton.Click += new System.EventHandler(this.SQLClearSQLFieldButton_Click);
			this.SQLDetailGroupBox.Controls.AddRange(new Control[] { this.SQLNameLabel, this.SQLNameField, this.SQLExecutionLabel, this.SQLPlacerField,
				this.SQLReturnTypeLabel, this.SQLReturnTypeComboBox, this.SQLStatementLabel, this.SQLStatementField, this.SQLQueryBuilderButton, this.SQLClearSQLFieldButton });
			this.SQLPage.Controls.AddRange(new Control[] { this.SQLListBox, this.SQLDetailGroupBox });
			this.SQLPage.NextButtonClick += new WizardPageCancelEventHandler(this.SQLPage_NextButtonClick);
			//
			// UDFReturnTypePage: the returned columns of a table UDF, or the type of a scalar one.
			//
			this.TableUDFReturnColumnsListBox.SetBounds(0, 0, 216, 272);
			this.TableUDFReturnColumnsListBox.OnAddClickButton += new System.EventHandler(this.TableUDFReturnColumnsListBox_OnAddClickButton);
			this.TableUDFReturnColumnsListBox.OnAddListItem += new System.EventHandler(this.TableUDFReturnColumnsListBox_OnAddListItem);
			this.TableUDFReturnColumnsListBox.OnDuplcateItemEncountered += new IBMVSNetListBox.DuplcateItemEncountered(this.TableUDFReturnColumnsListBox_OnDuplcateItemEncountered);
			this.TableUDFReturnColumnsListBox.OnSelectedItemChanged += new System.EventHandler(this.TableUDFReturnColumnsListBox_OnSelectedItemChanged);
			this.TableUDFReturnColumnsListBox.OnMoveDownListItemBefore += new System.EventHandler(this.TableUDFReturnColumnsListBox_OnMoveDownListItemBefore);
			this.TableUDFReturnColumnsListBox.OnMoveDownListItemAfter += new System.EventHandler(this.TableUDFReturnColumnsListBox_OnMoveDownListItemAfter);
			this.TableUDFReturnColumnsListBox.OnMoveUpListItemBefore += new System.EventHandler(this.TableUDFReturnColumnsListBox_OnMoveUpListItemBefore);
			this.TableUDFReturnColumnsListBox.OnMoveUpListItemAfter += new System.EventHandler(this.TableUDFReturnColumnsListBox_OnMoveUpListItemAfter);
			this.TableUDFReturnColumnsListBox.OnRemoveListItemBefore += new IBMVSNetListBox.BoolReturnTypeEvent(this.TableUDFReturnColumnsListBox_OnRemoveListItemBefore);
			this.TableUDFReturnColumnsListBox.OnRemoveListItemAfter += new System.EventHandler(this.TableUDFReturnColumnsListBox_OnRemoveListItemAfter);
			this.TableUDFReturnColumnsListBox.OnRemoveShuffleUp += new System.EventHandler(this.TableUDFReturnColumnsListBox_OnRemoveShuffleUp);
			this.TableUDFReturnColumnsListBox.OnReplaceItemAfter += new System.EventHandler(this.TableUDFReturnColumnsListBox_OnReplaceItemAfter);
			this.UDFReturnTypeGroupBox.SetBounds(224, 0, 456, 280);
			this.ReturnColumnNameLable.SetBounds(8, 16, 200, 16);
			this.ReturnColumnNameField.SetBounds(8, 32, 200, 20);
			this.ReturnColumnNameField.KeyUp += new KeyEventHandler(this.ReturnColumnNameField_KeyUp);
			this.ReturnColumnNameField.LostFocus += new System.EventHandler(this.ReturnColumnNameField_LostFocus);
			this.TblColumnOrderLbl.SetBounds(216, 16, 72, 16);
			this.TblColumnOrderNumericCtl.SetBounds(216, 32, 64, 20);
			this.UDFReturnType.SetBounds(8, 80, 400, 104);
			this.UDFReturnType.OnSQLTypeChanged += new System.EventHandler(this.UDFReturnType_OnSQLTypeChanged);
			this.UDFReturnTypeGroupBox.Controls.AddRange(new Control[] { this.ReturnColumnNameLable, this.ReturnColumnNameField,
				this.TblColumnOrderLbl, this.TblColumnOrderNumericCtl, this.UDFReturnType });
			this.UDFReturnTypePage.Controls.AddRange(new Control[] { this.TableUDFReturnColumnsListBox, this.UDFReturnTypeGroupBox });
			//
			// ParametersPage: the parameter list and the selected parameter's details.
			//
			this.ParamListBox.SetBounds(0, 0, 216, 272);
			this.ParamListBox.OnAddClickButton += new System.EventHandler(this.ParamListBox_OnAddClickButton);
			this.ParamListBox.OnAddListItem += new System.EventHandler(this.ParamListBox_OnAddListItem);
			this.ParamListBox.OnDuplcateItemEncountered += new IBMVSNetListBox.DuplcateItemEncountered(this.ParamListBox_OnDuplcateItemEncountered);
			this.ParamListBox.OnSelectedItemChanged += new System.EventHandler(this.ParamListBox_OnSelectedItemChanged);
			this.ParamListBox.OnMoveUpListItemBefore += new System.EventHandler(this.ParamListBox_OnMoveUpListItemBefore);
			this.ParamListBox.OnMoveUpListItemAfter += new System.EventHandler(this.ParamListBox_OnMoveUpListItemAfter);
			this.ParamListBox.OnMoveDownListItemBefore += new System.EventHandler(this.ParamListBox_OnMoveUpListItemBefore);
			this.ParamListBox.OnMoveDownListItemAfter += new System.EventHandler(this.ParamListBox_OnMoveUpListItemAfter);
			this.ParamListBox.OnRemoveListItemBefore += new IBMVSNetListBox.BoolReturnTypeEvent(this.ParamListBox_OnRemoveListItemBefore);
			this.ParamListBox.OnRemoveListItemAfter += new System.EventHandler(this.ParamListBox_OnRemoveListItemAfter);
			this.ParamListBox.OnRemoveShuffleUp += new System.EventHandler(this.ParamListBox_OnRemoveShuffleUp);
			this.ParamListBox.OnReplaceItemAfter += new System.EventHandler(this.ParamListBox_OnReplaceItemAfter);
			this.ParamParameterGroupBox.SetBounds(224, 0, 456, 280);
			this.ParamNameLabel.SetBounds(8, 16, 200, 16);
			this.ParamNameField.SetBounds(8, 32, 200, 20);
			this.ParamNameField.KeyUp += new KeyEventHandler(this.ParamNameField_KeyUp);
			this.ParamNameField.LostFocus += new System.EventHandler(this.ParamNameField_LostFocus);
			this.ParamOrderLabel.SetBounds(216, 16, 72, 16);
			this.ParamPositionField.SetBounds(216, 32, 64, 20);
			this.ParamModeLabel.SetBounds(288, 16, 160, 16);
			this.ParamModeComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			this.ParamModeComboBox.SetBounds(288, 32, 160, 21);
			this.ParamModeComboBox.SelectedIndexChanged += new System.EventHandler(this.ParamModeComboBox_SelectedIndexChanged);
			this.ParameterType.SetBounds(8, 56, 440, 88);
			this.ParamCommentLabel.SetBounds(8, 144, 200, 16);
			this.ParamCommentField.Multiline = true;
			this.ParamCommentField.SetBounds(8, 160, 440, 112);
			this.ParamCommentField.TextChanged += new System.EventHandler(this.ParamCommentField_TextChanged);
			this.ParamParameterGroupBox.Controls.AddRange(new Control[] { this.ParamNameLabel, this.ParamNameField, this.ParamOrderLabel, this.ParamPositionField,
				this.ParamModeLabel, this.ParamModeComboBox, this.ParameterType, this.ParamCommentLabel, this.ParamCommentField });
			this.ParametersPage.Controls.AddRange(new Control[] { this.ParamListBox, this.ParamParameterGroupBox });
			this.ParametersPage.NextButtonClick += new WizardPageCancelEventHandler(this.ParametersPage_NextButtonClick);
			this.ParametersPage.BackButtonClick += new WizardPageCancelEventHandler(this.ParametersPage_BackButtonClick);
			//
			// ProcOptionPage: fragment files, error handling, DROP and GRANT, z/OS options.
			//
			this.StoredProcGeneralOptionGroupBox.SetBounds(0, 0, 680, 148);
			this.OpheaderFragLabel.SetBounds(8, 20, 200, 16);
			this.HeaderFragmentField.SetBounds(208, 18, 424, 20);
			this.HeaderFragmentField.TextChanged += new System.EventHandler(this.HeaderFragmentField_TextChanged);
			this.HeaderFragmentButton.SetBounds(640, 17, 32, 22);
			this.HeaderFragmentButton.Text = "...";
			this.HeaderFragmentButton.Click += new System.EventHandler(this.HeaderFragmentButton_Click);
			this.OpVarDeclLabel.SetBounds(8, 52, 200, 16);
			this.VarDeclFragmentField.SetBounds(208, 50, 424, 20);
			this.VarDeclFragmentField.TextChanged += new System.EventHandler(this.VarDeclFragmentField_TextChanged);
			this.VarFragDeclButton.SetBounds(640, 49, 32, 22);
			this.VarFragDeclButton.Text = "...";
			this.VarFragDeclButton.Click += new System.EventHandler(this.VarFragDeclButton_Click);
			this.OpExcepHandLabel.SetBounds(8, 84, 200, 16);
			this.ExceptionHandlerField.SetBounds(208, 82, 424, 20);
			this.ExceptionHandlerField.TextChanged += new System.EventHandler(this.ExceptionHandlerField_TextChanged);
			this.ExceptionHandlerButton.SetBounds(640, 81, 32, 22);
			this.ExceptionHandlerButton.Text = "...";
			this.ExceptionHandlerButton.Click += new System.EventHandler(this.ExceptionHandlerButton_Click);
			this.OpPreReturnFrag.SetBounds(8, 116, 200, 16);
			this.PreReturnFragmentField.SetBounds(208, 114, 424, 20);
			this.PreReturnFragmentField.TextChanged += new System.EventHandler(this.PreReturnFragmentField_TextChanged);
			this.PreReturnFragmentButton.SetBounds(640, 113, 32, 22);
			this.PreReturnFragmentButton.Text = "...";
			this.PreReturnFragmentButton.Click += new System.EventHandler(this.PreReturnFragmentButton_Click);
			this.StoredProcGeneralOptionGroupBox.Controls.AddRange(new Control[] { this.OpheaderFragLabel, this.HeaderFragmentField, this.HeaderFragmentButton,
				this.OpVarDeclLabel, this.VarDeclFragmentField, this.VarFragDeclButton, this.OpExcepHandLabel, this.ExceptionHandlerField, this.ExceptionHandlerButton,
				this.OpPreReturnFrag, this.PreReturnFragmentField, this.PreReturnFragmentButton });
			this.SQLErrorsLabel.SetBounds(8, 164, 200, 16);
			this.SQLErrorsComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			this.SQLErrorsComboBox.SetBounds(208, 160, 256, 21);
			this.SQLErrorsComboBox.SelectedIndexChanged += new System.EventHandler(this.SQLErrorsComboBox_SelectedIndexChanged);
			this.OPDropCheckBox.SetBounds(8, 192, 456, 20);
			this.OPDropCheckBox.CheckedChanged += new System.EventHandler(this.OPDropCheckBox_CheckedChanged);
			this.OPGrantCheckBox.SetBounds(8, 216, 456, 20);
			this.OPGrantCheckBox.CheckedChanged += new System.EventHandler(this.OPGrantCheckBox_CheckedChanged);
			this.AdvancedOptionButton.SetBounds(8, 248, 160, 23);
			this.AdvancedOptionButton.Click += new System.EventHandler(this.AdvancedOptionButton_Click);
			this.ProcOptionPage.Controls.AddRange(new Control[] { this.StoredProcGeneralOptionGroupBox, this.SQLErrorsLabel, this.SQLErrorsComboBox,
				this.OPDropCheckBox, this.OPGrantCheckBox, this.AdvancedOptionButton });
			this.ProcOptionPage.NextButtonClick += new WizardPageCancelEventHandler(this.ProcOptionPage_NextButtonClick);
			//
			// SQLDDLScriptPage: the files put before and after the script.
			//
			this.DDLScriptGroupBox.SetBounds(0, 0, 680, 84);
			this.SQLScriptDDLHeaderLabel.SetBounds(8, 20, 200, 16);
			this.SQLScriptDDLHeaderField.SetBounds(208, 18, 424, 20);
			this.SQLScriptDDLHeaderField.TextChanged += new System.EventHandler(this.SQLScriptDDLHeaderField_TextChanged);
			this.ScriptHeaderFileButton.SetBounds(640, 17, 32, 22);
			this.ScriptHeaderFileButton.Text = "...";
			this.ScriptHeaderFileButton.Click += new System.EventHandler(this.ScriptHeaderFileButton_Click);
			this.SQLScriptDDLTrailerLabel.SetBounds(8, 52, 200, 16);
			this.SQLScriptDDLTrailerField.SetBounds(208, 50, 424, 20);
			this.SQLScriptDDLTrailerField.TextChanged += new System.EventHandler(this.SQLScriptDDLTrailerField_TextChanged);
			this.ScriptTrailerFileButton.SetBounds(640, 49, 32, 22);
			this.ScriptTrailerFileButton.Text = "...";
			this.ScriptTrailerFileButton.Click += new System.EventHandler(this.ScriptTrailerFileButton_Click);
			this.DDLScriptGroupBox.Controls.AddRange(new Control[] { this.SQLScriptDDLHeaderLabel, this.SQLScriptDDLHeaderField, this.ScriptHeaderFileButton,
				this.SQLScriptDDLTrailerLabel, this.SQLScriptDDLTrailerField, this.ScriptTrailerFileButton });
			this.SQLDDLScriptPage.Controls.Add(this.DDLScriptGroupBox);
			this.SQLDDLScriptPage.NextButtonClick += new WizardPageCancelEventHandler(this.SQLDDLScriptPage_NextButtonClick);
			//
			// SummaryPage
			//
			this.columnHeader1.Width = 240;
			this.columnHeader2.Width = 420;
			this.SummaryListView.Columns.AddRange(new ColumnHeader[] { this.columnHeader1, this.columnHeader2 });
			this.SummaryListView.FullRowSelect = true;
			this.SummaryListView.View = View.Details;
			this.SummaryListView.SetBounds(0, 0, 680, 244);
			this.ShowGenCodeButton.SetBounds(520, 252, 160, 23);
			this.ShowGenCodeButton.Click += new System.EventHandler(this.ShowGenCodeButton_Click);
			this.SummaryPage.Controls.AddRange(new Control[] { this.SummaryListView, this.ShowGenCodeButton });
			//
			// the wizard and the form
			//
			this.Wizard.BeforePageSelect += new WizardPageCancelEventHandler(this.Wizard_BeforePageSelect);
			this.Wizard.AfterPageSelect += new System.EventHandler(this.Wizard_AfterPageSelect);
			this.Wizard.BackButtonClick += new WizardPageCancelEventHandler(this.Wizard_BackButtonClick);
			this.Wizard.NextButtonClick += new WizardPageCancelEventHandler(this.Wizard_NextButtonClick);
			this.Wizard.FinishButtonClick += new System.EventHandler(this.Wizard_FinishButtonClick);
			this.Wizard.CancelButtonClick += new System.EventHandler(this.Wizard_CancelButtonClick);
			this.Wizard.HelpButtonClick += new System.EventHandler(this.Wizard_HelpButtonClick);
			this.Wizard.Pages.AddRange(new WizardPage[] { this.WelcomePage, this.NamePage, this.SQLPage, this.UDFReturnTypePage,
				this.ParametersPage, this.ProcOptionPage, this.SQLDDLScriptPage, this.SummaryPage });
			this.ClientSize = new Size(696, 440);
			this.Name = "VSStoredProcWizard";
			this.ResumeLayout(false);
		}
	}
}
