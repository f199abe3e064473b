using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Data.Odbc;
using System.Data.OleDb;
using System.Resources;
using EnvDTE;
using IBM.Data.DB2;
using IBM.Data.Tools.db2vcxml;

namespace IBM.Data.Tools.Explorer
{
    /// <summary>
    /// Provides information about Connection Tree Node
    /// </summary>
    [GuidAttribute("E7EF2CAC-A66C-4573-856F-31225F11A4D3")]
    public class ConnectionProperties
    {
        /// <summary>
        /// Holds the name of the node
        /// </summary>
        private string name;

        /// <summary>
        /// Holds the connectionString of the node
        /// </summary>
        private string connectionString;

        /// <summary>
        /// Holds the database of the node
        /// </summary>
        private string database;

        /// <summary>
        /// Holds the state of the node
        /// </summary>
        private string state;

        /// <summary>
        /// Holds the type of the node
        /// </summary>
        private string type;

        /// <summary>
        /// Holds the user of the node
        /// </summary>
        private string user;

        /// <summary>
        /// Holds the database platform name of the node
        /// </summary>
        private DbPlatformName platformName;

        /// <summary>
        /// Holds the database platform version of the node
        /// </summary>
        private DbPlatformVersion platformVersion;

        /// <summary>
        /// Creates a new instance of this class.
        /// </summary>
        /// <param name="treeNode">TreeNode to be populated with</param>
        public ConnectionProperties(ConnTreeNode treeNode)
        {
            // The constructor copies every value from the node once, so a later rename, reconnect
            // or password change on the node is not reflected until a new instance is built.
            name = treeNode.Conn.ConnName;
            connectionString = treeNode.Conn.ConnString;
            // cut off password for connection dialog info
            if (connectionString != null)
            {
                // The match ignores case, so ";Password" and ";PASSWORD" are cut as well. Only a
                // key written as ";password" with no space after the semicolon is found.
                int pos = connectionString.IndexOf(";password", StringComparison.OrdinalIgnoreCase);
                // A position of zero is deliberately skipped, so a string that starts with
                // ";password" is kept whole; only a password that follows at least one other
                // character is cut.
                if (pos > 0)
                {
                    // Everything from the password key onward is dropped, not just the password
                    // value. For "Database=SAMPLE;password=x;UID=u" the text shown is
                    // "Database=SAMPLE", so later keys such as the user id disappear too.
                    connectionString = connectionString.Substring(0, pos);
                }
            }
            database = treeNode.Conn.DatabaseAliasName;
            // IsOnline is a plain bool, so one of the two branches always runs and state is never
            // left null.
            if (!treeNode.IsOnline)
                state = CNLS.loadString("Disconnected");
            else if (treeNode.IsOnline == true)
                state = CNLS.loadString("Connected");
            // The type label is fixed to the localized "DB2Database" text whatever platform the
            // connection reports; the platform is exposed separately through PlatformName.
            type = CNLS.loadString("DB2Database");
            user = treeNode.Conn.UserName;
            platformName = treeNode.PlatformName;
            platformVersion = treeNode.PlatformVersion;
        }

        /// <summary>
        /// All getters here are read-only, so a property grid bound to this object shows the values
        /// without letting the user edit them.
        /// </summary>
        public string Name
        {
            get
            {
                return name;
            }
        }

        public string ConnectionString
        {
            get
            {
                return connectionString;
            }
        }

        public string Database
        {
            get
            {
                return database;
            }
        }

        /// <summary>
        /// Platform name
        /// </summary>
        public string PlatformName
        {
            // The enum is turned into its member name for display, so renaming an enum member
            // changes the text the user sees.
            get
            {
                return platformName.ToString();
            }
        }

        /// <summary>
        /// Platform version
        /// </summary>
        public string PlatformVersion
        {
            get
            {
                return platformVersion.ToString();
            }
        }

        public string State
        {
            get
            {
                return state;
            }
        }

        public string Type
        {
            get
            {
                return type;
            }
        }

        public string User
        {
            get
            {
                return user;
            }
        }
    }

    /// <summary>
    /// Provides information about Database Objects Tree Node
    /// </summary>
    public class DatabaseObjectsProperties
    {
        /// <summary>
        /// Holds the name of the node
        /// </summary>
        private ObjectType name;

        /// <summary>
        /// Holds the type of the node
        /// </summary>
        private string type;

        /// <summary>
        /// Creates a new instance of this class.
        /// </summary>
        /// <param name="treeNode">TreeNode to be populated with</param>
        public DatabaseObjectsProperties(ObjectTreeNode treeNode)
        {
            // The folder's name comes from its ObjectType enum, not from the node text, so the
            // Name property shows values such as OT_TABLES rather than the caption in the tree.
            name = treeNode.objectType;
            type = CNLS.loadString("DatabaseObjectFolder");
        }

        public string Name
        {
            get
            {
                return name.ToString();
            }
        }

        public string Type
        {
            get
            {
                return type;
            }
        }
    }

    /// <summary>
    /// Provides information about a Database Object Tree Node
    /// </summary>
    public class DatabaseObjectProperties
    {
        /// <summary>
        /// Holds the name of the node
        /// </summary>
        private string name;

        /// <summary>
        /// Holds the type of the node
        /// </summary>
        private ObjectType type;

        /// <summary>
        /// Holds the owner of the node
        /// </summary>
        private string owner;

        /// <summary>
        /// Holds the database type of the node
        /// </summary>
        private string databaseObjectType;

        /// <summary>
        /// Holds the comment for the node
        /// </summary>
        private string comment;

        /// <summary>
        /// Creates a new instance of this class.
        /// </summary>
        /// <param name="treeNode">TreeNode to be populated with</param>
        public DatabaseObjectProperties(ObjectTreeNode treeNode)
        {
            // Name is taken from the visible node text, while Owner is stored apart, so Name does
            // not include the owner qualifier.
            name = treeNode.Text;
            type = treeNode.objectType;
            owner = treeNode.owner;
            // The raw database type string is stored here and only mapped to a display label when
            // DatabaseObjectType is read.
            databaseObjectType = treeNode.Type;
            comment = treeNode.Comment;
        }

        public string Name
        {
            get
            {
                return name;
            }
        }

        public string Type
        {
            get
            {
                return type.ToString();
            }
        }

        public string Owner
        {
            get
            {
                return owner;
            }
        }

        /// <summary>
        /// Only three type strings are turned into labels: nickname, scalar function and the WIS
        /// table-returning function. Any other type shows as an empty string, not as the raw value.
        /// </summary>
        public string DatabaseObjectType
        {
            get
            {
                string dbtype = "";
                // Equals is called on databaseObjectType, so a node whose Type was never set
                // throws a NullReferenceException here.
                if (databaseObjectType.Equals(CacheElem.NICKNAME.ToString()))
                {
                    dbtype = CNLS.loadString("Nickname");
                }

                // The checks are independent ifs and not else-ifs, so if more than one matched,
                // the last match would win; the three enum names are distinct, so at most one
                // applies.
                if (databaseObjectType.Equals(CacheElem.SCALAR.ToString()))
                {
                    dbtype = CNLS.loadString("Scalar");
                }
                if (databaseObjectType.Equals(CacheElem.WIS_RETURN_UDF.ToString()))
                {
                    dbtype = CNLS.loadString("WIS_UDF_OUT_TABLE_TYPE");
                }
                return dbtype;
            }
        }

        public string Comment
        {
            get
            {
                return comment;
            }
        }
    }


    /// <summary>
    /// Provides information about a routine type
    /// </summary>
    public class RoutineProperties : DatabaseObjectProperties
    {
        /// <summary>
        /// routine language
        /// </summary>
        private string language;

        /// <summary>
        /// routine resultSets
        /// </summary>
        private string resultSets;

        /// <summary>
        /// routine package
        /// </summary>
        private string packageName;

        /// <summary>
        /// routine fenced
        /// </summary>
        private string fenced;

        /// <summary>
        /// routine specificName
        /// </summary>
        private string specificName;

        /// <summary>
        /// routine parameter style
        /// </summary>
        private string parameterStyle;

        /// <summary>
        /// routine parameter count
        /// </summary>
        private string parameterCount;

        /// <summary>
        /// Routine details are copied as strings from the tree node on top of the common fields
        /// that the base constructor fills in.
        /// </summary>
        public RoutineProperties(ObjectTreeNode treeNode)
            : base(treeNode)
        {
            language = treeNode.Language;
            resultSets = treeNode.ResultSets;
            packageName = treeNode.PackageName;
            fenced = treeNode.Fenced;
            specificName = treeNode.SpecificName;
            parameterStyle = treeNode.ParameterStyle;
            parameterCount = treeNode.ParameterCount;
        }

        public string Language
        {
            get
            {
                return language;
            }
        }

        public string ResultSets
        {
            get
            {
                return resultSets;
            }
        }

        public string PackageName
        {
            get
            {
                return packageName;
            }
        }

        public string Fenced
        {
            get
            {
                return fenced;
            }
        }

        public string SpecificName
        {
            get
            {
                return specificName;
            }
        }

        public string ParameterStyle
        {
            get
            {
                return parameterStyle;
            }
        }

        public string ParameterCount
        {
            get
            {
                return parameterCount;
            }
        }
    }

    /// <summary>
    /// Provides information about a Database Object Detail Tree Node
    /// </summary>
    public class DatabaseObjectDetailProperties
    {
        /// <summary>
        /// Holds the name of the node
        /// </summary>
        private readonly string name;

        /// <summary>
        /// Holds the type of the node
        /// </summary>
        private readonly string type;

        /// <summary>
        /// Holds the owner of the node
        /// </summary>
        private readonly string owner;

        /// <summary>
        /// Holds the data type of the node
        /// </summary>
        private readonly string dataType;

        /// <summary>
        /// Holds the data type schema of the node
        /// </summary>
        private readonly string dataTypeSchema;
        
        /// <summary>
        /// Holds the length of the node
        /// </summary>
        private readonly string length;

        /// <summary>
        /// Holds the precision of the node
        /// </summary>
        private readonly string precision;

        /// <summary>
        /// Holds the scale of the node
        /// </summary>
        private readonly string scale;

        /// <summary>
        /// Creates a new instance of this class.
        /// </summary>
        /// <param name="name">name</param>
        /// <param name="owner">owner</param>
        /// <param name="dataType">dataType</param>
        /// <param name="length">length</param>
        public DatabaseObjectDetailProperties(string name, string owner, string dataType, string length)
        {
            // This constructor leaves dataTypeSchema, precision and scale null, so those
            // properties return null for objects built from plain values.
            this.name = name;
            // Columns and routine parameters both report the COLUMN cache element name as their
            // Type.
            type = CacheElem.COLUMN.ToString();
            this.owner = owner;
            this.dataType = dataType;
            this.length = length;
        }

        /// <summary>
        /// Creates a new instance of this class.
        /// </summary>
        /// <param name="treeNode">TreeNode to be populated with</param>
        public DatabaseObjectDetailProperties(ObjectDetTreeNode treeNode)
        {
            // Precision is copied from the node, but neither ObjectDetTreeNode constructor sets
            // it, so it stays null unless a caller assigns the public field directly.
            name = treeNode.Text;
            type = CacheElem.COLUMN.ToString();
            owner = treeNode.owner;
            dataType = treeNode.typeName;
            dataTypeSchema = treeNode.typeSchema;
            length = treeNode.length;
            precision = treeNode.precision;
            scale = treeNode.scale;
            scale = treeNode.scale;
        }

        public string Name
        {
            get
            {
                return name;
            }
        }

        public string Type
        {
            get
            {
                return type;
            }
        }

        public string Owner
        {
            get
            {
                return owner;
            }
        }

        public string Datatype
        {
            get
            {
                return dataType;
            }
        }

        public string DatatypeSchema
        {
            get
            {
                return dataTypeSchema;
            }
        }

        public string Length
        {
            get
            {
                return length;
            }
        }

        public string Precision
        {
            get
            {
                return precision;
            }
        }

        public string Scale
        {
            get
            {
                return scale;
            }
        }
    }

    /// <summary>
    /// Provides information about a table
    /// </summary>
    public class TableColumnProperties : DatabaseObjectDetailProperties
    {
        /// <summary>
        /// does column belong in primary key
        /// </summary>
        private string primaryKey;

        /// <summary>
        /// does column allow nulls
        /// </summary>
        private string allowNulls;

        /// <summary>
        /// Is column an identity
        /// </summary>
        private string identity;

        public TableColumnProperties(TableDetTreeNode treeNode)
            : base(treeNode)
        {
            // The flags are kept as the strings given to the node, documented there as "0" or "1",
            // and are shown without converting them to yes or no.
            primaryKey = treeNode.primaryKey;
            allowNulls = treeNode.allowNulls;
            identity = treeNode.identity;
        }

        public string PrimaryKey
        {
            get
            {
                return primaryKey;
            }
        }

        public string Identity
        {
            get
            {
                return identity;
            }
        }

        public string AllowNulls
        {
            get
            {
                return allowNulls;
            }
        }
    }

    /// <summary>
    /// Provides information about a routine parameter
    /// </summary>
    public class RoutineParamProperties : DatabaseObjectDetailProperties
    {
        /// <summary>
        /// param direction
        /// </summary>
        private string paramDirection;

        /// <summary>
        /// param value
        /// </summary>
        private string paramValue;

        /// <summary>
        /// Creates a new instance of this class.
        /// </summary>
        /// <param name="name">name</param>
        /// <param name="owner">owner</param>
        /// <param name="dataType">dataType</param>
        /// <param name="length">length</param>
        /// <param name="paramDirection">param direction : IN,OUT,INOUT,OUT(WIS)</param>
        /// <param name="paramValue">param value</param>
        public RoutineParamProperties(string name, string owner, string dataType, string length, string paramDirection, string paramValue)
            : base(name, owner, dataType, length)
        {
            // ParamValue is set only through this constructor; the tree-node constructor leaves it
            // null.
            this.paramDirection = paramDirection;
            this.paramValue = paramValue;
        }

        /// <summary>
        /// Creates a new instance of this class.
        /// </summary>
        /// <param name="treeNode"></param>
        public RoutineParamProperties(RoutineDetTreeNode treeNode)
            : base(treeNode)
        {
            // The tree-node path copies only the direction; paramValue stays null because
            // RoutineDetTreeNode has no value field.
            paramDirection = treeNode.paramDirection;
        }

        public string ParamDirection
        {
            get
            {
                return paramDirection;
            }
        }

        public string ParamValue
        {
            get
            {
                return paramValue;
            }
        }
    }
}
