/*
 * Represents the DB2 BIGINT type. The constructor sets the type and default value and then
 * rebuilds the promotion and compatibility lists. ConvertValue turns user text into a 64-bit
 * integer.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
namespace IBM.Data.Tools.db2vcmui.nongui
{
  /** <summary>
	* <para>Class BIGINT</para>	
  */  
  [Guid("826EB7CB-CC0B-4a8d-A427-C756814206BA")]
  public class IBMDB2BigInit : IBMDB2DataType
	{
	  public IBMDB2BigInit()
	  {
		this.m_type = IBMDB2DataType.SQL_TYPE_BIGINT;
		this.m_defaultValue  = IBMDB2DataType.SQL_DEFAULT_VALUE_BIGINIT;
		// The reset methods clear and refill the inherited lists in place and return the same
		// instance. These assignments therefore keep the existing objects, which must already
		// exist before this constructor body runs.
		this.m_compatibleDataTypes = ReSetCompatibilityDataTypeList();
		this.m_PromotionalDataTypes = ReSetPromotionalDataTypeList();
	  }

	  #region IBMDB2DataType Override Methods
	  public override object ConvertValue(string val)
	  {
		try
		{
		  // Convert.ToInt64 uses the current culture. Text that is not an integer, or lies outside
		  // the long range such as "9223372036854775808", throws and yields null. A null string
		  // gives 0.
		  return Convert.ToInt64(val);
		}
		catch (Exception)
		{
		  return null;
		}
	  }

      public override SortedList ReSetPromotionalDataTypeList()
	  {
		// Clearing first lets the reset run repeatedly, because SortedList.Add throws on a key
		// already present. Each key is stored as its own value.
		m_PromotionalDataTypes.Clear();
		m_PromotionalDataTypes.Add(IBMDB2DataType.SQL_TYPE_BIGINT, IBMDB2DataType.SQL_TYPE_BIGINT);
		m_PromotionalDataTypes.Add(IBMDB2DataType.SQL_TYPE_DECIMAL, IBMDB2DataType.SQL_TYPE_DECIMAL);
		m_PromotionalDataTypes.Add(IBMDB2DataType.SQL_TYPE_REAL, IBMDB2DataType.SQL_TYPE_REAL);
		m_PromotionalDataTypes.Add(IBMDB2DataType.SQL_TYPE_DOUBLE, IBMDB2DataType.SQL_TYPE_DOUBLE);
		return m_PromotionalDataTypes;
	  }

	  public override SortedList ReSetCompatibilityDataTypeList()
	  {
		m_compatibleDataTypes.Clear();
		// Besides the numeric types, CHARACTER and VARCHAR are listed as compatible.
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
