/*
 * Models one routine parameter or column: its name, mode, order, comment, optional value text and
 * the SQL statement names that refer to it, with type details held by the inherited type wrapper.
 * A parameter is built either by the constructors, which fill defaults through initializeParam, or
 * from an XML node, and ToXML writes it back as a COLUMN element using the same child names the
 * node constructor reads. The mode is kept twice, as localized display text and as the XML
 * keyword, and the paramMode setter and the XML constructor keep the two in step. Blank names are
 * replaced by generated ones from a counter shared by all instances.
 */
using System;
using IBM.Data.DB2;

using System.Runtime.InteropServices;
using System.Xml;

using System.Collections;		//sortedList



using IBM.Data.Tools.db2vcmui.nongui.utilities;
using IBM.Data.Tools.db2vcxml;

namespace IBM.Data.Tools.db2vcmui.nongui
{
	/// <summary>
	/// Summary description for IBMDB2Param.
	/// </summary>
	/// 

	[Guid("641AE2FE-6DB1-47dd-972B-5B907F0E903C")]
	public class IBMDB2Param : IBMDB2TypeWrapper
	{
		/// <summary>
		/// Shared by every instance and subclass; each GetAParamName call takes the current value
		/// and then advances it, so with the default prefix the first two generated names are var1
		/// and var2.
		/// </summary>
		static int	m_paramNameID = 1;

		/// <summary>
		/// Display text for the IN mode, loaded once for the class; the paramMode setter compares
		/// against the same key to pick the XML keyword.
		/// </summary>
		static string DEFAULT_SP_PARAM_MODE = CNLS.loadString("PARAM_TYPE_IN");
		public static string PARAM_MODE_IN	 = "IN";
		public static string PARAM_MODE_OUT = "OUT";
		public static string PARAM_MODE_IN_OUT = "INOUT";
		static string DEFAULT_PARAM_TYPE = "VARCHAR";
		public static bool DEFAULT_FOR_BIT_DATA = false;

		private const string DEFAULT_PARAMETER_NAME = "var";
		private string m_name;
		private string m_comment;
		private string m_mode;
		private string m_xmlParamMode;
		private int m_orderPosition;
		private string m_paramValue;

		/// <summary>
		/// Maps each SQL statement name that refers to this parameter to the parameter itself; as a
		/// SortedList its keys come out sorted, and adding a key that is already present throws.
		/// </summary>
		SortedList m_origin;

		#region Constructors
		public IBMDB2Param()
		{
			initializeParam(null);
		}
		public IBMDB2Param(string name):base(name)
		{
			initializeParam(name);
		}

		/// <summary>
		/// initializeParam must run first because it creates m_origin; origin is then recorded as
		/// the first referring statement.
		/// </summary>
		public IBMDB2Param(string name,string origin):base(name)
		{
			initializeParam(name);

			if (origin != null)
				m_origin.Add(origin,this);
		}

		private void initializeParam(string name)
		{
			if (name == null)
			{
				m_name = this.GetAParamName();
			}
			else
			{
				m_name = name;
			}
			m_comment = null;
			// Goes through the setter so ParamXMLMode is filled too; subclasses can change the
			// starting mode by overriding DefaultParameterMode.
			paramMode = DefaultParameterMode;
			// Type is set before ForBitData because the Type setter swaps in a new type object
			// from ClassFactory, which would drop a flag set earlier.
			Type = DEFAULT_PARAM_TYPE;
			ForBitData = DEFAULT_FOR_BIT_DATA; 
			m_orderPosition = 0;
			paramValue = null;
			m_origin = new SortedList();

		}
		#endregion
	
	
		public SortedList Origin
		{
			get{return m_origin;}
		}

	
		/// <summary>
		/// Returns the referring statement names in sorted order, or null when no statement refers
		/// to the parameter.
		/// </summary>
		public string[] OKToDelete()
		{
			if (m_origin == null || m_origin.Count == 0)
				return null;
			string[] list = new string[m_origin.Count];
			int j = 0;
			foreach(string val in m_origin.Keys)
				list[j++] = val;
			return list;
	
		}

		/// <summary>
		/// Returns the given name when it was present and removed, and null when it was absent, so
		/// callers can tell whether anything changed.
		/// </summary>
		public string RemoveFromOrigin(string sql)
		{
			if (!m_origin.Contains(sql))
				return null;
			m_origin.Remove(sql);
			return sql;
		}

		/// <summary>
		/// The new name is added only when the old one was present; if newSQL is already a key, Add
		/// throws after oldSQL has already been removed.
		/// </summary>
		public void ReplaceOriginEntry(string oldSQL, string newSQL)
		{
			if (RemoveFromOrigin(oldSQL) == null)
				return ;
			m_origin.Add(newSQL,this);
		}
    
		public int paramOrderPosition
		{
			get{return m_orderPosition;}
			set{m_orderPosition = value;}
		}

		protected virtual string DefaultParameterMode
		{
			get { return DEFAULT_SP_PARAM_MODE;}
		}

		virtual public string paramValue
		{
			get{return m_paramValue;}
			set{m_paramValue = value;}
		}


		virtual public string paramMode
		{
			get{return m_mode;}
			set
			{
				// Blank or whitespace-only input falls back to the default mode text.
				if (value == null || value.Trim() == "")
				{
					value = DefaultParameterMode;
				}
				m_mode = value;
				// Text matching none of the three localized modes is still stored in m_mode, but
				// ParamXMLMode then keeps its previous value.
				if (m_mode.Equals(CNLS.loadString("PARAM_TYPE_IN")))
				{
					ParamXMLMode = PARAM_MODE_IN;
				}
				else if (m_mode.Equals(CNLS.loadString("PARAM_TYPE_IN_OUT")))
				{
					ParamXMLMode = PARAM_MODE_IN_OUT;
				}
				else if (m_mode.Equals(CNLS.loadString("PARAM_TYPE_OUT")))
				{
					ParamXMLMode = PARAM_MODE_OUT;
				}
			}
		}

		public string ParamXMLMode
		{
			get{return m_xmlParamMode ;}
			set{m_xmlParamMode = value;}
		}

		public string paramComment
		{
			get{return m_comment;}
			set
			{
				m_comment = value;
			}
		}

		public string paramName
		{
			get{return m_name;}
			set
			{
				// A blank name draws a fresh generated name and uses up a counter value; every
				// name is stored trimmed.
				if (value == null || value.Trim() == "")
				{
					value = GetAParamName();
				}
				m_name = value.Trim();
				}
		}

		protected virtual string DefaultParameterName
		{
			get
			{
				return	DEFAULT_PARAMETER_NAME;
			}
		}

		virtual public string GetAParamName()
		{
			string parm = DefaultParameterName + m_paramNameID.ToString();
			m_paramNameID++;
			return parm;
		}

		/// <summary>
		/// Returns only the COLUMN element written by ToXML(writer), with no XML declaration.
		/// </summary>
		public string ToXML()
		{
			System.Text.StringBuilder sb  = new System.Text.StringBuilder();
			System.IO.StringWriter sw = new System.IO.StringWriter(sb);

			XmlTextWriter writer = new XmlTextWriter(sw);
			ToXML(writer);
			string ret = sb.ToString();
			writer.Close() ;
			return ret;
		}

		//Takes in an Paramter node and parses it and creates and sets the class variables...
		public IBMDB2Param(XmlNode node)
		{
			// Each lookup returns null when the child element is missing. This constructor does
			// not call initializeParam, so anything absent from the node keeps its unset value,
			// such as a null mode and order 0.
			string nameStr = Utilities.GetChildNodeToString(node,"PARMNAME");
			if (nameStr == null)//try for col formated values
			{
				nameStr = Utilities.GetChildNodeToString(node,CacheElem.COLNAME.ToString());
			}
			// A null name goes through the setter and becomes a generated one.
			paramName = nameStr;
			// Type is assigned before length, scale and the other attributes because setting it
			// replaces the type object.
			Type = Utilities.GetChildNodeToString(node,CacheElem.TYPENAME.ToString());
			string lenStr = Utilities.GetChildNodeToString(node,CacheElem.LENGTH.ToString());
			string scaleStr = Utilities.GetChildNodeToString(node,"SCALE");
			string unitStr =  Utilities.GetChildNodeToString(node,"UNIT");
			string prepStr =  Utilities.GetChildNodeToString(node,"PRECISION");

			string csStr =    Utilities.GetChildNodeToString(node,"CHARACTER_SUBTYPE");
			string ccsidStr = Utilities.GetChildNodeToString(node,"CCSID");

			string modeStr = Utilities.GetChildNodeToString(node,"PARM_MODE");
			string orderStr = Utilities.GetChildNodeToString(node,"PARM_ORDER");
			if (orderStr == null) // try for cols
			{
				orderStr = Utilities.GetChildNodeToString(node,"COLNO");
			}
			string commentStr = Utilities.GetChildNodeToString(node,"REMARK");

			string schemaStr = Utilities.GetChildNodeToString(node,"ENCODING_SCHEMA");

			paramValue =  Utilities.GetChildNodeToString(node,"PARAM_VALUE");

			
			

			if (lenStr != null)
			{
				// XmlConvert.ToInt32 throws on text that is not an integer within range.
				paramLength = XmlConvert.ToInt32(lenStr.Trim());
			}

      
			if (scaleStr != null)
			{
				paramScale = XmlConvert.ToInt32(scaleStr.Trim());
			}

			
			if (unitStr != null)
			{
				paramUnit = unitStr.Trim();
			}

			if(prepStr  != null)
			{
				paramPrecision = XmlConvert.ToInt32(prepStr.Trim());
			}
			else if (Type.Equals(IBMDB2DataType.SQL_TYPE_DECIMAL) ||
				Type.Equals(IBMDB2DataType.SQL_TYPE_FLOAT))
			{
				// Without a PRECISION element, DECIMAL and FLOAT carry their precision in LENGTH:
				// LENGTH 10 becomes precision 10 and length 0.
				paramPrecision = paramLength; //always do for these types 
				paramLength = 0;
			}

			if (csStr != null)
			{
				CharSubType = csStr.Trim();
			}

			if (ccsidStr != null)
			{
				CCSIDLength = XmlConvert.ToInt32(ccsidStr.Trim());
			}

			if (schemaStr != null)
			{
				EncodingSchema = schemaStr.Trim();
			}
		
			if (modeStr != null)
			{
				modeStr = modeStr.Trim();
				ParamXMLMode = modeStr;
				// Only m_mode is set here, not the paramMode setter, so ParamXMLMode keeps the
				// exact stored text. OUT shows as the out text; any other value than IN or OUT
				// shows as the in-out text.
				if (ParamXMLMode.Equals(PARAM_MODE_IN))
				{
					m_mode = CNLS.loadString("PARAM_TYPE_IN");
				} 
				else if (ParamXMLMode.Equals(PARAM_MODE_OUT))
				{					
					m_mode = CNLS.loadString("PARAM_TYPE_OUT");
				}
				else
				{
					m_mode = CNLS.loadString("PARAM_TYPE_IN_OUT");
				}
			}

			if (orderStr != null)
			{
				orderStr = orderStr.Trim();;
				// PARM_ORDER, or COLNO for column-formatted nodes, becomes the order position.
				paramOrderPosition = XmlConvert.ToInt32(orderStr);
			}
			
			if (commentStr != null)
			{
				commentStr = commentStr.Trim();
				paramComment = commentStr;
			}
			// The SQL_NAME entries that ToXML writes under SQL_REFERENCES are not read back.
			m_origin = new SortedList();//blank values

		}

		public void ToXML(XmlTextWriter writer)
		{
			// Element names match those the XmlNode constructor reads, so the output can be parsed
			// again; NULLS is always written as Y and is never read.
			writer.WriteStartElement("COLUMN");
			writer.WriteElementString("PARMNAME",paramName);
			writer.WriteElementString("TYPENAME",Type);
			writer.WriteElementString("NULLS","Y");
			writer.WriteElementString("LENGTH",XmlConvert.ToString(paramLength));
			writer.WriteElementString("SCALE",XmlConvert.ToString(paramScale));
			writer.WriteElementString("UNIT",paramUnit);
			writer.WriteElementString("PRECISION",XmlConvert.ToString(paramPrecision));
			writer.WriteElementString("CHARACTER_SUBTYPE",CharSubType);
			writer.WriteElementString("CCSID",XmlConvert.ToString(CCSIDLength));
			writer.WriteElementString("PARM_MODE",ParamXMLMode);
			writer.WriteElementString("PARM_ORDER",XmlConvert.ToString(paramOrderPosition));
			writer.WriteElementString("REMARK",paramComment);
			// PARAM_VALUE is omitted when there is no value, and the XmlNode constructor then
			// reads it back as null.
			if (paramValue != null)
				writer.WriteElementString("PARAM_VALUE",paramValue);
			writer.WriteElementString("ENCODING_SCHEMA",EncodingSchema);
			writer.WriteStartElement("SQL_REFERENCES");
			if (Origin != null)
			{
				foreach(string sqlname in Origin.Keys)
					writer.WriteElementString("SQL_NAME",sqlname);
			}
			writer.WriteEndElement();
			writer.WriteEndElement();
		}
		public override string ToString()
		{
			return GetDB2ParamDecl() ;
		}

		/// <summary>
		/// Builds mode, tab, name, two tabs and the type declaration. When includeMode is false,
		/// parm starts as null, and C# concatenation treats null as empty, so the result begins
		/// with the name, for example var1 followed by two tabs and the declaration.
		/// </summary>
		public string GetDB2ParamDecl(bool includeMode)
		{
			string parm = null;

			if (includeMode )
				parm = paramMode + "\t";
			parm = parm + paramName +
				"\t\t";
			// Uses the type's declaration with both flags false, the same result
			// GetDataTypeFormalDesc(false, false) gives.
			parm+= m_db2Type.GetFormalDecl(false, false);		
			return parm;
		}

		public string GetDB2ParamDecl()
		{
			return GetDB2ParamDecl(true);
		}


		public string GetDataTypeFormalDesc(bool excludeExtra, bool includeDefaultValue)
		{
			return m_db2Type.GetFormalDecl(excludeExtra, includeDefaultValue);
		}

		public object Db2ValueObject 
		{
			get
			{
				// A null value stays null (SQL NULL); the numeric types would make it 0.
				return paramValue == null ? null : m_db2Type.ConvertValue(paramValue);
			}
		}
	}
}
