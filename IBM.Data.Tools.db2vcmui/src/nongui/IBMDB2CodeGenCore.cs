using System;
using System.Text;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using IBM.Data.DB2;
using System.Data;
using System.IO;
using System.Xml;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.db2vcmui.eventargs;
using IBM.Data.Tools.db2vcmui.nongui.utilities;

namespace IBM.Data.Tools.db2vcmui.nongui
{
	/// <summary>
	/// Summary description for IBMDB2CodeGenCore.
	/// </summary>
	[GuidAttribute("31AE98DB-8AB9-4d8f-A69E-CD753D02AC58")]
	public class IBMDB2CodeGenCore
	{
		
		#region Class that must be overridden by the derived class
		/// <summary>
		/// The function that allows one to insert blocks of code into the generated
		/// code.
		/// THIS MUST BE overridden by every subclass
		/// </summary>
		public virtual void TakeCareOfTheComponentTray (IBMVSCodeBridge vsCodeBridge)
		{
		}
		#endregion

		/// <summary>
		/// Command objects behind the data adapter; the property setters below replace null with a
		/// new text-type command.
		/// </summary>
		private DB2Command	m_db2SelectCommand;
		private DB2Command	m_db2InsertCommand;
		private DB2Command	m_db2UpdateCommand;
		private DB2Command	m_db2DeleteCommand;
		private DB2DataAdapter	m_db2DataAdapter;
		protected DB2Connection	m_currentDB2Connection;

	
		public delegate void CodeGenStatusReportEvent(object sender, IBMVSNetEventArgs arg);

		/// <summary>
		/// Invocation lists for the two events below.
		/// </summary>
		private CodeGenStatusReportEvent m_statusNotificationHandlers=null;
		private CodeGenStatusReportEvent m_compTrayAddHandlers=null;
		public event CodeGenStatusReportEvent CodeGenStatusNotificationEvent
		{
			add
			{
				// Add and remove lock on this instance so concurrent subscribers cannot lose each
				// other's handlers.
				lock(this)
				{
					m_statusNotificationHandlers += value;
				}
			}
			remove
			{
				lock(this)
				{
					m_statusNotificationHandlers -= value;
				}
			}
		}
		
		public event CodeGenStatusReportEvent CodeGenCompTrayAddNotificationEvent
		{
			add
			{
				lock (this)
				{
					m_compTrayAddHandlers += value;
				}
			}
			remove
			{
				lock (this)
				{
					m_compTrayAddHandlers -= value;
				}

			}
		}
		
		private IBMDB2CodeGenConnection m_codeGenConnection;
		private Enum		    m_objType;
		private string	    m_name;
		private int		m_numGen;
		private XmlTextWriter m_currentCodeXmlWriter;
		private StringBuilder m_CodeStringBuilder;
		bool m_CodeOutput;
		protected XmlNode m_objDescNode;
		protected XmlNode m_currentTopLevelNode;
		protected bool m_liveObjectGeneration;
		private DbPlatformName m_platFormName = DbPlatformName.DB2_LINUX_UNIX_WINDOWS;

		/// <summary>
		/// THis class is the one that interfaces with the Managers.
		/// What it does is decide which type of object creation it needs to create
		/// and it returns that class to the manager.
		/// The manager then calls the appropriate methods for the class.
		/// </summary>
		/// <param name="topNode"></param>
		/// <returns></returns>
		public static IBMDB2CodeGenCore ClassFactory (XmlNode topNode)
		{
			
			IBMDB2CodeGenCore returnValue;
			// SelectSingleNode returns null when OBJECT_CLASS is missing, so a description without
			// that child throws here instead of falling back to the base class.
			string tmp1 = topNode.SelectSingleNode ("OBJECT_CLASS").InnerText.Trim();
			// Upper-cased so that "table" or " Table " still match the enum name TABLE.
			tmp1 = tmp1.Trim().ToUpper();
			if (tmp1.Equals(CodeGenType.CONNECTION.ToString()))
			{
				returnValue = new IBMDB2CodeGenConnection();
			}
			else if (tmp1.Equals(CodeGenType.TABLE.ToString()))
			{
				returnValue = new IBMDB2CodeGenTable();
			}
			else if (tmp1.Equals(CodeGenType.VIEW.ToString()))
			{
				returnValue = new IBMDB2CodeGenView();
			}
			else if (tmp1.Equals(CodeGenType.COLUMN.ToString()))
			{
				returnValue = new IBMDB2CodeGenColumn();
			}
			else if (tmp1.Equals(CodeGenType.SP.ToString()))
			{
				returnValue = new IBMDB2CodeGenSP ();
			}
			else if (tmp1.Equals(CodeGenType.UDF.ToString()))
			{
				returnValue = new IBMDB2CodeGenUDF ();
			}
			else
			{
				// Any unrecognised class name gets a plain core object, whose generation does
				// nothing but Initialize.
				returnValue = new IBMDB2CodeGenCore ();
			}
			return returnValue;
		}

		public static string CONNECTIONS_BLOCK = "CONNECTION_COLLECTION_CODE";
		public static string TABLES_BLOCK = "TABLE_COLLECTION_CODE";
		public static string COLUMNS_BLOCK = "COLUMN_COLLECTION_CODE";
		public static string VIEWS_BLOCK = "VIEW_COLLECTION_CODE";
		public static string SP_BLOCK = "SP_COLLECTION_CODE";
		public static string UDF_BLOCK = "UDF_COLLECTION_CODE";
		
		public static string	CONNECTION_TOP_LEVEL_NODE_NAME = "CONNECTION_CODE";
		public static string	TABLE_TOP_LEVEL_NODE_NAME = "TABLE_CODE";
		public static string	COLUMN_TOP_LEVEL_NODE_NAME = "COLUMN_CODE";
		public static string	VIEW_TOP_LEVEL_NODE_NAME = "VIEW_CODE";
		/// <summary>
		/// This holds the same text as VIEW_TOP_LEVEL_NODE_NAME, so stored procedure output and
		/// view output open elements with the same name.
		/// </summary>
		public static string    SP_TOP_LEVEL_NODE_NAME = "VIEW_CODE";
		public static string    UDF_TOP_LEVEL_NODE_NAME = "UDF_CODE";

		public static string DB2_DEFAULT_DATA_ADAPTER_NAME = "db2DataAdapter";
		public static string DB2_DEFAULT_CONNECTION_NAME = "db2Connection";
		public static string DEFAULT_SELECT_VAR_NAME = "db2SelectCommand";
		public static string DEFAULT_INSERT_VAR_NAME = "db2InsertCommand";
		public static string DEFAULT_UPDATE_VAR_NAME = "db2UpdateCommand";
		public static string DEFAULT_DELETE_VAR_NAME = "db2DeleteCommand";
		public static string DEFAULT_DATAADAPTER_VAR_NAME = "db2DataAdapter";
		public static string DEFAULT_SP_VAR_NAME = "db2SPCommand";
		
		public static string DEFAULT_SUDF_VAR_NAME = "db2ScalarUDFCommand";
		public static string DEFAULT_TUDF_VAR_NAME = "db2TableUDFCommand";

		/// <summary>
		/// Same as above but for the table name used in the insert statement
		/// </summary>
		protected static string DEFAULT_INSERT_TABLE_NAME = "SYSCAT";
		
		#region ENUM CLASS
		
		public enum CodeGenType
		{
			UNKNOWN,
			CONNECTION,
			TABLE,
			COLUMN,
			VIEW,
			SP,
			UDF
		};
		#endregion
		
		protected static string DEFAULT_SELECT_STATEMENT = "Select * from SYSCAT.PROCEDURES";

		public IBMDB2CodeGenCore()
		{ 
			// default value is true so by this one flag we say we are manually going to interact
			// with the code.
			CodeWriteOut = false;
			CodeGenClassType = CodeGenType.UNKNOWN;
			NumGenID = -1;
			// Live creation is the default, so a new generator builds components unless a caller
			// turns this off.
			LiveObjectCreation = true;
			CodeGenConnectionObj = null;
		}

		/// <summary>
		/// this property controls whether we spit out real managed code while generating it or we just
		/// do live creation of the objects.
		/// if this flag is true which is the default then no actual code is generated by the
		/// Code generator helper code.
		/// </summary>
		/// <returns></returns>
		public bool LiveObjectCreation
		{
			get
			{
				return m_liveObjectGeneration;
			}
			set
			{
				// Turning live creation on also turns code output off, because the two modes
				// exclude each other.
				if (value == true)
				{
					CodeWriteOut = false;
				}

				m_liveObjectGeneration = value;
			}
		}
		/// <summary>
		/// This function is used to add the given object o to the comp tray of the VS
		/// IDE and also in doing so we tell the manager that we already did this piece.
		/// CALLED ONLY IN THE COMPONENT MODE OF THE CODEGEN SYSTEM.
		/// </summary>
		protected void AddToTheCompTrayAndNotifyTheManager (
			IBMVSCodeBridge vsCodeBridge,
			IComponent o, string name)
		{
			// In code mode nothing goes to the tray and the manager hears nothing.
			if (LiveObjectCreation == false)
			{
				return;
			}
			vsCodeBridge.AddToTheComponentTray (o, name);
			ReportBackToTheManager (o, name);
		}
		/// <summary>
		/// This function is used to tell the manager that we added a component or wish
		/// to add a component to the comp tray.
		/// If the 'o' object is null that tells the manager that we REMOVED an object and hence
		/// it has to go down the list of components it already has and remove it.
		/// 
		/// </summary>
		protected void ReportBackToTheManager (IComponent o, string name)
		{
			// Listeners receive the component and its name; a null component is read by the
			// manager as a removal.
			if (m_compTrayAddHandlers != null)
			{
				IBMVSNetEventArgs d = new IBMVSNetEventArgs(o);
				d.StringData = name;

				m_compTrayAddHandlers(this, d);
			}
		}

		public DbPlatformName PlatFormName
		{
			get
			{
				return m_platFormName;
			}
			set
			{
				m_platFormName = value;
			}
		}
		/// <summary>
		/// this controls whether you want the generated code output as pre-formatted
		/// code (at the class level methods) or whether you want the actual code as
		/// the generated output.
		/// The logic only lets it become true when LiveObjectCreation is false.
		/// </summary>
		/// <returns></returns>
		public bool CodeWriteOut
		{
			get
			{
				return m_CodeOutput;
			}
			set
			{
				// CodeWriteOut can only become true after LiveObjectCreation has been set to
				// false; a true value is dropped while live creation is on.
				if (LiveObjectCreation == true)
				{
					value = false; // dont let him play with it
				}
				m_CodeOutput = value;
				if (value == true)
				{
					// Going through the CodeWriter setter with null creates a fresh StringBuilder
					// and XML writer, so earlier output is discarded.
					CodeWriter = null;
				}
			}
		}

		protected virtual string ObjectsXPath
		{
			get
			{
				return "DB2_OBJECT";
			}
		}

		/// <summary>
		/// This function is used to 'reGenerate' code again except this is called
		/// only when the user utilizes the mouse service to do Auto-Image-Recedence
		/// based on the cursor actions
		/// Be very careful when acting on this specific call as it wont abide any logic
		/// on this side. (like not generating duplicate codes) &amp; the CALLER MUST instead
		/// control duplication of methods.
		/// Its only intention is to put that code in the stream again.
		/// This call should only be used when the Mouse Service only calls it
		/// </summary>
		public virtual bool ReGenerateCode (IBMVSCodeBridge vsCodeBridge, XmlNode objDesc)
		{
			return false;
		}

		public virtual string TopLevelNodeName
		{
			get
			{
				// return null because we are not supposed to know what our node type is
				return null;
			}
		}

		public virtual string NodeBlockCodeGen
		{
			get
			{
				// return null because we are not supposed to know what our block type is
				return null;
			}
		}

		public string GeneratedCode
		{
			get
			{
				if (!CodeWriteOut)
				{
					return null;
				}
				// Returns everything the XML writer has flushed into the builder; text still
				// buffered in the writer may not be included yet.
				return CodeWriter.ToString();
			}
		}

		public StringBuilder CodeWriter
		{
			get
			{
				return m_CodeStringBuilder;
			}
			set
			{
				// With output off, the builder is cleared and any value passed in is ignored.
				if (!CodeWriteOut)
				{
					m_CodeStringBuilder = null;
					return;
				}
				m_CodeStringBuilder = value;
				// Each new builder gets its own indented XML writer wrapped around it.
				CodeXmlWriter = setUpTheCodeXmlWriter ();
			}
		}

		private XmlTextWriter setUpTheCodeXmlWriter ()
		{
			if (m_CodeStringBuilder == null)
			{
				m_CodeStringBuilder = new StringBuilder();
			}
			StringWriter newWriter = new StringWriter (m_CodeStringBuilder);
			XmlTextWriter returnWriter = new XmlTextWriter (newWriter);
			returnWriter.Formatting = Formatting.Indented;
			return returnWriter;
		}

		public XmlTextWriter CodeXmlWriter
		{
			get
			{
				return m_currentCodeXmlWriter;
			}
			set
			{
				if (!CodeWriteOut)
				{
					m_currentCodeXmlWriter = null;
					return;
				}					
				// A null writer here means start over: the old builder is dropped and a new
				// builder and writer are created.
				if (value == null)
				{
					m_CodeStringBuilder = null;					
					value = setUpTheCodeXmlWriter ();
				}
				m_currentCodeXmlWriter = value;
			}
		}
		protected virtual void GenAddParamCode(IBMVSCodeBridge vsCodeBridge, XmlNode col, string colName, string commandVarName, 
			string colPref1, string colPref2, string commentTbl, DB2Command command)
		{
			GenAddParamCode (vsCodeBridge, col, colName, commandVarName, 
				colPref1, colPref2, commentTbl, "Input", command);
		}
		private ParameterDirection getParamDir (string pDir)
		{
			// Any string other than the four ParameterDirection names, including differences in
			// case, falls back to Input. A null pDir throws.
			if (pDir.Equals("Input"))
			{
				return ParameterDirection.Input;
			}
			else if (pDir.Equals("Output"))
			{
				return ParameterDirection.Output;
			}
			else if (pDir.Equals("InputOutput"))
			{
				return ParameterDirection.InputOutput;
			}
			else if (pDir.Equals("ReturnValue"))
			{
				return ParameterDirection.ReturnValue;			
			}
			else
			{
				return ParameterDirection.Input;			
			}
		}
		/// <summary>
		/// Function to create a parameter and add it to the given commands
		/// </summary>
		/// <param name="col"></param>
		/// <param name="colName"></param>
		protected virtual void GenAddParamCode (IBMVSCodeBridge vsCodeBridge, XmlNode col, string colName, string commandVarName, 
			string colPref1, string colPref2, string commentTbl, 
			string pDir,
			DB2Command command)
		{
			string precisionStr = null;
			string typeName = 
				col.SelectSingleNode ("TYPENAME").InnerText;
			// Length and scale come back as strings; the live branch parses them with int.Parse,
			// so a non-numeric value throws there.
			string strLen = Utilities.GetChildNodeToInt (col, "LENGTH");
			string strScale = Utilities.GetChildNodeToInt (col, "SCALE");
			string nulls = Utilities.GetChildNodeToString (col, "NULLS");
			// Only "Y" means nullable. Any other NULLS value means not nullable, and a missing
			// node means nullable.
			string lsNulls = true.ToString(); // by default assume nullable
			if (nulls != null)
			{
				if (nulls.Equals("Y"))
				{
					lsNulls = true.ToString();
				}
				else
				{
					lsNulls = false.ToString();
				}
			}

			// For DECIMAL and FLOAT the LENGTH value becomes the precision, and the size is passed
			// as 0. For example, LENGTH 10 and SCALE 2 give size 0, precision 10, scale 2. For
			// other types the precision is 0 and the size is the length.
			if (typeName.Equals(IBMDB2DataType.SQL_TYPE_DECIMAL) ||
				typeName.Equals(IBMDB2DataType.SQL_TYPE_FLOAT))
			{
				precisionStr = strLen;
				strLen = "0";
			}
			else
			{
				precisionStr = "0";
			}

			string completeName = colPref1 + colName + colPref2;
			if (LiveObjectCreation == true)
			{
				DataRowVersion dRSVersion = DataRowVersion.Current;
				// The "Original_" prefix marks a parameter that binds to the row's original
				// values, as used in WHERE clauses for update and delete. Any other prefix binds
				// to current values.
				if ((colPref1 != null)&&(colPref1.Equals("Original_")))
				{
					dRSVersion = DataRowVersion.Original;
				}
				DB2Type db2Type = IBMDB2DataType.GetIBMDataDB2EquivalentDtypeEnum (typeName);						
				// The (Byte) casts are unchecked, so precision or scale above 255 wraps around.
				// For example, 300 becomes 44.
				DB2Parameter parameter = new DB2Parameter (completeName, 
					db2Type, 
					int.Parse(strLen), getParamDir(pDir), 
					bool.Parse(lsNulls), 
					(Byte)int.Parse(precisionStr), 
					(Byte)int.Parse(strScale),
					colName, 
					dRSVersion, null);
				command.Parameters.Add (parameter);				
			}
			else
			
			{
				// Code generation: build the parameter nodes for a new DB2Parameter
				// and add it to the command's Parameters collection.
				string tmpName = colPref1 + colName + colPref2;
				string dB2StrVal = IBMDB2DataType.GetIBMDataDB2EquivalentDtype(typeName);
				string rowVersion = "DataRowVersion.Current";
				if ((colPref1 != null)&&(colPref1.Equals("Original_")))
				{
					rowVersion = "DataRowVersion.Original";
				}
				// The ten argument nodes must stay in the same order as the DB2Parameter
				// constructor arguments used in the live branch above.
				XmlNode[] paramNodes = new XmlNode[10];
				paramNodes[0] = vsCodeBridge.CreateASimpleParameterNode (tmpName, IBMVSCodeBridge.EXP_STR_CODE_TYPE, null);
				paramNodes[1] = vsCodeBridge.CreateASimpleParameterNode (dB2StrVal, IBMVSCodeBridge.EXP_TYPE_REF_CODE_TYPE, null);
				paramNodes[2] = vsCodeBridge.CreateASimpleParameterNode (strLen, IBMVSCodeBridge.EXP_INT_CODE_TYPE, null);
				paramNodes[3] = vsCodeBridge.CreateASimpleParameterNode ("ParameterDirection." + pDir, IBMVSCodeBridge.EXP_VAR_REF_CODE_TYPE, null);
				paramNodes[4] = vsCodeBridge.CreateASimpleParameterNode (lsNulls, IBMVSCodeBridge.EXP_BOOL_CODE_TYPE, null);
				paramNodes[5] = vsCodeBridge.CreateASimpleParameterNode (precisionStr, IBMVSCodeBridge.EXP_INT_CODE_TYPE, "System.Byte");
				paramNodes[6] = vsCodeBridge.CreateASimpleParameterNode (strScale, IBMVSCodeBridge.EXP_INT_CODE_TYPE, "System.Byte");
				paramNodes[7] = vsCodeBridge.CreateASimpleParameterNode (colName, IBMVSCodeBridge.EXP_STR_CODE_TYPE, null);
				paramNodes[8] = vsCodeBridge.CreateASimpleParameterNode (rowVersion, IBMVSCodeBridge.EXP_VAR_REF_CODE_TYPE, null);
				paramNodes[9] = vsCodeBridge.CreateASimpleParameterNode (vsCodeBridge.GetNullLiteral (), IBMVSCodeBridge.EXP_USER_CODE, null);

				// The code emitted is command.Parameters.Add(new DB2Parameter(...)) with the ten
				// arguments above.
				XmlNode[] initParams = new XmlNode[1];
				initParams[0] = vsCodeBridge.CreateAnInitilizerParamNode ("IBM.Data.DB2.DB2Parameter", null, paramNodes, null);
				vsCodeBridge.AddFuncCallStmnt (vsCodeBridge.LocalVarPrefix + commandVarName,
					vsCodeBridge.GetterName ("Parameters") + ".Add", commentTbl, initParams);
			}
		}
		protected virtual void Initialize (IBMVSCodeBridge vsCodeBridge, XmlNode objDesc)
		{
			ObjectDescription = objDesc;
			Name = DefaultFixedName;

			// Null tells the connection subclass to read the value from the DATACONN node of
			// the description set just above.
			ConnectionString = null;
			DBConnectionName = null;
			// Live mode needs only the name and the connection properties. The code writer, the
			// bridge setup and the block element are code-mode only.
			if (LiveObjectCreation == true)
			{
				return;
			}			
			vsCodeBridge.CodeWriteOut = CodeWriteOut;
			vsCodeBridge.Initialize ();
			// Passing null here starts a new builder and writer, provided CodeWriteOut is true.
			CodeXmlWriter = null;
			if (CodeGenConnectionObj != null)
			{
				CodeGenConnectionObj.CodeWriteOut = CodeWriteOut;
				CodeGenConnectionObj.CodeXmlWriter = CodeXmlWriter;
				// The connection's code is emitted first so that commands can refer to it. The
				// bridge is then re-initialised so this object's own statements start clean.
				CodeGenConnectionObj.ReGenerateCode (vsCodeBridge, objDesc);
				vsCodeBridge.Initialize ();
			}
			// The unique ID is counted from "db2" plus the default name and is stored in m_numGen.
			// It is then lowered by one because InternalVarInitializer adds one before building
			// the name.
			Name = vsCodeBridge.CreateAUniqueID ("db2", DefaultFixedName, out m_numGen);
			vsCodeBridge.CodeXmlWriter = CodeXmlWriter;
			// Opens the collection block element; subclasses must close it with WriteEndElement.
			WriteStartElement (NodeBlockCodeGen);
			NumGenID = NumGenID - 1;
		}

		public XmlNode ObjectDescription
		{
			get
			{
				return m_objDescNode;
			}
			set
			{
				m_objDescNode = value;
			}
		}

		protected Enum NotifyTheClient(Enum status, string msg, XmlNode objDocNode)
		{
			if (m_statusNotificationHandlers == null)
			{
				return status;
			}
			IBMVSNetEventArgs args = new IBMVSNetEventArgs(status);
			args.EventDataArguments = new Object[2];
			args.EventDataArguments[0] = msg;
			args.EventDataArguments[1] = objDocNode;
			m_statusNotificationHandlers (this, args);
			return status;
		}
		/// <summary>
		/// The connection string to be used by the Helper code generation
		/// COULD BE NULL because if it is not set the attributes in the underlying
		/// ObjectDescription is checked
		/// The connection string could be the Connection code or the DataAdapterCode
		/// it doesn't matter
		/// </summary>
		public virtual string ConnectionString
		{
			get
			{
				return null;
			}
			set
			{

			}
		}
		/// <summary>
		/// This is the connection name used to construct the completed DB2Connection
		/// </summary>
		public virtual string DBConnectionName
		{
			get
			{
				if (CodeGenConnectionObj != null)
				{
					return CodeGenConnectionObj.DBConnectionName;
				}
				return null;
			}
			set
			{
				if (CodeGenConnectionObj != null)
				{
					CodeGenConnectionObj.DBConnectionName = value;
				}
			}
		}

		/// <summary>
		/// This is the connection object that the current object contains
		/// try not to MODIFY it. (I know you cannot stop it)
		/// </summary>
		public IBMDB2CodeGenConnection CodeGenConnectionObj
		{
			get
			{
				return m_codeGenConnection;
			}
			set
			{
				m_codeGenConnection = value;
			}
		}
		public virtual string DefaultFixedName
		{
			get
			{
				return DB2_DEFAULT_DATA_ADAPTER_NAME;
			}
		}

		public virtual int NumGenID
		{
			get
			{
				return m_numGen;
			}
			set
			{
				m_numGen = value;
			}
		}

		public virtual void DoGenerateCode (IBMVSCodeBridge vsCodeBridge, XmlNode objDesc)
		{
			Initialize (vsCodeBridge, objDesc);
		}

		public virtual Enum CodeGenClassType
		{
			get
			{
				return m_objType;
			}

			set
			{
				m_objType = value;
			}
		}

		public virtual string Name
		{
			get
			{
				return m_name;
			}
			set
			{
				m_name = value;
			}
		}

		protected void WriteStartElement(string nodeName)
		{
			// These writers check the field, not the property, and do nothing while code output is
			// off.
			if (! m_CodeOutput)return;
			CodeXmlWriter.WriteStartElement(nodeName);
		}
		protected void WriteEndElement()
		{
			if (! m_CodeOutput)return;
			CodeXmlWriter.WriteEndElement ();
		}

		protected void WriteElementString(string node, string val)
		{
			if (! m_CodeOutput)return;
			CodeXmlWriter.WriteElementString(node, val);
		}

		protected void WriteCDataElement (string data)
		{
			if (! m_CodeOutput)return;
			CodeXmlWriter.WriteCData (data);
		}

		protected virtual void InternalVarInitializer (IBMVSCodeBridge vsCodeBridge)
		{
			if (LiveObjectCreation == true)
			{
				return;
			}

			vsCodeBridge.CodeTreeModel = null;

			if (CodeWriteOut) vsCodeBridge.CodeXmlWriter = CodeXmlWriter;

			// Each call produces the next name in sequence. For example, with NumGenID at 2 and
			// the default name db2DataAdapter, the name becomes db2DataAdapter3.
			NumGenID = NumGenID + 1;
			Name = DefaultFixedName + (NumGenID).ToString();
		}
		protected virtual string GetAComment (string msgId, string arg1, string arg2, string arg3)
		{
			string[]    msgStr;
			string retVal;
			
			msgStr = new string[] {arg1, arg2, arg3};
			retVal = CNLS.loadString (msgId, msgStr);
			return retVal;
		}

		protected virtual  DB2Command	DB2SelectCmnd
		{
			get
			{
				return m_db2SelectCommand;
			}
			set
			{
				// A null value gets a new empty command, so the field is never null after the
				// setter runs. The same applies to the other three command setters.
				if (value == null)
				{
					value = new DB2Command ();
				}				
				m_db2SelectCommand = value;
				m_db2SelectCommand.CommandType = CommandType.Text;
			}
		}


		protected virtual  DB2DataAdapter DB2DataAdapterCmnd
		{
			get
			{
				return m_db2DataAdapter;
			}
			set
			{
				// Null resets all four commands to new empty ones before they are attached. A
				// non-null adapter instead receives the commands that already exist.
				if (value == null)
				{
					value = new DB2DataAdapter ();
					DB2SelectCmnd = null;
					DB2InsertCmnd = null;
					DB2DeleteCmnd = null;
					DB2UpdateCmnd = null;
					m_db2DataAdapter = value;
					setDb2DataAdapterCommands ();
				}
				else
				{
					m_db2DataAdapter = value;
					setDb2DataAdapterCommands ();
				}
		
			}
		}
		private void setDb2DataAdapterCommands ()
		{
			m_db2DataAdapter.SelectCommand= DB2SelectCmnd;
			m_db2DataAdapter.InsertCommand = DB2InsertCmnd;
			m_db2DataAdapter.UpdateCommand = DB2UpdateCmnd;
			m_db2DataAdapter.DeleteCommand = DB2DeleteCmnd;
		}

		protected virtual  DB2Command	DB2DeleteCmnd
		{
			get
			{
				return m_db2DeleteCommand;
			}
			set
			{
				if (value == null)
				{
					value = new DB2Command ();
				}				
				m_db2DeleteCommand = value;
				m_db2DeleteCommand.CommandType = CommandType.Text;
			}
		}

		protected virtual DB2Command DB2UpdateCmnd
		{
			get
			{
				return m_db2UpdateCommand;
			}
			set
			{
				if (value == null)
				{
					value = new DB2Command ();
				}				
				m_db2UpdateCommand = value;
				m_db2UpdateCommand.CommandType = CommandType.Text;
			}
		}

		protected virtual DB2Command DB2InsertCmnd
		{
			get
			{
				return m_db2InsertCommand;
			}
			set
			{
				if (value == null)
				{
					value = new DB2Command ();
				}				
				m_db2InsertCommand = value;
				m_db2InsertCommand.CommandType = CommandType.Text;
			}
		}
		#region functions that pertain to adding a DB2Connection to the current project
		/* 
		 * 
		 * The functions are replicated because we could have other Managers that Connect to 
		 * Diff Database Types so in that case we will not know what the Manager is.
		 * We only know that it will be Database specific. Therefore we have it all contained in
		 * here and the user could decide if they want to call this or not and he could then Extend the
		 * class to Cater to Database specific needs.
		 */

		/// <summary>
		/// This function compares the connection strings of DB2 connections by
		/// parsing the same and seeing if they are the same or not.
		/// NOTE
		/// The connections must be VALID connections for them to even be considered.
		/// So Part of the "VALUE" is that it runs "HARD" on the connections and tells the
		/// user if they are equal. (If they are valid connections)
		/// </summary>
		/// <param name="conn1"></param>
		/// <param name="conn2"></param>
		/// <returns></returns>
		public static bool Compare2DB2Connections (DB2Connection conn1, DB2Connection conn2)
		{

			if (conn1 == null || conn2 == null) return false;
			// Two null strings or two empty strings count as equal. If only one string is null,
			// the Length check on the first line throws before the null checks below are reached.
			if ((conn1.ConnectionString == null && conn2.ConnectionString == null) ||
				(conn1.ConnectionString.Length == 0 && conn2.ConnectionString.Length == 0))
			{
				return true;
			}
			if (conn1.ConnectionString == null || conn2.ConnectionString == null)
			{
				return false;
			}
			string userid1, userid2;
			string database1, database2;
			string password1, password2;
			Utilities.ParseTheConnectionString (conn1.ConnectionString,
				out userid1, out database1, out password1);

			Utilities.ParseTheConnectionString (conn2.ConnectionString,
				out userid2, out database2, out password2);

			// Only user id and database are compared; the password does not decide equality. If
			// the parser returns a null user id or database, Equals throws here.
			if (userid1.Equals(userid2) && database1.Equals(database2))
			{
				return true;
			}			
			return false;
		}
		/// <summary>
		/// This function compares a component to see if it matches what we are looking for
		/// </summary>
		/// <param name="c">The component being tested</param>
		/// <returns></returns>
		private bool areDB2ConnectionsTheSame (IComponent c)
		{
			try
			{
				// Any cast failure or missing Site counts as no match, not as an error.
				DB2Connection recConn = (DB2Connection)c.Site.Component;
				return Compare2DB2Connections (m_currentDB2Connection, recConn);
			}
			catch(Exception)
			{
				return false;
			}
		}
		/// <summary>
		/// This function creates the connection object
		///  USED JUST BEFORE ADDING TO THE COMP TRAY OF THE IDE
		/// </summary>
		/// <param name="brandNew">returns whether this object is BRAND NEW or already camped out on the IDE</param>

		private DB2Connection DB2ManagerConnectionInstanceCreator(IBMVSCodeBridge vsCodeBridge, out bool brandNew)
		{
			brandNew = false;
			if (vsCodeBridge == null)
				return null;

			m_currentDB2Connection = new DB2Connection ();
			
			try
			{
				// A connection string the provider rejects leaves the connection with no string;
				// it is still looked up and can still be added to the tray.
				m_currentDB2Connection.ConnectionString = ConnectionString ;
			}
			catch (Exception)
			{
				// an invalid connection string is ignored; the connection is still used
			}
			IComponent dc1 = vsCodeBridge.ComponentExistsOnTheComponentTray
				(m_currentDB2Connection.GetType(),
				new IBMVSCodeBridge.ComponentComparer (areDB2ConnectionsTheSame));

			if (dc1 == null)
			{
				brandNew = true;
				return m_currentDB2Connection;
			}

			// A connection already on the tray with the same user and database is reused, so the
			// form keeps one connection per target.
			m_currentDB2Connection = (DB2Connection)dc1;			
			return m_currentDB2Connection;
		}
		/// <summary>
		/// Call this method when you are receiving either the Refresh Query from vsCpnnect or
		/// you are creating a DataAdapter Mamnager
		/// </summary>
		/// <returns>The newly created or reused DB2Connection Object</returns>
		public DB2Connection AddTheConnectionToTheComponentTray (IBMVSCodeBridge vsCodeBridge)
		{
			bool brandNew;
			DB2Connection conn = DB2ManagerConnectionInstanceCreator (vsCodeBridge, out brandNew);
			if (brandNew == true)
				AddToTheCompTrayAndNotifyTheManager (vsCodeBridge, conn, DB2_DEFAULT_CONNECTION_NAME);
			return conn;
		}
		#endregion
	}
}
