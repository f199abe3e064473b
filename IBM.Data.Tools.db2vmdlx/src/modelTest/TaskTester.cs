using System;
using IBM.Data.Tools.db2vtask;

namespace modelTest
{
	//this is the client class that creates and runs a task.
	public class TaskTester : TaskRequestor
	{
    	 // This method is called when underlying task returned us any results 
	    public override bool TaskResultSetAdded(object sender, ResultsetEventArgs eventArgs)
	    {
			Console.WriteLine("TaskTester client received result");
			// A task may report with no result, so nothing is printed in that case.
			if (eventArgs.Result != null)
			{
				Console.WriteLine(eventArgs.Result.GetXml());
			}
            return true;
	    }
	}
}
