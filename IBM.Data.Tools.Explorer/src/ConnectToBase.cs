/*
 * Connect is the add-in object the host loads. OnConnection stores the host's _DTE and AddIn
 * objects, sets the locale and help namespaces, and registers an AddinHelperInstance globally so
 * other code can reach this object through AddinHelper. It then runs createUI, setupUI and
 * setupToolBar in that order. createUI makes a tool window that loads ExplorerControl from this
 * assembly and leaves the control in docObj; setupUI then casts docObj, wires the control to the
 * host and copies its Master and CodegenManager. Each *_Click handler starts one batch file and
 * waits for it to exit, and OnDisconnection clears the global helper.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using Microsoft.Win32;
using System.Runtime.InteropServices;
using Extensibility;
using EnvDTE;
using IBM.Data.DB2;
using IBM.Data.Tools.db2vcmui.nongui;
using System.Drawing.Drawing2D;
using System.Diagnostics;
using IBM.Data.Tools.db2vshm;
using IBM.Data.Tools.db2vutlx;
using Microsoft.Office.Core;
using IBM.Data.Tools.db2vcmui.gui;


namespace IBM.Data.Tools.Explorer
{
    /// <summary>
    /// Add-in entry point, exposed to COM through its ProgID and its class GUID.
    /// </summary>        
	[ProgId("ibmexpaddin.Connect")]
    [GuidAttribute("4479F6A2-E891-4D24-8B7E-8506EB86BD9F")]

#pragma warning disable 1591

    public partial class Connect
	/// Implements IDTExtensibility2 to create a loadable IBM Explorer tool window inside VS Studio 
	/// 
    : Extensibility.IDTExtensibility2
	{ 
		#region private data

        /// <summary>
        /// Each setup method writes enter, text and exit records through its own static trace
        /// object.
        /// </summary>
        private static CTrace traceOnConnection = new CTrace();
        private static CTrace traceCreateUI = new CTrace();
        private static CTrace traceSetupUI = new CTrace();
        private static CTrace traceSetupToolBar = new CTrace();
        private static CTrace traceCreateToolBar = new CTrace();
        private static CTrace traceAddCommandBar = new CTrace();
        private static CTrace traceSaveToolBarState = new CTrace();
        private static CTrace traceOnStartupComplete = new CTrace();

        // declare toolbar buttons
        private Microsoft.Office.Core.CommandBarButton devctr;
        private Microsoft.Office.Core.CommandBarButton ctlctr;
        private Microsoft.Office.Core.CommandBarButton replctr;
        private Microsoft.Office.Core.CommandBarButton cmdctr;
        private Microsoft.Office.Core.CommandBarButton taskctr;
        private Microsoft.Office.Core.CommandBarButton hlthctr;
        private Microsoft.Office.Core.CommandBarButton jrnlctr;
        private Microsoft.Office.Core.CommandBarButton infoctr;
                        
		/// <summary>
		/// Set in OnConnection and cleared to null in OnDisconnection.
		/// </summary>
		private	_DTE				applicationObject;
		private	AddIn				addInInstance;
		/// <summary>
		/// Assigned only by setupUI, so addConnection and getAllConnections need setupUI to have
		/// succeeded first.
		/// </summary>
		private ExplorerControl		ctlDocView;
		private Window				toolWindow;
        /// <summary>
        /// Both stay null until setupUI copies them from the control; the Master and CodegenManager
        /// properties return them.
        /// </summary>
        public  db2vmdlx.Model		master; 
        public  db2vcmui.nongui.DB2CodeGenManager codegenManager;
        /// <summary>
        /// Adds a plain button to commandBar with the given caption and icon and attaches
        /// clickHandler. Any exception returns null, so callers must check the result.
        /// </summary>
        private Microsoft.Office.Core.CommandBarButton MakeANewButton(Microsoft.Office.Core.CommandBar commandBar, string caption, Image img, _CommandBarButtonEvents_ClickEventHandler clickHandler)
        {
            // Passed for each omitted optional argument of Controls.Add, so Office uses its
            // defaults.
            Object obj = System.Reflection.Missing.Value;
            try
            {
                Microsoft.Office.Core.CommandBarButton button;
                button = (Microsoft.Office.Core.CommandBarButton)commandBar.Controls.Add(Microsoft.Office.Core.MsoControlType.msoControlButton, obj, obj, obj, obj);
                button.Caption = caption;
                // The image goes through the clipboard because PasteFace reads the button face
                // from there; this replaces whatever the user had on the clipboard.
                System.Windows.Forms.Clipboard.SetDataObject((System.Object)img, true);
                button.PasteFace();
                button.Click += clickHandler;
                return button;
            }
            catch (Exception)
            {
                return null;
            }
        }
        /// <summary>
        /// Holds the add-in's command bar.
        /// </summary>
        Microsoft.Office.Core.CommandBar toolBar = null;
        private AddinHelperInstance addinHelperInstance = null;
        /// <summary>
        /// Passed by ref to CreateToolWindow, then replaced with the hosted control object that
        /// setupUI casts to ExplorerControl.
        /// </summary>
        private Object docObj = null;
        #endregion

        #region // ctor

        ///<summary>The constructor for this connect</summary>
        public Connect()
        {
        }

        #endregion

        #region // private functions

        /// <summary>
        /// Creates the tool window and loads ExplorerControl into it; setupUI depends on docObj set
        /// here. On failure it shows the exception message, and if toolWindow was never set,
        /// setupUI fails next on the null window.
        /// </summary>
        private void createUI()
        {
            try
            {
                traceCreateUI.enter ("createUI", CTrace.traceComponents.CLASS_ConnectToBase, 1, "Connect.cs", 50);

                // Passed to CreateToolWindow as the window's identifying GUID.
                string guidStr = "{C819B6F6-827A-414a-973F-71DFDA7DF777}";
                string sID = string.Empty;;
                traceCreateUI.text (55, "");
                this.toolWindow = this.applicationObject.Windows.CreateToolWindow
                                  (this.addInInstance, "DB2VSUserControlHost.DB2VSUserControlHostCtl"
                                  ,
                                  CNLS.loadString("IBMExplorerTitle"),
                                  guidStr, ref this.docObj);

                // The window's Object is the COM host control named in the ProgID above; it can
                // load a managed control.
                IDB2VSUserControlHostCtl control = (IDB2VSUserControlHostCtl)this.toolWindow.Object;

                string assemblyPath = Assembly.GetExecutingAssembly().Location;

                // The host loads the control by type name from this assembly's file, located
                // through the executing assembly's path.
                control.HostUserControl(assemblyPath, "IBM.Data.Tools.Explorer.ExplorerControl");
                // From here docObj is the ExplorerControl instance itself, not the host control.
                docObj = (System.Object)control.Object;
                traceCreateUI.exit (60, 0);
            }
            catch (Exception e4)
            {
                string[] ss = new string[] { e4.Message };
                System.Windows.Forms.MessageBox.Show(CNLS.loadString("GeneralErrorWindow", ss));
            }            
        }

        /// <summary>
        /// Requires createUI to have set toolWindow and docObj. Shows the window, sets its tab
        /// icon, and passes the AddIn, the DTE and the parent window to the control before reading
        /// back its model and code-generation manager.
        /// </summary>
        private void setupUI()
        {
            try
            {
                traceSetupUI.enter ("setupUI", CTrace.traceComponents.CLASS_ConnectToBase, 1, "Connect.cs", 14);

                this.toolWindow.Visible = true;
                traceSetupUI.text (15, "");
                ctlDocView = (ExplorerControl)docObj;
                MyHost myHost = new MyHost();
                // The tab icon is the image at position 22 of the control's image list; getIPict
                // turns it into the COM picture form that SetTabPicture takes.
                Image img =  ctlDocView.ImgList.Images[22];                        
                stdole.IPictureDisp storedPict = myHost.getIPict(img);
                toolWindow.SetTabPicture(storedPict); 
            
                traceSetupUI.text (16, "");
                ctlDocView.AddinInst = this.addInInstance;

                traceSetupUI.text (17, "");
                ctlDocView.DTEApplication = this.applicationObject;

                traceSetupUI.text (18, "");
                ctlDocView.Parent = toolWindow;

                traceSetupUI.text (19, "");
                // From here the Master and CodegenManager properties return the control's objects.
                this.master = ctlDocView.Master; 

                this.codegenManager = ctlDocView.CodegenManager;

                traceSetupUI.exit (20, 0);
            }
            catch (Exception e4)
            {
                string[] ss = new string[] { e4.Message };
                System.Windows.Forms.MessageBox.Show(CNLS.loadString("GeneralErrorWindow", ss));
            }                        
        }

        /// <summary>
        /// Any failure shows one fixed message with no exception details.
        /// </summary>
        private void createToolBar()
        {
  
            try
            {                
                AddWordToolbar("IBM DB2 ToolBar");
            }
            catch (Exception e4)
            {
                System.Windows.Forms.MessageBox.Show(CNLS.loadString("ErrorCreatingDB2DevelopmentToolbarButtons"));
            }
        }
		#endregion

		#region   //     interface: IDTExtensibility2

        /// <summary> 
        /// OnConnection is the first function that will be called on our addin.  
        /// This will only be called once, 
        /// when our addin gets the connection 
        /// to VS.NET for the time our addin is Loaded.  
        /// We save away our pointers to the application object and addinInstance 
        /// for use later on.
        /// </summary>
        /// <param name="application"></param>
        /// <param name="connectMode"></param>
        /// <param name="addInInst"></param>
        /// <param name="custom"></param>
		public void OnConnection(object application, ext_ConnectMode connectMode, object addInInst, ref System.Array custom)
		{
            // Setup runs inside one try, so a failure at any step skips the steps after it and
            // shows a single error.
            try
            {
                // If reading MainWindow throws, the method returns at once. No trace record is
                // written and no UI is built, and the exit trace below is skipped too.
                Window windowTest = null;
                try
                {
                    windowTest = ((_DTE)application).MainWindow;
                }
                catch
                {
                    if (windowTest == null)
                    { return; }
                }

                traceOnConnection.enter ("OnConnection", CTrace.traceComponents.CLASS_ConnectToBase, 1, "Connect.cs", 10);

                applicationObject = (_DTE)application;
                addInInstance = (AddIn)addInInst;
                // The host's LCID becomes a culture name for the DB2 message catalog; for example
                // 1033 gives "en-US".
                int localeid = applicationObject.LocaleID;
                System.Globalization.CultureInfo culture = new System.Globalization.CultureInfo( localeid );
                string str = culture.ToString();
                IBM.Data.DB2.CNLS.SetLocale( str );

                // Host versions starting with "7.0" or "7.1" select their own help namespaces; any
                // other version leaves them unchanged.
                string version = ((_DTE)application).Version;
                if (version.StartsWith("7.0"))
                {
                    IBM.Data.Tools.db2vutlx._CNLS.SetHelpParentNamespace("MS.VSCC");
                    IBM.Data.Tools.db2vutlx._CNLS.SetHelpNamespace("IBM.DEV");    
                }
                else if (version.StartsWith("7.1"))
                {
                    IBM.Data.Tools.db2vutlx._CNLS.SetHelpParentNamespace("MS.VSCC.2003");
                    IBM.Data.Tools.db2vutlx._CNLS.SetHelpNamespace("IBM.DEV.2003");    
                }


                traceOnConnection.text (11, "");
                // The helper is registered before the UI exists, so AddinHelper calls made during
                // setup already reach this instance; its methods do nothing while the instance is
                // null.
                this.addinHelperInstance = new AddinHelperInstance();
                addinHelperInstance.SetConnectInstance(this);
                IBM.Data.Tools.db2vcmui.nongui.AddinHelper.SetGlobalAddinHelper( addinHelperInstance );
                traceOnConnection.text (12, "");

                object [] arPmt = new object[1];
                arPmt[0] = this;
                // Late-bound set of the AddIn's Object property, so code that reaches the add-in
                // through the host gets this Connect.
                addInInst.GetType().InvokeMember("Object", BindingFlags.SetProperty, null, addInInst, arPmt);

                // The order matters: setupUI casts the docObj that createUI sets, and it shows the
                // window that createUI created.
                createUI();
                setupUI();
                setupToolBar();
            }
            catch (Exception e4)
            {
                // Logs the exception message to the trace before showing a generic message;
                // execution then continues to the exit trace.
                traceOnConnection.text (14, e4.Message);
                System.Windows.Forms.MessageBox.Show(CNLS.loadString("ErrorCreatingIBMExplorerWindow"));
            }

            traceOnConnection.exit (13, 0);
        }


        /// <summary>
        /// Return the current Model
        /// </summary>
        public db2vmdlx.Model Master
        {
            // Null until setupUI has run.
            get { return master; }
        } 

        /// <summary>
        /// Null until setupUI has run.
        /// </summary>
        public db2vcmui.nongui.DB2CodeGenManager CodegenManager
        {
            get { return codegenManager; }
        }

        /// <summary>
        /// Called when our addin is removed from the environment.  
        /// Clears the global addin helper, runs the shutdown handling unless the host
        /// is shutting down, and releases the application object.
        /// </summary>
        /// <param name="disconnectMode"></param>
        /// <param name="custom"></param>
		public void OnDisconnection( ext_DisconnectMode disconnectMode, ref System.Array custom )
		{
            // The global helper is cleared first, before the shutdown work.
            try
            {
                IBM.Data.Tools.db2vcmui.nongui.AddinHelper.SetGlobalAddinHelper(null);
                // OnBeginShutdown runs only when the add-in is unloaded while the host keeps
                // running, not during host shutdown.
                if (disconnectMode != ext_DisconnectMode.ext_dm_HostShutdown)
                {
                    OnBeginShutdown(ref custom);
                }
                applicationObject = null;
            }
            catch (Exception e4)
            {
                System.Windows.Forms.MessageBox.Show(CNLS.loadString("ErrorUnInitialization"));
            }
		}
        
		/// <summary>
		/// Nothing to do when the set of loaded add-ins changes.
		/// </summary>
		public void OnAddInsUpdate(ref System.Array custom)
		{
		}

        //---------------------------DEVCENTER, CTLCENTER---------------------------
        public void devctr_Click(CommandBarButton barButton, 
            ref bool cancelDefault)
        {

            // Neither argument is read, so AddinHelperInstance can pass null and a false flag. Any
            // failure, including a missing batch file, shows the same generic error.
            try
            {
                System.Diagnostics.ProcessStartInfo startInfo =
                    new System.Diagnostics.ProcessStartInfo();
                // With shell execution off, CreateNoWindow takes effect and the file is started
                // directly as a process.
                startInfo.UseShellExecute = false;
                startInfo.ErrorDialog = false;
                startInfo.FileName = "db2dc.bat";
                startInfo.Arguments = "dc";

                startInfo.CreateNoWindow = true;

                System.Diagnostics.Process process =
                    System.Diagnostics.Process.Start(startInfo);
                // Blocks the calling thread until the batch file exits, so the host does not
                // respond meanwhile.
                process.WaitForExit();
            }
            catch
            {                
                System.Windows.Forms.MessageBox.Show(CNLS.loadString("GeneralError"), CNLS.loadString("DB2_GENERAL_ERROR"));
            }            
        }

        /// <summary>
        /// Same pattern as devctr_Click, running db2cc.bat with no arguments.
        /// </summary>
        public void ctlctr_Click(CommandBarButton barButton, ref bool cancelDefault)
        {
            try
            {                
                System.Diagnostics.ProcessStartInfo startInfo =
                    new System.Diagnostics.ProcessStartInfo();
                startInfo.UseShellExecute = false;
                startInfo.ErrorDialog = false;
                startInfo.FileName = "db2cc.bat";
                startInfo.Arguments = "";

                startInfo.CreateNoWindow = true;

                System.Diagnostics.Process process =
                    System.Diagnostics.Process.Start(startInfo);
                process.WaitForExit();
            }
            catch
            {                
                System.Windows.Forms.MessageBox.Show(CNLS.loadString("GeneralError"), CNLS.loadString("DB2_GENERAL_ERROR"));
            }            
        }

        /// <summary>
        /// Same pattern, running db2rc.bat.
        /// </summary>
        public void replctr_Click(CommandBarButton barButton, ref bool cancelDefault)
        {
            try
            {
                System.Diagnostics.ProcessStartInfo startInfo =
                    new System.Diagnostics.ProcessStartInfo();
                startInfo.UseShellExecute = false;
                startInfo.ErrorDialog = false;
                startInfo.FileName = "db2rc.bat";
                startInfo.Arguments = "";

                startInfo.CreateNoWindow = true;

                System.Diagnostics.Process process =
                    System.Diagnostics.Process.Start(startInfo);
                process.WaitForExit();
            }
            catch
            {                
                System.Windows.Forms.MessageBox.Show(CNLS.loadString("GeneralError"), CNLS.loadString("DB2_GENERAL_ERROR"));
            }
        }

        /// <summary>
        /// Same pattern, running db2cmdctr.bat.
        /// </summary>
        public void cmdctr_Click(CommandBarButton barButton, ref bool cancelDefault)
        {
            try
            {
                System.Diagnostics.ProcessStartInfo startInfo =
                    new System.Diagnostics.ProcessStartInfo();
                startInfo.UseShellExecute = false; 
                startInfo.ErrorDialog = false;
                startInfo.FileName = "db2cmdctr.bat";
                startInfo.Arguments = "";

                startInfo.CreateNoWindow = true;

                System.Diagnostics.Process process =
                    System.Diagnostics.Process.Start(startInfo);
                process.WaitForExit();
            }
            catch
            {
                System.Windows.Forms.MessageBox.Show(CNLS.loadString("GeneralError"), CNLS.loadString("DB2_GENERAL_ERROR"));
            }
        }

        /// <summary>
        /// Same pattern, running db2tc.bat.
        /// </summary>
        public void taskctr_Click(CommandBarButton barButton, ref bool cancelDefault)
        {
            try
            {
                System.Diagnostics.ProcessStartInfo startInfo =
                    new System.Diagnostics.ProcessStartInfo();
                startInfo.UseShellExecute = false;
                startInfo.ErrorDialog = false;
                startInfo.FileName = "db2tc.bat";
                startInfo.Arguments = "";

                startInfo.CreateNoWindow = true;

                System.Diagnostics.Process process =
                    System.Diagnostics.Process.Start(startInfo);
                process.WaitForExit();
            }
            catch
            {
                System.Windows.Forms.MessageBox.Show(CNLS.loadString("GeneralError"), CNLS.loadString("DB2_GENERAL_ERROR"));
            }
        }

        /// <summary>
        /// Same pattern, running db2hc.bat.
        /// </summary>
        public void hlthctr_Click(CommandBarButton barButton, ref bool cancelDefault)
        {
            try
            {
                System.Diagnostics.ProcessStartInfo startInfo =
                    new System.Diagnostics.ProcessStartInfo();
                startInfo.UseShellExecute = false;
                startInfo.ErrorDialog = false;
                startInfo.FileName = "db2hc.bat";
                startInfo.Arguments = "";

                startInfo.CreateNoWindow = true;

                System.Diagnostics.Process process =
                    System.Diagnostics.Process.Start(startInfo);
                process.WaitForExit();
            }
            catch
            {
                System.Windows.Forms.MessageBox.Show(CNLS.loadString("GeneralError"), CNLS.loadString("DB2_GENERAL_ERROR"));
            }
        }

        /// <summary>
        /// Same pattern, running db2journal.bat.
        /// </summary>
        public void jrnlctr_Click(CommandBarButton barButton, ref bool cancelDefault)
        {
            try
            {
                System.Diagnostics.ProcessStartInfo startInfo =
                    new System.Diagnostics.ProcessStartInfo();
                startInfo.UseShellExecute = false;
                startInfo.ErrorDialog = false;
                startInfo.FileName = "db2journal.bat";
                startInfo.Arguments = "";

                startInfo.CreateNoWindow = true;

                System.Diagnostics.Process process =
                    System.Diagnostics.Process.Start(startInfo);
                process.WaitForExit();
            }
            catch
            {
                System.Windows.Forms.MessageBox.Show(CNLS.loadString("GeneralError"), CNLS.loadString("DB2_GENERAL_ERROR"));
            }
        }

        /// <summary>
        /// Same pattern, running db2ic.bat.
        /// </summary>
        public void infoctr_Click(CommandBarButton barButton, ref bool cancelDefault)
        {
            try
            {
                System.Diagnostics.ProcessStartInfo startInfo =
                    new System.Diagnostics.ProcessStartInfo();
                startInfo.UseShellExecute = false;
                startInfo.ErrorDialog = false;
                startInfo.FileName = "db2ic.bat";
                startInfo.Arguments = "";

                startInfo.CreateNoWindow = true;

                System.Diagnostics.Process process =
                    System.Diagnostics.Process.Start(startInfo);
                process.WaitForExit();
            }
            catch
            {
                System.Windows.Forms.MessageBox.Show(CNLS.loadString("GeneralError"), CNLS.loadString("DB2_GENERAL_ERROR"));
            }
        }
        /// <summary>
        /// Does nothing if createUI produced no window.
        /// </summary>
        public void MakeVisible()
        {
            if (toolWindow != null)
            {
                toolWindow.Visible = true;
            }
        }
        /// <summary>
        /// xmlIn must not be null, because its Length is read. Non-empty XML pre-fills the editor;
        /// empty XML starts from a new DB2Connection. On OK it returns true with the editor's
        /// connection XML; otherwise it returns false and xmlOut stays "". The editor is disposed
        /// on both paths.
        /// </summary>
        public bool SelectConnection(string xmlIn, bool requireSelection, out string xmlOut)
        {
            xmlOut = "";
            IBM.Data.Tools.db2vcmui.gui.DB2ConnPropEditorForm editor = null;
            if (xmlIn.Length > 0)
            {
                editor = new IBM.Data.Tools.db2vcmui.gui.DB2ConnPropEditorForm(xmlIn, requireSelection);
            }
            else
            {
                IBM.Data.DB2.DB2Connection conn = new IBM.Data.DB2.DB2Connection();
                editor = new IBM.Data.Tools.db2vcmui.gui.DB2ConnPropEditorForm(conn, requireSelection);
            }

            DialogResult dlgRssult = editor.ShowDialog();
            if (dlgRssult == DialogResult.OK)
            {
                xmlOut = editor.GetConnXML();
                editor.Dispose();
                return true;
            }
            else
            {
                editor.Dispose();
                return false;
            }
        }
        /// <summary>
        /// Adds a connection through the explorer window.
        /// </summary>
        /// <returns>the result returned by the explorer window</returns>
        /// 
        public string addConnection()
        {            
            // Forwards to the explorer control; ctlDocView must already have been set by setupUI.
            string s = ctlDocView.addConnection();
            return s;
        }

        /// <summary>
        /// Returns all connections known to the explorer window.
        /// </summary>
        /// <returns></returns>
        public string getAllConnections()
        {            
            // Forwards to the explorer control; this also needs setupUI to have run.
            string s = ctlDocView.getAllConnections();
            return s;
        }
		#endregion


    }

    /// <summary>
    /// Subclassing AxHost gives access to its protected static GetIPictureDispFromPicture.
    /// </summary>
    public class MyHost : AxHost
    {
        public MyHost()
            : base("B899F948-7A8E-4a10-827B-FB51CCB3E953")
        {
        }
        public stdole.IPictureDisp getIPict(Image img)
        {
            try
            {
                return (stdole.IPictureDisp)AxHost.GetIPictureDispFromPicture(img);
            }
            catch (NotImplementedException)
            {
                // Mono makes no COM pictures: the window keeps the host's tab picture.
                return null;
            }
        }
    }
}
