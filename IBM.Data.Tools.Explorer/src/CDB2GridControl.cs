/*
 * Wraps one results grid shown in its own IDE tool window. The constructor creates the window and
 * then initializes the hosted control through late-bound reflection calls by method name.
 * DisplayDataSet, AddResultSet and the visibility members drive the control after that. The owning
 * task is kept so callers can find the grid for a task and append later results to it.
 */
using System;
using EnvDTE;
using System.Reflection;
using System.Windows.Forms;
using System.Data;
using IBM.Data.Tools.db2vtask;
using IBM.Data.Tools.db2vdbtk;
using IBM.Data.DB2;

namespace IBM.Data.Tools.Explorer
{
	public class CDB2GridControl
	{
		private _DTE applicationObject; 
		private AddIn addInInstance; 
		private Window gridWindow;
		private Object gridCtrl;
		private Task m_task = null;

		public CDB2GridControl(_DTE applicationObject, AddIn addInInstance, Task task)
		{
			this.applicationObject = applicationObject;
			this.addInInstance = addInInstance;
			m_task = task;
			// each grid is a tool window of its own, named after the task, holding a ResultsCtl
			gridWindow = applicationObject.Windows.CreateToolWindow(addInInstance, "DB2GridCtrl.DB2GridCtrl", task.GetTaskTitle(), "{" + Guid.NewGuid() + "}", ref gridCtrl);
			// Calls are made by name on the hosted object, so these names must match public
			// methods of the control registered under the ProgID given above.
			gridCtrl.GetType().InvokeMember("LoadDB2GridCtrl", BindingFlags.InvokeMethod, null, gridCtrl, new Object[] { applicationObject });
		}

		public void DisplayDataSet(DataSet inDataSet, string inTableName, OutputManager inOm)
		{
			Object[] parameters = new Object[4];
			parameters[0] = inDataSet;
			parameters[1] = inTableName;
			parameters[2] = inOm;
			// Passing this wrapper lets the control later ask the output manager to drop this grid
			// from its list.
			parameters[3] = this;

			gridCtrl.GetType().InvokeMember("DisplayDataSet", BindingFlags.InvokeMethod, null, gridCtrl, parameters);
			MakeVisible();
		}

		public void AddResultSet(DataSet ds)
		{
			if (gridCtrl != null)
			{
				Object[] parameters = new Object[1];
				parameters[0] = ds;
				gridCtrl.GetType().InvokeMember("AddResultSet", BindingFlags.InvokeMethod, null, gridCtrl, parameters);
			}
		}

		public void MakeVisible()
		{
			if (gridWindow != null)
			{
				gridWindow.Visible = true;
				gridWindow.Activate();
			}
		}
			

		public Window GridWindow
		{
			get { return gridWindow; }
		}

		public Object GridCtrl
		{
			get { return gridCtrl; }
		}

		public Task GetTask()
		{
			return m_task;
		}

		public void SetTask( Task task )
		{
			m_task = task;
		}
	}
}
