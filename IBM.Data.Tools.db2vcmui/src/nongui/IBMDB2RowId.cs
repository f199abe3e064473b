/*
 * Represents the DB2 ROWID type, whose values are always handled as byte arrays. ConvertValue
 * encodes text as UTF-8, and ConvertToString decodes parameter bytes back to text. The constructor
 * sets the type and default value and then rebuilds the promotion and compatibility lists in
 * place.
 */
using System;
using IBM.Data.DB2;
using System.Text;
using System.Runtime.InteropServices;
using System.Collections;
namespace IBM.Data.Tools.db2vcmui.nongui
{
  [Guid("65493F1E-1987-4f22-AEF6-E388C4E3DF2E")]
  public class IBMDB2RowId : IBMDB2DataType
  {
	public IBMDB2RowId()
	  {
		this.m_type = IBMDB2DataType.SQL_TYPE_ROWID;
		this.m_defaultValue  = IBMDB2DataType.SQL_DEFAULT_VALUE_ROWID;
		this.m_compatibleDataTypes = ReSetCompatibilityDataTypeList();
		this.m_PromotionalDataTypes = ReSetPromotionalDataTypeList();
	  }

	  #region IBMDB2DataType Override Methods
	  public override object ConvertValue(string val)
	  {
		try
		{
		  // Encoding ignores any subtype flags. "AB" becomes 0x41 0x42, and null text makes
		  // GetBytes throw, giving null.
		  return Encoding.UTF8.GetBytes(val); 
		}
		catch (Exception)
		{
		  return null;
		}
	  }

	  public override string ConvertToString(DB2Parameter db2Param)
	  {
		// Null and DBNull are checked first. Any other value must be a byte array, or the cast
		// below throws, since nothing here catches it.
		if (db2Param.Value ==null || db2Param.Value.Equals(DBNull.Value))
		{
		  return null;
		}
		else
		{
		  return System.Text.Encoding.UTF8.GetString( (byte[])db2Param.Value );
		}
	  }

      public override SortedList ReSetPromotionalDataTypeList()
	  {
		m_PromotionalDataTypes.Clear();
		// ROWID promotes only to itself.
		m_PromotionalDataTypes.Add(IBMDB2DataType.SQL_TYPE_ROWID, IBMDB2DataType.SQL_TYPE_ROWID);
		return m_PromotionalDataTypes;
	  }

	  public override SortedList ReSetCompatibilityDataTypeList()
	  {
		m_compatibleDataTypes.Clear();
		// The compatible list reaches the character and numeric types.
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
