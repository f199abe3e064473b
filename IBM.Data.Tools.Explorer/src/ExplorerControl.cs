/*
 * Hosts a tree of database connections inside an IDE tool window and turns clicks on its nodes
 * into actions on a shared model. Selecting or right-clicking a node rebuilds one shared context
 * menu for it, based mostly on the parent node's object type, and records that node in
 * expContextMenu.clickedTreeNode. Each menu handler then reads that field and hands the work to
 * modelUtil, the properties window, the code generator or an asynchronous task. The DTEApplication
 * setter must run before the tree is used, because it creates outputManager, modelUtil,
 * taskManager and codegenManager. The Parent window must also be set before any node is selected.
 * Dispose saves the model's master to disk.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;
using System.Resources;
using System.Runtime.InteropServices;
using System.Data;
using System.Runtime.Remoting;
using System.Data.Common;
using EnvDTE;
using IBM.Data.DB2;
using IBM.Data.Tools.db2vcmui.nongui;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.db2vdbax;
using IBM.Data.Tools.db2vdbtk;
using IBM.Data.Tools.db2vmdlx;
using IBM.Data.Tools.db2vtask;
using IBM.Data.Tools.db2vutlx;
using IBM.Data.Tools.db2vwiz;
using IBM.Data.Tools.db2vwiz.cutomdialogues;
using IBM.Data.Tools.db2vwiz.customdialogues;

namespace IBM.Data.Tools.Explorer
{
	/// <summary>
	/// ExplorerControl 
	/// </summary>
	[GuidAttribute("5DD8D249-ADB5-469d-9F4F-C8B984B1F551")]
	public class ExplorerControl : UserControl
	{
		/// <summary>
		/// Holds one root node, added in the constructor, and the connection, folder, object and
		/// detail nodes under it. Handlers cast its nodes to ExpTreeNode and to subclasses chosen
		/// by node type.
		/// </summary>
		private System.Windows.Forms.TreeView treeView1;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button button1;
		private ImageList imageList1;
		/// <summary>
		/// One menu instance is cleared and refilled on every click. Its clickedTreeNode field is
		/// the only way the menu handlers learn which node they act on.
		/// </summary>
		private ExpContextMenu expContextMenu;
		private HelpProvider helpProvider1;
		/// <summary>
		/// Add-in global object reference.
		/// </summary>
		internal EnvDTE._DTE m_AppObject;

		/// <summary>
		/// Returns the live tree instance, so callers that change it change what this control
		/// shows.
		/// </summary>
		public TreeView TreeView 
		{
			get
			{
				return this.treeView1;
			}
		}

		/// <summary>
		/// Images are indexed by node ImageIndex; the root switches between index 0 when collapsed
		/// and 1 when expanded.
		/// </summary>
		public ImageList ImgList
		{
			get
			{
				return this.imageList1;
			}
		}
	
		/// <summary>
		/// Stays null until DTEApplication is set. A new instance is created on every set and is
		/// also given to modelUtil and taskManager as their output sink.
		/// </summary>
		internal OutputManager outputManager = null;

		//ModelUtil covers all data/strurcture/.. dealing with DB2 database.
		internal ModelUtil	modelUtil = null;

		//TaskManager to run DB2 command
		private TaskManager taskManager = null;

		//node which is currently being edited
		private string nodeBeingEdited = null;

		private WindowEvents evWins = null;

		//Window parent to set browse objects
		private Window parent = null;
		/// <summary>
		/// Created only on the first DTEApplication set; performDropOnForm dereferences it when
		/// generating code.
		/// </summary>
		private DB2CodeGenManager codegenManager = null;

		/// <summary> 
		/// Constructor
		/// </summary>
		public ExplorerControl()
		{
			//
			// Required for Designer support
			//
			InitializeComponent();

			
			//register dynamic help
			_CNLS.RegisterDynamicHelp(this.helpProvider1, this, "ibmdevori-ManagingDB2Connections.htm", "vs.ibmdb.ibmexplorer");

			// Created once and reused; createContextMenu clears its items before each rebuild.
			expContextMenu = new ExpContextMenu();
	
			//Set treeView image list
			this.treeView1.ImageList = this.imageList1;

			// The trace file is set here at construction, before any traceMethodX enter, xml or
			// exit call writes to it.
			CTrace.setFile(@"c:\serverexplorer.TRC");

			// The tree is empty right after InitializeComponent, so the root node is added here.
			// It is the only node with a null Parent, and several handlers use that test to
			// recognise it.
			if(treeView1.Nodes.Count == 0)
			{
				// The root's label comes from the localized string table. Its objectType
				// DatabaseRoot is what createContextMenu and setPropertiesBrowser match on for its
				// children.
				ExpTreeNode ctn = new ExpTreeNode(CNLS.loadString("DATACONNECTIONS"), ObjectType.DatabaseRoot);
				treeView1.Nodes.Add(ctn);
			}
		}


		/// <summary>
		/// Clean up any resources being used
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The model is saved whether or not disposing is true, and before components are
			// released. It is skipped only if modelUtil or its master was never created.
			if(this.modelUtil != null &&this.modelUtil.master != null)
			{
				this.modelUtil.master.SaveToFileSystem();
			}
			if (disposing)
			{
				if (this.components != null)
				{
					this.components.Dispose(); 
				}
			}
			base.Dispose(disposing); 
		}


		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new Container();
            ResourceManager resources = new ResourceManager(typeof(ExplorerControl));
            this.treeView1 = new TreeView();
            this.imageList1 = new ImageList(this.components);
            this.helpProvider1 = new HelpProvider();
            this.SuspendLayout();
            //treeView1
            this.treeView1.Dock = DockStyle.Fill;
            this.treeView1.ImageIndex = -1;
            this.treeView1.Name = "treeView1";
            this.treeView1.SelectedImageIndex = -1;
            this.treeView1.Size = new Size(150, 150);
            this.treeView1.TabIndex = 0;
            this.treeView1.MouseDown += new MouseEventHandler(this.treeView1_MouseDown);
            this.treeView1.AfterExpand += new TreeViewEventHandler(this.treeView1_AfterExpand);
            this.treeView1.AfterCollapse += new TreeViewEventHandler(this.treeView1_AfterCollapse);
            this.treeView1.AfterSelect += new TreeViewEventHandler(this.treeView1_AfterSelect);
            this.treeView1.AfterLabelEdit += new NodeLabelEditEventHandler(this.treeView1_AfterLabelEdit);
            this.treeView1.ItemDrag += new ItemDragEventHandler(this.treeView1_ItemDrag);
            //imageList1
            this.imageList1.ColorDepth = ColorDepth.Depth8Bit;
            this.imageList1.ImageSize = new Size(16, 16);
            this.imageList1.ImageStream = (ImageListStreamer) resources.GetObject("imageList1.ImageStream");
            this.imageList1.TransparentColor = Color.Transparent;
            //ExplorerControl
            this.Controls.AddRange(new System.Windows.Forms.Control[] { this.treeView1 });
            this.Name = "ExplorerControl";
            this.ResumeLayout(false);
		}
		#endregion

		private void ExplorerControl_Load(object sender, EventArgs e)
		{

		}

		//treeView MouseDown event: Manages right click ContextMenu click.
		private void treeView1_MouseDown(object sender, MouseEventArgs e)
		{
			if(e == null)
			{
				// this should be non-null
				return;
			}

			// Only the right button builds a menu here; left-button selection reaches
			// createContextMenu through treeView1_AfterSelect.
			if(e.Button == MouseButtons.Right)
			{			
				Point corPoint = new Point(0, 0); 
				corPoint.X = e.X ;
				corPoint.Y = e.Y ;
				treeView1.PointToClient(corPoint);
				// MouseEventArgs coordinates are relative to the tree, so GetNodeAt finds the node
				// under the cursor. Over empty space it returns null and no menu is rebuilt.
				TreeNode tn = treeView1.GetNodeAt(corPoint);
				// Casting a null reference yields null, so a click on empty space falls through to
				// the null check below.
				ExpTreeNode stn = (ExpTreeNode) tn;
				if(stn != null)
				{
					createContextMenu(stn);
				}
			}
		}
		
		//popup context menu
		private void createContextMenu(ExpTreeNode expNode)
		{
			//get the node clicked.
			if(expNode == null)
			{
				return;
			}
			// Clearing first keeps items from earlier clicks from piling up in the shared menu.
			expContextMenu.MenuItems.Clear();
			
			MenuItem mi = null;
			MenuItem mi1 = null;
			if(expNode != null)
			{
				//dataconnection
				if(expNode.Parent == null)
				{
					// For the root node the menu holds only Add Connection and Refresh;
					// OnPopupRefresh reloads all connections when the node has no parent.
					expContextMenu.clickedTreeNode = (ExpTreeNode)expNode;

					mi = new MenuItem(CNLS.loadString("AddConnectionWindow"), new System.EventHandler(OnPopupAddConn));
				    mi.Shortcut = Shortcut.CtrlA;
					expContextMenu.MenuItems.Add(mi);
					expContextMenu.MenuItems.Add(new MenuItem(CNLS.loadString("Refresh"), new System.EventHandler(OnPopupRefresh)));
				}
				else //other tree nodes
				{
					//switch operates depending on the parent node's type.
					switch(((ExpTreeNode)expNode.Parent).objectType)
					{
						// Children of the root are connection nodes. The handlers they reach
						// (delete, modify, rename, build) cast clickedTreeNode to ConnTreeNode or
						// use its Text as the connection name.
						case ObjectType.DatabaseRoot:
							expContextMenu.clickedTreeNode = (ExpTreeNode)expNode;
							mi = new MenuItem(CNLS.loadString("Refresh"), new System.EventHandler(OnPopupRefresh));
							mi.Shortcut = Shortcut.CtrlH;
							expContextMenu.MenuItems.Add(mi);

							mi = new MenuItem(CNLS.loadString("Delete"), new System.EventHandler(OnPopupDeleteConn));
							mi.Shortcut = Shortcut.CtrlD;
							expContextMenu.MenuItems.Add(mi);

							mi = new MenuItem(CNLS.loadString("ModifyWindow"), new System.EventHandler(OnPopupModifyConn));
							mi.Shortcut = Shortcut.CtrlM;
							expContextMenu.MenuItems.Add(mi);
							
							mi = new MenuItem(CNLS.loadString("Rename"), new System.EventHandler(OnPopupRenameConn));
							mi.Shortcut = Shortcut.CtrlN;
							expContextMenu.MenuItems.Add(mi);
							expContextMenu.MenuItems.Add(new MenuItem(CNLS.loadString("BLD_SP_OPTION_TITLE"), new System.EventHandler(OnPopupSqlBuild)));

							mi = new MenuItem(CNLS.loadString("Properties"), new System.EventHandler(OnPopupProperties));
							mi.Shortcut = Shortcut.CtrlP;
							expContextMenu.MenuItems.Add(mi);

							
							mi = new MenuItem(CNLS.loadString("DropOnForm"), new System.EventHandler(OnPopupDropForm));
							mi.Shortcut = Shortcut.CtrlO;
							expContextMenu.MenuItems.Add(mi);
							
							_DTE dteApp = this.m_AppObject;
							Window w = null;
							
							// mi still refers to the Drop On Form item, so only that item is
							// greyed out when no form or project is open in the IDE.
							if(!IBMVSCodeBridge.IsAnyFormOrProjectOpene(dteApp,out w))
							{
								mi.Enabled = false;
							}
							break;

						//children of a connection node: folders for tables, views, procedures, functions
						case ObjectType.DatabaseConnection:
							// Children of a connection are the folder nodes (for example tables or
							// routines), typed as ObjectTreeNode and carrying a filter and a
							// refresh flag.
							expContextMenu.clickedTreeNode = (ObjectTreeNode)expNode;
							mi = new MenuItem(CNLS.loadString("Refresh"), new System.EventHandler(OnPopupRefresh));
							mi.Shortcut = Shortcut.CtrlH;
							expContextMenu.MenuItems.Add(mi);
							// bRefreshInProgress is set by OnPopupRefresh and OnPopupFilter when
							// preload is on; while it is set, Refresh and Filter are disabled for
							// this folder.
							if(((ObjectTreeNode)expNode).bRefreshInProgress)
							{
								mi.Enabled = false;
							}

							mi = new MenuItem(CNLS.loadString("FilterWindow"), new System.EventHandler(OnPopupFilter));
							mi.Shortcut = Shortcut.CtrlE;
							expContextMenu.MenuItems.Add(mi);
							if(((ObjectTreeNode)expNode).bRefreshInProgress)
							{
								mi.Enabled = false;
							}

							mi = new MenuItem(CNLS.loadString("Properties"), new System.EventHandler(OnPopupProperties));
							mi.Shortcut = Shortcut.CtrlP;
							expContextMenu.MenuItems.Add(mi);

							
							mi = new MenuItem(CNLS.loadString("DropOnForm"), new System.EventHandler(OnPopupDropForm));
							mi.Shortcut = Shortcut.CtrlO;
							expContextMenu.MenuItems.Add(mi);
							
							_DTE dteApp1 = this.m_AppObject;
							Window w1 = null;
							
							if(!IBMVSCodeBridge.IsAnyFormOrProjectOpene(dteApp1,out w1))
							{
								mi.Enabled = false;
							}
							break;
						
						//ObjectType.Table node: Tables, Views
						case ObjectType.Table:
						case ObjectType.View:
							// Under a Table or View parent there are two kinds of node. Object
							// nodes carry their own Table or View type. Column detail nodes carry
							// DatabaseRoot as their own objectType and take the else branch with
							// fewer items.
							if(expNode.objectType != ObjectType.DatabaseRoot)
							{
                                expContextMenu.clickedTreeNode = (ObjectTreeNode)expNode;
								mi = new MenuItem(CNLS.loadString("RetrieveDataFromTable"), new System.EventHandler(OnPopupRetrieveData));
                                mi.Shortcut = Shortcut.CtrlV;
								expContextMenu.MenuItems.Add(mi);

								mi = new MenuItem(CNLS.loadString("DeleteWindow"), new System.EventHandler(OnPopupRemove));
								mi.Shortcut = Shortcut.CtrlE;
								expContextMenu.MenuItems.Add(mi);
								
								mi = new MenuItem(CNLS.loadString("Refresh"), new System.EventHandler(OnPopupRefresh));
								mi.Shortcut = Shortcut.CtrlH;
								expContextMenu.MenuItems.Add(mi);
								
								// The parent here is the folder, so a folder refresh in progress
								// also disables Refresh on each object inside it.
								if(((ObjectTreeNode)expNode.Parent).bRefreshInProgress)
								{
									mi.Enabled = false;
								}
							}
							else
							{
                                expContextMenu.clickedTreeNode = (ObjectDetTreeNode)expNode;
							}

							mi = new MenuItem(CNLS.loadString("Properties"), new System.EventHandler(OnPopupProperties));
							mi.Shortcut = Shortcut.CtrlP;
							expContextMenu.MenuItems.Add(mi);
							
							mi = new MenuItem(CNLS.loadString("DropOnForm"), new System.EventHandler(OnPopupDropForm));
							mi.Shortcut = Shortcut.CtrlO;
							expContextMenu.MenuItems.Add(mi);
							
							// For detail nodes Drop On Form is added but disabled, matching
							// performDropOnForm, which never generates code for DatabaseRoot-typed
							// nodes.
							if(expNode.objectType == ObjectType.DatabaseRoot)
							{
								mi.Enabled = false;
							}
							
							_DTE dteApp2 = this.m_AppObject;
							Window w2 = null;
							
							if(!IBMVSCodeBridge.IsAnyFormOrProjectOpene(dteApp2,out w2))
							{
								mi.Enabled = false;
							}
							break;

						//ObjectType.Routine node: Root for all routines node in tree.
						case ObjectType.Routine:
						
							if(expNode.objectType != ObjectType.DatabaseRoot)
							{						
								// Routine object nodes get Run, View Source, Delete and Refresh;
								// the detail nodes under a routine describe its parameters and
								// skip to Properties.
								expContextMenu.clickedTreeNode = (ObjectTreeNode)expNode;
								//process / Functions
								mi = new MenuItem(CNLS.loadString("RunStoredProcedure"), new System.EventHandler(OnPopupExecSp));
								mi.Shortcut = Shortcut.CtrlU;
								expContextMenu.MenuItems.Add(mi);

								mi1 = new MenuItem(CNLS.loadString("ViewStoredProcedure"), new System.EventHandler(OnPopupSource));
								mi1.Shortcut = Shortcut.CtrlW;
								expContextMenu.MenuItems.Add(mi1);

								//arraylist for item schema name mapping
								System.Collections.ArrayList alSk = new System.Collections.ArrayList();
								// The system schema names come from the localized string table.
								// View Source is disabled for these owners, and for routines whose
								// trimmed Language is exactly C or JAVA. For example, a Language
								// of "JAVA " trims to "JAVA" and the item is greyed out.
								alSk.Add(CNLS.loadString("SYSIBM"));
								alSk.Add(CNLS.loadString("SYSSTAT"));
								alSk.Add(CNLS.loadString("SYSFUN"));
								alSk.Add(CNLS.loadString("SYSPROCEDURE"));

								alSk.Add(CNLS.loadString("SYSROUTINE"));
								alSk.Add(CNLS.loadString("SYSFUNCTION"));
								//check if the 'source' can be displayed.
								if(((ObjectTreeNode)expContextMenu.clickedTreeNode).Language.Trim().Equals("C") ||
									((ObjectTreeNode)expContextMenu.clickedTreeNode).Language.Trim().Equals("JAVA") ||
									alSk.Contains(((ObjectTreeNode)expContextMenu.clickedTreeNode).owner))
								{
									mi1.Enabled = false;
								}
								else
								{
									mi1.Enabled = true;
								}

								mi = new MenuItem(CNLS.loadString("DeleteWindow"), new System.EventHandler(OnPopupRemove));
								mi.Shortcut = Shortcut.CtrlE;
								expContextMenu.MenuItems.Add(mi);
								
								mi = new MenuItem(CNLS.loadString("Refresh"), new System.EventHandler(OnPopupRefresh));
								mi.Shortcut = Shortcut.CtrlH;
								expContextMenu.MenuItems.Add(mi);
							
								if(((ObjectTreeNode)expNode.Parent).bRefreshInProgress)
								{
									mi.Enabled = false;
								}
							}
							else
							{
								expContextMenu.clickedTreeNode = (ObjectDetTreeNode)expNode;
							}

							mi = new MenuItem(CNLS.loadString("Properties"),new System.EventHandler(OnPopupProperties));
							mi.Shortcut = Shortcut.CtrlP;
							expContextMenu.MenuItems.Add(mi);
							
							mi = new MenuItem(CNLS.loadString("DropOnForm"), new System.EventHandler(OnPopupDropForm));
							mi.Shortcut = Shortcut.CtrlO;
							expContextMenu.MenuItems.Add(mi);
							
							if(expNode.objectType == ObjectType.DatabaseRoot)
							{
								mi.Enabled = false;
							}
							
							_DTE dteApp3 = this.m_AppObject;
							Window w3 = null;
							
							if(!IBMVSCodeBridge.IsAnyFormOrProjectOpene(dteApp3,out w3))
							{
								mi.Enabled = false;
							}
							break;

						case ObjectType.Function:

							if(expNode.objectType != ObjectType.DatabaseRoot)
							{
								// Function object nodes build the same item set as routines, with
								// function-specific labels and one extra platform check.
								expContextMenu.clickedTreeNode = (ObjectTreeNode)expNode;
								//process / Functions
								mi = new MenuItem(CNLS.loadString("RunFunctionWindow"), new System.EventHandler(OnPopupExecSp));
								mi.Shortcut = Shortcut.CtrlU;
								expContextMenu.MenuItems.Add(mi);

								mi1 = new MenuItem(CNLS.loadString("ViewFunction"), new System.EventHandler(OnPopupSource));
								mi1.Shortcut = Shortcut.CtrlW;
								expContextMenu.MenuItems.Add(mi1);

								//arraylist for the item schema name mapping
								System.Collections.ArrayList alS = new System.Collections.ArrayList();
								alS.Add(CNLS.loadString("SYSIBM"));
								alS.Add(CNLS.loadString("SYSSTAT"));
								alS.Add(CNLS.loadString("SYSFUN"));
								alS.Add(CNLS.loadString("SYSPROCEDURE"));

								alS.Add(CNLS.loadString("SYSROUTINE"));
								alS.Add(CNLS.loadString("SYSFUNCTION"));
								//check if 'source' can be displayed.
								if(((ObjectTreeNode)expContextMenu.clickedTreeNode).Language.Trim().Equals("C") ||
									((ObjectTreeNode)expContextMenu.clickedTreeNode).Language.Trim().Equals("JAVA") ||
									alS.Contains(((ObjectTreeNode)expContextMenu.clickedTreeNode).owner))
								{
									mi1.Enabled = false;
								}
								else
								{
									mi1.Enabled = true;
								}

								//check platform. Function source is not shown for iSeries
								IBM.Data.Tools.db2vcxml.DbPlatformName platformName = ((ConnTreeNode)expNode.Parent.Parent).PlatformName;
								if(platformName == DbPlatformName.ISeries)
								{
									mi1.Enabled = false;
								}

								mi = new MenuItem(CNLS.loadString("DeleteWindow"), new System.EventHandler(OnPopupRemove));
								mi.Shortcut = Shortcut.CtrlE;
								expContextMenu.MenuItems.Add(mi);
								
								mi = new MenuItem(CNLS.loadString("Refresh"), new System.EventHandler(OnPopupRefresh));
								mi.Shortcut = Shortcut.CtrlH;
								expContextMenu.MenuItems.Add(mi);
							
								if(((ObjectTreeNode)expNode.Parent).bRefreshInProgress)
								{
									mi.Enabled = false;
								}
							}
							else
							{
								expContextMenu.clickedTreeNode = (ObjectDetTreeNode)expNode;
							}
							
							mi = new MenuItem(CNLS.loadString("Properties"), new System.EventHandler(OnPopupProperties));
							mi.Shortcut = Shortcut.CtrlP;
							expContextMenu.MenuItems.Add(mi);
							
							mi = new MenuItem(CNLS.loadString("DropOnForm"), new System.EventHandler(OnPopupDropForm));
							mi.Shortcut = Shortcut.CtrlO;
							expContextMenu.MenuItems.Add(mi);
							
							if(expNode.objectType == ObjectType.DatabaseRoot)
							{
								mi.Enabled = false;
							}
							
							_DTE dteApp4 = this.m_AppObject;
							Window w4 = null;
							
							if(!IBMVSCodeBridge.IsAnyFormOrProjectOpene(dteApp4,out w4))
							{
								mi.Enabled = false;
							}
							break;
					}
				}
			}
			
			// Assigning the rebuilt menu to the tree's ContextMenu is what makes it show. Because
			// AfterSelect also calls this method, the menu follows the most recently selected or
			// right-clicked node.
			this.treeView1.ContextMenu = expContextMenu;
		}

		/// <summary>
		/// Wraps the node in a properties object chosen by the parent's type and the node's own
		/// type, then passes a one-element array to the parent window's SetSelectionContainer.
		/// Callers only pass nodes that have a parent, because the switch reads Parent.objectType,
		/// and the Parent window must already be set.
		/// </summary>
		private void setPropertiesBrowser(ExpTreeNode expTreeNode)
		{
			if(expTreeNode == null)
			{
				return;
			}
			object[] objs = new object[1];

			//set the 'property browser' to display the details
			switch(((ExpTreeNode)expTreeNode.Parent).objectType)
			{
				//parent is the root node
				case ObjectType.DatabaseRoot:
					// Under the root, only connection nodes get a ConnectionProperties wrapper;
					// any other child leaves objs[0] null and that null selection is still passed
					// on.
					if(expTreeNode.objectType == ObjectType.DatabaseConnection)
					{
						ConnectionProperties cp = new ConnectionProperties((ConnTreeNode)expTreeNode);
						objs[0] = (System.Object)cp;
					}
					parent.SetSelectionContainer(ref objs);
					break;

				//parent is a connection
				case ObjectType.DatabaseConnection:
					DatabaseObjectsProperties dbop = new DatabaseObjectsProperties((ObjectTreeNode)expTreeNode);

					objs[0] = (System.Object)dbop;
					parent.SetSelectionContainer(ref objs);
					break;

				//parent is ObjectType.Table
				case ObjectType.Table:
				case ObjectType.View:
					// A DatabaseRoot-typed child of a table or view is a column detail node and
					// gets a column wrapper; otherwise the node is the table or view itself.
					if(expTreeNode.objectType == ObjectType.DatabaseRoot)
					{
						TableColumnProperties tcp  = new TableColumnProperties((TableDetTreeNode)expTreeNode);
						objs[0] = (System.Object)tcp;
					}
					else
					{
						DatabaseObjectProperties dbo = new DatabaseObjectProperties((ObjectTreeNode)expTreeNode);
						objs[0] = (System.Object)dbo;
					}
					parent.SetSelectionContainer(ref objs);
					break;

				case ObjectType.Routine:
				case ObjectType.Function:
					// The same split applies to routines: a DatabaseRoot-typed child is a
					// parameter detail node, anything else is the routine or function itself.
					if(expTreeNode.objectType == ObjectType.DatabaseRoot)
					{
						RoutineParamProperties rpp  = new RoutineParamProperties((RoutineDetTreeNode)expTreeNode);
						objs[0] = (System.Object)rpp;
					}
					else
					{
						RoutineProperties rp = new RoutineProperties((ObjectTreeNode)expTreeNode);
						objs[0] = (System.Object)rp;
					}
					parent.SetSelectionContainer(ref objs);
					break;

				// For these parent types, and any type not listed, the properties window keeps
				// whatever it showed before.
				case ObjectType.Alias:
				case ObjectType.Nickname:
				case ObjectType.SqlFunction:
				case ObjectType.PL:

					// do nothing
					break;

				default:
					break;
			}

		}


		//popup properties action method.
		private void OnPopupProperties(object sender, System.EventArgs e)
		{
			if(expContextMenu.clickedTreeNode == null)
			{
				return;
			}
			ExpTreeNode expTreeNode = expContextMenu.clickedTreeNode;
			
			setPropertiesBrowser(expTreeNode);

			// After the selection is set, the DTE window with this identifier is fetched from the
			// Windows collection, made visible and activated, so the user sees the new selection
			// at once.
			Window win1 = this.m_AppObject.Windows.Item("{EEFA5220-E298-11D0-8F78-00A0C9110057}");
			win1.Visible = true;
			win1.Activate();
		}

		//popup remove connection action method.
		private void OnPopupDeleteConn(object sender, System.EventArgs e)
		{	
			if(expContextMenu.clickedTreeNode == null)
			{
				return;
			}
			ExpTreeNode expTreeNode = expContextMenu.clickedTreeNode;

			// The model deletes the connection by the node's label. Selection then moves to the
			// previous sibling, which is null for the first connection, and the node is removed
			// from the root's children.
			modelUtil.DeleteConnection(expTreeNode.Text);

			treeView1.SelectedNode = expTreeNode.PrevNode;
			treeView1.Nodes[0].Nodes.Remove(expTreeNode);
		}

		//popup build sql stored procedure from template action method.
		private void OnPopupSqlBuild(object sender, System.EventArgs e)
		{	
			if(expContextMenu.clickedTreeNode == null)
			{
				return;
			}
			// This item is built only for connection nodes, so the cast holds. An empty or null
			// Xml on the node means there is nothing to build from and the handler returns.
			ConnTreeNode expTreeNode = (ConnTreeNode)expContextMenu.clickedTreeNode;

			//call Build Stored Procedure from Template 
			if(expTreeNode.Xml == null || expTreeNode.Xml.Length == 0)
				return;
			BldStoredProcOptionsDlgInput bldSp = new BldStoredProcOptionsDlgInput(expTreeNode.Xml);
			bldSp.ShowDialog();
			
		}
		
		//popup modify connection action method.
		private void OnPopupModifyConn(object sender, System.EventArgs e)
		{
			if(expContextMenu.clickedTreeNode == null)
			{
				return;
			}

			ConnTreeNode expTreeNode = (ConnTreeNode)expContextMenu.clickedTreeNode;

			// The dialog is filled from the node's current ModelConn. The trimmed old name is
			// captured before the dialog can change it, because modifyConnection looks the
			// connection up by that name.
			AddConnDlg addConnDlg = new AddConnDlg(modelUtil);

			//'initialize dlg from conn object
			addConnDlg.initializeDlgForModel(expTreeNode.Conn);

			//save to n the old name
			string oldName = expTreeNode.Text.Trim();

			//call modify model
			DialogResult dr = addConnDlg.ShowDialog(this);
			if(dr == DialogResult.OK)
			{
				//modify model, output error msg/xml
				string modifyErr = null;
				// modifyConnection may return both a new connection object and error XML. Storing
				// the error on the node is what lets setPropertiesBrowser show it.
				ModelConn modObj = modelUtil.modifyConnection(addConnDlg, oldName, out modifyErr);

				//append the error xml to treenode
				if(modifyErr != null && modifyErr.Length != 0)
				{
					expTreeNode.Xml = modifyErr;
				}

				//saved to conn object
				if(modObj != null)
				{
					// When the model returns no new object, the node keeps its old Conn, and the
					// label below falls back to that connection's name.
					expTreeNode.Conn = modObj;
				}

				//fix the name: the one the model took, which the retry path rebuilds from alias and user
				expTreeNode.Text = expTreeNode.Conn.ConnName;

				//display the error in properties page
				setPropertiesBrowser(expTreeNode);

				// Refresh empties and reloads the connection's folders so they reflect the
				// modified settings.
				refreshConnection(expTreeNode);
			}
		}

		//popup rename connection action method.
		private void OnPopupRenameConn(object sender, System.EventArgs e)
		{
			//edit the label
			if(expContextMenu.clickedTreeNode == null)
			{
				return;
			}

			ExpTreeNode expTreeNode = expContextMenu.clickedTreeNode;
			// The trimmed old label is kept so treeView1_AfterLabelEdit can spot an unchanged name
			// and rename the model entry by its old name. LabelEdit is switched on only here and
			// turned off again when the edit ends.
			this.nodeBeingEdited = expTreeNode.Text;//get the node being edited
			this.nodeBeingEdited = this.nodeBeingEdited.Trim();
			this.treeView1.SelectedNode = expTreeNode;

			//start editing
			this.treeView1.LabelEdit = true;
			expTreeNode.BeginEdit();
		}

		//popup connect database object action method: tables, functions, procedures, views, ...etc
		private void OnPopupConnect(object sender, System.EventArgs e)
		{	
			if(expContextMenu.clickedTreeNode == null)
			{
				return;
			}
		}
		
		//could be used by extneral
		/// <summary>
		/// Gets all connections
		/// </summary>
		/// <returns>a string representing current connections</returns>
		public string getAllConnections()
		{
			// Returns null when modelUtil has not been created yet, that is, before DTEApplication
			// was set; non-empty results are also written to the trace.
			traceMethodX.enter("getAllConnections", CTrace.traceComponents.Explorer, 1, "ExplorerControl.cs", 30);

			string connsStr = null;
			if(this.modelUtil != null)
			{
				connsStr = this.modelUtil.getAllConnections();
			}

			if(connsStr != null && connsStr.Length != 0)
			{
				traceMethodX.xml(31, connsStr);
			}

			traceMethodX.exit(32, 0);

			return connsStr;
		}

		/// <summary>
		/// Adds a connection
		/// </summary>
		/// <returns>a string representing added connection</returns>
		public string addConnection()
		{
			traceMethodX.enter("addConnection", CTrace.traceComponents.Explorer, 1, "ExplorerControl.cs", 20);

			string createdConn = null;
			// Returns null when the dialog is cancelled; otherwise returns the model's string for
			// the created connection, which is also traced.
			AddConnDlg newConn = new AddConnDlg(this.modelUtil);
			DialogResult dr = newConn.ShowDialog(this);
			if(dr == DialogResult.OK)
			{
				createdConn = this.modelUtil.createConnection(newConn);
			}

			if(createdConn != null && createdConn.Length != 0)
			{
				traceMethodX.xml(21, createdConn);
			}

			traceMethodX.exit(22, 0);

			return createdConn;
		}

		//popup add new connection action method
		private void OnPopupAddConn(object sender, System.EventArgs e)
		{
			//display add connection dialog
			addConnection();		
		}

		//view source action method sleection
		private void OnPopupSource(object sender, System.EventArgs e)
		{
			if(expContextMenu.clickedTreeNode == null)
			{
				return;
			}

			string source = null;
			ExpTreeNode expTreeNode = expContextMenu.clickedTreeNode;
			// Only Routine and Function object nodes have source; the connection name passed to
			// the model is the text of the grandparent connection node.
			if(expTreeNode.objectType == ObjectType.Routine || expTreeNode.objectType == ObjectType.Function)
			{
				ObjectTreeNode objNode = (ObjectTreeNode)expTreeNode;
				//call model for getting source
				source = modelUtil.getRoutineSource(objNode.objectType, objNode.owner, objNode.uniqueName, objNode.Parent.Parent.Text);
				// A null result from the model shows nothing; any other string goes to the output
				// manager's source display.
				if(source != null)
				{
					this.outputManager.displaySource(source);
				}
			}
		}

		//exec SP action method
		private void OnPopupExecSp(object sender, System.EventArgs e)
		{
			// Running a routine and retrieving table data share executeTasks, which branches on
			// the clicked node's type.
			this.executeTasks();
		}
		
		//drop on form action method
		private void OnPopupDropForm(object sender, System.EventArgs e)
		{
			if(expContextMenu.clickedTreeNode == null)
			{
				return;
			}
			ExpTreeNode expTreeNode = expContextMenu.clickedTreeNode;

			//call "drop to form"
			if(expTreeNode == null)
			{
				return;
			}

			// true selects the menu code path (DB2CodeGenerator); a drag from treeView1_ItemDrag
			// passes false and reaches DoGenerateCode instead.
			this.performDropOnForm(expTreeNode, true);
		}

		//popup remove object action method
		private void OnPopupRemove(object sender, System.EventArgs e)
		{
			if(expContextMenu.clickedTreeNode == null)
			{
				return;
			}

			ExpTreeNode expTreeNode = expContextMenu.clickedTreeNode;

			if(expTreeNode != null)
			{
				ObjectTreeNode objNode = (ObjectTreeNode)expTreeNode;
				// The confirmation names the object as owner.uniqueName; answering No leaves both
				// the model and the tree unchanged.
				string[] msgParam = {objNode.owner + "." + objNode.uniqueName};
				DialogResult rest = MessageBox.Show(CNLS.loadString("DeleteWindowMessage", msgParam), CNLS.loadString("Warning"), MessageBoxButtons.YesNo);
				if(rest == DialogResult.No)
				{
					return;
				}

				IBM.Data.Tools.db2vcxml.DbPlatformName platformName = ((ConnTreeNode)expTreeNode.Parent.Parent).PlatformName;
				// The tree node is removed only when removeObjectSync returns false; a true result
				// leaves it in place.
				if(!this.modelUtil.removeObjectSync(objNode.owner, objNode.uniqueName, expTreeNode.objectType, ((ConnTreeNode)(expTreeNode.Parent).Parent).Text, platformName))
				{
					expTreeNode.Remove();
				}
			}
		}
		
		/// <summary>
		/// Only connection nodes are handled. The model's cached objects for the connection are
		/// dropped, each folder's children and xml are cleared, and with preload on each folder is
		/// prefetched again.
		/// </summary>
		private void refreshConnection(ExpTreeNode expNode)
		{
			if(expNode == null)
			{
				return;
			}

			bool bPreload = false;
			UserSettingsUtil.getPreloadSetting(out bPreload);

			if(expNode.objectType == ObjectType.DatabaseConnection)
			{
				modelUtil.removeObjectSync(null, null, ObjectType.DatabaseConnection, expNode.Text, DbPlatformName.Unknown);

				foreach(TreeNode tn in expNode.Nodes)
				{
					// Clearing xml to an empty string marks the folder as not yet loaded, so a
					// later click or prefetch asks the model for its contents again.
					tn.Nodes.Clear();
					((ObjectTreeNode)tn).xml = "";
					if(tn != null)
					{
						if(bPreload)
						{
							modelUtil.prefetch((ObjectTreeNode)tn);
						}
					
					}
				}
				// Selecting the connection raises AfterSelect when the selection changes, which
				// rebuilds the menu and properties and calls performNodeClick.
				treeView1.SelectedNode = expNode;
			}
		}

		//popup refresh connection action method
		private void OnPopupRefresh(object sender, System.EventArgs e)
		{
			if(expContextMenu.clickedTreeNode == null)
			{
				return;
			}

			//call model to set the 'xml' to ""
			ExpTreeNode expTreeNode = expContextMenu.clickedTreeNode;

			ObjectTreeNode objNode;

			bool bPreload = false;
			UserSettingsUtil.getPreloadSetting(out bPreload);

			if(expTreeNode != null)
			{
				// The root has no parent; Refresh on it reloads every connection with false,
				// whereas the first load in the DTEApplication setter passes true.
				if(expTreeNode.Parent == null)
				{
					//re-open connections
					modelUtil.getAllModelConnections(false);
					return;
				}
				
				switch(((ExpTreeNode)expTreeNode.Parent).objectType)
				{
					case ObjectType.DatabaseRoot:
						//re-open a connection
						refreshConnection(expTreeNode);
						break;
						
					case ObjectType.DatabaseConnection:
						objNode = (ObjectTreeNode)expTreeNode;
						if(bPreload)
						{
							// The flag is set only when preload is on; while it is set,
							// createContextMenu disables Refresh and Filter for this folder and
							// its objects.
							objNode.bRefreshInProgress = true;
						}
						modelUtil.refreshServerObjects(objNode.objectType, objNode.FilterObj, expTreeNode.Parent.Text);
						break;
					
					case ObjectType.Table:
					case ObjectType.View:
					case ObjectType.Routine:
					case ObjectType.Function:
						// Only object nodes get their details refreshed; DatabaseRoot-typed detail
						// nodes under them fall through and do nothing.
						if(expTreeNode.objectType == ObjectType.Table 
							|| expTreeNode.objectType == ObjectType.View
						 	|| expTreeNode.objectType == ObjectType.Routine
							|| expTreeNode.objectType == ObjectType.Function)
						{
						
							objNode = (ObjectTreeNode)expTreeNode;
							modelUtil.refreshServerObjectDetails(objNode.owner, objNode.uniqueName, objNode.objectType, objNode.Parent.Parent.Text);
						}
						break;
					

					default:
						break;
				}
			}
		}
		
		//execute stored procedures and functions etc.
		//functions and sps
		private void executeTasks()
		{
			//execute Stored Procedure/Function
			traceMethodX.enter("executeTasks", CTrace.traceComponents.Explorer, 1, "ExplorerControl.cs", 40);
			if(expContextMenu.clickedTreeNode == null)
			{
				return;
			}

			// Callers reach this only from Table, View, Routine and Function object menus, so
			// clickedTreeNode is an ObjectTreeNode whose grandparent is its connection.
			ObjectTreeNode objNode = (ObjectTreeNode)expContextMenu.clickedTreeNode;
			TaskServerDataAccess taskServerDataAccess = new TaskServerDataAccess();
			// The connection details come from the model master, looked up by the connection
			// node's label.
			Model internMaster = Model.createMaster(null);
			ModelConn connObj = internMaster.getConnectionInfo(objNode.Parent.Parent.Text);

			//procedure name for display
			string connName = objNode.owner+"."+objNode.Text;
			string connNameUnquoted = objNode.owner+"."+objNode.Text;
			//table/view
			string objFullName = objNode.Text;

			string actName = objNode.Text;
			// Owner and name are quoted one by one and joined with a dot. For example, owner ABC
			// and name T1 become the quoted form of ABC, a dot, then the quoted form of T1.
			objFullName = IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.getQuotedNameForObject(objFullName);

			string ownerName = objNode.owner;
			ownerName = IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.getQuotedNameForObject(ownerName);

			string qualifiedTableName = ownerName + "." + objFullName;

			switch(objNode.objectType)
			{
				case ObjectType.Table:
				case ObjectType.View:
					// The row limit comes from user settings; when getMaxRows reports failure, 100
					// rows are fetched.
					int nFetchSize=0;
					if(!UserSettingsUtil.getMaxRows(out nFetchSize))
					{
						nFetchSize=100;
					}
					RuntimeSettingsTable runTimeSetting = new RuntimeSettingsTable(nFetchSize, DbCommitRollback.COMMIT);

					if(connObj != null)
					{
						TaskExecuteTable te = taskServerDataAccess.createTaskExecuteTable(qualifiedTableName, runTimeSetting, null, this.taskManager, connObj);
						if(te!= null)
						{
							te.SetTaskTitle(actName);
							te.RunAsync();
						}
					}
					break;

				case ObjectType.Routine:
				case ObjectType.Function:

					//need db2 sp name/language/parameter list
					if(objNode.objectType == ObjectType.Routine)
					{
						// On iSeries, stored procedures use the trimmed, unquoted owner.name
						// instead of the quoted name built above.
						IBM.Data.Tools.db2vcxml.DbPlatformName platformName = ((ConnTreeNode)objNode.Parent.Parent).PlatformName;
						if(platformName == DbPlatformName.ISeries)
						{
							qualifiedTableName = objNode.owner.Trim()+"."+objNode.Text.Trim();
						}
					}

					//may need to obtain details
					if(objNode.xml == null || objNode.xml.Length == 0)
					{
						// Parameter child nodes exist only after details are loaded, so details
						// are fetched here when the node's xml is still empty.
						bool bPreloadResult = false;
						modelUtil.getDetailsSyncOrAsync(objNode, true, ref bPreloadResult);
					}

					//if the 'xml' is available - the treenode should have the function/procedure paramlist
					if(objNode.xml != null && objNode.xml.Length != 0)
					{
						traceMethodX.xml(41, objNode.xml);
					}

					
					//get param list
					System.Collections.ArrayList	alParamListWithValues = new System.Collections.ArrayList();
					bool bParamValueEntered = false;

					//display sp name and schema name
					SortedList slWithInOutValues = new SortedList();
					// ParameterCount is a string converted to an int; zero skips all parameter
					// handling and the routine runs with an empty list.
					if(System.Convert.ToInt32(objNode.ParameterCount)!=0)
					{

						TreeNodeCollection nodeColl = objNode.Nodes;

						//creat exec'ing time sp param list
						ArrayList dB2ParamList = new ArrayList(nodeColl.Count);
						ArrayList paramDescList = new ArrayList();
						int iParamCount = 0;
						IBM.Data.Tools.db2vcmui.nongui.IBMDB2Param dcpInOut = null;
						System.Data.ParameterDirection dir;
						// Each child is one parameter in declaration order. iParamCount gives
						// every entry its ordinal slot in dB2ParamList, whichever branch it takes.
						foreach(RoutineDetTreeNode rdTrn in nodeColl)
						{
							IBM.Data.DB2.DB2Parameter dcpIn = null;

							//get DB2Parameter
							dir = XmlObjectUtil.getParamDirectionFromString(rdTrn.paramDirection);
							// Output and ReturnValue parameters need no value from the user, so a
							// DB2Parameter is built at once. Input and inout parameters get an
							// IBMDB2Param placeholder that the dialog fills.
							if(dir == System.Data.ParameterDirection.Output || dir == System.Data.ParameterDirection.ReturnValue)
							{
								DB2Type dbType = IBM.Data.Tools.db2vcmui.nongui.IBMDB2DataType.GetIBMDataDB2EquivalentDtypeEnum(rdTrn.typeName);
								dcpIn = new DB2Parameter(rdTrn.Text, dbType);
								dcpIn.Direction = dir;

								dcpIn.IsNullable = true;
								if(rdTrn.precision!=null && rdTrn.precision.Trim().Length != 0)
								{
									dcpIn.Precision = (byte)System.Convert.ToInt32(rdTrn.precision);
								}

								if(rdTrn.length != null && rdTrn.length.Trim().Length != 0)
								{
									dcpIn.Size = System.Convert.ToInt32(rdTrn.length);
								}

								// Precision here is taken from Size, so length must already be
								// applied. For example, length "10" and scale "2" give Size 10,
								// Scale 2 and Precision 10.
								if(rdTrn.scale != null && rdTrn.scale.Trim().Length != 0)
								{
									dcpIn.Scale = (byte)System.Convert.ToInt32(rdTrn.scale);
									dcpIn.Precision = (byte)dcpIn.Size;
								}

								// For DECIMAL and FLOAT the length is really the precision. For
								// example, length 8 becomes Precision 8 and Size 0.
								if(rdTrn.typeName.Equals(IBMDB2DataType.SQL_TYPE_DECIMAL)
										|| rdTrn.typeName.Equals(IBMDB2DataType.SQL_TYPE_FLOAT))
								{
									dcpIn.Precision = (byte)dcpIn.Size;
									dcpIn.Size = 0;
								}

								dB2ParamList.Insert(iParamCount++, dcpIn);
							}
							else
							{
								dcpInOut = new IBM.Data.Tools.db2vcmui.nongui.IBMDB2Param();

								// The recorded position lets the dialog results replace this
								// placeholder in the same slot later.
								dcpInOut.paramOrderPosition = iParamCount;
								dB2ParamList.Insert(iParamCount++, dcpInOut);

								dcpInOut.paramName = rdTrn.Text;
								dcpInOut.Type = rdTrn.typeName;
								if(rdTrn.length != null && rdTrn.length.Trim().Length != 0)
								{
									dcpInOut.paramLength = System.Convert.ToInt32(rdTrn.length.Trim());
								}
								if(rdTrn.precision != null && rdTrn.precision.Trim().Length != 0)
								{
									dcpInOut.paramPrecision = System.Convert.ToInt32(rdTrn.precision.Trim());
								}
								if(rdTrn.scale != null && rdTrn.scale.Trim().Length != 0)
								{
									dcpInOut.paramScale = System.Convert.ToInt32(rdTrn.scale.Trim());
								}

								if(dcpInOut.Type.Equals(IBMDB2DataType.SQL_TYPE_DECIMAL)
										|| dcpInOut.Type.Equals(IBMDB2DataType.SQL_TYPE_FLOAT))
								{
									dcpInOut.paramPrecision = dcpInOut.paramLength;
									dcpInOut.paramLength = 0;
								}

								dcpInOut.paramMode = rdTrn.paramDirection;
								// The default value is the starting value in the dialog; the text
								// NULL, in any case and with any surrounding spaces, becomes a
								// real null.
								dcpInOut.paramValue = dcpInOut.DefaultValue;

								if(dcpInOut.paramValue != null && dcpInOut.paramValue.Trim().ToUpper().Equals("NULL"))
								{
									dcpInOut.paramValue = null;
								}

								// The sorted list is keyed by parameter name, so only the first
								// parameter with a given name goes into the dialog; a later
								// duplicate is reported in a message box.
								if(slWithInOutValues.Contains(dcpInOut.paramName))
								{
									System.Windows.Forms.MessageBox.Show(CNLS.loadString("WIZ_DUP_MSG_TITLE") + ": " + dcpInOut.paramName,CNLS.loadString("WIZ_DUP_MSG_TITLE"));
								}
								else
								{
									slWithInOutValues.Add(dcpInOut.paramName ,dcpInOut);
								}
							}
						}

						// When every parameter is output-only, no dialog is shown and the list
						// built above is used as is.
						if(slWithInOutValues.Count != 0)
						{
							//open the dialog box for the param values
							ParamValueInputDialog pvd = new ParamValueInputDialog(slWithInOutValues);

							pvd.ProcedureNameTitle = connName.Trim();
							DialogResult dr = pvd.ShowDialog();
							// On OK, each input placeholder becomes a DB2Parameter at its recorded
							// position, with DBNull when the user gave no value.
							if(dr == DialogResult.OK)
							{
								//populate db2Parameters from Param[]
								IEnumerator ie = slWithInOutValues.Keys.GetEnumerator();
								while(ie.MoveNext())
								{
									string key = (string)ie.Current;
									dcpInOut = (IBM.Data.Tools.db2vcmui.nongui.IBMDB2Param)slWithInOutValues[key];
									dir = XmlObjectUtil.getParamDirectionFromString(dcpInOut.paramMode); 
									DB2Type dbType = IBM.Data.Tools.db2vcmui.nongui.IBMDB2DataType.GetIBMDataDB2EquivalentDtypeEnum(dcpInOut.Type);
									DB2Parameter dcpInOut1 =new DB2Parameter(dcpInOut.paramName, dbType);
									dcpInOut1.Size = dcpInOut.paramLength;
									dcpInOut1.Scale = (byte)dcpInOut.paramScale;
									dcpInOut1.Precision = (byte)dcpInOut.paramPrecision;
									
									if(dcpInOut.Db2ValueObject == null)
									{
										dcpInOut1.Value = System.DBNull.Value;
									}
									else
									{
										dcpInOut1.Value = dcpInOut.Db2ValueObject;
									}
									dcpInOut1.Direction = dir;
									dcpInOut1.IsNullable = true;
									//populate in position 
									dB2ParamList[dcpInOut.paramOrderPosition] = dcpInOut1;
								}
						
								alParamListWithValues = dB2ParamList;
								bParamValueEntered = true;
							}
						}
						else
						{
							alParamListWithValues = dB2ParamList;
						}
					}
				
					// Execution happens only when no values were needed or the dialog was
					// confirmed; cancelling the dialog runs nothing.
					if(slWithInOutValues.Count == 0 || (slWithInOutValues.Count != 0 && bParamValueEntered != false))
					{
						RuntimeSettingsRoutine runtimeSettingSp = new RuntimeSettingsRoutine(null, null, alParamListWithValues, DbCommitRollback.COMMIT);
						if(connObj != null)
						{
							traceMethodX.text(41, connNameUnquoted);
							TaskExecuteRoutine te = null;
							if(objNode.objectType == ObjectType.Function)
							{
								// Functions of Type "T" run as table functions and other functions
								// as SqlFunction. Procedures whose Type matches CacheElem.SP run
								// as PL, and all others as Routine.
								te = taskServerDataAccess.createTaskExecuteRoutine(qualifiedTableName, objNode.Type == "T" ? ObjectType.TABLE_FUNCTION : ObjectType.SqlFunction, runtimeSettingSp, null, this.taskManager, connObj);
							}
							else if(objNode.Type.ToString().Equals(CacheElem.SP.ToString()))
							{
								te = taskServerDataAccess.createTaskExecuteRoutine(qualifiedTableName, ObjectType.PL, runtimeSettingSp, null, this.taskManager, connObj);
							}
							else
							{
								te = taskServerDataAccess.createTaskExecuteRoutine(qualifiedTableName, ObjectType.Routine, runtimeSettingSp, null, this.taskManager, connObj);
							}
							if(te!= null)
							{
								te.SetTaskTitle(actName);
								// The task runs asynchronously; taskManager reports to
								// outputManager, which was added as its listener in the
								// DTEApplication setter.
								te.RunAsync();
							}
						}
					}
					break;
					
				default:
					break;
			}
			traceMethodX.exit(42, 0);
		}

		//popup retrieve data from selected table action method
		private void OnPopupRetrieveData(object sender, System.EventArgs e)
		{
			//retrieve data
			this.executeTasks();
		}

		//popup filter action method
		private void OnPopupFilter(object sender, System.EventArgs e)
		{
			//call the filter window, call model to set the filter
			if(expContextMenu.clickedTreeNode == null)
			{
				return;
			}
			// The dialog opens with the folder's current filter. On OK, a null result is replaced
			// by an empty Filter.
			ObjectTreeNode expTreeNode = (ObjectTreeNode)expContextMenu.clickedTreeNode;
			FilterDlg fD = new FilterDlg();
			fD.ObjectTypeFilter = expTreeNode.objectType;

			fD.initializeDlgFromFilter(expTreeNode.FilterObj);

			bool bPreload = false;
			UserSettingsUtil.getPreloadSetting(out bPreload);

			DialogResult dr = fD.ShowDialog(this);
			if(dr == DialogResult.OK)
			{
				IBM.Data.Tools.db2vcxml.Filter filV = fD.FilterValues;
				if(filV == null)
				{
					filV = new Filter();
				}

				if(bPreload)
				{
					expTreeNode.bRefreshInProgress = true;
				}

				// The folder is refreshed with the new filter first, and then the filter is stored
				// in the model for this connection.
				modelUtil.refreshServerObjects(expTreeNode.objectType, filV, expTreeNode.Parent.Text);
				modelUtil.setFilter(expTreeNode.objectType,filV, expTreeNode.Parent.Text);
				//filter also need to be saved in the treenode
				expTreeNode.FilterObj = filV;
			}
		}

		//treeView1 label edit action method: edit label of the selected connection
		private void treeView1_AfterLabelEdit(object sender, System.Windows.Forms.NodeLabelEditEventArgs e)
		{
			// Label is null when the user cancels or leaves the text unchanged; in every case
			// LabelEdit is switched off at the end.
			if(e.Label != null)
			{
				string newLabel = e.Label;
				newLabel = newLabel.Trim();
				if(newLabel.Length > 0)
				{
					// A name equal to the old one does nothing. A new name is checked for
					// duplicates, then renamed in the model by the old name and copied into the
					// node's Conn.
					if(String.Compare(newLabel,this.nodeBeingEdited) != 0)
					{
						if(this.modelUtil.isConnNameDup(newLabel) == false)
						{
							e.Node.EndEdit(false);
							//call model to update the connection name
							if(nodeBeingEdited != null)
							{
								modelUtil.renameConnection(nodeBeingEdited, newLabel);
								((ConnTreeNode)e.Node).Conn.ConnName = newLabel;
							}
						}
						else
						{
							// A duplicate or blank name cancels the change and reopens the editor,
							// so the user is asked for another name.
							e.CancelEdit = true;
							MessageBox.Show(CNLS.loadString("DuplicateConnectionName"));
							e.Node.BeginEdit();
						}
					}
				}
				else
				{
					e.CancelEdit = true;
					MessageBox.Show(CNLS.loadString("NullConnectionName"));
					e.Node.BeginEdit();
				}
		   }
			this.treeView1.LabelEdit = false;
		}





		//treeView AfterExpand method
		private void treeView1_AfterExpand(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			if(e == null || e.Node == null)
			{
				return;
			}
			ExpTreeNode expTreeNode = (ExpTreeNode)e.Node;
			// Only the root node swaps icons: index 1 while expanded, index 0 while collapsed.
			if(expTreeNode.Parent == null)
			{
				expTreeNode.ImageIndex = 1;
				expTreeNode.SelectedImageIndex = 1;
			}
		}

		// treeView Afterollaspe method
		private void treeView1_AfterCollapse(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			if(e == null || e.Node == null)
			{
				return;
			}
			ExpTreeNode expTreeNode = (ExpTreeNode)e.Node;
			if(expTreeNode.Parent == null)
			{
				expTreeNode.ImageIndex = 0;
				expTreeNode.SelectedImageIndex = 0;
			}

		}

		//treeView AfterSelect method
		static CTrace traceMethodX = new CTrace();
		private void treeView1_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			if(e == null || e.Node == null)
			{
				return;
			}

			ExpTreeNode expTreeNode = (ExpTreeNode)e.Node; 
			// The trace entry is written only after the event arguments and node pass the null
			// checks.
			traceMethodX.enter("treeView1_AfterSelect", CTrace.traceComponents.Explorer, 1, "ExplorerControl.cs", 10);

			if(expTreeNode == null)
			{
				return;
			}
	

			//reset context menu and properties
			//Note: event 'onClick' of context menu item is processed before this method.
			createContextMenu(expTreeNode);

			// The menu is rebuilt for every selection. Properties and the model's node click run
			// only for non-root nodes, since setPropertiesBrowser reads the parent's type.
			if(expTreeNode.Parent != null)
			{
				setPropertiesBrowser(expTreeNode);
				//need to declare redisplayed as false in case the node was already processed, and clicked again.
				modelUtil.performNodeClick(expTreeNode, false, false);
			}			

			traceMethodX.exit(30, 0);
		}

		//drop to form
		private void performDropOnForm(ExpTreeNode clickedNode, bool bFromMenu)
		{
			// Any exception thrown while fetching details or generating code ends in a single
			// localized error message box.
			try
			{

				//check and see if any project/form is open
				//if not return silently
				_DTE dteApp = this.m_AppObject;
				Window w = null;
			
				// With no form or project open in the IDE there is nowhere to put generated code,
				// so the call returns without a message.
				if(!IBMVSCodeBridge.IsAnyFormOrProjectOpene(dteApp,out w))
				{
					return;
				}

				//get the node clicked.
				if(clickedNode == null)
				{
					return;
				}

				if(clickedNode.Parent!= null)
				{
					bool bDetailed = false;
					bool bRetValue = false;

					// Details are requested synchronously, so the node's XML can be checked right
					// after this call.
					modelUtil.getDetailsSyncOrAsync(clickedNode, true, ref bDetailed);

					//check whether the node is detailed
					if(clickedNode.objectType == ObjectType.DatabaseConnection)
					{
						// Connection nodes keep their details in Xml and object nodes in xml.
						// DatabaseRoot-typed detail nodes are never marked ready, so they never
						// generate code.
						if(((ConnTreeNode)clickedNode).Xml != null && ((ConnTreeNode)clickedNode).Xml.Length != 0)
						{
							bRetValue = true;
						}
					}
					else if(clickedNode.objectType != ObjectType.DatabaseRoot)
					{
						if(((ObjectTreeNode)clickedNode).xml != null && ((ObjectTreeNode)clickedNode).xml.Length != 0)
						{
							bRetValue = true;
						}
					}

					if(bRetValue)
					{
						//call Model getCodegenXml
						XmlDocument xmlDoc =  modelUtil.getCodegenXml(clickedNode);

						//check if the details were obtained
						if(xmlDoc != null)
						{								
							if(bFromMenu)
							{
								codegenManager.DB2CodeGenerator(xmlDoc);
							}
							else
							{
								codegenManager.DoGenerateCode(xmlDoc);
							}
						
						}
					}
				}
			}
			catch
			{
				MessageBox.Show(CNLS.loadString("GeneralError"));
			}
		}

		//TreeView1 Item drag
		private void treeView1_ItemDrag(object sender, System.Windows.Forms.ItemDragEventArgs e)
		{

			//call to drop on form

			if(e == null || e.Item == null)
			{
				return;
			}
			ExpTreeNode expTreeNode = (ExpTreeNode)e.Item;
			if(expTreeNode == null)
			{
				return;
			}

			// Dragging goes through the same path as the menu but with false, so DoGenerateCode is
			// used instead of DB2CodeGenerator.
			this.performDropOnForm(expTreeNode, false);
		}

		/// <summary>
		/// Gets/Sets _DTE 
		/// </summary>
		public _DTE DTEApplication
		{
			//DTE application windows
			get
			{
				return this.m_AppObject;
			}
			set
			{
				// outputManager is recreated on every set, but the model, task manager and code
				// generator are built only on the first. AddinInst should be set beforehand
				// because OutputManager receives it.
				this.m_AppObject = value;
				
				//output manager
				this.outputManager = new OutputManager(this.m_AppObject, this.AddinInst , this);

				if(this.modelUtil == null)
				{
					//link with model
					modelUtil = new ModelUtil();

					this.modelUtil.OutputManager = this.outputManager;

					//task manager
					this.taskManager = TaskManager.createTaskManager();
					// Registering outputManager as a listener is what routes task results from
					// executeTasks to the output.
					this.taskManager.AddListener(this.outputManager);

					//treeutil may be shared by all ExpControl: for info purpose
					TreeUtil.ExplorerCtl = this;

					//init model
					if(!modelUtil.initializeModel())
					{
						// If the model fails to initialize, an exception names the default cache
						// location, or an empty string when none is found. modelUtil is already
						// assigned at that point, so a later set skips this whole block.
						string cacheLoc = IBM.Data.Tools.db2vcxml.FileUtil.getDefaultCacheLocation(false);
						if(cacheLoc == null || cacheLoc.Length == 0)
						{
							cacheLoc = "";
						}
						
						string[] cacheLocation = {cacheLoc};
						throw new Exception(CNLS.loadString("ErrorCachePwdInit", cacheLocation));
					}

					//load model/connections
					modelUtil.getAllModelConnections(true);

					//ccreate codegen manager
					this.codegenManager = new DB2CodeGenManager(this.m_AppObject, this.treeView1);
				}
			}
		}

		/// <summary>
		/// Gets/Sets parent window
		/// </summary>
		public Window Parent
		{
			// This Window-typed property hides Control.Parent for code holding an ExplorerControl;
			// setPropertiesBrowser sends selections to the window set here.
			set
			{
				this.parent= value;
			}
			get 
			{
				return this.parent;
			}
		}

		private AddIn addinInst;
		/// <summary>
		/// Gets/Sets AddinInstance
		/// </summary>
		public AddIn AddinInst
		{
			get{return this.addinInst;}
			set{this.addinInst = value;}
		}

		/// <summary>
		/// Gets Internal model
		/// </summary>
		public Model Master
		{
			get
			{
				// Each call returns the result of Model.createMaster(null), the same call
				// executeTasks uses to look up connection details.
				Model internMaster = null;
				internMaster = Model.createMaster(null);
				return internMaster;
			}
		}

		/// <summary>
		/// Gets Codegen Manager
		/// </summary>
		public DB2CodeGenManager CodegenManager
		{
			// Null until DTEApplication has been set for the first time.
			get{return this.codegenManager;}
		}
	}
}
