namespace IBM.Data.Tools.db2vcmui.nongui
{
	using System;
	using System.Collections;
	using System.Runtime.InteropServices;
	using System.Globalization;

	/// <summary>
	/// This class contains enough information to stored the datatype and value of a DB2Date type
	/// -1/26/2004: We mark all of the fields of the database system columns protected(using m_) and public methods 
	/// virtual. That's because we want those public methods in "NonGUI" 
	/// namespace can be overridden for debugging and testing purposes.
	/// </summary>
	[GuidAttribute("55B151D1-05F6-4efc-AFBD-EF7DECE35447")]
	public class IBMDB2Date:IBMDB2DataType{

		/// <summary>
		/// Constructor for the IBMDB2Date class. 
		/// </summary>
		public IBMDB2Date():base(){
			// The base constructor runs first, so these assignments replace whatever defaults it
			// set for the type code and default value.
			this.m_type=SQL_TYPE_DATE;
			this.m_defaultValue=SQL_DEFAULT_VALUE_DATE;
			// The reset methods clear and refill the inherited lists and return the same
			// instances, so assigning the result back leaves the reference unchanged.
			this.m_compatibleDataTypes=this.ReSetCompatibilityDataTypeList();
			this.m_PromotionalDataTypes=this.ReSetPromotionalDataTypeList();
		}//IBMDB2Date		
	
		//override the base function
		/// <summary>
		/// To convert a user input into a .NET recognized type
		/// </summary>
		/// <param name="val"></param>
		/// <returns></returns>
		public override object ConvertValue(string val){
			try{
				// Parsing follows the current culture, so the same text can succeed or fail on
				// different machines; any parse failure gives null.
				return Convert.ToDateTime(val,DateTimeFormatInfo.CurrentInfo);
			}catch(Exception){
				// A null result means the input was not a usable date; callers have to treat null
				// as rejection.
				return null;
			}//end of try...catch block
		}//end of ConvertValue		

		/// <summary>
		/// recreate Promotional DataTypes list
		/// </summary>
		/// <returns>reference of this.m_PromotionalDataTypes</returns>
		public override SortedList ReSetPromotionalDataTypeList(){
			// Clearing first means calling this again never hits a duplicate key, which
			// SortedList.Add would throw on.
			m_PromotionalDataTypes.Clear();
			//For this datatype...			
			//to itself
			m_PromotionalDataTypes.Add(SQL_TYPE_DATE,SQL_TYPE_DATE);
			
			return m_PromotionalDataTypes;
		}//end of ReSetPromotionalDataTypeList

		/// <summary>
		/// to recreate the compatible datatype list
		/// </summary>
		/// <returns>reference of this.m_compatibleDataTypes</returns>
		public override SortedList ReSetCompatibilityDataTypeList(){
			m_compatibleDataTypes.Clear();
			//For this datatype...			
			//to Character
			m_compatibleDataTypes.Add(SQL_TYPE_CHARACTER,SQL_TYPE_CHARACTER);
			//to itself
			m_compatibleDataTypes.Add(SQL_TYPE_DATE,SQL_TYPE_DATE);
			//to Timestamp
			m_compatibleDataTypes.Add(SQL_TYPE_TIMESTAMP,SQL_TYPE_TIMESTAMP);
			//to VARCHAR
			m_compatibleDataTypes.Add(SQL_TYPE_VARCHAR,SQL_TYPE_VARCHAR);
			
			return m_compatibleDataTypes;
		}//ReSetCompatDataTypesList
	}//end of class IBMDB2Date
}//end of namespace
