/*
 * Receives task events and routes them to the IDE: messages go to an output pane created in the
 * constructor, and result sets go to grid tool windows. Each new task gets this object as its
 * listener. Events may arrive on another thread, so handlers marshal their work through the
 * explorer control's Invoke before touching windows. Grids are kept in a list so later one-table
 * results from the same task append to the existing grid instead of opening a new window. A grid's
 * control removes its entry when finalized.
 */
using System;
using EnvDTE;
using System.Windows.Forms;
using System.Collections;
using System.Data;
using IBM.Data.Tools.db2vtask;
using IBM.Data.Tools.db2vdbtk;
using IBM.Data.DB2;
using System.Xml;
using System.Security.Permissions;
using System.Runtime.InteropServices;

namespace IBM.Data.Tools.Explorer
{
	[GuidAttribute("FEF0969E-5754-453b-9517-F67B9D80817B")]
	public class OutputManager : TaskOutputManager
	{
		private AddIn addInInst;
		private OutputWindowPane m_outputPane = null;
		private OutputManager outputManager = null;
		private _DTE appObject = null;
		private DataSet dsToDisplay = null;
		private System.Collections.ArrayList m_gridList = null;
		private ExplorerControl m_explorerControl = null;
		
		public OutputManager( _DTE dte, AddIn addin, ExplorerControl expControl)
		{
			addInInst = addin;
			appObject = dte;
			m_explorerControl = expControl;
			m_gridList = new System.Collections.ArrayList();

			// The pane name comes from a localized string; getPane finds the pane again by that
			// same name.
			Window OutputWindow = dte.Windows.Item(Constants.vsWindowKindOutput);
			EnvDTE.OutputWindow objOutputWindow = (EnvDTE.OutputWindow) OutputWindow.Object;
			string PaneName = CNLS.loadString("IBMDB2OutputMessagePane"); 
			m_outputPane = objOutputWindow.OutputWindowPanes.Add(PaneName); 
			m_outputPane.ForceItemsToTaskList(); 
		}

		/// <summary>
		/// Looks the pane up by name on each call instead of using the stored field; callers guard
		/// it with try blocks.
		/// </summary>
		internal OutputWindowPane getPane() 
		{
			Window OutputWindow = appObject.Windows.Item(Constants.vsWindowKindOutput);
			EnvDTE.OutputWindow objOutputWindow = (EnvDTE.OutputWindow) OutputWindow.Object;
			string paneName = CNLS.loadString("IBMDB2OutputMessagePane");
			OutputWindowPane op = objOutputWindow.OutputWindowPanes.Item(paneName); 
			return op;
		}
		
		/// <summary>
		/// Only clears the pane's text; the pane itself stays. Failures are ignored.
		/// </summary>
		public void removePane()
		{

			try
			{
				OutputWindowPane op = getPane();
				op.Clear();
			}
			catch(Exception)
			{}
		}

		public void displaySource(string sourceFile)
		{
			appObject.ItemOperations.OpenFile(sourceFile, "{FFFFFFFF-FFFF-FFFF-FFFF-FFFFFFFFFFFF}");
		}

		public void addMessage(string message)
		{
			try
			{
				OutputWindowPane op = getPane();
				op.OutputString(message + "\n");
			}
			catch(Exception)
			{}
		}

		/// <summary>
		/// For a type 8 task the sender is a details task, and the tree's refresh flag for its
		/// object type and connection is reset.
		/// </summary>
		public override bool TaskCompleted( object sender, TaskCompletedEventArgs eventArgs )
		{
			TaskDbAccess dbaTask = (TaskDbAccess) sender;
			TaskGetServerObjectsDetails detailsTask;
			if (dbaTask.Type == 8)
			{
				detailsTask = (TaskGetServerObjectsDetails) dbaTask;
				TreeUtil.resetRefreshFlag(detailsTask.ObjectType, detailsTask.ConnName);
			}
			return true;
		}

		public override bool TaskAdded( object sender, AddRemoveTaskEventArgs eventData )
		{
			Task newTask = eventData.NewTask;
			// Registering here is what routes a task's messages and result sets to the handlers
			// below.
			newTask.AddListener( (TaskListener)this ); 
			return false;
		}

 		public override bool TaskRemoved( object sender, AddRemoveTaskEventArgs eventData )
		{
			Task newTask = eventData.NewTask; 
			newTask.RemoveListener( (TaskListener)this );
			return false;  
		}

		public static void TaskMessageAddedMethod( OutputManager opm, string message ) 
		{ 
			try 
			{ 
				
				OutputWindowPane op = opm.getPane();
				if ( op != null ) 
				{
					op.OutputString(message + "\n"); 
				}
			} 
			catch (Exception) {}
		}

		public override  bool TaskMessageAdded( object sender, MessageEventArgs eventData ) 
		{
			string message = eventData.Message; 

			// The control at the other and was not created on this thread
			// and hence this can not be done without invoking the other thread
			// and letting the rest of the code execute on the other thread
			TaskMessageAddedDelegate d = new TaskMessageAddedDelegate(TaskMessageAddedMethod ); 
			object[] parameters = new Object[2];
			parameters[0] = this;
			parameters[1] = message;
			// Invoke blocks until the pane write finishes on the control's thread.
			this.m_explorerControl.Invoke( d, parameters ); 
			return true;
		}

		public static void TaskResultSetAddedMethod( OutputManager opm, TaskDbAccess dbaTask, DataSet resultSet ) 
		{ 
			bool displayGrid = true;
			int Type = dbaTask.Type; 
			switch (Type) 
			{ 
				case 0: 
				case 1: 
				case 2: {XmlDocument doc = new XmlDocument(); 
					try 
					{ 
						// GetXml yields a root element with one child per row, so no children
						// means every table is empty and no grid opens. If parsing fails, the grid
						// is still shown.
						doc.LoadXml(resultSet.GetXml()); if (doc.DocumentElement.ChildNodes.Count == 0) {displayGrid = false;}
					} 
					catch (Exception) {}if (displayGrid) {try {opm.displayGrid(resultSet, dbaTask);} catch (Exception e) {string s = e.ToString(); MessageBox.Show(s);}} break;}

			} 
		}

		public delegate void DisplayGridDelegate( OutputManager opm, DataSet ds, TaskDbAccess task );
		public delegate void TaskMessageAddedDelegate( OutputManager opm, string message );
		public delegate void TaskResultSetAddedDelegate( OutputManager opm, TaskDbAccess dbaTask, DataSet resultSet );

		/// <summary>
		/// Only task types 0, 1 and 2 with a non-null result reach the grid path; every path
		/// returns true.
		/// </summary>
		public override bool TaskResultSetAdded( object sender, ResultsetEventArgs eventArgs ) 
		{ 
			DataSet dataSet = null; 
			TaskDbAccess dbaTask = (TaskDbAccess) sender; 
			switch (dbaTask.Type) 
			{ 
				case 0: 
				case 1: 
				case 2:
					dataSet = eventArgs.Result; 
					if (dataSet == null) 
					{
						return true; 
					} 
					break; 
				default: 
					return true;
			} 
			
			TaskResultSetAddedDelegate d = new TaskResultSetAddedDelegate(TaskResultSetAddedMethod); 
			object[] parameters = new Object[3]; 
			parameters[0] = this; 
			parameters[1] = dbaTask; 
			parameters[2] = dataSet; 
			this.m_explorerControl.Invoke(d, parameters);
			return true;
		}

		/// <summary>
		/// A one-table result joins the grid already open for the same task. A multi-table result,
		/// or one with no matching grid, opens a new window that is recorded for later lookup.
		/// </summary>
		public static void DisplayGridMethod( OutputManager opm, DataSet ds, TaskDbAccess task ) 
		{ 

			CDB2GridControl gc = null;
			if (ds.Tables.Count == 1)
			{
				gc = opm.FindGridControlForTask(task);
			}

			if (gc != null) {gc.AddResultSet( ds );}
            else 
			{
				gc = new CDB2GridControl(opm.appObject, opm.addInInst, task);
				string tableName = "";
				// With several tables, the empty name binds the whole DataSet.
				if ( ds.Tables.Count == 1 ) { tableName = ds.Tables[0].TableName; }
				gc.DisplayDataSet ( ds, tableName, opm );
				opm.m_gridList.Add(gc);
			}
		}

		/// <summary>
		/// Invokes again so DisplayGridMethod runs on the control's thread even when called from
		/// elsewhere.
		/// </summary>
		public void displayGrid(DataSet ds, TaskDbAccess task)
		{
			DisplayGridDelegate d = new DisplayGridDelegate(DisplayGridMethod); 
			object[] parameters = new Object[3]; 
			parameters[0] = this; 
			parameters[1] = ds; 
			parameters[2] = task; 
			this.m_explorerControl.Invoke(d, parameters);
		}

		/// <summary>
		/// Scans the list in order and returns the first grid whose task equals the given one, or
		/// null.
		/// </summary>
		public CDB2GridControl FindGridControlForTask(TaskDbAccess task)
		{
			System.Collections.IEnumerator enumerator = m_gridList.GetEnumerator();
			while (enumerator.MoveNext())
			{
				CDB2GridControl gc = (CDB2GridControl) enumerator.Current;
				if (gc != null)
				{
					Task t = gc.GetTask();
					if (t != null && t == task)
					{
						return gc;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Removes the first matching entry; an unknown grid is ignored.
		/// </summary>
		public void removeGridReference( CDB2GridControl gc)
		{
			int index = m_gridList.IndexOf(gc);
			if (index != -1) 
			{
				m_gridList.RemoveAt(index);
			}
		}
	}
}
