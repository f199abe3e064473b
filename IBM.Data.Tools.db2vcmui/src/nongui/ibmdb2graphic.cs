namespace IBM.Data.Tools.db2vcmui.nongui
{
	using System;
	using System.Collections;
	using System.Runtime.InteropServices;
	using IBM.Data.DB2;
	/// <summary>
	/// This class contains enough information to stored the datatype and value of a DB2Graphic type
	/// -1/26/2004: We mark all of the fields of the database system columns protected(using m_) and public methods 
	/// virtual. That's because we want those public methods in "NonGUI" 
	/// namespace can be overridden for debugging and testing purposes.
	/// </summary>
	[Guid("2CB2BE52-76E2-4e08-8A2E-F04D7F337271")]
	public class IBMDB2Graphic:IBMBitClass{
		
		/// <summary>
		/// Constructor for the IBMDB2Graphic class. 
		/// </summary>
		public IBMDB2Graphic():base(){
			// No unit is set here, so whatever unit the IBMBitClass constructor set stays in
			// place.
			this.m_type=SQL_TYPE_GRAPHIC;
			this.m_length=SQL_DEFAULT_GRAPHIC_LENGTH;			
			this.m_defaultValue=SQL_DEFAULT_VALUE_GRAPHIC;			
			this.m_maxLength=MAX_GRAPHIC_LENGTH;
			this.m_compatibleDataTypes=this.ReSetCompatibilityDataTypeList();
			// Derived classes such as IBMDB2VarGraphic rebuild these lists again after this
			// constructor returns.
			this.m_PromotionalDataTypes=this.ReSetPromotionalDataTypeList();
		}//IBMDB2Graphic		
		
		//override the base function
		/// <summary>
		/// To convert a user input into a .NET recognized type
		/// </summary>
		/// <param name="val"></param>
		/// <returns></returns>
		public override object ConvertValue(string val){
			try{
				// Graphic input is kept as the string itself; the try block cannot fail.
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
			// This gives the widening order GRAPHIC, then VARGRAPHIC, then DBCLOB.
			m_PromotionalDataTypes.Clear();
			//For IBMDB2Graphic...			
			//To others...
			//to Graphic
			m_PromotionalDataTypes.Add(SQL_TYPE_GRAPHIC,SQL_TYPE_GRAPHIC);
			//to Vargraphic
			m_PromotionalDataTypes.Add(SQL_TYPE_VARGRAPHIC,SQL_TYPE_VARGRAPHIC);
			//to DBClob
			m_PromotionalDataTypes.Add(SQL_TYPE_DBCLOB,SQL_TYPE_DBCLOB);
			
			return m_PromotionalDataTypes;
		}//end of ReSetPromotionalDataTypeList

		/// <summary>
		/// to recreate the compatible datatype list
		/// </summary>
		/// <returns>reference of this.m_compatibleDataTypes</returns>
		public override SortedList ReSetCompatibilityDataTypeList(){
			//For IBMDB2Graphic...
			m_compatibleDataTypes.Clear();
			//For this datatype...			
			//to Graphic
			m_compatibleDataTypes.Add(SQL_TYPE_GRAPHIC,SQL_TYPE_GRAPHIC);
			//to Vargraphic
			m_compatibleDataTypes.Add(SQL_TYPE_VARGRAPHIC,SQL_TYPE_VARGRAPHIC);
			//to DBClob
			m_compatibleDataTypes.Add(SQL_TYPE_DBCLOB,SQL_TYPE_DBCLOB);
			
			return m_compatibleDataTypes;
		}//ReSetCompatDataTypesList		
	}//end of class IBMDB2Graphic
}//end of namespace
