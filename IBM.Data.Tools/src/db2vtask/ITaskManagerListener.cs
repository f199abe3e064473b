/*
 * Callbacks a TaskManager listener implements; TaskRemovePending alone returns a bool, unlike the
 * other three void notifications.
 */
namespace IBM.Data.Tools.db2vtask
{
	public interface ITaskManagerListener
	{
		void TaskManagerShuttingDown(TaskManager taskManager);

		void TaskAdded(TaskManager taskManager, Task newTask);

		bool TaskRemovePending(TaskManager taskManager, Task oldTask);

		void TaskRemoved(TaskManager taskManager, Task oldTask);
	}
}
