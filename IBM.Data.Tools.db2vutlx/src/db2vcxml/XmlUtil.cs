using System;
using System.Text;
using System.Xml;

namespace IBM.Data.Tools.db2vcxml
{
	/// <summary>XPath helpers over the add-in's XML documents.</summary>
	public class XmlUtil
	{
		// inner text of the first node at the xpath, null when there is none
		public static string getXmlForTag(XmlDocument doc, string xpath)
		{
			XmlNode node = doc == null ? null : doc.SelectSingleNode(xpath);
			return node == null ? null : node.InnerText;
		}

		// the XML of every node at the xpath, under one RESULT root; null when there is none
		public static string getXmlForTags(XmlDocument doc, string xpath)
		{
			XmlNodeList nodes = getXmlNodesForTags(doc, xpath);
			if (nodes == null || nodes.Count == 0)
				return null;
			StringBuilder xml = new StringBuilder("<RESULT>");
			foreach (XmlNode node in nodes)
				xml.Append(node.OuterXml);
			return xml.Append("</RESULT>").ToString();
		}

		public static XmlNodeList getXmlNodesForTags(XmlDocument doc, string xpath)
		{
			return doc == null ? null : doc.SelectNodes(xpath);
		}

		// the admin USEROPTIONS template becomes the user's own options document, a copy of it
		public static bool fixTemplateToInstance(XmlDocument template, out XmlDocument instance)
		{
			instance = null;
			if (template == null || template.DocumentElement == null
				|| template.DocumentElement.Name != UserSettings.USEROPTIONS.ToString())
				return false;
			instance = (XmlDocument)template.CloneNode(true);
			return true;
		}
	}
}
