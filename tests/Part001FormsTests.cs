using System;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Xml;
using ActiproSoftware.Wizard;
using IBM.Data.DB2;
using IBM.Data.Tools.db2vcmui.gui;
using IBM.Data.Tools.db2vcmui.nongui;
using IBM.Data.Tools.db2vcxml;
using VSHost;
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

	/// <summary>The add-in as the forms reach it through AddinHelper: its connections and its code generation manager.</summary>
	public class Part001Addin : AddinHelper
	{
		public string Connections;
		public DB2CodeGenManager CodegenManager { get; set; }
		public string getAllConnections() { return Connections; }

		public override object GetAddinObjectInstance() { return this; }
		public override void ShowExplorer() { }
		public override void ShowDevCenter() { }
		public override void ShowControlCenter() { }
		public override void ShowReplicationCenter() { }
		public override void ShowCommandCenter() { }
		public override void ShowTaskCenter() { }
		public override void ShowHealthCenter() { }
		public override void ShowJournalCenter() { }
		public override void ShowInfoCenter() { }
		public override void SelectConnection(string xmlIn, bool requireSelection, out string xmlOut) { xmlOut = null; }
	}

	// The forms of part 001 (C1 to C4), created under Xvfb and driven through their page methods and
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
		static void NoMessage(Action step)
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

		static int Markers(string sql) { return sql.Split('?').Length - 1; }

		/// <summary>
		/// The parameters button of a statement page (e.g. InsertParamBTN_Click) without the modal
		/// loop: the command dialog on the page's command, its parameters read from the text as
		/// leaving the text does, OK, then the page's box refreshed from the command.
		/// </summary>
		static void EditParameters(DB2DAWizard wiz, DB2Command cmd, string box)
		{
			DB2CommandInputDialog dlg = new DB2CommandInputDialog(cmd);
			Call(Get<nmpCmdTxtEditorWidget>(dlg, "m_DB2CmdTextEditorWidget"), "CommandParamPage_Enter", null, EventArgs.Empty);
			Call(dlg, "OKBtn_Click", null, EventArgs.Empty);
			Get<SQLISenseCtrl>(wiz, box).Text = cmd.CommandText;
		}

		// C1: Welcome, Connection, SQL options, SELECT, INSERT, UPDATE, DELETE, Summary, Finish.
		[Fact]
		public void AdapterWizardEndsWithTheTablesCommandsAndMapping()
		{
			DB2DataAdapter da = new DB2DataAdapter();
			const string select = "SELECT ID, NAME, QTY FROM P1F_ITEM";
			NoMessage(() =>
			{
				DB2DAWizard wiz = new DB2DAWizard(da);
				Wizard w = wiz.Wizard;
				w.GoNext();
				Assert.Equal(1, w.SelectedIndex);
				Assert.False(w.NextButtonEnabled);
				DB2ConStringEditorWidget con = Get<DB2ConStringEditorWidget>(wiz, "m_DB2ConnectionWidget");
				con.DBAlias = "SAMPLE";
				con.UserID = "db2inst1";
				con.Passwsord = "db2inst1";
				Assert.True(w.NextButtonEnabled);
				w.GoNext();
				Assert.Equal(2, w.SelectedIndex);
				w.GoNext();
				Assert.Equal(3, w.SelectedIndex);
				// a cleared statement has no markers to check: Next goes on
				Call(wiz, "SelectClearBtn_Click", null, EventArgs.Empty);
				w.GoNext();
				Assert.Equal(4, w.SelectedIndex);
				w.GoBack();
				Get<SQLISenseCtrl>(wiz, "SelectEditBox").Text = select;
				w.GoNext();
				foreach (string page in new[] { "Insert", "Update", "Delete" })
				{
					Assert.Equal(CNLS.loadString("NMP_DAWIZARD_" + page.ToUpper() + "PAGE_CAPTION"), w.SelectedPage.PageCaption);
					Call(wiz, page + "AutoGenerateBtn_Click", null, EventArgs.Empty);
					DB2Command cmd = (DB2Command)wiz.GetType().GetProperty("DB2" + page + "Command").GetValue(wiz);
					EditParameters(wiz, cmd, page + "EditBox");
					w.GoNext();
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
				Assert.Equal(Markers(cmd.CommandText), cmd.Parameters.Count);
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

		// C3: the ConnectionString property's editor, with the fields a user types in.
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

		// C4: the command dialog writes the edited text and its parameters back to the command; a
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

		// G3/G4: the connection editor lists the explorer's connections, as the model's cache
		// holds them, and takes the fields of the one picked.
		[Fact]
		public void ConnectionEditorListsTheExplorersConnections()
		{
			XmlDocument cache = new XmlDocument();
			cache.LoadXml("<" + CacheElem.CACHE + "/>");
			XmlNode node = cache.DocumentElement.AppendChild(cache.CreateElement(CacheElem.DATACONN.ToString()));
			XmlObjectUtil.setNodeFromModelConn(cache, new ModelConn("P1FCONN", "SAMPLE", "db2inst1", "db2inst1", "DB2INST1", true), ref node);
			AddinHelper.SetGlobalAddinHelper(new Part001Addin { Connections = cache.OuterXml });
			try
			{
				DB2Connection conn = new DB2Connection();
				DB2ConnPropEditorForm form = new DB2ConnPropEditorForm(conn);
				DB2ConStringEditorWidget widget = Get<DB2ConStringEditorWidget>(form, "m_dB2ConStringEditorWidget");
				ComboBox names = Get<ComboBox>(widget, "ConnectionComboBox");
				Assert.Equal("P1FCONN", Assert.Single(names.Items.Cast<string>()));
				NoMessage(() => names.SelectedIndex = 0);
				Assert.Equal("SAMPLE", widget.DBAlias);
				Assert.Equal("db2inst1", widget.UserID);
				Assert.True(Get<Button>(form, "OkButton").Enabled);
				Call(form, "OKButton_Click", null, EventArgs.Empty);
				Assert.Equal("P1FCONN", form.GetSelectedConnName());
				Assert.StartsWith("database=SAMPLE;user Id=db2inst1;password=db2inst1", conn.ConnectionString);
			}
			finally { AddinHelper.SetGlobalAddinHelper(null); }
		}

		// C2: the typed data set dialog over a form being designed, with the adapter on its tray.
		[Fact]
		public void DataSetGenerationWritesTheTablesSchema()
		{
			TempFolder dir = new TempFolder();
			string code = Path.Combine(dir, "Form1.cs");
			File.WriteAllText(code, "public class Form1 : System.Windows.Forms.Form\n{\n}\n");
			Host host = new Host(code, true);
			AddinHelper.SetGlobalAddinHelper(new Part001Addin { CodegenManager = new DB2CodeGenManager(host.Dte, null) });
			try
			{
				DB2DataAdapter da = new DB2DataAdapter();
				da.SelectCommand = new DB2Command("SELECT ID, NAME, QTY FROM P1F_ITEM", new DB2Connection { ConnectionString = TaskDatabase.ConnString });
				da.TableMappings.Add(new DataTableMapping("Table", "P1F_ITEM", new[] {
					new DataColumnMapping("ID", "ID"), new DataColumnMapping("NAME", "NAME"), new DataColumnMapping("QTY", "QTY") }));
				host.DesignerHost.Container.Add(da, "db2DataAdapter1");
				// a second adapter on the form: its table is listed, unchecked
				DB2DataAdapter other = new DB2DataAdapter();
				other.TableMappings.Add("Table", "OTHER");
				host.DesignerHost.Container.Add(other, "db2DataAdapter2");
				DB2DataSetGenForm form = new DB2DataSetGenForm(da);
				Assert.Equal(new[] { "OTHER(db2DataAdapter2)", "P1F_ITEM(db2DataAdapter1)" }, form.DataSetTableList.Keys.Cast<string>());
				Assert.Equal("DB2DataSet1", form.NewDataSetNameTextField.Text);
				Assert.Equal(new[] { "P1F_ITEM(db2DataAdapter1)" }, form.SelectedTableList.Keys.Cast<string>());
				NoMessage(() => Call(form, "OKBtn_Click", null, EventArgs.Empty));

				DataSet schema = new DataSet();
				schema.ReadXmlSchema(Path.Combine(dir, "DB2DataSet1.xsd"));
				Assert.Equal("DB2DataSet1", schema.DataSetName);
				DataTable table = schema.Tables["P1F_ITEM"];
				Assert.Equal(new[] { "ID", "NAME", "QTY" }, table.Columns.Cast<DataColumn>().Select(c => c.ColumnName.ToUpper()));
				Assert.Equal(typeof(int), table.Columns[0].DataType);
				Assert.Equal(table.Columns[0], Assert.Single(table.PrimaryKey));
			}
			finally
			{
				AddinHelper.SetGlobalAddinHelper(null);
				dir.Dispose();
			}
		}
	}
}
