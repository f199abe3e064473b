using System;
using System.Collections;
using System.Data;
using System.Xml;
using IBM.Data.DB2;

namespace IBM.Data.Tools.db2vcxml
{
	/// <summary>
	/// Moves connections (ModelConn) and filters between objects and XML. A connection is a
	/// cache DATACONN element named by its DBCONNNAME attribute, or the CONNECT element that
	/// the connection dialog writes with CacheAttr attributes.
	/// </summary>
	public class XmlObjectUtil
	{
		private const string CONN_NAME = "DBCONNNAME";
		private const string PASSWORDS = "PASSWORDS";

		public static ModelConn setModelConnFromNode(string xml)
		{
			if (xml == null || xml.Length == 0)
				return null;
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(xml);
			XmlNode node = doc.DocumentElement;
			if (!isConnNode(node))
				node = doc.SelectSingleNode("//" + CacheElem.DATACONN + "[@" + CONN_NAME + "] | //" + CacheElem.CONNECT);
			return setModelConnFromNode(node);
		}

		private static bool isConnNode(XmlNode node)
		{
			return node != null && (node.Name == CacheElem.CONNECT.ToString() || node.Attributes[CONN_NAME] != null);
		}

		private static string attr(XmlNode node, object name)
		{
			XmlAttribute att = node.Attributes[name.ToString()];
			return att == null ? null : att.Value;
		}

		private static T parse<T>(string name, T defaultValue) where T : struct
		{
			T value;
			return name != null && Enum.TryParse(name, true, out value) ? value : defaultValue;
		}

		// null when the node is not a connection
		public static ModelConn setModelConnFromNode(XmlNode node)
		{
			if (!isConnNode(node))
				return null;
			if (node.Name == CacheElem.CONNECT.ToString())
				return new ModelConn(attr(node, CacheAttr.CONNECTIONNAME), attr(node, CacheAttr.DATABASE),
					attr(node, CacheAttr.USERNAME), attr(node, CacheAttr.PASSWORD), attr(node, CacheAttr.DEFAULTOWNER),
					parse(attr(node, CacheAttr.PLATFORM), DbPlatformName.NONE),
					parse(attr(node, CacheAttr.DBVERSION), DbPlatformVersion.Unknown),
					attr(node, CacheAttr.CONNSTR), attr(node, CacheAttr.PACKAGEOWNER), attr(node, CacheAttr.BUILDOWNER));
			return new ModelConn(attr(node, CONN_NAME), attr(node, CacheElem.DBALIAS),
				attr(node, CacheElem.USERID), attr(node, CacheElem.PASSWORD), attr(node, CacheElem.OWNER),
				parse(attr(node, CacheElem.DBPLATFORM), DbPlatformName.NONE),
				parse(attr(node, CacheElem.DBVERSION), DbPlatformVersion.Unknown),
				attr(node, CacheElem.CONNECTIONSTRING), attr(node, CacheAttr.PACKAGEOWNER), attr(node, CacheAttr.BUILDOWNER));
		}

		private static void setAttr(XmlDocument doc, XmlNode node, object name, string value)
		{
			if (value == null)
				return;
			XmlAttribute att = doc.CreateAttribute(name.ToString());
			att.Value = value;
			node.Attributes.SetNamedItem(att);
		}

		// writes every field of the connection as an attribute of the DATACONN node
		public static void setNodeFromModelConn(XmlDocument doc, ModelConn conn, ref XmlNode node)
		{
			setAttr(doc, node, CONN_NAME, conn.ConnName);
			setAttr(doc, node, CacheElem.DBALIAS, conn.DatabaseAliasName);
			setAttr(doc, node, CacheElem.USERID, conn.UserName);
			setAttr(doc, node, CacheElem.PASSWORD, conn.Password);
			setAttr(doc, node, CacheElem.OWNER, conn.DefaultOwner);
			setAttr(doc, node, CacheAttr.PACKAGEOWNER, conn.DefaultPackageOwner);
			setAttr(doc, node, CacheAttr.BUILDOWNER, conn.DefaultBuildOwner);
			setAttr(doc, node, CacheElem.CONNECTIONSTRING, conn.ConnString);
			setPlatformInfoNode(doc, conn.PlatformName.ToString(), conn.PlatformVersion.ToString(), ref node);
		}

		public static void setPlatformInfoNode(XmlDocument doc, string platformName, string platformVersion, ref XmlNode conn)
		{
			setAttr(doc, conn, CacheElem.DBPLATFORM, platformName);
			setAttr(doc, conn, CacheElem.DBVERSION, platformVersion);
		}

		public static string getPlatformNameFromNode(XmlNode conn)
		{
			return attr(conn, CacheElem.DBPLATFORM);
		}

		// FILTER node: attribute TYPE holds the mode, one child per element with its values
		public static void setNodeFromFilter(XmlDocument doc, Filter filter, ref XmlNode filterNode)
		{
			setAttr(doc, filterNode, CacheElem.TYPE, filter.Mode.ToString());
			foreach (FilterElement fe in filter.FilterElements)
			{
				XmlNode feNode = doc.CreateElement(CacheElem.FILTER + "ELEMENT");
				setAttr(doc, feNode, CacheElem.TYPE, fe.FilterType.ToString());
				setAttr(doc, feNode, CacheElem.VALUE, fe.Criteria);
				foreach (string value in fe.Values)
					feNode.AppendChild(doc.CreateElement(CacheElem.VALUE.ToString())).InnerText = value;
				filterNode.AppendChild(feNode);
			}
		}

		public static Filter setFilterFromNode(XmlNode filterNode)
		{
			Filter filter = new Filter();
			filter.Mode = parse(attr(filterNode, CacheElem.TYPE), FilterMode.AND);
			foreach (XmlNode feNode in filterNode.SelectNodes(CacheElem.FILTER + "ELEMENT"))
			{
				ArrayList values = new ArrayList();
				foreach (XmlNode value in feNode.SelectNodes(CacheElem.VALUE.ToString()))
					values.Add(value.InnerText);
				filter.FilterElements.Add(new FilterElement(parse(attr(feNode, CacheElem.TYPE), FilterType.NAME),
					attr(feNode, CacheElem.VALUE), values));
			}
			return filter;
		}

		// names of the connections in the CACHE fragment of CacheUtil.getAllConnections
		public static ArrayList getConnectionNamesFromXml(string xml)
		{
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(xml);
			ArrayList names = new ArrayList();
			foreach (XmlNode node in doc.SelectNodes("//" + CacheElem.DATACONN + "[@" + CONN_NAME + "]"))
				names.Add(attr(node, CONN_NAME));
			return names;
		}

		/// <summary>
		/// Takes the PASSWORD attributes off every connection of the document and hands them back
		/// as a PASSWORDS fragment, one DATACONN element (name and password) per connection. The
		/// connection string, which holds the password too, goes with it.
		/// </summary>
		public static void removePasswords(ref XmlDocument doc, out string attributes)
		{
			XmlDocument pwds = new XmlDocument();
			XmlNode root = pwds.AppendChild(pwds.CreateElement(PASSWORDS));
			foreach (XmlElement conn in doc.SelectNodes("//" + CacheElem.DATACONN + "[@" + CacheElem.PASSWORD + "]"))
			{
				XmlElement pwd = pwds.CreateElement(CacheElem.DATACONN.ToString());
				pwd.SetAttribute(CONN_NAME, conn.GetAttribute(CONN_NAME));
				pwd.SetAttribute(CacheElem.PASSWORD.ToString(), conn.GetAttribute(CacheElem.PASSWORD.ToString()));
				root.AppendChild(pwd);
				conn.RemoveAttribute(CacheElem.PASSWORD.ToString());
				if (conn.HasAttribute(CacheElem.CONNECTIONSTRING.ToString()))
					pwd.SetAttributeNode((XmlAttribute)pwds.ImportNode(conn.RemoveAttributeNode(CacheElem.CONNECTIONSTRING.ToString(), ""), true));
			}
			attributes = root.HasChildNodes ? pwds.OuterXml : null;
		}

		// puts the passwords of a removePasswords fragment back on the connections of the document
		public static bool setPasswords(string attributes, ref XmlDocument doc)
		{
			try
			{
				XmlDocument pwds = new XmlDocument();
				pwds.LoadXml(attributes);
				foreach (XmlElement pwd in pwds.DocumentElement.ChildNodes)
				{
					XmlElement conn = (XmlElement)doc.SelectSingleNode("//" + CacheElem.DATACONN + "[@" + CONN_NAME + "=\""
						+ pwd.GetAttribute(CONN_NAME) + "\"]");
					if (conn == null) continue;
					conn.SetAttribute(CacheElem.PASSWORD.ToString(), pwd.GetAttribute(CacheElem.PASSWORD.ToString()));
					if (pwd.HasAttribute(CacheElem.CONNECTIONSTRING.ToString()))
						conn.SetAttribute(CacheElem.CONNECTIONSTRING.ToString(), pwd.GetAttribute(CacheElem.CONNECTIONSTRING.ToString()));
				}
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		// the plural name shown for a kind of object: Tables, Views, Stored Procedures, Functions
		public static string getObjectTypeDisplayName(ObjectType objectType)
		{
			switch (objectType)
			{
				case ObjectType.TABLE: return CNLS.loadString("TABLES");
				case ObjectType.VIEW: return CNLS.loadString("VIEWS");
				case ObjectType.PROCEDURE: return CNLS.loadString("SPS");
				case ObjectType.FUNCTION: return CNLS.loadString("FUNCTIONS");
				default: return objectType.ToString();
			}
		}

		// parameter mode of the catalog: IN, OUT, INOUT, or OUT(WIS) for a function's result
		public static ParameterDirection getParamDirectionFromString(string mode)
		{
			switch (mode == null ? "" : mode.Trim().ToUpper())
			{
				case "OUT": return ParameterDirection.Output;
				case "INOUT": return ParameterDirection.InputOutput;
				case "OUT(WIS)": return ParameterDirection.ReturnValue;
				default: return ParameterDirection.Input;
			}
		}
	}
}
