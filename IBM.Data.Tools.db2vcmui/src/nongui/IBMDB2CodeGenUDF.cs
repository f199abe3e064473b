/*
 * Reuses the stored-procedure generator's flow for user-defined functions. Per function node,
 * InternalVarInitializer rebuilds ProcName from FUNCSCHEMA and FUNCNAME. GenerateTheProcParameters
 * then fills m_paramList and m_selectCols, and SPUDFCommandtext turns them into the command text
 * used by both the emitted setter code and the live tray command. The TYPE child of the current
 * node decides the variable name, which rows become parameters and the SQL shape. Because the text
 * depends on the lists, it must be read only after parameters are generated.
 */
using System;
using System.Xml;
using System.Data;
using IBM.Data.Tools.db2vcxml;

namespace IBM.Data.Tools.db2vcmui.nongui
{
	/// <summary>
	/// Treats user-defined functions as command text. Scalar functions (TYPE S) use VALUES or
	/// SELECT, and table functions use SELECT FROM TABLE().
	/// </summary>
	public class IBMDB2CodeGenUDF : IBMDB2CodeGenSP
	{
		private string m_funcName;
		/// <summary>
		/// Built from the names of R rows of table functions. It becomes "*" for a table function
		/// with no such row, and stays null for other function types.
		/// </summary>
		private string m_selectCols;
		public IBMDB2CodeGenUDF()
		{
			CodeGenClassType = CodeGenType.UDF;
		}
		protected override CommandType CommandType
		{
			get
			{
				// The current node must have a TYPE child, because SelectSingleNode returns null
				// when it is absent and reading InnerText would then throw.
				string type = m_currentTopLevelNode.SelectSingleNode("TYPE").InnerText;
				// Both branches return Text, so the function type does not change the command
				// type.
				if (type != null && type.Trim().ToUpper().Equals("S"))
					return CommandType.Text;
				return CommandType.Text;
			}
		}
		public override string NodeBlockCodeGen
		{
			get
			{
				return IBMDB2CodeGenCore.UDF_BLOCK;
			}
		}
		public override string TopLevelNodeName
		{
			get
			{
				return IBMDB2CodeGenCore.UDF_TOP_LEVEL_NODE_NAME;
			}
		}
		protected override string ObjectsXPath
		{
			get
			{
				return CacheElem.DATACONN + "/" + ObjectType.FUNCTION + "S/" + ObjectType.FUNCTION;
			}
		}	
		public override string DefaultFixedName
		{
			get
			{
				// Falls back to the scalar name when no node is current.
				if (m_currentTopLevelNode == null)
					return IBMDB2CodeGenCore.DEFAULT_SUDF_VAR_NAME;
				// Any TYPE other than S, including T, selects the table-function variable name.
				string type = m_currentTopLevelNode.SelectSingleNode("TYPE").InnerText;
				if (type != null && type.Trim().ToUpper().Equals("S"))
					return IBMDB2CodeGenCore.DEFAULT_SUDF_VAR_NAME;
				return IBMDB2CodeGenCore.DEFAULT_TUDF_VAR_NAME;
			}
		}		
		protected override void WriteTheXMLElementHeader()
		{
			WriteStartElement(TopLevelNodeName);
			WriteElementString("UDFNAME", ProcName);
		}
		protected override string MessageNameID
		{
			get
			{
				return "CODEGEN_UDF_PROC";
			}
		}
		protected override string SPCommandVarName
		{
			get
			{
				// Because the prefix comes from DefaultFixedName, scalar and table function
				// variables get different names, each followed by the NumGenID suffix.
				return DefaultFixedName + NumGenID.ToString();
			}
		}
		protected override string ProcName
		{
			get
			{
				return m_funcName;
			}
			set
			{
				if (value == null)
				{
					// Unlike the procedure name, both parts are quoted on every platform, Informix
					// included. Only FUNCSCHEMA is trimmed.
					value = utilities.Utilities.getQuotedNameForObject( utilities.Utilities.GetChildNodeToString(m_currentTopLevelNode, "FUNCSCHEMA").Trim()) + "." +
						utilities.Utilities.getQuotedNameForObject(utilities.Utilities.GetChildNodeToString(m_currentTopLevelNode, "FUNCNAME"));
				}
				m_funcName = value;
			}	
		}
		protected override void GenerateTheProcParameters(IBMVSCodeBridge vsCodeBridge, XmlNodeList columnNodes)
		{
			m_paramList = null;
			m_selectCols = null;
			string type = m_currentTopLevelNode.SelectSingleNode("TYPE").InnerText;
			// The counter advances only when a name is generated. For example, unnamed, named and
			// unnamed P rows give DB2_udf_P_1 and DB2_udf_P_2.
			int noParmNamecnt = 1;
			foreach (XmlNode parameterNode in columnNodes)
			{
				IBMDB2Param parameterDetails = new IBMDB2Param(parameterNode);
				string dt = parameterDetails.GetDataTypeFormalDesc(true, false);
				string pdir = ParameterDirection.ReturnValue.ToString();
				string paramName = utilities.Utilities.GetChildNodeToString(parameterNode, "PARMNAME");
                string parmType = utilities.Utilities.GetChildNodeToString(parameterNode, "ROWTYPE");
				// Unnamed P rows of non-table functions get generated names DB2_udf_P_1,
				// DB2_udf_P_2, and so on.
				if (paramName == null && type != null && !type.Trim().ToUpper().Equals("T") &&
					parmType != null && parmType.Trim().ToUpper().Equals("P"))
				{
					paramName = "DB2_udf_P_" + noParmNamecnt++;
				}
				// Only P rows add a parameter and a placeholder. Unlike the procedure generator,
				// rows of other kinds, such as a return value, never reach GenAddParamCode.
				if (paramName != null)
				{
					if (parmType != null && parmType.Trim().ToUpper().Equals("P"))
					{
						pdir = ParameterDirection.Input.ToString();
						string parmMode = utilities.Utilities.GetChildNodeToString(parameterNode, "PARM_MODE");
						if (parmMode != null)
						{
							if (parmMode.Trim().ToUpper().Equals("OUT"))
								pdir = ParameterDirection.Output.ToString();
							else if (parmMode.Trim().ToUpper().Equals("IN"))
								pdir = ParameterDirection.Input.ToString();
							else
								pdir = ParameterDirection.InputOutput.ToString();
						}
						// Each input is written as a cast placeholder. For example, two parameters
						// produce "CAST(? as INTEGER), CAST(? as VARCHAR(10))".
						m_paramList = m_paramList + "CAST(? as " + dt + "), ";

						GenAddParamCode(vsCodeBridge, parameterNode, paramName, SPCommandVarName, null,
							null,
							null, pdir, db2Command);
					}
					else if (type != null && type.Trim().ToUpper().Equals("T") &&
						parmType != null && parmType.Trim().ToUpper().Equals("R"))
					{
						m_selectCols = m_selectCols + paramName + ", ";
					}
				}
			}
			if (m_paramList != null)
			{
				m_paramList = m_paramList.Substring(0, m_paramList.Length - 2);
			}
			// For example, "C1, C2, " becomes "C1, C2".
			if (m_selectCols != null)
			{
				m_selectCols = m_selectCols.Substring(0, m_selectCols.Length - 2);
			}
			else if (type != null && type.Trim().ToUpper().Equals("T"))
				m_selectCols= "*";
		}		
		protected override string SPUDFCommandtext
		{
			get
			{
				// For a scalar function with one INTEGER input on a non-Informix platform, the
				// text is "VALUES (name(CAST(? as INTEGER)))". A table function gives "SELECT *
				// FROM TABLE(name(CAST(? as INTEGER))) AS T".
				string type = m_currentTopLevelNode.SelectSingleNode("TYPE").InnerText;
				// A null m_paramList concatenates as empty, which gives "()" for functions with no
				// parameters.
				if (type != null && type.Trim().ToUpper().Equals("S"))
					return (PlatFormName.Equals(DbPlatformName.INFORMIX)) ?
					@"SELECT " + ProcName + @"(" + m_paramList + @") from SYSIBM.SYSDUMMY1" : @"VALUES (" + ProcName + @"(" + m_paramList + @"))";
				else
					return @"SELECT * FROM TABLE(" + ProcName + @"(" + m_paramList + @")) AS T";
			}
		}	
	}
}
