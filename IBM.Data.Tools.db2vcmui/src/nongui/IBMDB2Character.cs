/*
 * Represents DB2 character types on top of IBMBitClass, reusing its flag rules and declaration
 * text. Values travel as plain strings while no character subtype flag is set. Once any subtype is
 * chosen, they travel as UTF-8 byte arrays, both when text is converted for a parameter and when a
 * parameter value is read back. The constructor sets the type, length, default and maximum length,
 * then rebuilds the promotion and compatibility lists in place.
 */
using System;
using IBM.Data.DB2;
using System.Text;
using System.Runtime.InteropServices;
using System.Collections;
namespace IBM.Data.Tools.db2vcmui.nongui
{
  /** <summary>
	* <para>Class CHAR, CHARACTER, CHAR VARYING, VARCHAR, GRAPHIC, VARGRAPHIC</para>	
  */  
  [Guid("79528657-4231-4cd4-B2DF-C5F7DBE035F1")]
  public class IBMDB2Character : IBMBitClass
	{
	  public IBMDB2Character()
	  {
		this.m_type = IBMDB2DataType.SQL_TYPE_CHARACTER;
		this.m_length = IBMDB2DataType.SQL_DEFAULT_CHARACTER_LENGTH;
		// The base constructor has already run its setters. This line writes the bit-data field
		// directly, so unlike the ForBitData setter it does not clear the other subtype flags or
		// reset the schema.
		this.m_forBitData = IBMDB2DataType.SQL_DEFAULT_FORBITDATA_CHAR;
		this.m_defaultValue = IBMDB2DataType.SQL_DEFAULT_VALUE_CHARACTER;
		this.m_maxLength  = IBMDB2DataType.MAX_CHARACTER_LENGTH;
		this.m_compatibleDataTypes = ReSetCompatibilityDataTypeList();
		this.m_PromotionalDataTypes = ReSetPromotionalDataTypeList();
	  }

	  #region IBMDB2DataType Override Methods
	  public override object ConvertValue(string val)
	  {
		try
		{
		  // Example: with every subtype flag false, "abc" comes back as the string "abc". With bit
		  // data set, it becomes the three bytes 0x61 0x62 0x63. A null string makes GetBytes
		  // throw, so the result is null.
		  if (NoCharSubType)
		  {
			return val;
		  }
		  else
		  { 
			return Encoding.UTF8.GetBytes(val);  
		  }
		}
		catch (Exception)
		{
		  return null;
		}
	  }

	  public override string ConvertToString(DB2Parameter db2Param)
	  {
		// Null and DBNull both map to null before any cast is tried.
		if (db2Param.Value ==null || db2Param.Value.Equals(DBNull.Value))
		{
		  return null;
		}
		if (NoCharSubType)
		{
		  return Convert.ToString(db2Param.Value);
		}
		else
		{
		  // Assumes the parameter holds a byte array whenever a subtype flag is set, matching
		  // ConvertValue. The UTF-8 decode is the inverse of the encode done there, and nothing
		  // here catches a failed cast.
		  return System.Text.Encoding.UTF8.GetString( (byte[])db2Param.Value );
		}
	  }

				
      public override SortedList ReSetPromotionalDataTypeList()
	  {
		m_PromotionalDataTypes.Clear();
		// Promotions stay within the character, CLOB and graphic types.
		m_PromotionalDataTypes.Add(IBMDB2DataType.SQL_TYPE_CHARACTER,IBMDB2DataType.SQL_TYPE_CHARACTER);
		m_PromotionalDataTypes.Add(IBMDB2DataType.SQL_TYPE_VARCHAR,IBMDB2DataType.SQL_TYPE_VARCHAR);
		m_PromotionalDataTypes.Add(IBMDB2DataType.SQL_TYPE_CLOB,IBMDB2DataType.SQL_TYPE_CLOB);
		m_PromotionalDataTypes.Add(IBMDB2DataType.SQL_TYPE_GRAPHIC,IBMDB2DataType.SQL_TYPE_GRAPHIC);
		m_PromotionalDataTypes.Add(IBMDB2DataType.SQL_TYPE_VARGRAPHIC,IBMDB2DataType.SQL_TYPE_VARGRAPHIC);	
		
		return m_PromotionalDataTypes;
	  }

	  public override SortedList ReSetCompatibilityDataTypeList()
	  {
		m_compatibleDataTypes.Clear();
		// Compatibility is wider than promotion: it also admits the numeric and date-time types.
		m_compatibleDataTypes.Add(IBMDB2DataType.SQL_TYPE_CHARACTER,IBMDB2DataType.SQL_TYPE_CHARACTER);
		m_compatibleDataTypes.Add(IBMDB2DataType.SQL_TYPE_SMALLINIT,IBMDB2DataType.SQL_TYPE_SMALLINIT);
		m_compatibleDataTypes.Add(IBMDB2DataType.SQL_TYPE_INTEGER,IBMDB2DataType.SQL_TYPE_INTEGER);
		m_compatibleDataTypes.Add(IBMDB2DataType.SQL_TYPE_BIGINT,IBMDB2DataType.SQL_TYPE_BIGINT);
		m_compatibleDataTypes.Add(IBMDB2DataType.SQL_TYPE_DECIMAL,IBMDB2DataType.SQL_TYPE_DECIMAL);	
		m_compatibleDataTypes.Add(IBMDB2DataType.SQL_TYPE_VARCHAR,IBMDB2DataType.SQL_TYPE_VARCHAR);
		m_compatibleDataTypes.Add(IBMDB2DataType.SQL_TYPE_CLOB,IBMDB2DataType.SQL_TYPE_CLOB);
		m_compatibleDataTypes.Add(IBMDB2DataType.SQL_TYPE_DATE,IBMDB2DataType.SQL_TYPE_DATE);
		m_compatibleDataTypes.Add(IBMDB2DataType.SQL_TYPE_TIME,IBMDB2DataType.SQL_TYPE_TIME);
		m_compatibleDataTypes.Add(IBMDB2DataType.SQL_TYPE_TIMESTAMP,IBMDB2DataType.SQL_TYPE_TIMESTAMP);
		return m_compatibleDataTypes;
	  }

	  #endregion IBMDB2DataType Override Methods
	}
}
