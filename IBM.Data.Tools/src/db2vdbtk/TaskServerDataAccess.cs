/*
 * Builds task objects for database work, one factory method per kind of task: running a routine or
 * a script, acting on a table, fetching routine source, listing or describing server objects,
 * refreshing one object, and running a batch. Each factory passes this server to the task, along
 * with the requestor and task manager the caller gives, plus a fixed integer that differs by task
 * kind. Every factory except the batch one needs a connection model: it creates the task, hands
 * the model to initializeConn and returns the task, or returns null when no model is given or can
 * be built. The script overloads that take connection XML build the model themselves through
 * XmlObjectUtil, and only the script factories trace their entry and exit.
 */
using System;
using System.Data.OleDb;
using System.Collections;
using System.Runtime.InteropServices;
using IBM.Data.Tools.db2vutlx;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.db2vdbax;
using IBM.Data.Tools.db2vtask;
namespace IBM.Data.Tools.db2vdbtk {
    /// <summary>
    /// GuidAttribute fixes the COM identity of the class; COM clients that registered it by this
    /// GUID stop finding it if the value changes.
    /// </summary>
    [GuidAttribute("8B2A45C3-A1B4-4227-9840-B4CE84DA730F")]
    public class TaskServerDataAccess : TaskServer {
        /// <summary>
        /// Static, so every instance shares one tracer; only the createTaskExecuteScript overloads
        /// call it.
        /// </summary>
        private static CTrace traceMethodX = new CTrace();

        //-------------------------------
        public TaskServerDataAccess() : 
                    base(0) {
        }
        //-------------------------------
        public TaskExecuteRoutine createTaskExecuteRoutine
                    (String routineName,
                     ObjectType routineType,
                     RuntimeSettingsRoutine settings,
                     TaskRequestorBase taskRequestorBase,
                     TaskManager taskManager,
                     ModelConn modelConn) {

            // Starts as null so that a missing connection model yields null; callers must check
            // the result before using it.
            TaskExecuteRoutine taskExecuteRoutine = null;

            if (modelConn != null) {
                // The trailing argument is 0 here; the other factories pass 1 (scripts), 2
                // (table), 3 (routine source), 4 (object details), 5 (server objects), 6
                // (refresh), 7 (batch) and 8 (objects details).
                taskExecuteRoutine = new TaskExecuteRoutine
                                        (routineName, routineType, settings,
                                            this, taskRequestorBase, taskManager,
                                            0);
                // The model is attached right after construction, so the task is returned only
                // after initializeConn has received it.
                taskExecuteRoutine.initializeConn(modelConn);
            }

            return taskExecuteRoutine;
        }
        // ----------------------------------------
        public TaskExecuteScript createTaskExecuteScript
                (String script,
                 String config,
                 TaskRequestorBase taskRequestorBase,
                 TaskManager taskManager,
                 ModelConn modelConn) {

            // The numbers given to enter and exit follow a pattern per overload: 10 and 11 here,
            // then 20 and 21, 30 and 31, and 40 and 41 in the overloads below.
            traceMethodX.enter
                    ("createTaskExecuteScript", CTrace.traceComponents.DBTK, 1, "TaskDbAccess.cs", 10);
            TaskExecuteScript taskExecuteScript = null;

            // Same rule as the routine factory: with no model nothing is built and null comes
            // back, though entry and exit are still traced.
            if (modelConn != null) {
                // Passes the requestor, unlike the overload below that omits it and uses the
                // shorter constructor.
                taskExecuteScript = new TaskExecuteScript
                                        (script, config,
                                            this, taskRequestorBase, taskManager,
                                            1);
                taskExecuteScript.initializeConn(modelConn);
            }

            // Exit is traced with 11 on both the null and the non-null path.
            traceMethodX.exit(11, 0);
            return taskExecuteScript;
        }
        // ----------------------------------------
        public TaskExecuteScript createTaskExecuteScript
                (String script,
                 String config,
                 TaskManager taskManager,
                 ModelConn modelConn) {

            // Overload for callers with no requestor; otherwise it matches the one above, with
            // trace numbers 20 and 21.
            traceMethodX.enter
                ("createTaskExecuteScript", CTrace.traceComponents.DBTK, 1, "TaskDbAccess.cs", 20);
            TaskExecuteScript taskExecuteScript = null;

            if (modelConn != null) {
                // Uses the TaskExecuteScript constructor that takes no requestor argument.
                taskExecuteScript = new TaskExecuteScript
                                        (script, config,
                                            this, taskManager,
                                            1);
                taskExecuteScript.initializeConn(modelConn);
            }

            traceMethodX.exit(21, 0);
            return taskExecuteScript;
        }
        // ----------------------------------------
        public TaskExecuteScript createTaskExecuteScript
                (String script,
                 String config,
                 TaskRequestorBase taskRequestorBase,
                 TaskManager taskManager,
                 String connXml,
                 String sourceXmlInfo) {

            // Takes the connection as XML text rather than a built model and parses it itself.
            traceMethodX.enter
                ("createTaskExecuteScript", CTrace.traceComponents.DBTK, 1, "TaskDbAccess.cs", 30);
            // The configuration and the source XML are each written to the trace through sql only
            // when non-empty, both under 31, the same number used for exit.
            if ((config != null) && (config.Length != 0))
                traceMethodX.sql(31, config);
            if ((sourceXmlInfo != null) && (sourceXmlInfo.Length != 0))
                traceMethodX.sql(31, sourceXmlInfo);

            TaskExecuteScript taskExecuteScript = null;

            // Null or empty XML skips parsing entirely and the method returns null, as it also
            // does when setModelConnFromNode yields no model.
            if ((connXml != null) && (connXml.Length != 0)) {
                ModelConn modelConn = XmlObjectUtil.setModelConnFromNode(connXml);
                if (modelConn != null)
                {
                    taskExecuteScript = new TaskExecuteScript(script, config, this, taskRequestorBase, taskManager, 1);
                    // The freshly parsed model is handed to the task, the same as in the
                    // model-taking overloads.
                    taskExecuteScript.initializeConn(modelConn);
                }
            }

            traceMethodX.exit(31, 0);
            return taskExecuteScript;
        }
        // ----------------------------------------
        public TaskExecuteScript createTaskExecuteScript
                (String script,
                 String config,
                 TaskManager taskManager,
                 String connXml) {

            // The XML-taking variant without a requestor: same checks as the one above, but no sql
            // tracing of config, and trace numbers 40 and 41.
            traceMethodX.enter
                ("createTaskExecuteScript", CTrace.traceComponents.DBTK, 1, "TaskDbAccess.cs", 40);
            TaskExecuteScript taskExecuteScript = null;

            if ((connXml != null) && (connXml.Length != 0)) {
                ModelConn modelConn = XmlObjectUtil.setModelConnFromNode(connXml);
                if (modelConn != null) {
                    taskExecuteScript = new TaskExecuteScript
                                            (script, config,
                                                this, taskManager,
                                                1);
                    taskExecuteScript.initializeConn(modelConn);
                }
            }

            traceMethodX.exit(41, 0);
            return taskExecuteScript;
        }
        //---------------------------------
        public TaskExecuteTable createTaskExecuteTable
                                               (String tableName,
                                                RuntimeSettingsTable runtimeSettings,
                                                TaskRequestorBase taskRequestorBase,
                                                TaskManager taskManager,
                                                ModelConn modelConn) {

            // Same pattern as the routine factory: a null model gives null; otherwise a table task
            // with trailing argument 2 is built and given the model.
            TaskExecuteTable taskExecuteTable = null;

            if (modelConn != null) {
                taskExecuteTable = new TaskExecuteTable
                                            (tableName, runtimeSettings,
                                                this, taskRequestorBase, taskManager,
                                                2);
                taskExecuteTable.initializeConn(modelConn);
            }

            return taskExecuteTable;
        }
        //---------------------------------
        public TaskGetRoutineSource  createTaskGetRoutineSource
                                     (ObjectType objectType,
                                      String owner,
                                      String uniqueName,
                                      TaskRequestorBase taskRequestorBase,
                                      TaskManager taskManager,
                                      ModelConn modelConn) {

            // Identifies the routine by kind, owner and unique name; returns null without a model,
            // else a task built with 3 and given the model.
            TaskGetRoutineSource taskGetRoutineSource = null;

            if (modelConn != null) {
                taskGetRoutineSource = new TaskGetRoutineSource 
                                            (objectType, owner, uniqueName,
                                                 this, taskRequestorBase, taskManager,
                                                 3);
                taskGetRoutineSource.initializeConn(modelConn);
            }

            return  taskGetRoutineSource;
        }
        //------------------------------------
        public TaskGetServerObjectDetails createTaskGetServerObjectDetails
                                            (ObjectType objectType,
                                             String owner,
                                             String uniqueName,
                                             TaskRequestorBase taskRequestorBase,
                                             TaskManager taskManager,
                                             ModelConn modelConn) {
            // Details for a single object named by owner and unique name; the trailing argument 4
            // is shared with the no-requestor overload below.
            TaskGetServerObjectDetails taskGetServerObjectDetails = null;

            if (modelConn != null) {
                taskGetServerObjectDetails = new TaskGetServerObjectDetails
                                                (objectType, owner, uniqueName,
                                                    this, taskRequestorBase, taskManager,
                                                    4);
                taskGetServerObjectDetails.initializeConn(modelConn);
            }

            return taskGetServerObjectDetails;
        }

        //------------------------------------
        public TaskGetServerObjectDetails createTaskGetServerObjectDetails
                                            (ObjectType objectType,
                                             String owner,
                                             String uniqueName,
                                             TaskManager taskManager,
                                             ModelConn modelConn) {
            // Same as above but uses the constructor without a requestor; a null model still means
            // a null result.
            TaskGetServerObjectDetails taskGetServerObjectDetails = null;

            if (modelConn != null) {
                taskGetServerObjectDetails = new TaskGetServerObjectDetails
                                                (objectType, owner, uniqueName,
                                                    this, taskManager,
                                                    4);
                taskGetServerObjectDetails.initializeConn(modelConn);
            }

            return taskGetServerObjectDetails;
        }

        //--------------------------------
        public TaskGetServerObjects createTaskGetServerObjects
                                    (ObjectType objectType,
                                     Filter filter,
                                     TaskRequestorBase taskRequestorBase,
                                     TaskManager taskManager,
                                     ModelConn modelConn) {

            // Lists objects of one type chosen by the filter; trailing argument 5.
            TaskGetServerObjects taskGetServerObjects = null;

            if (modelConn != null) {
                taskGetServerObjects = new TaskGetServerObjects
                                            (objectType, filter,
                                                this, taskRequestorBase, taskManager,
                                                5);
                taskGetServerObjects.initializeConn(modelConn);
            }

            return taskGetServerObjects;
        }
        //--------------------------------
        public TaskGetServerObjectsDetails createTaskGetServerObjectsDetails
                                              (ObjectType objectType,
                                               Filter filter,
                                               TaskRequestorBase taskRequestorBase,
                                               TaskManager taskManager,
                                               ModelConn modelConn) {
            // Like createTaskGetServerObjects, taking a type and a filter, but builds a details
            // task with trailing argument 8 rather than the next number in sequence.
            TaskGetServerObjectsDetails taskGetServerObjectsDetails = null;

            if (modelConn != null) {
                taskGetServerObjectsDetails = new TaskGetServerObjectsDetails
                                                    (objectType, filter,
                                                        this, taskRequestorBase, taskManager,
                                                        8);
                taskGetServerObjectsDetails.initializeConn(modelConn);
            }

            return taskGetServerObjectsDetails;
        }
        //------------------------------
        public TaskRefreshServerObject createTaskRefreshServerObject
                                    (ObjectType objectType,
                                     String owner,
                                     String uniqueName,
                                     TaskRequestorBase taskRequestorBase,
                                     TaskManager taskManager,
                                     ModelConn modelConn) {
            // Refresh of one object named by owner and unique name; trailing argument 6.
            TaskRefreshServerObject taskRefreshServerObject = null;

            if (modelConn != null) {
                taskRefreshServerObject = new TaskRefreshServerObject
                                                 (objectType, owner, uniqueName,
                                                    this, taskRequestorBase, taskManager,
                                                    6);
                taskRefreshServerObject.initializeConn(modelConn);
            }

            return taskRefreshServerObject;
        }
        // -----------------------------------
        public TaskBatchExec createTaskBatchExec
                                     (ArrayList tasks,
                                      TaskRequestorBase taskRequestorBase,
                                      TaskManager taskManager) {
            // The check is only on the list reference, so an empty list still yields a batch task,
            // while a null list yields null.
            TaskBatchExec taskBatchExec = null;

            if (tasks != null) {
                // No initializeConn call here, since this factory takes no connection model;
                // trailing argument 7.
                taskBatchExec = new TaskBatchExec 
                                          (tasks,
                                           this, taskRequestorBase, taskManager,
                                           7);
            }

            return  taskBatchExec;
        }
        // --------------------------------
        public void notifyTaskManagerShutdown() {
        }

    }
}
