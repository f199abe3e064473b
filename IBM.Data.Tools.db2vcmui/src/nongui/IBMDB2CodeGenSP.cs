/*
 * Builds DB2 stored-procedure commands from the procedure nodes of the cached connection
 * description. For each node, DoGenerateCode points m_currentTopLevelNode at it and resets
 * per-procedure state, so ProcName and db2Command are rebuilt from that node. In simulated mode it
 * then writes XML plus generated declaration, initializer, parameter and setter code. In live mode
 * it adds parameters to a real DB2Command and places that command on the component tray. ProcName,
 * SPUDFCommandtext, CommandType and MessageNameID are virtual, so a derived generator can override
 * them.
 */
using System;
using System.Xml;
using IBM.Data.DB2;
using System.Data;
using IBM.Data.Tools.db2vcxml;

namespace IBM.Data.Tools.db2vcmui.nongui
{
	/// <summary>
	/// Generates a DB2Command for each stored procedure found under the DATACONN node. It emits
	/// either setup code or a live component for the component tray.
	/// </summary>
	public class IBMDB2CodeGenSP : IBMDB2CodeGenCore
	{
		private string m_procName;
		private DB2Command m_db2Command;
		/// <summary>
		/// Comma-separated names of the named parameters, rebuilt by GenerateTheProcParameters;
		/// null when no node has a PARMNAME.
		/// </summary>
		protected string m_paramList;
		public IBMDB2CodeGenSP()
		{
			CodeGenClassType = CodeGenType.SP;
		}

		public override string NodeBlockCodeGen
		{
			get
			{
				return IBMDB2CodeGenCore.SP_BLOCK;
			}
		}
        /// <summary>
        /// Read from the shared connection object; the setter discards its value.
        /// </summary>
        public override string ConnectionString
        {
            get
            {
                return CodeGenConnectionObj.ConnectionString;
            }
            set
            {
            }
        }
		public override string DBConnectionName
		{
			get
			{
				return CodeGenConnectionObj != null ? CodeGenConnectionObj.DBConnectionName : null;
			}
			set
			{
			}
		}
		/// <summary>
		/// Assigning null creates a new DB2Command; any other value is ignored, so the field can
		/// only be replaced by a fresh command.
		/// </summary>
		protected DB2Command db2Command
		{
			get
			{
				return m_db2Command;
			}
			set
			{
				if (value == null)
					m_db2Command = new DB2Command();
			}
		}
		public override string TopLevelNodeName
		{
			get
			{
				return IBMDB2CodeGenCore.SP_TOP_LEVEL_NODE_NAME;
			}
		}
		protected override string ObjectsXPath
		{
			get
			{
				return CacheElem.DATACONN + "/" + ObjectType.PROCEDURE + "S/" + ObjectType.PROCEDURE;
			}
		}
		public override string DefaultFixedName
		{
			get
			{
				return IBMDB2CodeGenCore.DEFAULT_SP_VAR_NAME;
			}
		}
		protected virtual void WriteTheXMLElementHeader()
		{
			WriteStartElement(TopLevelNodeName);
			WriteElementString("SPNAME", ProcName);

		}
		protected virtual string ProcName
		{
			get
			{
				return m_procName;
			}
			set
			{
				// Null means build the name from the current node's PROCSCHEMA and PROCNAME, with
				// the schema trimmed: "ADMIN   " and "GETPAY" give ADMIN and GETPAY joined by a
				// dot.
				if (value == null)
				{
					// Informix names are joined as they are; on other platforms each part goes
					// through getQuotedNameForObject.
					if (PlatFormName.Equals(DbPlatformName.INFORMIX))
					{
						value = utilities.Utilities.GetChildNodeToString(m_currentTopLevelNode, "PROCSCHEMA").Trim()
								+ "." + utilities.Utilities.GetChildNodeToString(m_currentTopLevelNode, "PROCNAME");
					}
					else
						value = utilities.Utilities.getQuotedNameForObject(utilities.Utilities.GetChildNodeToString(m_currentTopLevelNode, "PROCSCHEMA").Trim()) + "." +
								utilities.Utilities.getQuotedNameForObject(utilities.Utilities.GetChildNodeToString(m_currentTopLevelNode, "PROCNAME"));
				}
				m_procName = value;
			}
		}
		/// <summary>
		/// Must run after m_currentTopLevelNode is set, because a null ProcName reads from that
		/// node. Setting db2Command to null gives each procedure its own command object.
		/// </summary>
		override protected void InternalVarInitializer(IBMVSCodeBridge vsCodeBridge)
		{
			base.InternalVarInitializer(vsCodeBridge);
			ProcName = null;
			db2Command = null;
		}
		protected virtual string SPCommandVarName
		{
			get
			{
				// The numeric suffix keeps variable names apart; for example, NumGenID 2 appends
				// "2" to the default name.
				return IBMDB2CodeGenCore.DEFAULT_SP_VAR_NAME + NumGenID.ToString();
			}
		}
		protected virtual string MessageNameID { get { return "CODEGEN_STORED_PROC"; } }
		protected virtual void GenerateTheProcParameters(IBMVSCodeBridge vsCodeBridge, XmlNodeList columnNodes)
		{
			m_paramList = null;
			foreach (XmlNode parameterNode in columnNodes)
			{
				string paramName = utilities.Utilities.GetChildNodeToString(parameterNode, "PARMNAME");
                string parmType = utilities.Utilities.GetChildNodeToString(parameterNode, "ROWTYPE");
				// A node without PARMNAME is treated as the return value and left out of
				// m_paramList.
				string pdir = ParameterDirection.ReturnValue.ToString();
				if (paramName != null)
				{
					pdir = ParameterDirection.Input.ToString();
					string parmMode = utilities.Utilities.GetChildNodeToString(parameterNode, "PARM_MODE");
					if (parmMode != null)
					{
						// Anything other than OUT or IN, such as INOUT, becomes InputOutput; a
						// missing PARM_MODE stays Input.
						if (parmMode.Trim().ToUpper().Equals("OUT"))
							pdir = ParameterDirection.Output.ToString();
						else if (parmMode.Trim().ToUpper().Equals("IN"))
							pdir = ParameterDirection.Input.ToString();
						else
							pdir = ParameterDirection.InputOutput.ToString();
					}
					m_paramList = m_paramList + paramName + ", ";
				}
				// Runs for every node, named or not, in both modes, so db2Command receives its
				// parameters in node order.
				GenAddParamCode(vsCodeBridge, parameterNode, paramName, SPCommandVarName, null, null, null, pdir, db2Command);
			}
			if (m_paramList != null)
			{
				// Drops the trailing ", ", e.g. "A, B, " becomes "A, B".
				m_paramList = m_paramList.Substring(0, m_paramList.Length - 2);
			}
		}
		private void _DoGenerateSimulatedCode(IBMVSCodeBridge vsCodeBridge, XmlNodeList columnNodes)
		{
			// Emits the declaration, the initializer, the parameters and then the CommandText,
			// Connection and CommandType setters, in that order: the UDF's text is built from the
			// parameter list.
			string commt = "\r\n" + GetAComment("CODEGEN_SETUP_VARIABLES_SP", CNLS.loadString(MessageNameID), SPCommandVarName, DBConnectionName);
			vsCodeBridge.AddVariableDeclStmnt(SPCommandVarName, "IBM.Data.DB2.DB2Command", commt, EnvDTE.vsCMAccess.vsCMAccessPrivate.ToString());
			commt = "\r\n" + GetAComment("CODEGEN_INITIALIZERS_SP", CNLS.loadString(MessageNameID), SPCommandVarName, DBConnectionName);
			vsCodeBridge.AddInitializerStatement(vsCodeBridge.LocalVarPrefix + SPCommandVarName, "IBM.Data.DB2.DB2Command", commt, null);
			GenerateTheProcParameters(vsCodeBridge, columnNodes);
			string[] param1 = new String[]{SPUDFCommandtext, IBMVSCodeBridge.IBMVSAssignType.EXPRESSION.ToString()};
			string[] param2 = new String[]{vsCodeBridge.LocalVarPrefix + CodeGenConnectionObj.Name, IBMVSCodeBridge.IBMVSAssignType.VAR_REFERENCE.ToString()};
			string[] param3 = new String[]{"System.Data.CommandType." + CommandType,IBMVSCodeBridge.IBMVSAssignType.VAR_REFERENCE.ToString()};
			vsCodeBridge.AddSetterStatement(vsCodeBridge.LocalVarPrefix + SPCommandVarName, "CommandText", null, param1, IBMVSCodeBridge.IBMVSAssignType.EXPRESSION.ToString());
			vsCodeBridge.AddSetterStatement(vsCodeBridge.LocalVarPrefix + SPCommandVarName, "Connection", null, param2, IBMVSCodeBridge.IBMVSAssignType.VAR_REFERENCE.ToString());
			vsCodeBridge.AddSetterStatement(vsCodeBridge.LocalVarPrefix + SPCommandVarName, "CommandType", null, param3, IBMVSCodeBridge.IBMVSAssignType.VAR_REFERENCE.ToString());
		}
		public override void DoGenerateCode(IBMVSCodeBridge vsCodeBridge, XmlNode objDesc)
		{
			Initialize(vsCodeBridge, objDesc);
			XmlNodeList topLevelNodes = m_objDescNode.SelectNodes(ObjectsXPath);
			foreach (XmlNode nd in topLevelNodes)
			{
				// Set before InternalVarInitializer because ProcName is derived from this node.
				m_currentTopLevelNode = nd;
				Name = DefaultFixedName;
				InternalVarInitializer(vsCodeBridge);
				string procName = ProcName;
				XmlNodeList columnNodes = m_currentTopLevelNode.SelectNodes("COLUMNS/COLUMN");
				// Simulated mode emits text and then runs the code generator. Live mode only fills
				// the DB2Command's parameters, and the tray step below finishes the command.
				if (!LiveObjectCreation)
				{
					WriteTheXMLElementHeader();
					_DoGenerateSimulatedCode(vsCodeBridge, columnNodes);
					vsCodeBridge.CodeGenerator();
				}
				else
					GenerateTheProcParameters(vsCodeBridge, columnNodes);
				WriteEndElement();
				TakeCareOfTheComponentTray(vsCodeBridge);
			}
			WriteEndElement();
		}
		protected virtual CommandType CommandType
		{
			get
			{
				return CommandType.StoredProcedure;
			}
		}
		public override void TakeCareOfTheComponentTray(IBMVSCodeBridge vsCodeBridge)
		{
			if (!LiveObjectCreation)
				return;
			// The command gets its text, connection and type only after DoGenerateCode has added
			// its parameters, and is then handed to the tray.
			IBM.Data.DB2.DB2Connection tConned = AddTheConnectionToTheComponentTray(vsCodeBridge);
			db2Command.CommandText = SPUDFCommandtext;
			db2Command.Connection = tConned;
			db2Command.CommandType = CommandType;
			AddToTheCompTrayAndNotifyTheManager(vsCodeBridge, db2Command, DefaultFixedName);
			
		}
		protected virtual string SPUDFCommandtext
		{
			get
			{
				// The command text is the procedure name, quoted where the platform needs it.
				return ProcName;
			}
		}
	}
}
