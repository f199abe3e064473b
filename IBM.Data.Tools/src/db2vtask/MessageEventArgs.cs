/*
 * Event data that carries one read-only message string, fixed at construction.
 */
using System;

namespace IBM.Data.Tools.db2vtask 
{
	public class MessageEventArgs : EventArgs 
	{
		public readonly String Message;

		public MessageEventArgs(String message) 
		{ 
			this.Message = message; 
		}
	}
}
