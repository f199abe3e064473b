/*
 * Event data carrying the one task a TaskManager added or removed.
 */
using System;

namespace IBM.Data.Tools.db2vtask 
{
  public class AddRemoveTaskEventArgs : EventArgs 
	{
		public readonly Task NewTask;

    // -----------------------
    public AddRemoveTaskEventArgs(Task task) 
		{ 
			this.NewTask = task;
		}
	}
}
