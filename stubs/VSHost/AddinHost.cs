// Stand-in for Visual Studio loading an add-in: not rebuilt. The program makes the automation objects the
// add-in reaches (EnvDTE _DTE, AddIn, Windows, Window, OutputWindow and its panes, ItemOperations, and the
// command bars of stubs/Microsoft.Office.Core), answered by name through Automation (Program.cs), with only
// the members the add-in calls. Its main window holds the command bars on top, the tool windows on the
// left, the documents in the middle, the Properties window on the right and the Output window below.
// Main creates the add-in's Connect, calls OnConnection and OnStartupComplete, and on close calls
// OnBeginShutdown and OnDisconnection. A code file given as argument opens in the form designer (Host), with the
// component tray below the form, and a second time as its code.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using EnvDTE;
using Extensibility;
using Microsoft.Office.Core;

namespace VSHost
{
	public class AddinHost
	{
		public const string ExplorerAddin = "IBM.Data.Tools.Explorer.Connect, IBM.Data.Tools.Explorer";
		public const string PropertiesWindow = "{EEFA5220-E298-11D0-8F78-00A0C9110057}";

		public readonly Form MainForm = new Form { Text = "VSHost", Width = 1000, Height = 700 };
		public readonly TabControl ToolArea = new TabControl { Dock = DockStyle.Left, Width = 300 };
		public readonly TabControl Documents = new TabControl { Dock = DockStyle.Fill };
		public readonly TabControl OutputArea = new TabControl { Dock = DockStyle.Bottom, Height = 150 };
		public readonly PropertyGrid Properties = new PropertyGrid { Dock = DockStyle.Right, Width = 250 };
		public readonly ListBox Tray = new ListBox { Dock = DockStyle.Bottom, Height = 90, ContextMenuStrip = new ContextMenuStrip() };
		public readonly ToolStripPanel BarArea = new ToolStripPanel { Dock = DockStyle.Top };
		public readonly CommandBars CommandBars = new CommandBars();
		public readonly HostWindows Windows;
		public readonly Host Designer;
		public readonly _DTE Dte;
		public readonly AddIn AddIn;
		public readonly IDTExtensibility2 Connect;
		Array m_custom = new object[0];

		/// <summary>The host for the add-in class of that assembly-qualified name, and a code file to design, or null.</summary>
		public AddinHost(string addinClass, string codeFile)
		{
			MainForm.Controls.AddRange(new Control[] { Documents, Properties, ToolArea, OutputArea, BarArea });
			Windows = new HostWindows(this);
			if (codeFile != null)
			{
				Designer = new Host(codeFile, true);
				DocumentObject document = ((DteObject)Automation.Unwrap(Designer.Dte)).ActiveDocument;
				Control view = (Control)Designer.Surface.View;
				view.Dock = DockStyle.Fill;
				TabPage page = new TabPage(document.Name + " [Design]");
				page.Controls.Add(view);
				page.Controls.Add(Tray);
				Documents.TabPages.Add(page);
				JoinTray();

				// the code view: the file as it now is; while its tab is active the document's window is a code window
				CodeFile file = document.ProjectItem.File;
				TextBox code = OutputWindowObject.AddTextTab(Documents, document.Name);
				code.Text = file.Text;
				file.Changed += delegate { code.Text = file.Text; };
				ObjectHolder designWindow = document.ActiveWindow, codeWindow = new ObjectHolder();
				Documents.SelectedIndexChanged += delegate { document.ActiveWindow = Documents.SelectedTab == code.Parent ? codeWindow : designWindow; };
			}
			Dte = Automation.Wrap<_DTE>(new AddinDte(this));
			AddIn = Automation.Wrap<AddIn>(new ObjectHolder());
			Connect = (IDTExtensibility2)Activator.CreateInstance(Type.GetType(addinClass, true));
		}

		/// <summary>
		/// The component tray: the designed form's non-visual components, kept as they are added and removed; the
		/// selected one goes to the Properties window, and its designer's verbs make the tray's right-click menu.
		/// </summary>
		void JoinTray()
		{
			IComponentChangeService changes = (IComponentChangeService)Designer.Surface.GetService(typeof(IComponentChangeService));
			ComponentEventHandler show = delegate
			{
				Tray.Items.Clear();
				Tray.Items.AddRange(Designer.DesignerHost.Container.Components.Cast<IComponent>().Where(c => !(c is Control)).ToArray());
			};
			changes.ComponentAdded += show;
			changes.ComponentRemoved += show;
			Tray.SelectedIndexChanged += delegate { Properties.SelectedObject = Tray.SelectedItem; };
			Tray.MouseDown += delegate(object sender, MouseEventArgs e) { if (e.Button == MouseButtons.Right) Tray.SelectedIndex = Tray.IndexFromPoint(e.Location); };
			Tray.ContextMenuStrip.Opening += delegate(object sender, CancelEventArgs e)
			{
				Tray.ContextMenuStrip.Items.Clear();
				IDesigner designer = Tray.SelectedItem == null ? null : Designer.DesignerHost.GetDesigner((IComponent)Tray.SelectedItem);
				if (designer != null)
					foreach (DesignerVerb verb in designer.Verbs)
						Tray.ContextMenuStrip.Items.Add(verb.Text, null, delegate { verb.Invoke(); });
				e.Cancel = Tray.ContextMenuStrip.Items.Count == 0;
			};
		}

		/// <summary>Loads the add-in into the shown window, then shows the command bars it made.</summary>
		public void Start()
		{
			Connect.OnConnection(Dte, ext_ConnectMode.ext_cm_Startup, AddIn, ref m_custom);
			Connect.OnStartupComplete(ref m_custom);
			foreach (CommandBar bar in CommandBars)
				BarArea.Join(bar.Strip);
		}

		public void Stop()
		{
			Connect.OnBeginShutdown(ref m_custom);
			Connect.OnDisconnection(ext_DisconnectMode.ext_dm_HostShutdown, ref m_custom);
		}

		/// <summary>
		/// Add New Item: the stored procedure ("sp") or UDF ("udf") wizard on the connection chosen in the
		/// add-in's connection editor, writing the wizard's XML and code files.
		/// </summary>
		public void AddNewItem(string kind, string xmlFile, string codeFile)
		{
			string connXML;
			if (!((IBM.Data.Tools.Explorer.Connect)Connect).SelectConnection("", true, out connXML))
				return;
			IBM.Data.Tools.db2vwiz.sp.gui.VSStoredProcWizard wizard = kind == "udf"
				? new IBM.Data.Tools.db2vwiz.udf.gui.VSUDFWizard(connXML, xmlFile, codeFile)
				: new IBM.Data.Tools.db2vwiz.sp.gui.VSStoredProcWizard(connXML, xmlFile, codeFile);
			wizard.ShowDialog(MainForm);
		}

		[STAThread]
		static void Main(string[] args)
		{
			bool newItem = args.Length == 4 && args[0] == "-newitem";
			AddinHost host = new AddinHost(ExplorerAddin, args.Length > 0 && !newItem ? args[0] : null);
			host.MainForm.Shown += delegate { host.Start(); if (newItem) host.AddNewItem(args[1], args[2], args[3]); };
			host.MainForm.FormClosing += delegate { host.Stop(); };
			Application.Run(host.MainForm);
		}
	}

	class AddinDte
	{
		readonly AddinHost m_host;
		public AddinDte(AddinHost host) { m_host = host; }
		public HostWindows Windows { get { return m_host.Windows; } }
		public HostWindow MainWindow { get { return m_host.Windows.Main; } }
		public int LocaleID { get { return 1033; } }
		public string Version { get { return "7.10"; } }
		public object CommandBars { get { return m_host.CommandBars; } }
		public ItemOperationsObject ItemOperations { get { return new ItemOperationsObject(m_host); } }
		public object ActiveDocument { get { return m_host.Designer == null ? null : ((DteObject)Automation.Unwrap(m_host.Designer.Dte)).ActiveDocument; } }
	}

	/// <summary>The host's windows: the main window, the Output and Properties windows and the tool windows the add-in makes.</summary>
	public class HostWindows
	{
		readonly AddinHost m_host;
		public readonly HostWindow Main;
		readonly List<HostWindow> m_windows = new List<HostWindow>();

		public HostWindows(AddinHost host)
		{
			m_host = host;
			Main = new HostWindow(host, host.MainForm, "", host.MainForm);
			m_windows.Add(new HostWindow(host, host.OutputArea, Constants.vsWindowKindOutput, Automation.Wrap<OutputWindow>(new OutputWindowObject(host.OutputArea))));
			m_windows.Add(new HostWindow(host, host.Properties, AddinHost.PropertiesWindow, host.Properties));
		}

		/// <summary>Makes the control whose class has that ProgId and puts it in a new tab of the tool window area.</summary>
		public HostWindow CreateToolWindow(AddIn addInInst, string progID, string caption, string guidPosition, ref object docObj)
		{
			Type type = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null).ToArray(); } })
				.First(t => t.GetCustomAttributes(typeof(ProgIdAttribute), false).Cast<ProgIdAttribute>().Any(p => p.Value == progID));
			Control control = (Control)Activator.CreateInstance(type);
			control.Dock = DockStyle.Fill;
			TabPage page = new TabPage(caption);
			page.Controls.Add(control);
			HostWindow window = new HostWindow(m_host, page, guidPosition, control);
			m_windows.Add(window);
			docObj = control;
			return window;
		}

		public HostWindow Item(object index)
		{
			HostWindow window = m_windows.FirstOrDefault(w => string.Equals(w.ObjectKind, (string)index, StringComparison.OrdinalIgnoreCase));
			if (window == null)
				throw new ArgumentException("no window " + index);
			return window;
		}
	}

	/// <summary>A window: a tool window is a tab page that Visible puts into the tool window area.</summary>
	public class HostWindow
	{
		readonly AddinHost m_host;
		public readonly Control Frame;
		public readonly string ObjectKind;
		public HostWindow(AddinHost host, Control frame, string kind, object obj) { m_host = host; Frame = frame; ObjectKind = kind; Object = obj; }

		public object Object { get; private set; }

		public bool Visible
		{
			set
			{
				TabPage page = Frame as TabPage;
				if (value && page != null && page.Parent == null)
					m_host.ToolArea.TabPages.Add(page);
				if (page == null)
					Frame.Visible = value;
			}
		}

		public void Activate()
		{
			TabPage page = Frame as TabPage;
			if (page != null && page.Parent != null)
				((TabControl)page.Parent).SelectedTab = page;
			Frame.Focus();
		}

		/// <summary>The tab shows its caption only.</summary>
		public void SetTabPicture(object picture) { }

		/// <summary>The Properties window shows the objects selected in this window.</summary>
		public void SetSelectionContainer(ref object[] objects) { m_host.Properties.SelectedObjects = objects.Where(o => o != null).ToArray(); }
	}

	/// <summary>The Output window: one tab with a text box for each pane.</summary>
	class OutputWindowObject
	{
		readonly TabControl m_tabs;
		public OutputWindowObject(TabControl tabs) { m_tabs = tabs; }
		public OutputWindowObject OutputWindowPanes { get { return this; } }

		public OutputPane Add(string name) { return new OutputPane(AddTextTab(m_tabs, name)); }

		/// <summary>A read-only text box filling a new tab of that name.</summary>
		internal static TextBox AddTextTab(TabControl tabs, string name)
		{
			TextBox text = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, Dock = DockStyle.Fill };
			TabPage page = new TabPage(name) { Name = name };
			page.Controls.Add(text);
			tabs.TabPages.Add(page);
			return text;
		}

		public OutputPane Item(object index)
		{
			TabPage page = m_tabs.TabPages[(string)index];
			if (page == null)
				throw new ArgumentException("no pane " + index);
			return new OutputPane((TextBox)page.Controls[0]);
		}
	}

	public class OutputPane
	{
		public readonly TextBox Text;
		public OutputPane(TextBox text) { Text = text; }
		public void OutputString(string s)
		{
			if (Text.InvokeRequired)
				Text.Invoke(new Action<string>(OutputString), s);
			else
				Text.AppendText(s.Replace("\n", Environment.NewLine));
		}
		public void Clear() { Text.Clear(); }
		public void ForceItemsToTaskList() { }
	}

	/// <summary>Opens a file as a read-only text document.</summary>
	class ItemOperationsObject
	{
		readonly AddinHost m_host;
		public ItemOperationsObject(AddinHost host) { m_host = host; }

		public void OpenFile(string fileName, string viewKind)
		{
			if (m_host.MainForm.InvokeRequired) { m_host.MainForm.Invoke(new Action<string, string>(OpenFile), fileName, viewKind); return; }
			TextBox text = OutputWindowObject.AddTextTab(m_host.Documents, Path.GetFileName(fileName));
			text.Text = File.ReadAllText(fileName);
			m_host.Documents.SelectedTab = (TabPage)text.Parent;
		}
	}
}
