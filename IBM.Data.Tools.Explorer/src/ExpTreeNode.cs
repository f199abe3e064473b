using System;
using System.Runtime.InteropServices;
using System.Xml;
using System.Windows.Forms;
using EnvDTE;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.DB2;

namespace IBM.Data.Tools.Explorer
{
    /// <summary>
    /// Extends the TreeNode class in visual tree
    /// </summary>
    [GuidAttribute("C6B6DC64-02CE-474b-9B07-5515FAFE8E70")]
    public class ExpTreeNode : TreeNode
    {
        /// <summary>
        /// Creates a new instance of this class.
        /// </summary>
        /// <param name="nodeText">Text used to annotate the node in the Tree</param>
        public ExpTreeNode(string nodeText, ObjectType objectType) : base(nodeText)
        {
            // objectType is a public field, so callers can change it after construction, but the
            // node image is not updated to match.
            this.objectType = objectType;
        }

        /// <summary>
        /// Holds the type of the ToolTree item
        /// </summary>
        public ObjectType objectType;
    }

    /// <summary>
    /// Extends the TreeNode class in visual tree for a connection
    /// </summary>
    public class ConnTreeNode : ExpTreeNode
    {
        /// <summary>
        /// Holds the connectionString name
        /// </summary>
        private ModelConn modelConn;

        /// <summary>
        /// Holds the connectionString xml
        /// </summary>
        private string xml;

        /// <summary>
        /// The setter replaces the model object but does not refresh the node text or image, so
        /// they still show the previous connection until Name is set or setImage is called.
        /// </summary>
        public ModelConn Conn
        {
            get
            {
                return modelConn;
            }
            set
            {
                modelConn = value;
            }
        }

        public string Xml
        {
            get
            {
                return xml;
            }
            set
            {
                xml = value;
            }
        }

        /// <summary>
        /// Creates a new instance of this class.
        /// </summary>
        public ConnTreeNode(ObjectType objectType, ModelConn modelConn, string xml) : base(modelConn.ConnName, objectType)
        {
            // The base constructor has already read modelConn.ConnName for the node text, so a
            // null modelConn fails before this line is reached.
            this.modelConn = modelConn;
            this.xml = xml;

            // Every connection node gets the same icon whether or not it is online; the image
            // index doubles as the CONNECTION cache element value.
            setImage();
        }

        /// <summary>
        /// Connection Name
        /// </summary>
        public string Name
        {
            get
            {
                return modelConn.ConnName;
            }

            // The tree caption and the model name are updated together so that both show the same
            // name after a rename.
            set
            {
                base.Text = value;
                modelConn.ConnName = value;
            }
        }

        /// <summary>
        /// DatabaseAlias
        /// </summary>
        public string Database
        {
            get
            {
                return modelConn.DatabaseAliasName;
            }

            // This only changes the model; the node text shows the connection name, not the alias,
            // so nothing visible changes.
            set
            {
                modelConn.DatabaseAliasName = value;
            }
        }

        /// <summary>
        /// UserName
        /// </summary>
        public string User
        {
            get
            {
                return modelConn.UserName;
            }

            set
            {
                modelConn.UserName = value;
            }
        }

        /// <summary>
        /// ConnectionString
        /// </summary>
        public string ConnectionString
        {
            // This returns the full model string, including any password; ConnectionProperties is
            // the class that cuts the password off for display.
            get
            {
                return modelConn.ConnString;
            }
        }

        /// <summary>
        /// Gets the overall connection state to the database
        /// </summary>
        public bool IsOnline
        {
            get
            {
                return modelConn.IsOnline;
            }
        }

        /// <summary>
        /// Gets the database platform name for this connection
        /// </summary>
        public DbPlatformName PlatformName
        {
            get
            {
                return modelConn.PlatformName;
            }
        }

        /// <summary>
        /// Gets the database platform version for this connection
        /// </summary>
        public DbPlatformVersion PlatformVersion
        {
            get
            {
                return modelConn.PlatformVersion;
            }
        }

        /// <summary>
        /// The image index is the integer value of the CacheElem member, so the tree's image list
        /// must have its images in the same order as that enum.
        /// </summary>
        public void setImage()
        {
            ImageIndex = (int)CacheElem.CONNECTION;
            SelectedImageIndex = (int)CacheElem.CONNECTION;
        }
    }

    /// <summary>
    /// One node class covers both the object folders and the individual database objects;
    /// ObjectType tells them apart, and the routine fields are filled only for routines.
    /// </summary>
    public class ObjectTreeNode : ExpTreeNode
    {
        /// <summary>
        /// Holds the object owner
        /// </summary>
        public string owner;

        /// <summary>
        /// Holds the object name ( in the form owner.objectName )
        /// </summary>
        public string uniqueName;

        /// <summary>
        /// Holds the object xml
        /// </summary>
        public string xml;

        /// <summary>
        /// Flag to indicate the status of refresh in progress
        /// </summary>
        public bool bRefreshInProgress = false;

        /// <summary>
        /// Holds the routine Language
        /// </summary>
        private string language;

        /// <summary>
        /// Holds the routine number of result sets
        /// </summary>
        private string resultSets;

        /// <summary>
        /// Holds the routine fenced
        /// </summary>
        private string fenced;

        /// <summary>
        /// Holds the routine specific name
        /// </summary>
        private string specificName;

        /// <summary>
        /// Holds the routine package name
        /// </summary>
        private string packageName;

        /// <summary>
        /// comment for the database object
        /// </summary>
        private string comment;

        /// <summary>
        /// Database Object Type
        /// </summary>
        private string type;

        /// <summary>
        /// Routine parameter style: GENERAL, DB2SQL
        /// </summary>
        private string parameterStyle;

        /// <summary>
        /// Routine parameter count
        /// </summary>
        private string parameterCount;

        /// <summary>
        /// A filter object containing the filter data for a filter folder
        /// ( node with ObjectType = OT_FILTERS or  the filtered node being OT_TABLES|OT_ALIASES|OT_VIEWS )
        /// </summary>
        private Filter filter = new Filter();

        /// <summary>
        /// A filter object containing the filter data for a filter folder
        /// ( node with ObjectType = OT_FILTERS or  the filtered node being OT_TABLES|OT_ALIASES|OT_VIEWS )
        /// </summary>
        public Filter FilterObj
        {
            get
            {
                return filter;
            }
            set
            {
                filter = value;
            }
        }

        /// <summary>
        /// Routine Language
        /// </summary>
        public string Language
        {
            get
            {
                return language;
            }

            set
            {
                language = value;
            }
        }

        /// <summary>
        /// Number of Routine ResultSets
        /// </summary>
        public string ResultSets
        {
            get
            {
                return resultSets;
            }

            set
            {
                resultSets = value;
            }
        }

        /// <summary>
        /// Routine Fenced
        /// </summary>
        public string Fenced
        {
            get
            {
                return fenced;
            }

            set
            {
                fenced = value;
            }
        }

        /// <summary>
        /// Routine Specific Name
        /// </summary>
        public string SpecificName
        {
            get
            {
                return specificName;
            }

            set
            {
                specificName = value;
            }
        }

        /// <summary>
        /// Routine Qualifier / Package Name
        /// </summary>
        public string PackageName
        {
            get
            {
                return packageName;
            }

            set
            {
                packageName = value;
            }
        }

        /// <summary>
        /// Database Object Comment
        /// </summary>
        public string Comment
        {
            get
            {
                return comment;
            }

            set
            {
                comment = value;
            }
        }

        /// <summary>
        /// Database Object Type
        /// </summary>
        public string Type
        {
            get
            {
                return type;
            }

            set
            {
                type = value;
            }
        }

        /// <summary>
        /// Routine Parameter Style
        /// </summary>
        public string ParameterStyle
        {
            get
            {
                return parameterStyle;
            }

            set
            {
                parameterStyle = value;
            }
        }

        /// <summary>
        /// Routine Parameter Count
        /// </summary>
        public string ParameterCount
        {
            get
            {
                return parameterCount;
            }

            set
            {
                parameterCount = value;
            }
        }

        /// <summary>
        /// Only the table, alias, view and routine folders get an icon here. Any other object type
        /// keeps the image the node already has, which is the tree's default for a new node.
        /// </summary>
        public void setImage(ObjectType objectType)
        {
            switch (objectType)
            {
                // Tables Folder
                case ObjectType.OT_TABLES:
                    ImageIndex = (int)CacheElem.TABLES_FOLDER;
                    SelectedImageIndex = (int)CacheElem.TABLES_FOLDER;
                    break;
                // Aliases Folder
                case ObjectType.OT_ALIASES:
                    ImageIndex = (int)CacheElem.ALIASES_FOLDER;
                    SelectedImageIndex = (int)CacheElem.ALIASES_FOLDER;
                    break;
                case ObjectType.OT_VIEWS:
                    ImageIndex = (int)CacheElem.VIEWS_FOLDER;
                    SelectedImageIndex = (int)CacheElem.VIEWS_FOLDER;
                    break;
                // Routines Folder
                case ObjectType.OT_ROUTINES:
                    ImageIndex = (int)CacheElem.ROUTINES_FOLDER;
                    SelectedImageIndex = (int)CacheElem.ROUTINES_FOLDER;
                    break;
            }
        }

        /// <summary>
        /// Creates a new instance of this class.
        /// </summary>
        /// <param name="nodeText">Text used to annotate the node in the Tree</param>
        public ObjectTreeNode(string nodeText, ObjectType objectType, string owner) : base(nodeText, objectType)
        {
            this.owner = owner;
            setImage(objectType);
        }

        /// <summary>
        /// A filter folder has no owner, so owner stays null. The filter passed in replaces the
        /// default empty Filter, and a null argument leaves FilterObj null.
        /// </summary>
        public ObjectTreeNode(string nodeText, ObjectType objectType, Filter filter) : base(nodeText, objectType)
        {
            setImage(objectType);
            this.filter = filter;
        }

        /// <summary>
        /// The xml is stored before the image is set, but setImage reads only objectType, so the
        /// order of these steps does not matter.
        /// </summary>
        public ObjectTreeNode(string nodeText, ObjectType objectType, string owner, string xml) : base(nodeText, objectType)
        {
            this.owner = owner;
            this.xml = xml;

            setImage(objectType);
        }
    }

    /// <summary>
    /// Extends the TreeNode class in visual tree for a database object detail
    /// </summary>
    public class ObjectDetTreeNode : ExpTreeNode
    {
        /// <summary>
        /// Holds the object owner
        /// </summary>
        public string owner;

        /// <summary>
        /// the length for the detail - column/parameter
        /// </summary>
        public string length;

        /// <summary>
        /// the precision for the detail - column/parameter
        /// </summary>
        public string precision;

        /// <summary>
        /// the scale for the detail - column/parameter
        /// </summary>
        public string scale;

        /// <summary>
        /// the name of the schema of the database type
        /// </summary>
        public string typeSchema;

        /// <summary>
        /// the name of the database type
        /// </summary>
        public string typeName;

        /// <summary>
        /// Holds the object Xml
        /// </summary>
        public string xml;

        /// <summary>
        /// Creates a new instance of this class.
        /// </summary>
        /// <param name="nodeText">Text used to annotate the node in the Tree</param>
        public ObjectDetTreeNode(string nodeText, ObjectType objectType, string xml) : base(nodeText, objectType)
        {
            this.xml = xml;

            // Detail nodes for columns and parameters all use image slot 15, whatever their object
            // type.
            ImageIndex = 15;
            SelectedImageIndex = 15;
        }

        /// <summary>
        /// There is no precision parameter, so precision stays null on every detail node built
        /// through this constructor.
        /// </summary>
        public ObjectDetTreeNode(string nodeText, ObjectType objectType, string typeName, string typeSchema, string length, string scale, string xml) :
            base(nodeText, objectType)
        {
            // Owner is never set by either constructor, so callers have to assign the public owner
            // field themselves, or Owner stays null in the properties view.
            this.xml = xml;
            this.typeName = typeName;
            this.typeSchema = typeSchema;
            this.length = length;
            this.scale = scale;

            ImageIndex = 15;
            SelectedImageIndex = 15;
        }
    }

    /// <summary>
    /// Extends the TreeNode class in visual tree
    /// </summary>
    public class TableDetTreeNode : ObjectDetTreeNode
    {
        /// <summary>
        /// does table column belong to primary key
        /// </summary>
        public string primaryKey;

        /// <summary>
        /// can table column allow nulls
        /// </summary>
        public string allowNulls;

        /// <summary>
        /// is table column an identity column
        /// </summary>
        public string identity;

        /// <summary>
        ///  Creates a new instance of this class.
        /// </summary>
        /// <param name="nodeText">Text used to annotate the column node in the Tree</param>
        /// <param name="objectType">ObjectType for the column - OT_COLUMNS</param>
        /// <param name="length">column length</param>
        /// <param name="scale">column scale</param>
        /// <param name="primaryKey">is column part of primary key 0 or 1</param>
        /// <param name="identity">is column identity type 0 or 1</param>
        /// <param name="allowNulls">allow nulls 0 or 1</param>
        /// <param name="xml">xml for the column</param>
        public TableDetTreeNode(string nodeText, ObjectType objectType, string typeName, string typeSchema, string length, string scale, string primaryKey, string identity, string allowNulls, string xml) :
            base(nodeText, objectType, typeName, typeSchema, length, scale, xml)
        {
            // The key, null and identity flags are stored exactly as given; per the parameter docs
            // these are the strings "0" or "1".
            this.primaryKey = primaryKey;
            this.allowNulls = allowNulls;
            this.identity = identity;
        }
    }

    /// <summary>
    /// Extends the TreeNode class in visual tree
    /// </summary>
    public class RoutineDetTreeNode : ObjectDetTreeNode
    {
        /// <summary>
        /// the direction for the detail - parameter
        /// </summary>
        public string paramDirection;

        /// <summary>
        ///  Creates a new instance of this class.
        /// </summary>
        public RoutineDetTreeNode(string nodeText, ObjectType objectType, string typeName, string typeSchema, string length, string scale, string paramDirection, string xml) :
            base(nodeText, objectType, typeName, typeSchema, length, scale, xml)
        {
            // Per the RoutineParamProperties docs, the direction is expected to be one of IN, OUT,
            // INOUT or OUT(WIS), but no check is made here.
            this.paramDirection = paramDirection;
        }
    }

    /// <summary>
    /// Extends the ContextMenu class 
    /// </summary>
    public class ExpContextMenu : ContextMenu
    {
        /// <summary>
        /// TreeNode that has been right-clicked
        /// </summary>
        public ExpTreeNode clickedTreeNode;
    }
}
