using System;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using ActiproSoftware.Wizard;
using IBM.Data.DB2;
using IBM.Data.Tools.db2vcmui.gui;
using IBM.Data.Tools.db2vcmui.nongui;
using Xunit;
using static BackEnd.Tests.Shared;

namespace BackEnd.Tests
{
	/// <summary>The table the part 001 forms work on, in the default schema of db2inst1.</summary>
	public class Part001FormsTable : IDisposable
	{
		public Part001FormsTable()
		{
			TaskDatabase.Execute("DROP TABLE IF EXISTS db2inst1.p1f_item;"
				+ "CREATE TABLE db2inst1.p1f_item (id integer PRIMARY KEY, name varchar(20), qty integer);"
				+ "INSERT INTO db2inst1.p1f_item VALUES (1, 'BOLT', 10)");
		}

		public void Dispose() { TaskDatabase.Execute("DROP TABLE db2inst1.p1f_item"); }
	}

	// The forms of part 001, created under Xvfb and driven through their page methods and
	// handlers, never shown modally. The add-in registry is process-wide: these run alone.
	[CollectionDefinition("Part001Forms", DisableParallelization = true)]
	public class Part001FormsCollection : ICollectionFixture<Part001FormsTable> { }

	[Collection("Part001Forms")]
	public class Part001FormsTests
	{
		/// <summary>
		/// Runs a step of a form; a message box it shows (an error the form reports) is closed
		/// from inside its modal loop, and the step fails with its text.
		/// </summary>
		internal static void NoMessage(Action step)
		{
			string shown = null;
			Timer timer = new Timer { Interval = 300 };
			timer.Tick += delegate
			{
				foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToArray())
				{
					shown = f.Text + ": " + string.Join(" ", f.Controls.Cast<Control>().Select(c => c.Text));
					f.Close();
				}
			};
			timer.Start();
			try { step(); }
			finally { timer.Stop(); timer.Dispose(); }
			Assert.Null(shown);
		}

		// The data adapter wizard: Welcome, Connection, SQL options, SELECT, INSERT, UPDATE, DELETE, Summary, Finish.
		[Fact]
		public void AdapterWizardEndsWithTheTablesCommandsAndMapping()
		{
			DB2DataAdapter da = new DB2DataAdapter();
			const string select = "SELECT ID, NAME, QTY FROM P1F_ITEM";
			NoMessage(() =>
			{
				DB2DAWizard wiz = new DB2DAWizard(da);
				Wizard w = wiz.Wizard;
				Press(w, "m_next");
				Assert.Equal(1, w.SelectedIndex);
				Assert.False(w.NextButtonEnabled);
				DB2ConStringEditorWidget con = Get<DB2ConStringEditorWidget>(wiz, "m_DB2ConnectionWidget");
				con.DBAlias = "SAMPLE";
				con.UserID = "db2inst1";
				con.Passwsord = "db2inst1";
				Assert.True(w.NextButtonEnabled);
				Press(w, "m_next");
				Assert.Equal(2, w.SelectedIndex);
				Press(w, "m_next");
				Assert.Equal(3, w.SelectedIndex);
				// a cleared statement has no markers to check: Next goes on
				Call(wiz, "SelectClearBtn_Click", null, EventArgs.Empty);
				Press(w, "m_next");
				Assert.Equal(4, w.SelectedIndex);
				Press(w, "m_back");
				Get<SQLISenseCtrl>(wiz, "SelectEditBox").Text = select;
				Press(w, "m_next");
				foreach (string page in new[] { "Insert", "Update", "Delete" })
				{
					Assert.Equal(CNLS.loadString("NMP_DAWIZARD_" + page.ToUpper() + "PAGE_CAPTION"), w.SelectedPage.PageCaption);
					Call(wiz, page + "AutoGenerateBtn_Click", null, EventArgs.Empty);
					// the parameters button (e.g. InsertParamBTN_Click) without the modal loop: the command dialog on the
					// page's command, its parameters read from the text as leaving the text does, OK, then the page's box refreshed
					DB2Command cmd = (DB2Command)wiz.GetType().GetProperty("DB2" + page + "Command").GetValue(wiz);
					DB2CommandInputDialog dlg = new DB2CommandInputDialog(cmd);
					Call(Get<nmpCmdTxtEditorWidget>(dlg, "m_DB2CmdTextEditorWidget"), "CommandParamPage_Enter", null, EventArgs.Empty);
					Call(dlg, "OKBtn_Click", null, EventArgs.Empty);
					Get<SQLISenseCtrl>(wiz, page + "EditBox").Text = cmd.CommandText;
					Press(w, "m_next");
				}
				Assert.Equal(7, w.SelectedIndex);
				Assert.Equal(4, Get<ListView>(wiz, "SummaryListView").Items.Count);
				Call(wiz, "OnFinishButtonClick", EventArgs.Empty);
			});

			Assert.Equal(select, da.SelectCommand.CommandText);
			Assert.Contains("database=SAMPLE", da.SelectCommand.Connection.ConnectionString);
			Assert.Matches("^INSERT INTO .*\"P1F_ITEM\" \\(\"ID\", \"NAME\", \"QTY\"\\) VALUES \\(\\?, \\?, \\?\\)$", da.InsertCommand.CommandText);
			Assert.Matches("^UPDATE .*\"P1F_ITEM\" SET \"ID\" = \\?, \"NAME\" = \\?, \"QTY\" = \\? WHERE", da.UpdateCommand.CommandText);
			Assert.Matches("^DELETE FROM .*\"P1F_ITEM\" WHERE", da.DeleteCommand.CommandText);
			foreach (DB2Command cmd in new[] { da.InsertCommand, da.UpdateCommand, da.DeleteCommand })
			{
				Assert.Equal(cmd.CommandText.Split('?').Length - 1, cmd.Parameters.Count);
				Assert.Same(da.SelectCommand.Connection, cmd.Connection);
			}
			DataTableMapping map = Assert.Single(da.TableMappings.Cast<DataTableMapping>());
			Assert.Equal("Table", map.SourceTable);
			Assert.Equal("P1F_ITEM", map.DataSetTable);
			Assert.Equal(new[] { "ID", "NAME", "QTY" }, map.ColumnMappings.Cast<DataColumnMapping>().Select(c => c.SourceColumn.ToUpper()));

			// the adapter reads the table through its mapping
			DataSet ds = new DataSet();
			da.Fill(ds);
			Assert.Equal("BOLT", ds.Tables["P1F_ITEM"].Rows[0][1]);
		}

		/// <summary>
		/// The SQL fields under Mono's RichTextBox. Configure Data Adapter puts the SELECT into its field before
		/// the page is first shown; typed at and deleted back across its coloured words, then hidden by Next, the field is
		/// still drawn.
		/// </summary>
		[Fact]
		public void SqlFieldIsStillDrawnAfterEditsAcrossItsColouredWords()
		{
			DB2DataAdapter da = new DB2DataAdapter();
			da.SelectCommand = new DB2Command("SELECT \"ID\", \"NAME\" FROM \"P1F_ITEM\"", new DB2Connection());
			da.SelectCommand.Connection.ConnectionString = "database=SAMPLE;user id=db2inst1;password=db2inst1";
			DB2DAWizard wiz = new DB2DAWizard(da);
			SQLISenseCtrl box = Get<SQLISenseCtrl>(wiz, "SelectEditBox");
			Action draw = () => box.DrawToBitmap(new System.Drawing.Bitmap(box.Width, box.Height), box.ClientRectangle);
			NoMessage(() =>
			{
				wiz.Show();
				for (int i = 0; i < 3; i++)
					Press(wiz.Wizard, "m_next");
				Assert.Single(box.Lines);
				box.Select(0, 6);
				Assert.Equal(System.Drawing.Color.Blue, box.SelectionColor);
				box.Select(box.TextLength, 0);
				// typed as the keyboard does (WM_CHAR), then two backspaces: the marker, then the space before it
				foreach (char c in " WHERE \"ID\" = ?\b\b")
					Call(box, "WndProc", Message.Create(box.Handle, 0x0102, (IntPtr)c, IntPtr.Zero));
				draw();
				Press(wiz.Wizard, "m_next");
				draw();
				wiz.Close();
			});
			Assert.Equal("SELECT \"ID\", \"NAME\" FROM \"P1F_ITEM\" WHERE \"ID\" =", wiz.DB2SelectCommand.CommandText);
		}

		/// <summary>The property grid's side of a modal type editor: the dialog is handed to a step instead of shown.</summary>
		class EditorService : IWindowsFormsEditorService, IServiceProvider, ITypeDescriptorContext
		{
			readonly Action<Form> m_user;
			public EditorService(object instance, Action<Form> user) { Instance = instance; m_user = user; }
			public object Instance { get; private set; }
			public int ComponentChanges;
			public DialogResult ShowDialog(Form dialog) { m_user(dialog); return DialogResult.OK; }
			public void DropDownControl(Control control) { }
			public void CloseDropDown() { }
			public object GetService(Type t) { return t == typeof(IWindowsFormsEditorService) ? this : null; }
			public IContainer Container { get { return null; } }
			public PropertyDescriptor PropertyDescriptor { get { return null; } }
			public bool OnComponentChanging() { return true; }
			public void OnComponentChanged() { ComponentChanges++; }
		}

		// The ConnectionString property's editor, with the fields a user types in.
		[Fact]
		public void ConnectionEditorGivesBackTheStringOfTheFieldsEntered()
		{
			DB2Connection conn = new DB2Connection();
			EditorService service = new EditorService(conn, form =>
			{
				DB2ConStringEditorWidget widget = Get<DB2ConStringEditorWidget>(form, "m_dB2ConStringEditorWidget");
				Button ok = Get<Button>(form, "OkButton");
				// the editor shows the Connection and the Options tabs
				Assert.Equal(2, Get<TabControl>(form, "ConTabControl").TabPages.Count);
				// the database alias is required: OK stays off while it is empty or blank
				Assert.False(ok.Enabled);
				Get<TextBox>(widget, "UserIDField").Text = "db2inst1";
				Get<TextBox>(widget, "PasswordField").Text = "db2inst1";
				Get<ComboBox>(widget, "DBAliasField").Text = "  ";
				Assert.False(ok.Enabled);
				Get<ComboBox>(widget, "DBAliasField").Text = "SAMPLE";
				Assert.True(ok.Enabled);
				Call(form, "OKButton_Click", ok, EventArgs.Empty);
				Assert.Equal("SAMPLE.db2inst1", ((DB2ConnPropEditorForm)form).GetSelectedConnName());
			});
			object value = null;
			NoMessage(() => value = new DB2ConnPropEditor().EditValue(service, service, "old"));
			Assert.Equal(1, service.ComponentChanges);
			Assert.Equal("database=SAMPLE;user Id=db2inst1;password=db2inst1;persist security info=true", value);
			Assert.Equal(value, conn.ConnectionString);
			conn.Open();
			conn.Close();
		}

		// The command dialog writes the edited text and its parameters back to the command; a
		// named marker becomes a '?' bound to a parameter of that name, of the type entered for it.
		[Fact]
		public void CommandDialogWritesTextAndParametersBack()
		{
			DB2Command cmd = new DB2Command("SELECT NAME FROM P1F_ITEM", new DB2Connection { ConnectionString = TaskDatabase.ConnString });
			NoMessage(() =>
			{
				DB2CommandInputDialog dlg = new DB2CommandInputDialog(cmd);
				nmpCmdTxtEditorWidget editor = Get<nmpCmdTxtEditorWidget>(dlg, "m_DB2CmdTextEditorWidget");
				Assert.Equal("SELECT NAME FROM P1F_ITEM", editor.SQLCommandText);
				editor.SQLCommandText = "SELECT NAME FROM P1F_ITEM WHERE QTY = :QTY";
				Call(editor, "CommandParamPage_Enter", null, EventArgs.Empty);
				IBMDB2DataTypeWidget type = Get<IBMDB2DataTypeWidget>(Get<DB2ParameterWidget>(editor, "m_db2ParameterWidget"), "ParameterType");
				Get<ComboBox>(type, "ParamSQLTypeComboBox").SelectedItem = "DECIMAL";
				Get<NumericUpDown>(type, "ParamPrecisionNumbericUpDown").Text = "9";
				Get<NumericUpDown>(type, "ParamScaleNumericUpDown").Text = "2";
				Call(dlg, "OKBtn_Click", null, EventArgs.Empty);
			});
			Assert.Equal("SELECT NAME FROM P1F_ITEM WHERE QTY = ?", cmd.CommandText);
			DB2Parameter p = Assert.Single(cmd.Parameters.Cast<DB2Parameter>());
			Assert.Equal(new object[] { "QTY", DB2Type.Decimal, (byte)9, (byte)2 }, new object[] { p.ParameterName, p.DB2Type, p.Precision, p.Scale });
			p.Value = 10m;
			cmd.Connection.Open();
			Assert.Equal("BOLT", cmd.ExecuteScalar());
			cmd.Connection.Close();
		}

		[Fact]
		public void OnOs390AClobTakesNoForBitDataSubtype()
		{
			// the parameter type box as the stored procedure wizard sets it up for an OS390 connection
			IBMDB2DataTypeWidget type = new IBMDB2DataTypeWidget { OS390 = true, IBMDB2DataTypeObject = null };
			type.AdjustForOS390();
			ComboBox sqlType = Get<ComboBox>(type, "ParamSQLTypeComboBox"), subType = Get<ComboBox>(type, "CharacterSubTypeComboBox");
			sqlType.Text = IBMDB2DataType.SQL_TYPE_CHARACTER;
			subType.SelectedItem = IBMDB2DataType.CHAR_FOR_BIT_DATA;
			sqlType.Text = IBMDB2DataType.SQL_TYPE_CLOB;
			Assert.DoesNotContain(IBMDB2DataType.CHAR_FOR_BIT_DATA, subType.Items.Cast<object>());
		}
	}

	/// <summary>In its host: the typed data set dialog over the form being designed, with the add-in started by the host stand-in.</summary>
	[Collection("Explorer")]
	public class DataSetGenerationTests : ExplorerHostBase
	{
		public DataSetGenerationTests() : base(appData =>
		{
			string code = Path.Combine(appData, "Form1.cs");
			File.WriteAllText(code, "public class Form1 : System.Windows.Forms.Form\n{\n}\n");
			return code;
		}) { }

		DB2DataAdapter Adapter(string table, string name)
		{
			DB2DataAdapter da = new DB2DataAdapter();
			da.SelectCommand = new DB2Command("SELECT * FROM " + table, new DB2Connection { ConnectionString = TaskDatabase.ConnString });
			da.TableMappings.Add("Table", table);
			host.Designer.DesignerHost.Container.Add(da, name);
			return da;
		}

		// Two adapters on the form: the one the dialog is opened for starts checked, the other is checked as a user does.
		[Fact]
		public void DataSetGenerationWritesTheSchemaOfTheCheckedTablesAndRefreshesAnExistingSet()
		{
			TaskDatabase.Execute("DROP TABLE IF EXISTS CG_LINES; DROP TABLE IF EXISTS CG_ORDERS;"
				+ "CREATE TABLE CG_ORDERS (ID INTEGER NOT NULL PRIMARY KEY, CUSTOMER VARCHAR(30));"
				+ "CREATE TABLE CG_LINES (ORDER_ID INTEGER NOT NULL, LINE SMALLINT NOT NULL, AMOUNT DECIMAL(9,2), PRIMARY KEY (ORDER_ID, LINE))");
			DB2DataAdapter first = Adapter("CG_ORDERS", "db2DataAdapter1");
			Adapter("CG_LINES", "db2DataAdapter2");
			DB2DataSetGenForm form = new DB2DataSetGenForm(first);
			Assert.Equal(new[] { "CG_LINES(db2DataAdapter2)", "CG_ORDERS(db2DataAdapter1)" }, form.DataSetTableList.Keys.Cast<string>());
			Assert.Equal("DB2DataSet1", form.NewDataSetNameTextField.Text);
			Assert.Equal(new[] { "CG_ORDERS(db2DataAdapter1)" }, form.SelectedTableList.Keys.Cast<string>());
			CheckedListBox tables = Get<CheckedListBox>(form, "TableNameCheckedListBox");
			tables.SetItemChecked(0, true);
			tables.SelectedIndex = 0;
			Part001FormsTests.NoMessage(() => Call(form, "OKBtn_Click", null, EventArgs.Empty));

			DataSet schema = new DataSet();
			schema.ReadXmlSchema(Path.Combine(appData, "DB2DataSet1.xsd"));
			Assert.Equal(new[] { "DB2DataSet1", "http://www.tempuri.org/DB2DataSet1.xsd" }, new[] { schema.DataSetName, schema.Namespace });
			DataTable orders = schema.Tables["CG_ORDERS"], lines = schema.Tables["CG_LINES"];
			Assert.Equal(new[] { "ID", "CUSTOMER" }, orders.Columns.Cast<DataColumn>().Select(c => c.ColumnName.ToUpper()));
			Assert.Equal(typeof(int), orders.Columns[0].DataType);
			Assert.Equal(orders.Columns[0], Assert.Single(orders.PrimaryKey));
			Assert.Equal(new[] { "ORDER_ID", "LINE", "AMOUNT" }, lines.Columns.Cast<DataColumn>().Select(c => c.ColumnName.ToUpper()));
			Assert.Equal(new[] { "ORDER_ID", "LINE" }, lines.PrimaryKey.Select(c => c.ColumnName.ToUpper()));
			Assert.Equal(typeof(decimal), lines.Columns[2].DataType);

			// An existing data set keeps its namespace and its relation between the refreshed tables.
			DataSet existing = new DataSet("Orders");
			existing.Namespace = "http://example.org/Orders.xsd";
			existing.Tables.Add("CG_ORDERS").Columns.Add("ID", typeof(int));
			existing.Tables.Add("CG_LINES").Columns.Add("ORDER_ID", typeof(int));
			existing.Relations.Add("OrderLines", existing.Tables[0].Columns[0], existing.Tables[1].Columns[0]);
			form.DoGenerateDataSet("Orders", existing, false);
			DataSet read = new DataSet();
			read.ReadXmlSchema(Path.Combine(appData, "Orders.xsd"));
			Assert.Equal("http://example.org/Orders.xsd", read.Namespace);
			Assert.Equal(new[] { "ORDER_ID", "LINE", "AMOUNT" }, read.Tables["CG_LINES"].Columns.Cast<DataColumn>().Select(c => c.ColumnName.ToUpper()));
			Assert.Equal("CG_LINES", read.Relations["OrderLines"].ChildTable.TableName);
		}
	}
}
