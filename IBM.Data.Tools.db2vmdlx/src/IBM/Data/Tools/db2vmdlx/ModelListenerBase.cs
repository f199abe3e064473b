
/*
 * Supplies a no-op results handler for listeners to override selectively.
 */
namespace IBM.Data.Tools.db2vmdlx 
{
	public class ModelListenerBase
	{
		public virtual void ModelResultsAvailable(object sender, ModelResultEventArgs eventData)
		{
			return;
		}
	}
}
