using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using System.Windows.Forms;
using IBM.Data.DB2;
using IBM.Data.Tools.db2vcmui.gui;
using IBM.Data.Tools.db2vmdlx;
using IBM.Data.Tools.db2vshm;
using IBM.Data.Tools.db2vtask;
using IBM.Data.Tools.Explorer;
using Microsoft.Office.Core;
using VSHost;
using Xunit;
using static BackEnd.Tests.Shared;

namespace BackEnd.Tests
{
	// The explorer's model is one per process and reads the application-data folder: these tests run alone.
	[CollectionDefinition("Explorer", DisableParallelization = true)]
	public class ExplorerCollection { }

	/// <summary>
	/// The add-in started by the host stand-in as the host program starts it, over an application-data
	/// folder of its own and with a model and task manager of its own; dialogs are answered from a timer while they are shown.
	/// </summary>
	public abstract class ExplorerHostBase : IDisposable
	{
		protected const string ConnName = "SAMPLE.db2inst1";
		protected readonly TempFolder appData = new TempFolder(true);
		readonly object[] singletons = Singletons();
		protected readonly AddinHost host;

		// prepare readies the application-data folder and gives the form open in the designer, if any
		protected ExplorerHostBase(Func<string, string> prepare)
		{
			host = new AddinHost(AddinHost.ExplorerAddin, prepare(appData));
			host.MainForm.Show();
			host.Start();
		}

		/// <summary>
		/// Sets the master model and the task manager, which keep the listeners of whoever made them first,
		/// and gives back the ones they had: a test starts them anew, as a new host process would, and puts back the ones it found.
		/// </summary>
		static object[] Singletons(params object[] values)
		{
			FieldInfo[] fields = { typeof(Model).GetField("masterInstance", BindingFlags.NonPublic | BindingFlags.Static),
				typeof(TaskManager).GetField("taskManagerInstance", BindingFlags.NonPublic | BindingFlags.Static) };
			object[] old = fields.Select(f => f.GetValue(null)).ToArray();
			for (int i = 0; i < fields.Length; i++)
				fields[i].SetValue(null, values.Length > i ? values[i] : null);
			return old;
		}

		public virtual void Dispose()
		{
			if (!host.MainForm.IsDisposed)
			{
				host.Stop();
				host.MainForm.Dispose();
			}
			appData.Dispose();
			Singletons(singletons);
		}

		protected Connect Connect { get { return (Connect)host.Connect; } }
		protected ExplorerControl Explorer { get { return (ExplorerControl)((IDB2VSUserControlHostCtl)host.Windows.Item("{C819B6F6-827A-414a-973F-71DFDA7DF777}").Object).Object; } }

		/// <summary>Adds SAMPLE as db2inst1 through the add-in's Add Connection dialog.</summary>
		protected string AddConnection()
		{
			string message = null;
			Timer failure = null;
			WhenShown("AddConnDlg", dlg =>
			{
				Set(dlg, "dbAlias", "SAMPLE");
				Set(dlg, "userID", "db2inst1");
				Set(dlg, "password", "db2inst1");
				failure = WhenShown("MessageBoxForm", box => { message = MessageOf(box); box.Close(); dlg.Close(); });
				Click(dlg, "okButton");
			});
			string xml = Connect.addConnection();
			failure.Dispose();
			Assert.Null(message);
			return xml;
		}

		protected void Menu(TreeNode node, string item)
		{
			Explorer.TreeView.SelectedNode = node;
			Explorer.TreeView.ContextMenu.MenuItems.Cast<MenuItem>().First(m => m.Text == CNLS.loadString(item)).PerformClick();
		}
	}

	[Collection("Explorer")]
	public class ExplorerHostTests : ExplorerHostBase
	{
		public ExplorerHostTests() : base(appData => null) { }

		TreeNode Root { get { return Explorer.TreeView.Nodes[0]; } }
		TreeNode Node(string name) { return Root.Nodes.Cast<TreeNode>().FirstOrDefault(n => n.Text == name); }

		[Fact]
		public void LoadOpensTheExplorerAndUnloadSavesTheCache()
		{
			Assert.Equal(CNLS.loadString("DATACONNECTIONS"), Root.Text);
			Assert.NotNull(Connect.Master);
			Assert.NotNull(Connect.CodegenManager);
			Assert.Same(Connect, host.AddIn.Object);
			Assert.Equal(8, host.CommandBars.Cast<CommandBar>().Single().Strip.Items.Count);

			string cache = Path.Combine(appData.Path, "IBM", "vsnet", "cache.xml");
			Assert.False(File.Exists(cache));
			host.Stop();
			host.MainForm.Dispose();
			Assert.True(File.Exists(cache));
		}

		[Fact]
		public void AddListRenameModifyShowPropertiesAndDeleteAConnection()
		{
			string added = AddConnection();
			Assert.Contains("DBCONNNAME=\"" + ConnName + "\"", added);
			TreeNode node = Node(ConnName);
			Assert.Equal(new[] { "VIEWS", "TABLES", "SPS", "FUNCTIONS" }.Select(CNLS.loadString), node.Nodes.Cast<TreeNode>().Select(n => n.Text));
			Assert.Contains("DBCONNNAME=\"" + ConnName + "\"", Connect.getAllConnections());

			Menu(node, "Rename");
			Explorer.TreeView.Controls.OfType<TextBox>().Single(t => t.Visible).Text = "RENAMED";
			node.EndEdit(false);
			Assert.Equal("RENAMED", node.Text);
			Assert.Contains("DBCONNNAME=\"RENAMED\"", Connect.getAllConnections());
			Assert.DoesNotContain(ConnName, Connect.getAllConnections());

			// Modify, OK with alias and user as they were keeps the new name
			WhenShown("AddConnDlg", dlg => Click(dlg, "okButton"));
			Menu(node, "ModifyWindow");
			Assert.Equal("RENAMED", node.Text);
			Assert.Equal("RENAMED", ((ConnectionProperties)host.Properties.SelectedObject).Name);
			Assert.Contains("DBCONNNAME=\"RENAMED\"", Connect.getAllConnections());
			Assert.DoesNotContain(ConnName, Connect.getAllConnections());

			// its properties leave out its password
			Menu(node, "Properties");
			ConnectionProperties properties = (ConnectionProperties)host.Properties.SelectedObject;
			Assert.Equal("RENAMED", properties.Name);
			Assert.Contains("database=SAMPLE", properties.ConnectionString);
			Assert.DoesNotContain("password", properties.ConnectionString);

			Menu(node, "Delete");
			Assert.Null(Node("RENAMED"));
			Assert.DoesNotContain("RENAMED", Connect.getAllConnections() ?? "");
		}

		[Fact]
		public void ModifyAsksForOtherCredentialsWhenTheConnectionFails()
		{
			AddConnection();
			ConnTreeNode node = (ConnTreeNode)Node(ConnName);
			Menu(node, "Rename");
			Explorer.TreeView.Controls.OfType<TextBox>().Single(t => t.Visible).Text = "RENAMED";
			node.EndEdit(false);
			bool retried = false;
			WhenShown("AddConnDlg", dlg => { Set(dlg, "password", "wrong"); Click(dlg, "okButton"); });
			WhenShown("RetryConnDlg", retry =>
			{
				retried = true;
				Set(retry, "userID", "db2inst1");
				Set(retry, "password", "db2inst1");
				Click(retry, "okButton");
			});
			Menu(node, "ModifyWindow");
			Assert.True(retried);
			Assert.Equal("db2inst1", node.Conn.Password);
			// the retry names the connection after alias and user: the tree, its connection and the model alike
			Assert.Equal(ConnName, node.Text);
			Assert.Equal(ConnName, node.Conn.ConnName);
			Assert.Contains("DBCONNNAME=\"" + ConnName + "\"", Connect.getAllConnections());
		}

		[Fact]
		public void SelectConnectionReturnsTheConnectXmlOfTheChosenConnection()
		{
			AddConnection();
			string[] listed = null;
			WhenShown("DB2ConnPropEditorForm", editor =>
			{
				// the editor lists the explorer's connections and takes the fields of the one picked
				ComboBox names = (ComboBox)editor.Controls.Find("ConnectionComboBox", true)[0];
				listed = names.Items.Cast<string>().ToArray();
				names.SelectedItem = ConnName;
				Get<DB2ConnOptionsPageWidget>(editor, "m_dB2ConStringOptionsWidget").DefaultOwner = "R&D";
				Click(editor, "OkButton");
			});
			string xml;
			Assert.True(Connect.SelectConnection("", false, out xml));
			Assert.Equal(new[] { ConnName }, listed);
			Assert.StartsWith("<CONNECT DATABASE=\"SAMPLE\" CONNECTIONNAME=\"" + ConnName + "\" USERNAME=\"db2inst1\" PASSWORD=\"db2inst1\" CONNSTR=\"database=SAMPLE;user Id=db2inst1;password=db2inst1", xml);
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(xml);
			Assert.Equal("R&D", doc.DocumentElement.GetAttribute("DEFAULTOWNER"));
		}

		[Fact]
		public void ToolButtonsStartTheirBatchFilesOrShowTheError()
		{
			string stubs = AppDomain.CurrentDomain.BaseDirectory;
			while (!Directory.Exists(Path.Combine(stubs, "stubs", "db2tools")))
				stubs = Path.GetDirectoryName(stubs);
			string log = Path.Combine(appData.Path, "db2tools.log"), path = Environment.GetEnvironmentVariable("PATH");
			ToolStripItemCollection buttons = host.CommandBars.Cast<CommandBar>().Single().Strip.Items;
			try
			{
				Environment.SetEnvironmentVariable("DB2TOOLS_LOG", log);
				Environment.SetEnvironmentVariable("PATH", Path.Combine(stubs, "stubs", "db2tools") + ":" + path);
				buttons[0].PerformClick();
				buttons[7].PerformClick();
				Assert.Equal(new[] { "db2dc.bat dc", "db2ic.bat " }, File.ReadAllLines(log));

				Environment.SetEnvironmentVariable("PATH", path);
				string message = null;
				WhenShown("MessageBoxForm", box => { message = MessageOf(box); box.Close(); });
				buttons[1].PerformClick();
				Assert.Equal(CNLS.loadString("GeneralError") + "|" + CNLS.loadString("DB2_GENERAL_ERROR"), message);
			}
			finally
			{
				Environment.SetEnvironmentVariable("PATH", path);
				Environment.SetEnvironmentVariable("DB2TOOLS_LOG", null);
			}
		}
	}
}
