/*
 * Holds one connection's settings and the two filter shapes applied to a folder's objects. The
 * six-argument constructor sets only the names, password, default owner and online flag. The
 * ten-argument one chains to it with isOnline true, then adds platform, version, connection string
 * and package and build owners. A Filter joins its FilterElement list by its own Mode, while each
 * element joins its values by OR.
 */
using System;
using System.Collections;

namespace IBM.Data.Tools.db2vcxml
{
	/// <summary>
	/// One database connection of the explorer: alias, user, password, owners and the platform
	/// found when it was opened.
	/// </summary>
	public class ModelConn
	{
		/// <summary>
		/// GetColumnMetaDataInfo in DbUtil passes the alias as both the connection name and the
		/// alias.
		/// </summary>
		private string connName;
		private string databaseAliasName;
		private string userName;
		private string password;
		private string defaultOwner;
		private string defaultPackageOwner;
		private string defaultBuildOwner;
		/// <summary>
		/// Only stored here; DbUtil's getConnString builds its string from alias, user and password
		/// and never reads this.
		/// </summary>
		private string connString;
		private bool isOnline;
		/// <summary>
		/// NONE remains until the setter or the ten-argument constructor supplies a platform;
		/// dummyOpenGetPlatform reports Unknown, not NONE, when none of its catalog queries runs.
		/// </summary>
		private DbPlatformName platformName = DbPlatformName.NONE;
		private DbPlatformVersion platformVersion = DbPlatformVersion.Unknown;

		public ModelConn(string connName, string dbAlias, string userName, string password, string defaultOwner, bool isOnline)
		{
			this.connName = connName;
			this.databaseAliasName = dbAlias;
			this.userName = userName;
			this.password = password;
			this.defaultOwner = defaultOwner;
			this.isOnline = isOnline;
		}

		public ModelConn(string connName, string dbAlias, string userName, string password, string defaultOwner,
			DbPlatformName platformName, DbPlatformVersion platformVersion, string connString,
			string defaultPackageOwner, string defaultBuildOwner)
			: this(connName, dbAlias, userName, password, defaultOwner, true)
		{
			this.platformName = platformName;
			this.platformVersion = platformVersion;
			this.connString = connString;
			this.defaultPackageOwner = defaultPackageOwner;
			this.defaultBuildOwner = defaultBuildOwner;
		}

		public string ConnName { get { return connName; } set { connName = value; } }
		public string DatabaseAliasName { get { return databaseAliasName; } set { databaseAliasName = value; } }
		public string UserName { get { return userName; } set { userName = value; } }
		public string Password { get { return password; } set { password = value; } }
		public string ConnString { get { return connString; } set { connString = value; } }
		public DbPlatformName PlatformName { get { return platformName; } set { platformName = value; } }
		public DbPlatformVersion PlatformVersion { get { return platformVersion; } set { platformVersion = value; } }
		/// <summary>
		/// The three owners and IsOnline have no setters, so they are fixed at construction.
		/// </summary>
		public string DefaultOwner { get { return defaultOwner; } }
		public string DefaultPackageOwner { get { return defaultPackageOwner; } }
		public string DefaultBuildOwner { get { return defaultBuildOwner; } }
		public bool IsOnline { get { return isOnline; } }
	}

	/// <summary>A filter on the objects of a folder: its elements, joined by Mode.</summary>
	public class Filter
	{
		private ArrayList filterElements = new ArrayList();
		/// <summary>
		/// A new filter joins its elements by AND until Mode is set.
		/// </summary>
		private FilterMode mode = FilterMode.AND;

		public ArrayList FilterElements { get { return filterElements; } set { filterElements = value; } }
		public FilterMode Mode { get { return mode; } set { mode = value; } }
	}

	/// <summary>
	/// One test of a filter: a column kind, a criteria (IN, NOT IN, contains, endswith,
	/// startswith) and its values. The values of one element are joined by OR.
	/// </summary>
	public class FilterElement
	{
		private FilterType filterType;
		private string criteria;
		private ArrayList values;

		public FilterElement(FilterType filterType, string criteria, ArrayList values)
		{
			this.filterType = filterType;
			this.criteria = criteria;
			// A null list becomes an empty one; with no setter, Values is never null.
			this.values = values == null ? new ArrayList() : values;
		}

		public FilterType FilterType { get { return filterType; } }
		public string Criteria { get { return criteria; } }
		public ArrayList Values { get { return values; } }
		/// <summary>
		/// Fixed at OR with no backing field, so an element's values can only be alternatives.
		/// </summary>
		public FilterMode Mode { get { return FilterMode.OR; } }
	}
}
