/*
 * Represents the DB2 TIMESTAMP type. The constructor sets the type and default value and rebuilds
 * the two type lists in place. ConvertValue parses text into a DateTime.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections;
namespace IBM.Data.Tools.db2vcmui.nongui
{
  /** <summary>
	* <para>Class TIMESTAMP</para>	
  */  
  [Guid("F37AB6DB-FF56-43ae-A9CF-CE06F3908EB7")]
  public class IBMDB2TimeStamp : IBMDB2DataType
	{
	  public IBMDB2TimeStamp()
	  {
		this.m_type = IBMDB2DataType.SQL_TYPE_TIMESTAMP;
		this.m_defaultValue  = IBMDB2DataType.SQL_DEFAULT_VALUE_TIMESTAMP;
		this.m_compatibleDataTypes = ReSetCompatibilityDataTypeList();
		this.m_PromotionalDataTypes = ReSetPromotionalDataTypeList();
	  }

	  #region IBMDB2DataType Override Methods
	  public override object ConvertValue(string val)
	  {
		try
		{
		  // A new DateTimeFormatInfo is culture-independent, so the result does not depend on the
		  // machine's culture settings. It is passed to DateTime.Parse as the provider.
		  System.Globalization.DateTimeFormatInfo format = new
			System.Globalization.DateTimeFormatInfo();
		  format.FullDateTimePattern = "yyy-MM-dd hh:mm:ss.ffffff";
		  // Any parse failure, including null text, is caught and gives null.
		  return System.DateTime.Parse(val, format); 
		}
		catch (Exception)
		{
		  return null;
		}
	  }
      public override SortedList ReSetPromotionalDataTypeList()
	  {
		m_PromotionalDataTypes.Clear();
		// TIMESTAMP promotes only to itself.
		m_PromotionalDataTypes.Add(IBMDB2DataType.SQL_TYPE_TIMESTAMP,IBMDB2DataType.SQL_TYPE_TIMESTAMP);
		return m_PromotionalDataTypes;
	  }

	  public override SortedList ReSetCompatibilityDataTypeList()
	  {
		m_compatibleDataTypes.Clear();
		// Compatibility covers CHARACTER, VARCHAR and TIMESTAMP; unlike the TIME type, it does not
		// list TIME.
		m_compatibleDataTypes.Add(IBMDB2DataType.SQL_TYPE_CHARACTER,IBMDB2DataType.SQL_TYPE_CHARACTER);
		m_compatibleDataTypes.Add(IBMDB2DataType.SQL_TYPE_TIMESTAMP,IBMDB2DataType.SQL_TYPE_TIMESTAMP);
		m_compatibleDataTypes.Add(IBMDB2DataType.SQL_TYPE_VARCHAR,IBMDB2DataType.SQL_TYPE_VARCHAR);	
		return m_compatibleDataTypes;
	  }
	  #endregion IBMDB2DataType Override Methods
	}
}
