/*
 * Represents the DB2 TIME type. The constructor sets the type and default value and rebuilds the
 * two type lists in place. ConvertValue parses text into a TimeSpan rather than a DateTime.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections;
namespace IBM.Data.Tools.db2vcmui.nongui
{
  /** <summary>
	* <para>Class TIME</para>	
  */  
  [Guid("8A043D16-85C8-4faa-BBBB-7DD50B5DBFD0")]
  public class IBMDB2Time : IBMDB2DataType
	{
	  public IBMDB2Time()
	  {	
		this.m_type = IBMDB2DataType.SQL_TYPE_TIME;
		this.m_defaultValue  = IBMDB2DataType.SQL_DEFAULT_VALUE_TIME;
		this.m_compatibleDataTypes = ReSetCompatibilityDataTypeList();
		this.m_PromotionalDataTypes = ReSetPromotionalDataTypeList();
	  }

	  #region IBMDB2DataType Override Methods
	  public override object ConvertValue(string val)
	  {
		try
		{
		  // Example: "13:45:30" gives 13 hours, 45 minutes and 30 seconds. Text that fails to
		  // parse, including null, gives null.
		  return System.TimeSpan.Parse(val); 
		}
		catch (Exception)
		{
		  return null;
		}
	  }
      public override SortedList ReSetPromotionalDataTypeList()
	  {
		m_PromotionalDataTypes.Clear();
		// TIME promotes only to itself.
		m_PromotionalDataTypes.Add(IBMDB2DataType.SQL_TYPE_TIME,IBMDB2DataType.SQL_TYPE_TIME);
		return m_PromotionalDataTypes;
	  }

	  public override SortedList ReSetCompatibilityDataTypeList()
	  {
		m_compatibleDataTypes.Clear();
		// Compatibility is limited to CHARACTER, VARCHAR, TIME and TIMESTAMP.
		m_compatibleDataTypes.Add(IBMDB2DataType.SQL_TYPE_CHARACTER,IBMDB2DataType.SQL_TYPE_CHARACTER);
		m_compatibleDataTypes.Add(IBMDB2DataType.SQL_TYPE_TIME,IBMDB2DataType.SQL_TYPE_TIME);
		m_compatibleDataTypes.Add(IBMDB2DataType.SQL_TYPE_TIMESTAMP,IBMDB2DataType.SQL_TYPE_TIMESTAMP);
		m_compatibleDataTypes.Add(IBMDB2DataType.SQL_TYPE_VARCHAR,IBMDB2DataType.SQL_TYPE_VARCHAR);	
		return m_compatibleDataTypes;
	  }

	  #endregion IBMDB2DataType Override Methods
	}
}
