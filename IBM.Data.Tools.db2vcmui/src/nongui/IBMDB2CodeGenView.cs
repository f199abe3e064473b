/*
 * Reuses the table code generator for views. It selects VIEW nodes under DATACONN instead of
 * tables and writes a VIEWNAME header element, leaving that element open for the caller to close.
 */
namespace IBM.Data.Tools.db2vcmui.nongui
{
	public class IBMDB2CodeGenView : IBMDB2CodeGenTable
	{
		public IBMDB2CodeGenView()
		{
			CodeGenClassType = CodeGenType.VIEW;
		}
		protected override string ObjectsXPath
		{
			get
			{
				return db2vcxml.CacheElem.DATACONN + "/" + db2vcxml.ObjectType.VIEW + "S/" + db2vcxml.ObjectType.VIEW;
			}
		}
		protected override void WriteTheXMLElementHeader()
		{
			if (!CodeWriteOut)
				return;
			WriteStartElement(TopLevelNodeName);
			WriteElementString("VIEWNAME", TableName);
		}		
		public override string NodeBlockCodeGen
		{
			get
			{
				return IBMDB2CodeGenCore.VIEWS_BLOCK;
			}
		}
		public override string TopLevelNodeName
		{
			get
			{
				return IBMDB2CodeGenCore.VIEW_TOP_LEVEL_NODE_NAME;
			}
		}
	}
}
