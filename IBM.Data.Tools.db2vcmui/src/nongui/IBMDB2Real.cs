/*
 * Represents the DB2 REAL type. The constructor sets the type and default value and then rebuilds
 * the promotion and compatibility lists in place. ConvertValue parses text as a single-precision
 * float.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections;
namespace IBM.Data.Tools.db2vcmui.nongui
{
  /** <summary>
	* <para>Class REAL</para>	
  */  
  [Guid("40CBA610-C73C-4290-9295-74327358C988")]
  public class IBMDB2Real : IBMDB2DataType
	{
	  public IBMDB2Real()
	  {
		this.m_type = IBMDB2DataType.SQL_TYPE_REAL;
		this.m_defaultValue  = IBMDB2DataType.SQL_DEFAULT_VALUE_REAL;		
		this.m_compatibleDataTypes = ReSetCompatibilityDataTypeList();
		this.m_PromotionalDataTypes = ReSetPromotionalDataTypeList();
	}

	  #region IBMDB2DataType Override Methods
	  public override object ConvertValue(string val)
	  {
		try
		{
		  // Parsing uses the current culture, and the result is rounded to the nearest float, so
		  // "0.1" does not round-trip exactly as a double would. A parse failure gives null, while
		  // a null string gives 0.
		  return Convert.ToSingle(val);		  
		}
		catch (Exception)
		{
		  return null;
		}
	  }

	public override SortedList ReSetPromotionalDataTypeList()
	  {
		m_PromotionalDataTypes.Clear();
		// REAL promotes only to itself or to DOUBLE.
		m_PromotionalDataTypes.Add(IBMDB2DataType.SQL_TYPE_REAL, IBMDB2DataType.SQL_TYPE_REAL);
		m_PromotionalDataTypes.Add(IBMDB2DataType.SQL_TYPE_DOUBLE, IBMDB2DataType.SQL_TYPE_DOUBLE);
		return m_PromotionalDataTypes;
	  }

	  public override SortedList ReSetCompatibilityDataTypeList()
	  {
		m_compatibleDataTypes.Clear();
		// Only numeric types are compatible; no character type is listed.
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
