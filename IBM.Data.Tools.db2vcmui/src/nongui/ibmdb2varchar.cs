namespace IBM.Data.Tools.db2vcmui.nongui
{
	using System.Collections;
	using System.Runtime.InteropServices;
	/// <summary>
	/// This class contains enough information to stored the datatype and value of a DB2VarChar type
	/// -1/26/2004: We mark all of the fields of the database system columns protected(using m_) and public methods 
	/// virtual. That's because we want those public methods in "NonGUI" 
	/// namespace can be overridden for debugging and testing purposes.
	/// </summary>
	[GuidAttribute("A1FAFB19-05BC-4ded-A833-E07B175EB5F6")]
	public class IBMDB2VarChar:IBMDB2Character{
		/// <summary>
		/// Constructor for the IBMDB2VarChar class. 
		/// </summary>
		public IBMDB2VarChar():base(){
			// This runs after the IBMDB2Character constructor, replacing its length, bit-data
			// flag, default value and maximum.
			this.m_type=SQL_TYPE_VARCHAR;
			this.m_length=SQL_DEFAULT_VARCHAR_LENGTH;
			this.m_forBitData=SQL_DEFAULT_FORBITDATA_VARCHAR;
			this.m_defaultValue=SQL_DEFAULT_VALUE_VARCHAR;
			this.m_maxLength=MAX_VARCHAR_LENGTH;
			this.m_compatibleDataTypes=this.ReSetCompatibilityDataTypeList();
			this.m_PromotionalDataTypes=this.ReSetPromotionalDataTypeList();
		}//IBMDB2VarChar		

		/// <summary>
		/// recreate Promotional DataTypes list
		/// </summary>
		/// <returns>reference of this.m_PromotionalDataTypes</returns>
		public override SortedList ReSetPromotionalDataTypeList(){
			// VARCHAR can be widened to CLOB; the list is cleared first so calling this again adds
			// no duplicate keys.
			m_PromotionalDataTypes.Clear();
			//For IBMDB2VarChar...
			//to Clob
			m_PromotionalDataTypes.Add(SQL_TYPE_CLOB,SQL_TYPE_CLOB);
			//to VarChar
			m_PromotionalDataTypes.Add(SQL_TYPE_VARCHAR,SQL_TYPE_VARCHAR);
			
			// The same SortedList instance is returned, so the assignment in the constructor keeps
			// the inherited reference.
			return m_PromotionalDataTypes;
		}//end of ReSetPromotionalDataTypeList

		/// <summary>
		/// to recreate the compatible datatype list
		/// </summary>
		/// <returns>reference of this.m_compatibleDataTypes</returns>
		public override SortedList ReSetCompatibilityDataTypeList(){
			//For IBMDB2VarChar...
			m_compatibleDataTypes.Clear();
			//to Character
			m_compatibleDataTypes.Add(SQL_TYPE_CHARACTER,SQL_TYPE_CHARACTER);
			//to itself
			m_compatibleDataTypes.Add(SQL_TYPE_VARCHAR,SQL_TYPE_VARCHAR);
			//to Clob
			m_compatibleDataTypes.Add(SQL_TYPE_CLOB,SQL_TYPE_CLOB);
			//to Date
			m_compatibleDataTypes.Add(SQL_TYPE_DATE,SQL_TYPE_DATE);
			//to Time
			m_compatibleDataTypes.Add(SQL_TYPE_TIME,SQL_TYPE_TIME);
			//to Timestamp
			m_compatibleDataTypes.Add(SQL_TYPE_TIMESTAMP,SQL_TYPE_TIMESTAMP);
			
			return m_compatibleDataTypes;
		}//ReSetCompatDataTypesList
	}//end of class IBMDB2VarChar
}//end of namespace
