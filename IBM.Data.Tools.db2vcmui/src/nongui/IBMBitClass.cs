/*
 * Models a DB2 character-style column type whose option flags are kept consistent by the property
 * setters, not by callers. The schema flags (ASCII, EBCDIC, default) and the character subtype
 * flags (SBCS, mixed, bit data, CCSID) each form an exclusive group. Setting one flag true clears
 * its siblings through their setters. Setting a flag false touches only its own field, so each
 * cascade stops after one level. The derived getters report the "none chosen" state of each group,
 * and GetFormalDecl turns the type, length and options into declaration text.
 */
using System;
using System.Runtime.InteropServices;


namespace IBM.Data.Tools.db2vcmui.nongui
{
  /** <summary>
	* <para>Class BIT, BIT VARYING</para>	
  */  
  [Guid("1961F074-0129-4eff-831E-9B68C45D7EBC")]
  public class IBMBitClass : IBMDB2DataType
	{
	  /// <summary>
	  /// Order matters here. The ForBitData setter cascades into CCSID = false, which writes the
	  /// minimum CCSID length. The CCSIDLength assignment that follows therefore wins, and it
	  /// passes through the clamping setter.
	  /// </summary>
	  public IBMBitClass()
	  {
		this.m_type = IBMDB2DataType.SQL_TYPE_CHARACTER;
		this.m_length = IBMDB2DataType.SQL_DEFAULT_CHARACTER_LENGTH;
		this.ForBitData = IBMDB2DataType.SQL_DEFAULT_FORBITDATA_CHAR;
		this.DefaultSchema = true;
		this.m_defaultValue  = IBMDB2DataType.SQL_DEFAULT_VALUE_CHARACTER;
		this.CCSIDLength = IBMDB2DataType.SQL_NOT_APPLICABLE;
	  }

	  #region IBMDB2DataType Override Methods
	  public override object ConvertValue(string val)
	  {
		// Values are kept as the raw text, with no parsing and no null check.
		return val;					      	
	  }

	  public override string GetFormalDecl(bool excludeExtra, bool includeDefValue)
	  {
		// Example: with Type "CHAR" and Length 10, the result starts as "CHAR(10)".
		// GetTheExtraDeclParts then appends its text for excludeExtra, and a requested default
		// adds a tab, DEFAULT, a tab and DefaultValue.
		string s = this.Type + "(" + this.Length + ")";
		s += GetTheExtraDeclParts(excludeExtra);
		if (includeDefValue )
		  s += "\t" + "DEFAULT" + "\t" + this.DefaultValue;
		return s;
	  }
	  #endregion IBMDB2DataType Override Methods

	  #region ASCII, EBCDIC, Default Schema settings
	  public override bool DefaultSchema
	  {
		// Derived from the other two flags: it is true only when neither ASCII nor EBCDIC is set.
		get
		{
		  if (!ASCIISchema && !EBCDICSchema)
			return true;
		  else return false;
		}
		// Setting false does nothing, so the only way to leave the default schema is to set
		// ASCIISchema or EBCDICSchema to true.
		set
		{
		  if (value)
		  {
			this.ASCIISchema = false;
			this.EBCDICSchema = false;
		  }
		}
	  }

	  public override bool ASCIISchema
	  {
		get 
		{
		  return this.m_ASCIISchema;
		}
		set 
		{
		  this.m_ASCIISchema = value;
		  // The inner assignment is false, so the EBCDIC setter does not call back into this one.
		  if (value)
			this.EBCDICSchema = false;
		}
	  }
	  public override bool EBCDICSchema
	  {
		get 
		{
		  return this.m_EBCDICSchema;
		}
		set
		{
		  this.m_EBCDICSchema = value;
		  if (value)
			this.ASCIISchema = false;
		}
	  }
	  #endregion ASCII, EBCDIC, Default Schema settings

	  #region SBCS, Mixed Data, Bit Data, CCSID settings
	  //
	  // These options are mutually exclusive
	  // 
	  // If user sets any one of them to true, we mark the rest of
	  // the options to false.
	  //
	  public override bool ForSBCSData
	  {
		get 
		{
		  return this.m_forSBCSData;
		}
		set 
		{
		  this.m_forSBCSData = value;
		  if (value)
		  {
			this.ForMixedData = false;
			this.ForBitData = false;
			this.CCSID = false;
		  }
		}
	  }
      public override bool ForMixedData
	  {
		get 
		{
		  return this.m_forMixedData;
		}
		set 
		{
		  this.m_forMixedData = value;
		  if (value)
		  {
			this.ForSBCSData = false;
			this.ForBitData = false;
			this.CCSID = false;
		  }
		}
	  }
	  public override bool ForBitData
	  {
		get 
		{
		  return this.m_forBitData;
		}
		set 
		{
		  this.m_forBitData = value;
		  if (value)
		  {
			// Choosing bit data also resets the schema group to default, so bit data never keeps
			// an ASCII or EBCDIC flag.
			this.DefaultSchema = true;
			this.ForSBCSData = false;
			this.ForMixedData = false;
			this.CCSID = false;
		  }
		}
	  }
	  public override bool NoCharSubType
	  {
		get 
		{
		  // Reads the four fields directly and is true only when all of them are false.
		  if (!m_forSBCSData &&
			  !m_forMixedData &&
			  !m_forBitData &&
			  !m_CCSID)
			return true;		
		  else
			return false;
		}
		set 
		{
		  // Setting false is a no-op; setting true clears all four subtype flags through their
		  // setters.
		  if (value)
		  {
			this.ForSBCSData = false;
			this.ForMixedData = false;
			this.ForBitData = false;
			this.CCSID = false;
		  }
		}
	  }
	  public override bool CCSID
	  {
		get
		{
		  return this.m_CCSID;
		}
		set
		{
		  this.m_CCSID = value;
		  if (value)
		  {
			// A Character Type's sub type cannot be all four 
			// at once
			this.ForBitData = false;
			this.ForMixedData = false;
			this.ForBitData = false;
			this.ForSBCSData = false;
			// The NoCharSubType setter acts only on true, so this false assignment changes
			// nothing; the exclusion comes from the explicit assignments above.
			this.NoCharSubType = false;

			// A chosen CCSID needs a usable length, so the not-applicable marker is replaced by
			// the minimum.
			if (this.CCSIDLength == IBMDB2DataType.SQL_NOT_APPLICABLE)
			  this.CCSIDLength = IBMDB2DataType.MIN_CCSID_LENGTH;
		  }
		  else
			this.m_CCSIDLength = IBMDB2DataType.MIN_CCSID_LENGTH;
		}
	  }
	  public override int CCSIDLength
	  {
		get
		{
		  return this.m_CCSIDLength;
		}
		set
		{
		  // Out-of-range input never throws. A value above MAX_CCSID_LENGTH is stored as the
		  // maximum, and one below MIN_CCSID_LENGTH as the minimum.
		  if (value > IBMDB2DataType.MAX_CCSID_LENGTH)
			value = IBMDB2DataType.MAX_CCSID_LENGTH;

		  if (value < IBMDB2DataType.MIN_CCSID_LENGTH)
			value = IBMDB2DataType.MIN_CCSID_LENGTH;

		  this.m_CCSIDLength = value;
		}
	  }
	  #endregion SBCS, Mixed Data, Bit Data, CCSID settings
	}
}
