using System;
using System.Windows.Forms;
using System.Xml;
using EnvDTE;
using IBM.Data.DB2;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.db2vcmui.eventargs;

namespace IBM.Data.Tools.db2vcmui.nongui
{
	/// <summary>
	/// Generates what an object dropped from the explorer onto the open form needs. The request is
	/// the explorer's code generation XML: the object set (CodeGenElem.Element_OS_Code) with the
	/// explorer's object type and the connection (DATACONN) holding the object. On a form being
	/// designed the components go onto the component tray; in a form's code the code is inserted.
	/// </summary>
	public class DB2CodeGenManager
	{
		public enum CodeGenStatus { INTERNAL_DUP_COL_KEYSEQ_VALUE, INTERNAL_NO_TABLE_NAME, TABLE_HAS_NO_COLUMNS }

		private _DTE m_applicationObject;

		public DB2CodeGenManager(_DTE app, TreeView explorerTree)
		{
			m_applicationObject = app;
		}

		public _DTE ApplicationObject
		{
			get { return m_applicationObject; }
		}

		/// <summary>"Drop on form" from the explorer's menu.</summary>
		public void DB2CodeGenerator(XmlDocument request)
		{
			DoGenerateCode(request);
		}

		/// <summary>An object dragged from the explorer.</summary>
		public void DoGenerateCode(XmlDocument request)
		{
			IBMVSCodeBridge bridge = IBMVSCodeBridge.GetInstance(m_applicationObject);
			if (bridge == null)
				return;
			XmlNode objDesc = request.DocumentElement.SelectSingleNode(CodeGenElem.Element_OS_Code.ToString());
			XmlNode objClass = objDesc.AppendChild(request.CreateElement("OBJECT_CLASS"));
			objClass.InnerText = ObjectClass(objDesc.SelectSingleNode(CodeGenElem.Element_TYPE_Code.ToString()).InnerText).ToString();

			IBMDB2CodeGenCore generator = IBMDB2CodeGenCore.ClassFactory(objDesc);
			generator.LiveObjectCreation = bridge.DesignerHost != null;
			DbPlatformName platform;
			if (Enum.TryParse(XmlObjectUtil.getPlatformNameFromNode(objDesc.SelectSingleNode(CacheElem.DATACONN.ToString())), out platform))
				generator.PlatFormName = platform;
			generator.CodeGenStatusNotificationEvent += new IBMDB2CodeGenCore.CodeGenStatusReportEvent(OnCodeGenStatus);
			generator.CodeGenCompTrayAddNotificationEvent += new IBMDB2CodeGenCore.CodeGenStatusReportEvent(OnComponentAdded);
			if (!(generator is IBMDB2CodeGenConnection))
			{
				// The objects' commands use the connection of the DATACONN they come from.
				IBMDB2CodeGenConnection connection = new IBMDB2CodeGenConnection();
				connection.LiveObjectCreation = generator.LiveObjectCreation;
				connection.ObjectDescription = objDesc;
				connection.ConnectionString = null;
				connection.Name = generator.LiveObjectCreation ? connection.DefaultFixedName
					: bridge.ConnectionVariable(connection.DefaultFixedName, connection.ConnectionString);
				generator.CodeGenConnectionObj = connection;
			}
			generator.DoGenerateCode(bridge, objDesc);
		}

		/// <summary>The generator class for the explorer's object type.</summary>
		private static IBMDB2CodeGenCore.CodeGenType ObjectClass(string objectType)
		{
			ObjectType type;
			if (!Enum.TryParse(objectType, out type))
				return IBMDB2CodeGenCore.CodeGenType.UNKNOWN;
			switch (type)
			{
				case ObjectType.CONN: return IBMDB2CodeGenCore.CodeGenType.CONNECTION;
				case ObjectType.TABLE: return IBMDB2CodeGenCore.CodeGenType.TABLE;
				case ObjectType.VIEW: return IBMDB2CodeGenCore.CodeGenType.VIEW;
				case ObjectType.PROCEDURE: return IBMDB2CodeGenCore.CodeGenType.SP;
				case ObjectType.FUNCTION:
				case ObjectType.SCALAR_FUNCTION: return IBMDB2CodeGenCore.CodeGenType.UDF;
				default: return IBMDB2CodeGenCore.CodeGenType.UNKNOWN;
			}
		}

		private void OnCodeGenStatus(object sender, IBMVSNetEventArgs args)
		{
			MessageBox.Show((string)args.EventDataArguments[0]);
		}

		/// <summary>An adapter put on the form gets its commands disposed with it.</summary>
		private void OnComponentAdded(object sender, IBMVSNetEventArgs args)
		{
			if (args.EventDataObject is DB2DataAdapter)
				IBMDB2DataAdapterManager.Manage((DB2DataAdapter)args.EventDataObject);
		}
	}
}
