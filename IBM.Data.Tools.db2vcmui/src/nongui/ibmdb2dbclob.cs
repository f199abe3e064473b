namespace IBM.Data.Tools.db2vcmui.nongui
{
	using System;
	using System.Collections;
	using System.Runtime.InteropServices;
	/// <summary>
	/// This class contains enough information to stored the datatype and value of a DBClob type
	/// -1/26/2004: We mark all of the fields of the database system columns protected(using m_) and public methods 
	/// virtual. That's because we want those public methods in "NonGUI" 
	/// namespace can be overridden for debugging and testing purposes.
	/// </summary>
	[GuidAttribute("19582BCD-BC3F-4fb5-B6C7-0FC29EBC68B8")]
	public class IBMDB2DBClob:IBMDB2Blob{
		
		/// <summary>
		/// Constructor for the IBMDB2DBClob class. 
		/// </summary>
		public IBMDB2DBClob():base(){
			// This runs after the IBMDB2Blob constructor, so every LOB field set there is replaced
			// with its DBCLOB value.
			this.m_type=SQL_TYPE_DBCLOB;
			this.m_length=SQL_DEFAULT_DBCLOB_LENGTH;
			this.m_unit=SQL_DEFAULT_DBCLOB_UNIT;
			this.m_defaultValue=SQL_DEFAULT_VALUE_DBCLOB;
			this.m_maxLength=MAX_DBCLOB_LENGTH;
			this.m_compatibleDataTypes=this.ReSetCompatibilityDataTypeList();
			// These calls go to the overrides in this class, so the lists built by the base
			// constructor are cleared and rebuilt.
			this.m_PromotionalDataTypes=this.ReSetPromotionalDataTypeList();
		}//IBMDB2DBClob		


		//override the base function
		/// <summary>
		/// To convert a user input into a .NET recognized type
		/// </summary>
		/// <param name="val"></param>
		/// <returns></returns>
		public override object ConvertValue(string val){
			try{
				// Input is kept as the string, not converted to bytes as in IBMDB2Blob; the
				// ConvertToString inherited from IBMDB2Blob gives such a string back as it is.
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
			// DBCLOB sits at the top of the graphic family, so it promotes only to itself.
			m_PromotionalDataTypes.Clear();
			//For IBMDB2DBClob...
			
			//To others...
			//to DBClob
			m_PromotionalDataTypes.Add(SQL_TYPE_DBCLOB,SQL_TYPE_DBCLOB);
			
			return m_PromotionalDataTypes;
		}//end of ReSetPromotionalDataTypeList

		/// <summary>
		/// to recreate the compatible datatype list
		/// </summary>
		/// <returns>reference of this.m_compatibleDataTypes</returns>
		public override SortedList ReSetCompatibilityDataTypeList(){
			//For IBMDB2DBClob...
			m_compatibleDataTypes.Clear();
			//For this datatype...			
			//to GRAPHIC
			m_compatibleDataTypes.Add(SQL_TYPE_GRAPHIC,SQL_TYPE_GRAPHIC);
			//to DBClob
			m_compatibleDataTypes.Add(SQL_TYPE_DBCLOB,SQL_TYPE_DBCLOB);
			//to VARGraphic
			m_compatibleDataTypes.Add(SQL_TYPE_VARGRAPHIC,SQL_TYPE_VARGRAPHIC);
			
			return m_compatibleDataTypes;
		}//ReSetCompatDataTypesList
	}//end of class IBMDB2DBClob
}//end of namespace
