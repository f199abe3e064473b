namespace IBM.Data.Tools.db2vcmui.nongui
{
	using System;
	using System.Collections;
	using System.Runtime.InteropServices;
	/// <summary>
	/// This class contains enough information to stored the datatype and value of a IBMDB2Clob type
	/// -1/26/2004: We mark all of the fields of the database system columns protected(using m_) and public methods 
	/// virtual. That's because we want those public methods in "NonGUI" 
	/// namespace can be overridden for debugging and testing purposes.
	/// </summary>
	[GuidAttribute("5E415E84-8C2B-48cf-8A3E-6ED839446965")]
	public class IBMDB2Clob:IBMDB2Blob{
		
		/// <summary>
		/// Constructor for the IBMDB2Clob class. 
		/// </summary>
		public IBMDB2Clob():base(){
			// This runs after the IBMDB2Blob constructor, replacing its type, length, unit,
			// default value and maximum with the CLOB values.
			this.m_type=SQL_TYPE_CLOB;
			this.m_length=SQL_DEFAULT_CLOB_LENGTH;
			this.m_unit=SQL_DEFAULT_CLOB_UNIT;
			this.m_defaultValue=SQL_DEFAULT_VALUE_CLOB;
			this.m_maxLength=MAX_CLOB_LENGTH;
			// The overrides below run again here, so the lists end up with the CLOB entries and
			// not the BLOB ones built by the base constructor.
			this.m_compatibleDataTypes=this.ReSetCompatibilityDataTypeList();
			this.m_PromotionalDataTypes=this.ReSetPromotionalDataTypeList();
		}//IBMDB2Clob		


		//override the base function
		/// <summary>
		/// To convert a user input into a .NET recognized type
		/// </summary>
		/// <param name="val"></param>
		/// <returns></returns>
		public override object ConvertValue(string val){
			try{
				// Character LOB input is kept as the raw string, unlike the UTF-8 byte conversion
				// in IBMDB2Blob; no exception can occur here.
				return val;				
			}catch(Exception){
				return null;
			}//end of try...catch block
		}//end of ConvertValue

		
		/// <summary>
		/// recreate Promotional DataTypes list
		/// </summary>
		/// <returns>reference of this.m_PromotionalDataTypes</returns>
		public override SortedList ReSetPromotionalDataTypeList(){
			// The only promotion is to CLOB itself; the VARCHAR to CLOB promotion is declared in
			// IBMDB2VarChar.
			m_PromotionalDataTypes.Clear();
			//For IBMDB2Clob...
			
			//To others...
			//to Clob
			m_PromotionalDataTypes.Add(SQL_TYPE_CLOB,SQL_TYPE_CLOB);
			
			return m_PromotionalDataTypes;
		}//end of ReSetPromotionalDataTypeList

		/// <summary>
		/// to recreate the compatible datatype list
		/// </summary>
		/// <returns>reference of this.m_compatibleDataTypes</returns>
		public override SortedList ReSetCompatibilityDataTypeList(){
			//For IBMDB2Clob...
			m_compatibleDataTypes.Clear();
			//For this datatype...			
			//to Character
			m_compatibleDataTypes.Add(SQL_TYPE_CHARACTER,SQL_TYPE_CHARACTER);
			//to CLOB
			m_compatibleDataTypes.Add(SQL_TYPE_CLOB,SQL_TYPE_CLOB);
			//to VARCHAR
			m_compatibleDataTypes.Add(SQL_TYPE_VARCHAR,SQL_TYPE_VARCHAR);
			
			return m_compatibleDataTypes;
		}//ReSetCompatDataTypesList
	}//end of class IBMDB2Clob
}//end of namespace
