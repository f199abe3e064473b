using System;
using System.Windows.Forms;
using Microsoft.Win32;
using Microsoft.Office.Core;
using IBM.Data.DB2;
using IBM.Data.Tools.db2vutlx;

namespace IBM.Data.Tools.Explorer
{
    /// <summary>
    /// The toolbar half of the add-in: the "IBM DB2 ToolBar" with one button for each DB2 tool, and
    /// the host's startup and shutdown notices, which restore and save where the toolbar stands.
    /// </summary>
    public partial class Connect
    {
        // The toolbar's place between sessions, under HKEY_CURRENT_USER.
        private const string toolBarStateKey = @"Software\IBM\IBM Explorer\IBM DB2 ToolBar";

        // The button faces follow the 23 tree and window images in the explorer's image list.
        private const int firstButtonImage = 23;

        /// <summary>
        /// Builds the toolbar and its eight buttons, each wired to the handler that starts its tool.
        /// A button that cannot be made is left null.
        /// </summary>
        private void setupToolBar()
        {
            traceSetupToolBar.enter("setupToolBar", CTrace.traceComponents.CLASS_ConnectToBase, 1, "Connect.cs", 80);
            createToolBar();
            if (toolBar != null)
            {
                traceSetupToolBar.text(81, "");
                ImageList.ImageCollection faces = ctlDocView.ImgList.Images;
                devctr = MakeANewButton(toolBar, CNLS.loadString("DevelopmentCenter"), faces[firstButtonImage], new _CommandBarButtonEvents_ClickEventHandler(devctr_Click));
                ctlctr = MakeANewButton(toolBar, CNLS.loadString("ControlCenter"), faces[firstButtonImage + 1], new _CommandBarButtonEvents_ClickEventHandler(ctlctr_Click));
                replctr = MakeANewButton(toolBar, CNLS.loadString("ReplicationCenter"), faces[firstButtonImage + 2], new _CommandBarButtonEvents_ClickEventHandler(replctr_Click));
                cmdctr = MakeANewButton(toolBar, CNLS.loadString("CommandCenter"), faces[firstButtonImage + 3], new _CommandBarButtonEvents_ClickEventHandler(cmdctr_Click));
                taskctr = MakeANewButton(toolBar, CNLS.loadString("TaskCenter"), faces[firstButtonImage + 4], new _CommandBarButtonEvents_ClickEventHandler(taskctr_Click));
                hlthctr = MakeANewButton(toolBar, CNLS.loadString("HealthCenter"), faces[firstButtonImage + 5], new _CommandBarButtonEvents_ClickEventHandler(hlthctr_Click));
                jrnlctr = MakeANewButton(toolBar, CNLS.loadString("JournalCenter"), faces[firstButtonImage + 6], new _CommandBarButtonEvents_ClickEventHandler(jrnlctr_Click));
                infoctr = MakeANewButton(toolBar, CNLS.loadString("InformationCenter"), faces[firstButtonImage + 7], new _CommandBarButtonEvents_ClickEventHandler(infoctr_Click));
            }
            traceSetupToolBar.exit(82, 0);
        }

        /// <summary>
        /// Adds a command bar with the given name to the host's command bars and keeps it in
        /// toolBar. The bar is temporary: the add-in builds it again at each start.
        /// </summary>
        private void AddWordToolbar(string name)
        {
            traceAddCommandBar.enter("AddWordToolbar", CTrace.traceComponents.CLASS_ConnectToBase, 1, "Connect.cs", 90);
            CommandBars commandBars = (CommandBars)applicationObject.CommandBars;
            toolBar = commandBars.Add(name, MsoBarPosition.msoBarTop, System.Reflection.Missing.Value, true);
            traceAddCommandBar.exit(91, 0);
        }

        /// <summary>
        /// Called by the host once it has started: shows the toolbar where it stood when the host
        /// last shut down, on top and visible the first time.
        /// </summary>
        public void OnStartupComplete(ref System.Array custom)
        {
            traceOnStartupComplete.enter("OnStartupComplete", CTrace.traceComponents.CLASS_ConnectToBase, 1, "Connect.cs", 100);
            if (toolBar != null)
            {
                int position = (int)MsoBarPosition.msoBarTop;
                int visible = 1;
                RegistryKey key = Registry.CurrentUser.OpenSubKey(toolBarStateKey);
                if (key != null)
                {
                    position = (int)key.GetValue("Position", position);
                    visible = (int)key.GetValue("Visible", visible);
                    key.Close();
                }
                toolBar.Position = (MsoBarPosition)position;
                toolBar.Visible = visible != 0;
            }
            traceOnStartupComplete.exit(101, 0);
        }

        /// <summary>
        /// Called by the host before it shuts down, and by OnDisconnection when only the add-in is
        /// unloaded: saves where the toolbar stands.
        /// </summary>
        public void OnBeginShutdown(ref System.Array custom)
        {
            traceSaveToolBarState.enter("OnBeginShutdown", CTrace.traceComponents.CLASS_ConnectToBase, 1, "Connect.cs", 110);
            if (toolBar != null)
            {
                RegistryKey key = Registry.CurrentUser.CreateSubKey(toolBarStateKey);
                key.SetValue("Position", (int)toolBar.Position);
                key.SetValue("Visible", toolBar.Visible ? 1 : 0);
                key.Close();
            }
            traceSaveToolBarState.exit(111, 0);
        }
    }
}
