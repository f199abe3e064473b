using System;
using IBM.Data.Tools.db2vmdlx;

namespace modelTest
{
	class TestModel
	{
		[STAThread]
		static void Main(string[] args)
		{
				TaskClient p = new TaskClient(); 
				p.TestModel();
		}
	}
	public class TaskClient : ModelListenerBase
	{

		public Model master;
		public Model copy;
		public Model copy2;

		/// <summary>
		/// eventData can be null when the task gave no result set, and this handler would then
		/// throw.
		/// </summary>
		public override void ModelResultsAvailable(object sender,  ModelResultEventArgs eventData)
		{
			// the handler for the Client would go right here... 
			Console.WriteLine("In Client: "+ eventData.XmlResult 
								+ " : " + eventData.Owner + "." + eventData.UniqueName 
								+ " : " + eventData.ConnName + " : " + eventData.ObjType 
								+ " : " + eventData.PlatformName.ToString());
		}
		
		/// <summary>
		/// Does nothing, so running Main only creates a TaskClient.
		/// </summary>
		public void TestModel()
		{			
			
		}
	}
}
