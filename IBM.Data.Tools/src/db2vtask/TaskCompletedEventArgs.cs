/*
 * Event data carrying one integer completion code, fixed when constructed.
 */
using System;

namespace IBM.Data.Tools.db2vtask 
{
	public class TaskCompletedEventArgs : EventArgs 
	{
		public readonly int CompletionCode;

		public TaskCompletedEventArgs(int completionCode) 
		{ 
			this.CompletionCode = completionCode; 
		}
	}
}
