/*
 * Restricts table code generation to the columns the user dragged. The dragged names are read from
 * the current top-level XML node into a sorted list, written back as a DRAGGED_COLUMNS block in
 * the header, and checked by the select, insert, update and mapping filters. Insert also keeps
 * non-nullable columns. Insert and update both skip identity and ROWID columns.
 */
using System;
using System.Xml;
using System.Collections;
using IBM.Data.DB2;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.db2vcmui.nongui.utilities;

namespace IBM.Data.Tools.db2vcmui.nongui
{
	public class IBMDB2CodeGenColumn : IBMDB2CodeGenTable
	{
		/// <summary>
		/// Set only through DraggedColumns, where null means reload from XML.
		/// </summary>
		private SortedList m_draggedColumns;
		public IBMDB2CodeGenColumn()
		{
			CodeGenClassType = CodeGenType.COLUMN;
		}
		/// <summary>
		/// Only DRAGGED_COLUMNS is ended here; the top-level element stays open for the caller to
		/// close. Names are written in the list's sorted key order.
		/// </summary>
		protected override void WriteTheXMLElementHeader()
		{
			if (!CodeWriteOut)
				return;
			WriteStartElement(TopLevelNodeName);
			WriteStartElement("DRAGGED_COLUMNS");
			for (IEnumerator draggedColumnsEnum = DraggedColumns.Keys.GetEnumerator(); draggedColumnsEnum.MoveNext();)
				WriteElementString("DRAGGED_COLUMN", (string)draggedColumnsEnum.Current);
			WriteEndElement();
			WriteElementString("TABNAME", TableName);
		}
		protected override SortedList DraggedColumns
		{
			get
			{
				return m_draggedColumns;
			}
			set
			{
				// Null asks for a reload from m_currentTopLevelNode, so that node must already
				// point at the object being generated.
				if (value == null)
					value = GetTheDraggedColumns();
				m_draggedColumns = value;
			}
		}
		private SortedList GetTheDraggedColumns()
		{
			SortedList retList = new SortedList();
			XmlNodeList draggedColumnNodes = m_currentTopLevelNode.SelectNodes("DRAGGED_COLUMNS/DRAGGED_COLUMN");
			if (draggedColumnNodes == null || draggedColumnNodes.Count == 0)
			{
				return retList;
			}
			string colname;
			foreach (XmlNode draggedColumnNode in draggedColumnNodes)
			{
				colname = draggedColumnNode.SelectSingleNode(".").InnerText.Trim();
				// SortedList.Add throws ArgumentException if the same trimmed name appears twice.
				retList.Add(colname, colname);
			}
			return retList;
		}
		protected override bool OkToSelect(XmlNode nd, string cName) 
		{
			if (DraggedColumns == null || DraggedColumns.Count == 0)
			{
				return false;
			}
			return DraggedColumns.Contains(cName);
		}
		protected override bool OkToInsert(XmlNode nd, string cName) 
		{
			string typeName = nd.SelectSingleNode("TYPENAME").InnerText;
			bool ret = !IsColumnAnIdentityColumn(nd) && !typeName.Equals(IBMDB2DataType.SQL_TYPE_ROWID);
			// A non-nullable column is inserted even when it was not dragged. For example, dragged
			// {A, B} with NOT NULL column C gives insert columns A, B, C, while update uses only A
			// and B.
			return ret && (DraggedColumns.Contains(cName) || NotNullableNodeList.Contains(cName));
		}
		protected override bool OkToUpdate(XmlNode nd, string cName) 
		{
			if (DraggedColumns == null || DraggedColumns.Count == 0)
			{
				return false;
			}
			string typeName = Utilities.GetChildNodeToString(nd, "TYPENAME");
			// A column without a TYPENAME child is never updatable.
			bool ret = (DraggedColumns.Contains(cName) && !IsColumnAnIdentityColumn(nd)) && (typeName != null && !typeName.Equals(IBMDB2DataType.SQL_TYPE_ROWID));
			return ret;
		}
		protected override bool OkToCreateColumnMapping(XmlNode colnm, string nm) 
		{
			if (DraggedColumns == null || DraggedColumns.Count == 0)
			{
				return false;
			}
			return DraggedColumns.Contains(nm);
		}
		protected override int GetNumberOfColumnMappings(XmlNodeList columnNodes)
		{
			// Ignores columnNodes: the count is the number of dragged names.
			if (DraggedColumns == null)
				return 0;
			return DraggedColumns.Count;
		}
		public override string NodeBlockCodeGen
		{
			get
			{
				return IBMDB2CodeGenCore.COLUMNS_BLOCK;
			}
		}
		public override string TopLevelNodeName
		{
			get
			{
				return IBMDB2CodeGenCore.COLUMN_TOP_LEVEL_NODE_NAME;
			}
		}
	}
}
