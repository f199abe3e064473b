/*
 * Tests that drive the stored-procedure and UDF wizards and their dialogs as a user would. The
 * shared Get helper reaches controls and fields by name, and click handlers are run through Call
 * or Press. The connection XML that every wizard receives is built once, statically, by filling in
 * the connection editor and pressing OK. The UDF test creates and drops its own schema on the live
 * database, and the build-options test writes the server's compiler settings back in finally.
 * Generated files go into a temporary folder for each test.
 */
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using IBM.Data.DB2;
using IBM.Data.Tools.db2vcmui.gui;
using IBM.Data.Tools.db2vcmui.nongui;
using IBM.Data.Tools.db2vwiz.customdialogues;
using IBM.Data.Tools.db2vwiz.cutomdialogues;
using IBM.Data.Tools.db2vwiz.sp.gui;
using IBM.Data.Tools.db2vwiz.sp.nongui;
using IBM.Data.Tools.db2vwiz.udf.gui;
using Xunit;
using static BackEnd.Tests.Shared;

namespace BackEnd.Tests
{
	// The wizards' name counters and default statements are static: these tests run alone.
	[CollectionDefinition("Wizards", DisableParallelization = true)]
	public class WizardCollection { }

	[Collection("Wizards")]
	public class WizardTests : IDisposable
	{
		// the connection as the connection editor hands it to a wizard: the fields a user types, then OK
		static readonly string ConnXml = EditorConnXml();
		readonly TempFolder dir = new TempFolder();

		public void Dispose() { dir.Dispose(); }

		static string EditorConnXml()
		{
			// The widgets are filled in before the OK handler runs, and GetConnXML is read
			// afterwards. The default owner WIZTESTS is why generated names are qualified with
			// WIZTESTS.
			DB2ConnPropEditorForm editor = new DB2ConnPropEditorForm(new DB2Connection());
			DB2ConStringEditorWidget widget = Get<DB2ConStringEditorWidget>(editor, "m_dB2ConStringEditorWidget");
			widget.DBAlias = "SAMPLE";
			widget.UserID = "db2inst1";
			widget.Passwsord = "db2inst1";
			Get<DB2ConnOptionsPageWidget>(editor, "m_dB2ConStringOptionsWidget").DefaultOwner = "WIZTESTS";
			Call(editor, "OKButton_Click", null, EventArgs.Empty);
			return editor.GetConnXML();
		}

		static VSSPParam Param(VSSPManager manager, string name, string type, string mode, int position)
		{
			// The mode is given as a message id and stored as the loaded text, which is the form
			// the reopen check compares against. The position sets where the parameter appears in
			// the CREATE list.
			VSSPParam param = manager.CreateAParameter(name, null);
			param.Type = type;
			param.paramMode = CNLS.loadString(mode);
			param.paramOrderPosition = position;
			manager.ParametersList.Add(param.paramName, param);
			return param;
		}

		[Fact]
		public void StoredProcedureScriptAndXmlThatReopensTheWizard()
		{
			string xmlFile = Path.Combine(dir, "emp.xml"), codeFile = Path.Combine(dir, "emp.db2");
			VSSPManager manager = new VSSPManager(null, xmlFile, codeFile);
			manager.SPName = "EMP_BY_DEPT";
			manager.SpecificName = "EMP_BY_DEPT_1";
			manager.SchemaName = "WIZTESTS";
			manager.Comment = "Employees of a department";
			Param(manager, "DEPT", "CHAR", "PARAM_TYPE_IN", 1).paramLength = 3;
			Param(manager, "HOW_MANY", "INTEGER", "PARAM_TYPE_OUT", 2);
			// A single statement, keyed by its own name; the order of 1 makes it the first
			// statement in the body.
			VSSPSQLStmnt select = manager.CreateASQLStatement((string)null);
			select.SQLStatement = "SELECT EMPNO, LASTNAME FROM EMPLOYEE WHERE WORKDEPT = DEPT";
			select.SQLOrder = 1;
			manager.SQLStatementsList.Add(select.Name, select);
			manager.ErrorsType = VSSPManager.SP_SQL_STATE_ERROR;
			manager.GenerateDropStmnt = true;
			manager.GenerateGrantPermissionStmnt = true;

			// GetCode(true) also writes the script to the code file, and the next line checks that
			// the file holds the same text.
			string script = manager.GetCode(true);
			Assert.Equal(script, File.ReadAllText(codeFile));
			Assert.Equal(xmlFile, manager.GetXML());
			Assert.Contains("DROP SPECIFIC PROCEDURE WIZTESTS.EMP_BY_DEPT_1", script);
			// CHAR with a length of 3 is written as CHARACTER(3). Parameters follow their
			// positions: DEPT first, HOW_MANY second.
			Assert.Matches(@"CREATE PROCEDURE WIZTESTS.EMP_BY_DEPT\(\s+IN\s+DEPT\s+CHARACTER\(3\),\s+OUT\s+HOW_MANY\s+INTEGER,", script);
			// The one SELECT becomes one dynamic result set, returned through the cursor
			// DB2_SP_SQL1.
			Assert.Contains("DYNAMIC RESULT SETS 1", script);
			Assert.Matches(@"DECLARE DB2_SP_SQL1 CURSOR WITH RETURN FOR\s+SELECT EMPNO, LASTNAME FROM EMPLOYEE WHERE WORKDEPT = DEPT;", script);
			Assert.Contains("OPEN DB2_SP_SQL1;", script);
			Assert.Contains("COMMENT ON SPECIFIC PROCEDURE WIZTESTS.EMP_BY_DEPT_1 IS 'Employees of a department'", script);
			Assert.Contains("GRANT EXECUTE ON SPECIFIC PROCEDURE WIZTESTS.EMP_BY_DEPT_1 TO PUBLIC", script);

			// Reopening from the XML file must rebuild the same model, including the parameter
			// mode text.
			VSStoredProcWizard reopened = new VSStoredProcWizard(null, null, codeFile);
			reopened.SetUpTheWizard(xmlFile, true);
			Assert.Equal(manager.ToXML(true), Get<VSSPManager>(reopened, "m_spManager").ToXML(true));
			Assert.Equal(CNLS.loadString("PARAM_TYPE_OUT"), ((VSSPParam)Get<VSSPManager>(reopened, "m_spManager").ParametersList["HOW_MANY"]).paramMode);

			manager.GenerateDropStmnt = false;
			manager.GenerateGrantPermissionStmnt = false;
			// With both flags off, GetCode(false) leaves out the DROP and GRANT statements.
			script = manager.GetCode(false);
			Assert.DoesNotContain("DROP SPECIFIC", script);
			Assert.DoesNotContain("GRANT", script);
		}

		/// <summary>The UDF wizard from its first page to the return type page (or the SQL page it stays on), as a user goes.</summary>
		static VSUDFWizard ToReturnTypePage(string outputType, string sql, int page = 3)
		{
			// as a host that knows the platform opens it
			VSUDFWizard wizard = new VSUDFWizard(ConnXml, null, null, "LUW");
			// The output type is chosen by its loaded text. Two Next presses reach the SQL page,
			// where the statement is typed. The last Next moves to page 3 on a valid statement, or
			// stays on page 2 when the server refuses it.
			Get<ComboBox>(wizard, "UDFOutPutTypeComboBox").SelectedItem = CNLS.loadString(outputType);
			Press(wizard.Wizard, "m_next");
			Press(wizard.Wizard, "m_next");
			Get<SQLISenseCtrl>(wizard, "SQLStatementField").Text = sql;
			Press(wizard.Wizard, "m_next");
			Assert.Equal(page, wizard.Wizard.SelectedIndex);
			return wizard;
		}

		// the script of the wizard's manager
		static string Code(VSUDFWizard wizard) { return Get<VSSPManager>(wizard, "m_spManager").GetCode(false); }

		[Fact]
		public void UdfReturnsTheTypesTheDatabaseReports()
		{
			TaskDatabase.Execute("DROP SCHEMA IF EXISTS wiztests CASCADE; CREATE SCHEMA wiztests;"
				+ "CREATE TABLE wiztests.staff (id integer, name varchar(20), hired date, pay decimal(9,2))");
			try
			{
				string scalar = Code(ToReturnTypePage("WIS_UDF_OUT_SCALAR_TYPE", "DATE('2024-01-31')"));
				// A DATE expression gives RETURNS DATE. The function name is UDF followed by the
				// wizard's counter.
				Assert.Matches(@"CREATE FUNCTION WIZTESTS.UDF\d+\s*\(\s*\)\s+RETURNS DATE\b", scalar);

				// a return type typed into the type widget's boxes
				VSUDFWizard wizard = ToReturnTypePage("WIS_UDF_OUT_SCALAR_TYPE", "SELECT MAX(PAY) FROM WIZTESTS.STAFF");
				IBMDB2DataTypeWidget type = Get<IBMDB2DataTypeWidget>(wizard, "UDFReturnType");
				// Typing 9 and 2 into the precision and scale boxes makes the return type
				// DECIMAL(9,2).
				Get<NumericUpDown>(type, "ParamPrecisionNumbericUpDown").Text = "9";
				Get<NumericUpDown>(type, "ParamScaleNumericUpDown").Text = "2";
				Assert.Contains("RETURNS DECIMAL(9,2)", Code(wizard));

				// a statement the server refuses gives the wizard's invalid SQL message with the server's text
				string message = null;
				// The handler records the message box's text and closes the box, so the wizard
				// does not block. Watching stops when the using block ends.
				using (WhenShown("MessageBoxForm", box => { message = MessageOf(box); box.Close(); }))
					ToReturnTypePage("WIS_UDF_OUT_SCALAR_TYPE", "SELECT MAX(NOSUCHCOL) FROM WIZTESTS.NOSUCHTABLE", 2);
				// The message is the invalid SQL text, a CRLF, then the server's text naming the
				// table; after a '|' comes the box's title.
				Assert.StartsWith(CNLS.loadString("ERR_INVALID_SQL") + "\r\n", message);
				Assert.Contains("nosuchtable", message);
				Assert.EndsWith("|" + CNLS.loadString("ERR_INVALID_SQL_TITLE"), message);

				wizard = ToReturnTypePage("WIS_UDF_OUT_SCALAR_TYPE", "SELECT NAME FROM WIZTESTS.STAFF");
				// A length of 30 typed into the widget's length box makes the return type
				// VARCHAR(30).
				Get<NumericUpDown>(Get<IBMDB2DataTypeWidget>(wizard, "UDFReturnType"), "ParamLengthNumericUpDown").Text = "30";
				Assert.Contains("RETURNS VARCHAR(30)", Code(wizard));

				string table = Code(ToReturnTypePage("WIS_UDF_OUT_TABLE_TYPE", "SELECT ID, NAME, HIRED FROM WIZTESTS.STAFF"));
				// A table result lists each selected column with its type, in select order.
				Assert.Matches(@"RETURNS TABLE\s*\(\s*ID\s+INTEGER,\s*NAME\s+VARCHAR\(\d+\),\s*HIRED\s+DATE\s*\)", table);
			}
			finally
			{
				// Runs even when an assertion fails, so the schema does not outlive the test.
				TaskDatabase.Execute("DROP SCHEMA wiztests CASCADE");
			}
		}

		[Fact]
		public void ValuesEnteredInTheGridReachTheParameters()
		{
			IBMDB2Param count = new IBMDB2Param("HOW_MANY") { Type = "INTEGER" };
			IBMDB2Param name = new IBMDB2Param("WHO") { Type = "VARCHAR", paramValue = "'ANN'" };
			IBMDB2Param note = new IBMDB2Param("NOTE") { Type = "VARCHAR", paramValue = "x" };
			SortedList parms = new SortedList { { count.paramName, count }, { name.paramName, name }, { note.paramName, note } };
			ParamValueInputDialog dialog = new ParamValueInputDialog(parms);
			DataGrid grid = Get<DataGrid>(dialog, "ParamDataGrid");
			// rows in key order: HOW_MANY, NOTE, WHO; the quotes around a value are taken off for the grid
			Assert.Equal("ANN", grid[2, 3]);
			// a row whose value is null starts with its null box checked: the user clears it first
			Assert.Equal(true, grid[0, 2]);
			// Column 2 is the null box and column 3 is the value. Row 0 (HOW_MANY) is unchecked
			// and set to 42, row 1 (NOTE) is marked null, and row 2 (WHO) becomes BOB.
			grid[0, 2] = false;
			grid[0, 3] = "42";
			grid[1, 2] = true;
			grid[2, 3] = "BOB";
			Call(dialog, "OKButton_Click", dialog, EventArgs.Empty);
			// For an INTEGER, the grid text "42" becomes the int 42. NOTE's value is now null, and
			// WHO gets BOB without quotes.
			Assert.Equal(42, count.Db2ValueObject);
			Assert.Null(note.paramValue);
			Assert.Equal("BOB", name.Db2ValueObject);

			// a value an INTEGER cannot take reaches the parameter, and its type class refuses it
			dialog = new ParamValueInputDialog(parms);
			grid = Get<DataGrid>(dialog, "ParamDataGrid");
			grid[0, 3] = "forty-two";
			Call(dialog, "OKButton_Click", dialog, EventArgs.Empty);
			// The text is kept as typed, while the typed value stays null because the text is not
			// an integer.
			Assert.Equal("forty-two", count.paramValue);
			Assert.Null(count.Db2ValueObject);
		}

		[Fact]
		public void BuildOptionsAreKeptOnTheServerAndAMissingRoutineGivesNoValues()
		{
			// the widget's five settings as the routines' parameters; what the server holds is put back at the end
			MethodInfo parameters = typeof(BldStoredProcOptionsWidget).GetMethod("setUpTheParameters", BindingFlags.NonPublic | BindingFlags.Instance);
			// The private method supplies the widget's five settings as parameters. before holds
			// what the server returns for them before the test changes anything.
			ArrayList found = (ArrayList)parameters.Invoke(new BldStoredProcOptionsWidget(), null);
			ArrayList before = new VSSPMetaDataParser(ConnXml).ExecuteSP("db2psmdr!psmd_GetCompilerVariables", found);
			try
			{
				BldStoredProcOptionsDlgInput dialog = new BldStoredProcOptionsDlgInput(ConnXml);
				dialog.SPBldOptionsWidget.PreCompileOptions = "-DNEW";
				dialog.SPBldOptionsWidget.CompileEnvirnoment = "/opt/cc";
				dialog.SPBldOptionsWidget.CompileOptions = "cc -c";
				dialog.SPBldOptionsWidget.KeepFilesOnServer = true;
				// The OK handler stores the four edited settings on the server.
				Call(dialog, "OKButton_Click", dialog, EventArgs.Empty);

				// reopened, the dialog shows what OK stored (psmd_SetCompilerVariables), the integer kept as it was
				BldStoredProcOptionsWidget widget = new BldStoredProcOptionsDlgInput(ConnXml).SPBldOptionsWidget;
				Assert.Equal(new object[] { "-DNEW", "/opt/cc", "cc -c", true },
					new object[] { widget.PreCompileOptions, widget.CompileEnvirnoment, widget.CompileOptions, widget.KeepFilesOnServer });
				ArrayList settings = (ArrayList)parameters.Invoke(widget, null);
				// The flag comes back as "TRUE", and the fifth value must equal what it was
				// before.
				Assert.Equal(new object[] { "-DNEW", "/opt/cc", "cc -c", "TRUE", before[4] },
					new VSSPMetaDataParser(ConnXml).ExecuteSP("db2psmdr!psmd_GetCompilerVariables", settings).ToArray());
				// A routine the server does not have gives null rather than a list.
				Assert.Null(new VSSPMetaDataParser(ConnXml).ExecuteSP("db2psmdr!psmd_NoSuchRoutine", settings));
			}
			finally
			{
				// The parameters are switched to input so that the set routine takes their values
				// and restores the server's settings.
				foreach (DB2Parameter p in found)
					p.Direction = System.Data.ParameterDirection.Input;
				new VSSPMetaDataParser(ConnXml).ExecuteSP("db2psmdr!psmd_SetCompilerVariables", found);
			}
		}
	}
}
