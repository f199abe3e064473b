/*
 * Represents the DB2 DOUBLE type. The constructor sets the type and default value and then
 * rebuilds the two type lists in place. ConvertValue parses text as a double.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections;
namespace IBM.Data.Tools.db2vcmui.nongui
{
  /** <summary>
	* <para>Class DOUBLE</para>	
  */  
  [Guid("A614E5AD-7790-4c4a-A0D3-1985AEDC871D")]
  public class IBMDB2Double : IBMDB2DataType
	{
	  public IBMDB2Double()
	  {
		this.m_type = IBMDB2DataType.SQL_TYPE_DOUBLE;
		this.m_defaultValue  = IBMDB2DataType.SQL_DEFAULT_VALUE_DOUBLE;
		this.m_compatibleDataTypes = ReSetCompatibilityDataTypeList();
		this.m_PromotionalDataTypes = ReSetPromotionalDataTypeList();
	  }

	  #region IBMDB2DataType Override Methods
	  public override object ConvertValue(string val)
	  {
		try
		{
		  // Parsing uses the current culture, so "1.5" and "1,5" may be read differently. Text
		  // that cannot be parsed gives null, while a null string gives 0.
		  return Convert.ToDouble(val);
		}
		catch (Exception)
		{
		  return null;
		}
	  }

      public override SortedList ReSetPromotionalDataTypeList()
	  {
		m_PromotionalDataTypes.Clear();
		// DOUBLE promotes only to itself.
		m_PromotionalDataTypes.Add(IBMDB2DataType.SQL_TYPE_DOUBLE, IBMDB2DataType.SQL_TYPE_DOUBLE);
		return m_PromotionalDataTypes;
	  }

	  public override SortedList ReSetCompatibilityDataTypeList()
	  {
		m_compatibleDataTypes.Clear();
		// Only numeric types are compatible; unlike INTEGER or BIGINT, no character type is
		// listed.
		m_compatibleDataTypes.Add(IBMDB2DataType.SQL_TYPE_SMALLINIT,IBMDB2DataType.SQL_TYPE_SMALLINIT);
		m_compatibleDataTypes.Add(IBMDB2DataType.SQL_TYPE_INTEGER,IBMDB2DataType.SQL_TYPE_INTEGER);
		m_compatibleDataTypes.Add(IBMDB2DataType.SQL_TYPE_BIGINT,IBMDB2DataType.SQL_TYPE_BIGINT);
		m_compatibleDataTypes.Add(IBMDB2DataType.SQL_TYPE_DECIMAL,IBMDB2DataType.SQL_TYPE_DECIMAL);	
		m_compatibleDataTypes.Add(IBMDB2DataType.SQL_TYPE_DOUBLE,IBMDB2DataType.SQL_TYPE_DOUBLE);
		m_compatibleDataTypes.Add(IBMDB2DataType.SQL_TYPE_REAL,IBMDB2DataType.SQL_TYPE_REAL);
		return m_compatibleDataTypes;
	  }

	  #endregion IBMDB2DataType Override Methods
	}
}
