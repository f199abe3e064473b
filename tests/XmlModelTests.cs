/*
 * Tests how the model's state is saved to disk: the cache file of connections and filters, the
 * encrypted passwords file kept apart from it, connection elements read from XML, and the user
 * options document. It also tests the DbUtil calls that open the live database. Files are written
 * under the temporary folder, in IBM/vsnet. Dispose replaces the static user options document with
 * an empty one, so the next test starts with no options.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Xml;
using IBM.Data.DB2;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.db2vmdlx;
using Xunit;

namespace BackEnd.Tests
{
	// The user options are one static document: these tests run alone.
	[CollectionDefinition("XmlModel", DisableParallelization = true)]
	public class XmlModelCollection { }

	[Collection("XmlModel")]
	public class XmlModelTests : IDisposable
	{
		readonly TempFolder dir = new TempFolder(true);

		public void Dispose()
		{
			UserSettingsUtil.UserSettingsAsDom = new XmlDocument();
			dir.Dispose();
		}

		static ModelConn Sample(string password)
		{
			// A connection to SAMPLE with the given password; the tests pass a wrong password to
			// make the server refuse it.
			return new ModelConn("SAMPLE.db2inst1", "SAMPLE", "db2inst1", password, "DB2INST1", true);
		}

		[Fact]
		public void ConnectionAndFilterWrittenToCacheXmlReadBackEqualWithoutPasswords()
		{
			// The default owner is quoted so the test can check that the quotes survive the round
			// trip.
			ModelConn conn = new ModelConn("SAMPLE.db2inst1", "SAMPLE", "db2inst1", "s3cret!", "\"Owner\"",
				DbPlatformName.UDB_LUW, DbPlatformVersion.DB2_VERSION_8_0, "database=SAMPLE;user id=db2inst1;password=s3cret!", "PKGOWN", "BLDOWN");
			Filter filter = new Filter();
			filter.Mode = FilterMode.OR;
			filter.FilterElements.Add(new FilterElement(FilterType.Owner, "NOT IN", new ArrayList { "SYSIBM", "SYSCAT" }));
			filter.FilterElements.Add(new FilterElement(FilterType.Name, "startswith", new ArrayList { "EMP" }));

			// the model writes the cache: the connection with the filter under each folder, its passwords apart
			Model model = new Model();
			// Initialize runs before addConnection, and SaveToFileSystem writes both the cache and
			// the passwords file.
			model.Initialize();
			model.addConnection(conn, filter);
			model.SaveToFileSystem();
			string saved = File.ReadAllText(Path.Combine(dir, "IBM", "vsnet", "cache.xml"));
			Assert.DoesNotContain("s3cret!", saved);
			Assert.Contains("DBCONNNAME=\"SAMPLE.db2inst1\"", saved);
			string passwords;
			// The passwords live only in the encrypted file, so they are decrypted separately and
			// merged back into the loaded document.
			Assert.True(EncryptionUtil.FileDecrypt(Path.Combine(dir, "IBM", "vsnet", "passwords.txt"), out passwords));

			XmlDocument loaded = new XmlDocument();
			loaded.LoadXml(saved);
			Assert.True(XmlObjectUtil.setPasswords(passwords, ref loaded));
			XmlNode node = loaded.SelectSingleNode("CACHE/DATACONN[@DBCONNNAME=\"SAMPLE.db2inst1\"]");
			ModelConn back = XmlObjectUtil.setModelConnFromNode(node);
			// All ten fields must come back equal, including the password restored from the
			// passwords file.
			Assert.Equal(new object[] { conn.ConnName, conn.DatabaseAliasName, conn.UserName, conn.Password, conn.DefaultOwner,
					conn.PlatformName, conn.PlatformVersion, conn.ConnString, conn.DefaultPackageOwner, conn.DefaultBuildOwner },
				new object[] { back.ConnName, back.DatabaseAliasName, back.UserName, back.Password, back.DefaultOwner,
					back.PlatformName, back.PlatformVersion, back.ConnString, back.DefaultPackageOwner, back.DefaultBuildOwner });
			Assert.Equal(new ArrayList { "SAMPLE.db2inst1" }, XmlObjectUtil.getConnectionNamesFromXml(loaded.OuterXml));

			// The filter is read from the TABLES folder. The elements written with Owner and Name
			// come back with the types SCHEMA and NAME.
			Filter fBack = XmlObjectUtil.setFilterFromNode(node.SelectSingleNode("TABLES/FILTER"));
			Assert.Equal(FilterMode.OR, fBack.Mode);
			Assert.Equal(2, fBack.FilterElements.Count);
			FilterElement e0 = (FilterElement)fBack.FilterElements[0], e1 = (FilterElement)fBack.FilterElements[1];
			Assert.Equal(FilterType.SCHEMA, e0.FilterType);
			Assert.Equal("NOT IN", e0.Criteria);
			Assert.Equal(new ArrayList { "SYSIBM", "SYSCAT" }, e0.Values);
			Assert.Equal(FilterType.NAME, e1.FilterType);
			Assert.Equal("startswith", e1.Criteria);
			Assert.Equal(new ArrayList { "EMP" }, e1.Values);
		}

		[Fact]
		public void ConnectElementOfTheConnectionDialogReadsAsConnection()
		{
			ModelConn conn = XmlObjectUtil.setModelConnFromNode("<CONNECT DATABASE=\"SAMPLE\" CONNECTIONNAME=\"S\" USERNAME=\"u\" "
				+ "PASSWORD=\"p\" CONNSTR=\"database=SAMPLE\" PLATFORM=\"UDB_LUW\" DBVERSION=\"DB2_VERSION_8_0\" DEFAULTOWNER=\"O\" "
				+ "PACKAGEOWNER=\"PK\" BUILDOWNER=\"B\"/>");
			Assert.Equal("S", conn.ConnName);
			Assert.Equal("SAMPLE", conn.DatabaseAliasName);
			Assert.Equal(DbPlatformName.UDB_LUW, conn.PlatformName);
			Assert.Equal("B", conn.DefaultBuildOwner);
			// An element that is not a connection element gives null.
			Assert.Null(XmlObjectUtil.setModelConnFromNode("<TABLES/>"));
		}

		[Fact]
		public void PasswordsFileReadsBackAndHoldsNoPlainPassword()
		{
			string file = Path.Combine(dir, "passwords.txt");
			string text = "<PASSWORDS><DATACONN DBCONNNAME=\"SAMPLE\" PASSWORD=\"db2inst1-Pa55\" /></PASSWORDS>";
			Assert.True(EncryptionUtil.FileEncrypt(file, text));
			string back;
			Assert.True(EncryptionUtil.FileDecrypt(file, out back));
			Assert.Equal(text, back);
			// Read as UTF-8 text, the encrypted bytes contain neither the password nor the
			// PASSWORD tag.
			string bytes = Encoding.UTF8.GetString(File.ReadAllBytes(file));
			Assert.DoesNotContain("db2inst1-Pa55", bytes);
			Assert.DoesNotContain("PASSWORD", bytes);

			// no file yet: no passwords, and the cache still initializes
			Assert.True(EncryptionUtil.FileDecrypt(Path.Combine(dir, "none.txt"), out back));
			Assert.Equal("", back);
			File.WriteAllText(file, "not encrypted");
			Assert.False(EncryptionUtil.FileDecrypt(file, out back));
		}

		[Fact]
		public void OpeningFindsTheLuwPlatformAndTestConnectionReportsTheServersErrorForAWrongPassword()
		{
			DbPlatformName platform;
			DbPlatformVersion version;
			string connString, label;
			DbUtil.dummyOpenGetPlatform(Sample("db2inst1"), out platform, out version, out connString);
			Assert.Equal(DbPlatformName.UDB_LUW, platform);
			Assert.Equal(DbPlatformVersion.DB2_VERSION_8_0, version);
			Assert.Contains("database=SAMPLE", connString);
			Assert.True(DbUtil.testConnection(Sample("db2inst1"), out platform, out version, out label), label);

			// With a wrong password, dummyOpenGetPlatform throws. testConnection instead returns
			// false, puts the server's message in label and reports an Unknown platform.
			Assert.Throws<DB2Exception>(() => DbUtil.dummyOpenGetPlatform(Sample("wrong"), out platform, out version, out connString));
			Assert.False(DbUtil.testConnection(Sample("wrong"), out platform, out version, out label));
			Assert.Contains("password authentication failed", label);
			Assert.Equal(DbPlatformName.Unknown, platform);
		}

		[Fact]
		public void ColumnNamesAndTypesOfAQuery()
		{
			// The table is recreated on each run, so the query always sees these three columns.
			TaskDatabase.Execute("DROP TABLE IF EXISTS XMLMODEL_T; CREATE TABLE XMLMODEL_T (ID INTEGER, NAME VARCHAR(20), PRICE DECIMAL(7,2))");
			ArrayList names, types;
			Assert.True(DbUtil.getColumnDataType(Sample("db2inst1"), "SELECT ID, NAME, PRICE FROM XMLMODEL_T", out names, out types));
			Assert.Equal(new ArrayList { "ID", "NAME", "PRICE" }, names);
			// Type names come back without their length, precision or scale.
			Assert.Equal(new ArrayList { "INTEGER", "VARCHAR", "DECIMAL" }, types);

			string error;
			// A query on a missing table returns false, and the error text names the table.
			Assert.False(DbUtil.GetColumnMetaDataInfo("SAMPLE", "db2inst1", "db2inst1", "SELECT * FROM XMLMODEL_NONE", out names, out types, out error));
			Assert.Contains("XMLMODEL_NONE", error.ToUpper());
		}

		[Fact]
		public void UserOptionSavedToTheOptionsFileReadsBackAndMissingFileGivesDefaults()
		{
			// no options file: each getter says so and hands out the default the callers name
			UserSettingsUtil.UserSettingsAsDom = new XmlDocument();
			int timeout, maxRows, maxRetrieve;
			string separator, buildUtil, wlm;
			bool preload, pk;
			Assert.False(UserSettingsUtil.getTimeout(out timeout));
			Assert.False(UserSettingsUtil.getMaxRows(out maxRows));
			Assert.False(UserSettingsUtil.getMaxRowsToRetrieve(out maxRetrieve));
			Assert.False(UserSettingsUtil.getStatementSeparator(out separator));
			Assert.False(UserSettingsUtil.get390BuildUtility(out buildUtil));
			Assert.False(UserSettingsUtil.get390WLMEnv(out wlm));
			Assert.False(UserSettingsUtil.getPreloadSetting(out preload));
			Assert.False(UserSettingsUtil.getUserPrimaryKeyOption(out pk));
			// The defaults in order are timeout, max rows, max rows to retrieve, separator, 390
			// build utility, WLM environment, preload and primary key option.
			Assert.Equal(new object[] { 30, 100, -1, "@", "SYSPROC.DSNTPSMP", "WLMENV1", false, false },
				new object[] { timeout, maxRows, maxRetrieve, separator, buildUtil, wlm, preload, pk });

			// the model makes the user's document from the admin template, saves it to userOptions.xml and loads it again
			new Model().Initialize();
			Assert.True(UserSettingsUtil.getTimeout(out timeout));
			Assert.Equal(30, timeout);
			UserSettingsUtil.UserSettingsAsDom.SelectSingleNode("/USEROPTIONS/TIMEOUT").InnerText = "45";
			new Model().SaveToFileSystem();
			string file = Path.Combine(dir, "IBM", "vsnet", "userOptions.xml");
			bool older;
			// The file saved just now is not reported as an older file.
			FileUtil.olderFileExists(file, UserSettings.USEROPTIONS.ToString(), out older);
			Assert.False(older);
			UserSettingsUtil.UserSettingsAsDom = new XmlDocument();
			// Emptying the document and initializing again makes the model reload the saved file,
			// so the edited timeout of 45 is read back.
			new Model().Initialize();
			Assert.True(UserSettingsUtil.getTimeout(out timeout));
			Assert.Equal(45, timeout);
		}
	}
}
