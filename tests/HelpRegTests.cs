/*
 * Runs the help registration program's Main against a temporary folder that holds empty help files
 * and an XML record file, whose path is passed in MSHELPSTUB_RECORD. Each test writes a manifest
 * of LOCALE elements, runs Main with its switches, then reads the record back with XPath and
 * checks the log in the application-data folder. The constructor must set the variable and seed
 * the record with the MS.VSCC namespace before any run, and Dispose undoes both.
 */
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Xml;
using IBM.Data.DB2;
using IBM.Data.Tools.db2vcxml;
using ibm.db2.vsnet.gui.HelpUtility;
using Xunit;
using static BackEnd.Tests.Shared;

namespace BackEnd.Tests
{
	// The program's Main runs message loops and reads process-wide settings: run these alone.
	[CollectionDefinition("HelpReg", DisableParallelization = true)]
	public class HelpRegCollection { }

	// DB2VSHelpReg (part 004) started through its Main, over the MSHelpServices stand-in's record.
	[Collection("HelpReg")]
	public class HelpRegTests : IDisposable
	{
		// the folder of the manifest's files, and the application-data folder where the program writes its log
		readonly TempFolder dir = new TempFolder(true);
		readonly string record, logFile;

		public HelpRegTests()
		{
			record = Path.Combine(dir, "HxRegistry.xml");
			// The dir field initializer has already pointed XDG_CONFIG_HOME at dir, so this path
			// is read under the test's own application-data setting.
			logFile = Path.Combine(FileUtil.getAppDataLocation() + "\\IBM\\vsnet", DB2VSHelpReg.LOG_FILE_NAME);
			Environment.SetEnvironmentVariable("MSHELPSTUB_RECORD", record);
			// the host's own collection, which the manifest's plug-in hangs from
			File.WriteAllText(record, "<HxRegistry><Namespace Name=\"MS.VSCC\" /></HxRegistry>");
			// Empty files with the four extensions the Locale manifest names, so every FILE_NAME
			// it lists exists on disk.
			foreach (string ext in new[] { "HxC", "HxS", "HxI", "HxA" }) File.WriteAllText(Path.Combine(dir, "Help." + ext), "");
		}

		public void Dispose()
		{
			// Cleared before the folder is deleted, so no later run is pointed at a record that is
			// gone.
			Environment.SetEnvironmentVariable("MSHELPSTUB_RECORD", null);
			dir.Dispose();
		}

		// One LOCALE with one collection, title, plug-in and filter; file names are absolute, so the
		// program's install folder is not prefixed.
		string Locale(string language, string langId, string ns)
		{
			// Ends in "Help." so that appending an extension gives, for example, dir/Help.HxC,
			// matching the files written in the constructor.
			string file = Path.Combine(dir, "Help.");
			return "<LOCALE LANGUAGE=\"" + language + "\"><TKLangID>" + langId + "</TKLangID>"
				+ "<COLLECTIONS><COLLECTION><NAMESPACE>" + ns + "</NAMESPACE><FILE_NAME>" + file + "HxC</FILE_NAME><DESCRIPTION>Help</DESCRIPTION></COLLECTION></COLLECTIONS>"
				+ "<TITLES><TITLE><NAMESPACE>" + ns + "</NAMESPACE><FILE_NAME>" + file + "HxS</FILE_NAME><INDEX_FILE_NAME>" + file + "HxI</INDEX_FILE_NAME><TITLE_ID>HelpTitle</TITLE_ID></TITLE></TITLES>"
				+ "<PLUGINS><PLUGIN><PARENT_NAMESPACE>MS.VSCC</PARENT_NAMESPACE><CHILD_NAMESPACE>" + ns + "</CHILD_NAMESPACE><HXA_FILE_NAME>" + file + "HxA</HXA_FILE_NAME><HXT_FILE_NAME>_DEFAULT</HXT_FILE_NAME></PLUGIN></PLUGINS>"
				+ "<FILTERS><FILTER><NAMESPACE>" + ns + "</NAMESPACE><FILTER_TITLE>DB2</FILTER_TITLE><FILTER_VALUE>DB2</FILTER_VALUE><FILTER_ATTRIBUTE>DocSet</FILTER_ATTRIBUTE></FILTER></FILTERS></LOCALE>";
		}

		/// <summary>
		/// Overwrites help.xml on each call; the returned path is Main's first argument.
		/// </summary>
		string WriteManifest(string locales)
		{
			string file = Path.Combine(dir, "help.xml");
			File.WriteAllText(file, "<HELP>" + locales + "</HELP>");
			return file;
		}

		/// <summary>
		/// Loaded fresh on every call because Main rewrites the file; a cached document would show
		/// the state before the run.
		/// </summary>
		XmlDocument Record()
		{
			XmlDocument doc = new XmlDocument();
			doc.Load(record);
			return doc;
		}

		// Starts Main as a user would, on a thread of its own; a message box it shows is read
		// ("text|caption") and closed by a timer on that thread, so no click is needed.
		static string RunMain(params string[] args)
		{
			string shown = null;
			// The timer is created on this thread so that its ticks run inside the message box's
			// modal loop. The thread is STA, as Windows Forms needs.
			Thread thread = new Thread(() =>
			{
				using (WhenShown("MessageBoxForm", box => { shown = MessageOf(box); box.Close(); }))
					typeof(DB2VSHelpReg).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { args });
			});
			thread.SetApartmentState(ApartmentState.STA);
			thread.Start();
			// A hung Main fails the test after 60 seconds instead of blocking; shown is read only
			// after the join.
			Assert.True(thread.Join(60000));
			return shown;
		}

		[Fact]
		public void RegisteringRecordsTheManifestAndWritesTheLogAndUnregisteringRemovesIt()
		{
			string manifest = WriteManifest(Locale("en-US", "1033", "Help"));

			// Null means no message box appeared. The namespace name is NAMESPACE, a dot, then
			// TKLangID: Help and 1033 give Help.1033.
			Assert.Null(RunMain(manifest, "-r"));
			XmlDocument reg = Record();
			XmlNode ns = reg.SelectSingleNode("/HxRegistry/Namespace[@Name='Help.1033']");
			Assert.Equal(Path.Combine(dir, "Help.HxC"), ns.Attributes["File"].Value);
			Assert.Equal(Path.Combine(dir, "Help.HxI"), ns.SelectSingleNode("Title[@Id='HelpTitle' and @LangId='1033']/@IndexFile").Value);
			// The query is built from FILTER_ATTRIBUTE and FILTER_VALUE, each in quotes.
			Assert.Equal("\"DocSet\"=\"DB2\"", ns.SelectSingleNode("Filter[@Title='DB2']/@Query").Value);
			Assert.NotNull(reg.SelectSingleNode("/HxRegistry/PlugIn[@Parent='MS.VSCC' and @Child='Help.1033' and @ChildHxt='_DEFAULT']"));
			string log = File.ReadAllText(logFile);
			Assert.Contains(CNLS.loadString("HLP_REGISTERING_NAMESPACE") + "Help.1033", log);
			Assert.Contains(CNLS.loadString("HLP_COMPLETED_WITH_SUCCESS"), log);

			// Unregistering removes both the namespace and its plug-in but leaves the seeded
			// MS.VSCC in place.
			Assert.Null(RunMain(manifest, "-u"));
			reg = Record();
			Assert.Null(reg.SelectSingleNode("//*[@Name='Help.1033' or @Child='Help.1033']"));
			Assert.NotNull(reg.SelectSingleNode("/HxRegistry/Namespace[@Name='MS.VSCC']"));
			Assert.Contains(CNLS.loadString("HLP_UNREG_COMPLETED_WITH_SUCCESS"), File.ReadAllText(logFile));
		}

		[Fact]
		public void TheLocaleSwitchSelectsItsLocaleAndAnUnknownOneFallsBackToEnUs()
		{
			string manifest = WriteManifest(Locale("en-US", "1033", "Help") + Locale("de-DE", "1031", "Hilfe"));

			RunMain(manifest, "-r", "-l", "de-DE");
			Assert.NotNull(Record().SelectSingleNode("/HxRegistry/Namespace[@Name='Hilfe.1031']/Title[@LangId='1031']"));
			Assert.Null(Record().SelectSingleNode("/HxRegistry/Namespace[@Name='Help.1033']"));

			// fr-FR is not in the manifest, so en-US is registered. The record is not reset
			// between the two runs.
			RunMain(manifest, "-r", "-l", "fr-FR");
			Assert.NotNull(Record().SelectSingleNode("/HxRegistry/Namespace[@Name='Help.1033']/Title[@LangId='1033']"));
		}

		[Fact]
		public void AnUnknownSwitchIsRefusedWithItsMessageAndNothingIsRegistered()
		{
			string manifest = WriteManifest(Locale("en-US", "1033", "Help"));

			// The message is text|caption, and the missing log file shows the switch is refused
			// before anything is logged.
			Assert.Equal(CNLS.loadString("ERR_INVALID_SWITCH") + "|" + CNLS.loadString("ERR_TITLE_ERROR"), RunMain(manifest, "-x"));
			Assert.Null(Record().SelectSingleNode("/HxRegistry/Namespace[@Name='Help.1033']"));
			Assert.False(File.Exists(logFile));
		}
	}
}
