/*
 * Represents the DB2 INTEGER type and serves as the base of the identity type. The constructor
 * sets the type and default value and then rebuilds the promotion and compatibility lists in
 * place. ConvertValue parses text as a 32-bit integer.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections;

namespace IBM.Data.Tools.db2vcmui.nongui
{
  /** <summary>
	* <para>Class INT, INTEGER</para>	
  */  
  [Guid("201B8C81-719F-486b-AFFA-09FF4609D26D")]
  public class IBMDB2Integer : IBMDB2DataType
	{
	  public IBMDB2Integer()
	  {
		this.m_type = IBMDB2DataType.SQL_TYPE_INTEGER;
		this.m_defaultValue  = IBMDB2DataType.SQL_DEFAULT_VALUE_INTEGER;
		this.m_compatibleDataTypes = ReSetCompatibilityDataTypeList();
		// IBMDB2Identity relies on these lists having been built here before it swaps the type.
		this.m_PromotionalDataTypes = ReSetPromotionalDataTypeList();
	  }

	  #region IBMDB2DataType Override Methods

	  public override object ConvertValue(string val)
	  {
		try
		{
		  // Example: "42" gives 42. "2147483648" is above Int32.MaxValue, so it throws and gives
		  // null. "4.2" fails the format and gives null. A null string gives 0.
		  return Convert.ToInt32(val);
		}
		catch (Exception)
		{
		  return null;
		}
	  }

      public override SortedList ReSetPromotionalDataTypeList()
	  {
		m_PromotionalDataTypes.Clear();
		// Promotions run from INTEGER up through BIGINT, DECIMAL, REAL and DOUBLE; SMALLINT is not
		// listed.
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
		// CHARACTER and VARCHAR are accepted along with the numeric types, the same set used by
		// BIGINT and SMALLINT.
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
