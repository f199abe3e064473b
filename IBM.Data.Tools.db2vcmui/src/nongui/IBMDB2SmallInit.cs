/*
 * Represents the DB2 SMALLINT type. The constructor sets the type and default value and then
 * rebuilds the promotion and compatibility lists in place. ConvertValue parses text as a 16-bit
 * integer, returning null when parsing fails.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections;
namespace IBM.Data.Tools.db2vcmui.nongui
{
  /** <summary>
	* <para>Class SMALLINT</para>	
  */  
  [Guid("A9F62422-6A82-44aa-BE18-8D188643DA06")]
  public class IBMDB2SmallInit : IBMDB2DataType
	{
	  public IBMDB2SmallInit()
	  {
		this.m_type = IBMDB2DataType.SQL_TYPE_SMALLINIT;
		this.m_defaultValue  = IBMDB2DataType.SQL_DEFAULT_VALUE_SMALLINIT;
		this.m_compatibleDataTypes = ReSetCompatibilityDataTypeList();
		this.m_PromotionalDataTypes = ReSetPromotionalDataTypeList();
	  }

	  #region IBMDB2DataType Override Methods

	  public override object ConvertValue(string val)
	  {
		try
		{
		  // The Int16 range is -32768 to 32767. "32767" gives 32767. "40000" overflows and gives
		  // null, and "12a" fails the format and gives null. A null string gives 0.
		  return Convert.ToInt16(val);
		}
		catch (Exception)
		{
		  return null;
		}
	  }

      public override SortedList ReSetPromotionalDataTypeList()
	  {
		m_PromotionalDataTypes.Clear();
		// SMALLINT is the narrowest integer type here, so its promotion list is the longest: six
		// entries from SMALLINT up to DOUBLE.
		m_PromotionalDataTypes.Add(IBMDB2DataType.SQL_TYPE_SMALLINIT, IBMDB2DataType.SQL_TYPE_SMALLINIT);
		m_PromotionalDataTypes.Add(IBMDB2DataType.SQL_TYPE_INTEGER, IBMDB2DataType.SQL_TYPE_INTEGER);
		m_PromotionalDataTypes.Add(IBMDB2DataType.SQL_TYPE_BIGINT, IBMDB2DataType.SQL_TYPE_BIGINT);
		m_PromotionalDataTypes.Add(IBMDB2DataType.SQL_TYPE_DECIMAL, IBMDB2DataType.SQL_TYPE_DECIMAL);
		m_PromotionalDataTypes.Add(IBMDB2DataType.SQL_TYPE_REAL, IBMDB2DataType.SQL_TYPE_REAL);
		m_PromotionalDataTypes.Add(IBMDB2DataType.SQL_TYPE_DOUBLE, IBMDB2DataType.SQL_TYPE_DOUBLE);
		return m_PromotionalDataTypes;
	  }

	  public override SortedList ReSetCompatibilityDataTypeList()
	  {
		m_compatibleDataTypes.Clear();
		// The list matches INTEGER's, with CHARACTER and VARCHAR accepted along with the numeric
		// types.
		m_compatibleDataTypes.Add(IBMDB2DataType.SQL_TYPE_CHARACTER,IBMDB2DataType.SQL_TYPE_CHARACTER);
		m_compatibleDataTypes.Add(IBMDB2DataType.SQL_TYPE_SMALLINIT,IBMDB2DataType.SQL_TYPE_SMALLINIT);
		m_compatibleDataTypes.Add(IBMDB2DataType.SQL_TYPE_INTEGER,IBMDB2DataType.SQL_TYPE_INTEGER);
		m_compatibleDataTypes.Add(IBMDB2DataType.SQL_TYPE_BIGINT,IBMDB2DataType.SQL_TYPE_BIGINT);
		m_compatibleDataTypes.Add(IBMDB2DataType.SQL_TYPE_DECIMAL,IBMDB2DataType.SQL_TYPE_DECIMAL);	
		m_compatibleDataTypes.Add(IBMDB2DataType.SQL_TYPE_VARCHAR,IBMDB2DataType.SQL_TYPE_VARCHAR);	
		m_compatibleDataTypes.Add(IBMDB2DataType.SQL_TYPE_DOUBLE,IBMDB2DataType.SQL_TYPE_DOUBLE);
		m_compatibleDataTypes.Add(IBMDB2DataType.SQL_TYPE_REAL,IBMDB2DataType.SQL_TYPE_REAL);
		return m_compatibleDataTypes;
	  }

	  #endregion IBMDB2DataType Override Methods
	}
}
