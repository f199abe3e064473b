using System;
using System.Collections;
using IBM.Data.Tools.db2vcxml;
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
		private volatile bool resultArrived;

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
			resultArrived = true;
		}
		
		/// <summary>
		/// Makes the master model from the cache file and asks it for the tables of each cached
		/// connection; a task's answer arrives on a worker thread, so each ask waits up to 30 s.
		/// </summary>
		public void TestModel()
		{			
			master = Model.createMaster(this);
			master.Initialize();
			foreach (string connName in master.getAllConnectionNames() ?? new ArrayList())
			{
				resultArrived = false;
				string xml = master.getServerObjects(ObjectType.TABLES, connName);
				if (xml != null)
					Console.WriteLine("In Client (cache): " + xml + " : " + connName);
				for (int i = 0; xml == null && !resultArrived && i < 300; i++)
					System.Threading.Thread.Sleep(100);
			}
		}
	}
}
