/*
 * Identity column type: it keeps INTEGER's lists and parsing and replaces only the type and
 * default value.
 */
using System;
using System.Runtime.InteropServices;

namespace IBM.Data.Tools.db2vcmui.nongui
{
  [Guid("57BE4C62-C40F-405c-A805-F9A214BFE0EE")]
  public class IBMDB2Identity : IBMDB2Integer
  {
	public IBMDB2Identity()
	  {
		this.m_type = IBMDB2DataType.SQL_TYPE_IDENTITY;	
		this.m_defaultValue  = IBMDB2DataType.SQL_DEFAULT_VALUE_INTEGER;	
	  }
  }
}
