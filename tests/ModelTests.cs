/*
 * Creates two schemas with a table, another table and a procedure, builds the master model with
 * the fixture as its listener, and checks how the model answers and what it keeps. An ask whose
 * data is not cached returns null and starts work, and its answer is queued by
 * ModelResultsAvailable and taken with Next. Persistence is checked by saving and then reading the
 * cache with a fresh Model from the same redirected folder.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.IO;
using System.Text.RegularExpressions;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.db2vmdlx;
using Xunit;

namespace BackEnd.Tests
{
	/// <summary>
	/// The master model over a cache file in a folder the fixture makes (the application-data folder
	/// is pointed there before the model first reads it), listening for the model's results, and the
	/// objects the tests read, in two schemas of their own.
	/// </summary>
	public class ModelFixture : ModelListenerBase, IDisposable
	{
		/// <summary>
		/// Field initializers run before the constructor body, so XDG_CONFIG_HOME already points
		/// here when createMaster runs.
		/// </summary>
		readonly TempFolder appData = new TempFolder(true);
		/// <summary>
		/// A thread-safe queue, so Next can wait for a result that the listener adds.
		/// </summary>
		public readonly BlockingCollection<ModelResultEventArgs> Results = new BlockingCollection<ModelResultEventArgs>();
		public readonly Model Master;
		public readonly ArrayList FirstConnections;

		public ModelFixture()
		{
			// The schemas are dropped first so that leftovers from an earlier run cannot make
			// CREATE fail.
			TaskDatabase.Execute("DROP SCHEMA IF EXISTS mdla CASCADE; DROP SCHEMA IF EXISTS mdlb CASCADE; CREATE SCHEMA mdla; CREATE SCHEMA mdlb;"
				+ "CREATE TABLE mdla.ma_emp (id integer PRIMARY KEY, name varchar(20)); CREATE TABLE mdlb.mb_dept (id integer);"
				+ "CREATE PROCEDURE mdla.ma_proc(IN a integer) LANGUAGE plpgsql AS 'BEGIN END';");
			Master = Model.createMaster(this);
			Master.Initialize();
			// Read on a cache folder that has just been created, so the first test expects null
			// rather than an empty list.
			FirstConnections = Master.getAllConnectionNames();
		}

		public override void ModelResultsAvailable(object sender, ModelResultEventArgs eventData)
		{
			Results.Add(eventData);
		}

		// the next result the model reports to its listener
		public ModelResultEventArgs Next()
		{
			ModelResultEventArgs result;
			// Waits at most 60000 ms, one minute; on a timeout the test fails with this message
			// instead of hanging.
			Assert.True(Results.TryTake(out result, 60000), "the model reported no result");
			Assert.NotNull(result);
			return result;
		}

		// forgets the results reported so far (a synchronous ask reports its result as well)
		public void Forget()
		{
			ModelResultEventArgs result;
			// A TryTake without a timeout returns false once the queue is empty, which ends the
			// loop.
			while (Results.TryTake(out result)) { }
		}

		public void Dispose()
		{
			// Disposing the folder last also restores the earlier XDG_CONFIG_HOME.
			TaskDatabase.Execute("DROP SCHEMA mdla CASCADE; DROP SCHEMA mdlb CASCADE");
			appData.Dispose();
		}
	}

	/// <summary>
	/// The application-data variable is process-wide and all tests share one master model, so these
	/// tests must not run at the same time.
	/// </summary>
	[CollectionDefinition("Model", DisableParallelization = true)]
	public class ModelCollection { }

	[Collection("Model")]
	public class ModelTests : IClassFixture<ModelFixture>
	{
		readonly ModelFixture fixture;
		readonly Model master;

		public ModelTests(ModelFixture fixture)
		{
			this.fixture = fixture;
			master = fixture.Master;
			// xUnit makes a new test class for each test while sharing the fixture, so clearing
			// here stops a test from taking results left by an earlier one.
			fixture.Forget();
		}

		static Filter SchemaFilter(string criteria, string schema)
		{
			Filter filter = new Filter();
			// One schema element; the criteria is an operator such as "IN" or "NOT IN" applied to
			// the listed schema.
			filter.FilterElements.Add(new FilterElement(FilterType.SCHEMA, criteria, new ArrayList { schema }));
			return filter;
		}

		// a connection to the README's database as the explorer adds it, with the platform found on opening it
		string AddConnection(string name, Filter filter)
		{
			master.addConnection(new ModelConn(name, "SAMPLE", "db2inst1", "db2inst1", null, DbPlatformName.UDB_LUW,
				DbPlatformVersion.DB2_VERSION_8_0, null, null, null), filter);
			return name;
		}

		static Model Reloaded()
		{
			// Shares nothing with the master except the cache file, so it sees only what
			// SaveToFileSystem wrote.
			Model model = new Model();
			model.Initialize();
			return model;
		}

		[Fact]
		public void ConnectionsAddedModifiedRenamedAndRemovedAreKeptInTheCacheFile()
		{
			Assert.Null(fixture.FirstConnections);
			AddConnection("MT_CONN", null);
			master.modifyConnection("MT_CONN", new ModelConn("MT_CONN", "SAMPLE", "db2inst1", "db2inst1", "MDLA", true));
			master.SaveToFileSystem();
			ModelConn saved = Reloaded().getConnectionInfo("MT_CONN");
			Assert.Equal("MDLA", saved.DefaultOwner);
			Assert.Equal("db2inst1", saved.Password);

			master.renameConnection("MT_CONN", "MT_RENAMED");
			master.SaveToFileSystem();
			Model reloaded = Reloaded();
			Assert.Null(reloaded.getConnectionInfo("MT_CONN"));
			Assert.Equal("MDLA", reloaded.getConnectionInfo("MT_RENAMED").DefaultOwner);

			master.removeConnection("MT_RENAMED");
			master.SaveToFileSystem();
			Assert.Null(Reloaded().getConnectionInfo("MT_RENAMED"));
		}

		[Fact]
		public void TablesComeFromATaskThroughTheResultEventThenFromTheCache()
		{
			string conn = AddConnection("MT_TABLES", SchemaFilter("IN", "MDLA"));
			// A null return means no cached answer yet; the tables arrive through the listener
			// instead.
			Assert.Null(master.getServerObjects(ObjectType.TABLES, master.getFilter(ObjectType.TABLES, conn), conn, false, false));
			ModelResultEventArgs result = fixture.Next();
			Assert.Equal(conn, result.ConnName);
			Assert.Contains("<TABNAME>MA_EMP</TABNAME>", result.XmlResult);
			// a second ask is answered from the cache: no task is started when the cache holds the folder
			Assert.Contains("<TABNAME>MA_EMP</TABNAME>", master.getServerObjects(ObjectType.TABLES, null, conn, false, false));

			Assert.Null(master.getServerObjectDetails(ObjectType.TABLES, "MDLA", "MA_EMP", conn, false, false));
			Assert.Contains("<COLNAME>NAME</COLNAME>", fixture.Next().XmlResult);
			Assert.Contains("<COLNAME>NAME</COLNAME>", master.getServerObjectDetails(ObjectType.TABLES, "MDLA", "MA_EMP", conn, false, false));
		}

		[Fact]
		public void AConnectionsOwnModelWritesARoutinesSourceToTheConnectionsFolder()
		{
			string conn = AddConnection("MT_SOURCE", SchemaFilter("IN", "MDLA"));
			Assert.Null(master.getServerObjects(ObjectType.PROCEDURES, conn));
			// The specific name is taken from the procedure list, and is empty if the XML has no
			// such element.
			string specificName = Regex.Match(fixture.Next().XmlResult, "<SPECIFICNAME>(.*?)</SPECIFICNAME>").Groups[1].Value;
			// A model of this connection with the fixture as its listener; its result is a path to
			// the written source file rather than XML.
			Assert.Null(master.getInstance(fixture, conn).getRoutineSource(ObjectType.PROCEDURES, "MDLA", specificName));
			string file = fixture.Next().XmlResult;
			Assert.Contains("BEGIN END", File.ReadAllText(file));
			Assert.EndsWith(Path.Combine("vsnet", "server_files", conn), Path.GetDirectoryName(file));
		}

		[Fact]
		public void AFolderFilterExcludesTheSchemaItNames()
		{
			string conn = AddConnection("MT_FILTER", null);
			// The connection was added without a filter, so this NOT IN filter on MDLB is the only
			// one that narrows the tables.
			master.setFilter(ObjectType.TABLES, SchemaFilter("NOT IN", "MDLB"), conn);
			Assert.Null(master.getServerObjects(ObjectType.TABLES, conn));
			string xml = fixture.Next().XmlResult;
			Assert.Contains("<TABNAME>MA_EMP</TABNAME>", xml);
			Assert.DoesNotContain("MB_DEPT", xml);
		}
	}
}
