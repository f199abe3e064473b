/*
 * Event data holding one DataSet result, set once in the constructor.
 */
using System;
using System.Data;

namespace IBM.Data.Tools.db2vtask 
{
	public class ResultsetEventArgs : EventArgs 
	{
		public readonly DataSet Result;

		public ResultsetEventArgs(DataSet result) 
		{ 
			this.Result = result; 
		}
	}
}
