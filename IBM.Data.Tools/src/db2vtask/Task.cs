using System;
using System.Collections;
using System.Security.Permissions;
using System.Data;

namespace IBM.Data.Tools.db2vtask
{
	/***********************************************
	' CLASS Task
	'
	' This class is the base class for the tasks,
	' for example TaskDbAccess and TaskBatchExec.
	'**********************************************/
	public class Task
	{
#region TaskDelegates
		public delegate bool ResultsetEventHandler(object sender, ResultsetEventArgs eventData); 
		public delegate bool MessageEventHandler(object sender, MessageEventArgs eventData); 
		public delegate bool TaskCompletedHandler(object sender, TaskCompletedEventArgs eventData); 
		private delegate void DelegateRunTask();

#endregion		
#region MemberVariables
		private TaskManager myManager;
		private TaskRequestorBase myRequestor;
		private TaskServer	myServer;
		private string		m_taskTitle;
		private string		m_guid ;         //Guid to identify this task instance
		
		private int			myType;
		private ArrayList myMessages;				 // Contains all the messages
		private ArrayList myResultSets;			 // Contains all the results
		private ArrayList myParameters;			 // Contains all the input parameters 
		private ArrayList myToDos;
		// flag indicating whether or not user has clicked
		// the 'cancel' button whilst the associated task is 
		// running
		private bool cancelRequested;
		/// <summary>
		/// Zero until a derived task sets it; the asynchronous path reports whatever value it holds
		/// when Run returns.
		/// </summary>
		protected int completionCode;
		public const int TASK_FINISHED_OKAY = (int) IBM.Data.Tools.db2vdbtk.TaskCompletionCode.SUCCESS;
		public const int TASK_FINISHED_ERROR = (int) IBM.Data.Tools.db2vdbtk.TaskCompletionCode.FAIL;
		//Async execution
		private DelegateRunTask RunTask;
		private AsyncCallback callback;
#endregion

		#region Getters/Setters
		public virtual void SetTaskTitle(string title)
		{
			this.m_taskTitle = title;
		}
		public virtual string GetTaskTitle()
		{
			return this.m_taskTitle;
		}
		public string GetGuid()
		{
			return this.m_guid;
		}
#endregion
		
#region Events
		protected event ResultsetEventHandler resultSetEvent;
		protected event MessageEventHandler messageEvent;
		protected event TaskCompletedHandler taskCompletedEvent;

		public ResultsetEventHandler ResultSetEvent
			{
				get 
					{
						return resultSetEvent;
					}
				set
					{
						 resultSetEvent = value;

					}

			}
		public MessageEventHandler MessageEvent
			{
				get 
					{
						return messageEvent;
					}
				set
					{
						messageEvent = value;
					}

			}
		public TaskCompletedHandler TaskCompletedEvent
			{
				get 
					{
						return taskCompletedEvent;
					}
				set
					{
						taskCompletedEvent = value;
					}

			}
		#endregion

		#region Properties
		public TaskRequestorBase Requestor
		{
			get
			{
				return myRequestor;
			}
		}
		public int Type
		{
			get{return myType;}
		}
		
		#endregion

		#region Constructor
		public Task(TaskServer taskServer, TaskRequestorBase taskRequestorBase, TaskManager taskManager, int  taskType)
		{
			myMessages = new ArrayList();
			myResultSets = new ArrayList();
			myParameters = new ArrayList();
			myToDos = new ArrayList();
			RunTask  = new DelegateRunTask(this.Run);
			callback = new AsyncCallback(this.TaskAsyncCallback);
					
			myType = taskType;
			myServer = taskServer;
            	   	myRequestor = taskRequestorBase;
			myManager = taskManager;
			// A task built with a null manager is never tracked; completion then skips the
			// matching removal.
			if(myManager != null)
            		   	{
				   	myManager.AddTask(this);
		   	}
			cancelRequested = false;
			this.completionCode = 0;
			//Calculate the GUID
			System.Guid Guid = System.Guid.NewGuid();
			// The "B" format gives the braced form of the GUID, which is unique to this instance
			// for the life of the object.
			m_guid = Guid.ToString("B");

		}
#endregion

		/*********************************
		' Allows the listener to listen various events this
		' can be Cancel task , Message from the task or 
		' Result set or Task completed.  even 
		' add or remove listeners
		' *********************************/
		virtual public void AddListener(TaskListener newListener)
		{
					
		}

		 
		public void RemoveListener(TaskListener oldListener)
		{
			
		}
		
		/*********************************
		' Allows the user to
		' cancel a running task
		' *********************************/
		virtual public void Cancel()
		{
			// Only sets the flag; a running task stops early only if its Run checks this flag.
			this.cancelRequested = true;									
		}

		public void AddResultSet(DataSet newDS)
		{
			// The data set is stored before listeners are told, so it is kept even if a handler
			// stops delivery.
			myResultSets.Add(newDS);
			ResultsetEventArgs retSetEventArg = new ResultsetEventArgs(newDS);
			this.OnResult(retSetEventArg);
		}
		public void AddMessage(string message)
		{
			// The message is stored even when no handler is subscribed.
			this.myMessages.Add(message);
			MessageEventArgs messageEventArg = new MessageEventArgs(message);
			this.OnMessage(messageEventArg);
		}
		public void NotifyCompleted(int completionCode)
		{
			// Listeners are told first and the task leaves the manager's list afterwards, so
			// handlers can still find it there while they run.
			TaskCompletedEventArgs taskCompletedEventArg = new TaskCompletedEventArgs(completionCode);
			this.OnTaskCompleted (taskCompletedEventArg);
			// With no manager the task was never registered in the constructor, so there is
			// nothing to remove.
			if(myManager != null)
				myManager.RemoveTask(this); //Very important This will delete task object from AllTasks array list
		}
	
			/*********************************
		' Allows the user to
		' run a task synchronously.
		' Sends back output parameters
		' if any typically a integer return code.
		' As an example, a clp task would typically return
		' back an int introducing the return code.
		' *********************************/
		virtual public ArrayList  RunSync(out string errorMessage)
		{
			// The base task does no work and reports no error; derived tasks override this to run
			// and return output parameters.
			errorMessage = null;
			return null;
		}
		
		/*********************************
		' Allows the user to
		' run a task synchronously.
		' Sends back output parameters 
		' if any typically a integer return code.
		' As an example, a clp task would typically return
		' back an int introducing the return code.
		' *********************************/
		virtual public ArrayList RunSync()
		{
			return null;
		}
		
		virtual public void Run()
		{			
		}
		
		/*********************************
		' Allows the user to
		' run a task asynchronously 
		' *********************************/
		virtual public void RunAsync()
		{
			// Run is started on a thread-pool thread; when it returns, TaskAsyncCallback raises
			// completion with the current completion code.
			if(callback != null)
				RunTask.BeginInvoke(this.callback , this);
		}
		
		private void TaskAsyncCallback(IAsyncResult ar)
		{
			Task currentTask = (Task) ar.AsyncState;
			try
			{
				RunTask.EndInvoke(ar);
			}
			catch(Exception ex)
			{
				this.AddMessage(ex.Message);
			}
			// Runs on the worker thread, so completion handlers are called off the caller's thread
			// and must marshal to the UI themselves.
			this.NotifyCompleted(this.CompletionCode);
		}
		
		
		//###############################
		// Functions to handle events
		//###############################
		virtual public void OnResult(ResultsetEventArgs eventData)
		{
			if(this.ResultSetEvent != null)
			{
				bool continueInvoke = false;
				Object[] arrayOfParam = new Object[2];
				arrayOfParam[0] = this;
				arrayOfParam[1] = eventData;
				// Handlers run one at a time in subscription order, and a handler that returns
				// false stops the rest from being called for this result set.
				Delegate[] arrayOfDelegates = ResultSetEvent.GetInvocationList();
				foreach( Delegate del in arrayOfDelegates)
				{
					MulticastDelegate mdel= (MulticastDelegate)del;
					continueInvoke = (bool)mdel.DynamicInvoke(arrayOfParam);
					if(continueInvoke == false)
						break;
				}
			}
		}
		virtual  public void OnMessage(MessageEventArgs eventData)
		{
			if(this.MessageEvent != null)
			{
				bool continueInvoke = false;
				Object[] arrayOfParam = new Object[2];
				arrayOfParam[0] = this;
				arrayOfParam[1] = eventData;
				// Same rule as for result sets: the first handler returning false ends delivery of
				// this message to later handlers.
				Delegate[] arrayOfDelegates = MessageEvent.GetInvocationList();
				foreach( Delegate del in arrayOfDelegates)
				{
					MulticastDelegate mdel= (MulticastDelegate)del;
					continueInvoke = (bool)mdel.DynamicInvoke(arrayOfParam);
					if(continueInvoke == false)
						break;
				}

			}
		}

		
		virtual public void OnTaskCompleted(TaskCompletedEventArgs eventData)
		{
			if(this.TaskCompletedEvent != null)
			{
				bool continueInvoke = false;
				Object[] arrayOfParam = new Object[2];
				arrayOfParam[0] = this;
				arrayOfParam[1] = eventData;
				// A false return from a completion handler skips the remaining handlers, but the
				// task is still removed from the manager afterwards.
				Delegate[] arrayOfDelegates = TaskCompletedEvent.GetInvocationList();
				foreach( Delegate del in arrayOfDelegates)
				{
					continueInvoke = (bool)del.DynamicInvoke(arrayOfParam);
					if(continueInvoke == false)
						break;
				}

			}
		}
		public int CompletionCode
		{
			get{return this.completionCode;}
		}

	}
}
