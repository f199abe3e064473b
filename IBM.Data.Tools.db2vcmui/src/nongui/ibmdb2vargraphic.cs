namespace IBM.Data.Tools.db2vcmui.nongui
{
	using System.Collections;
	using System.Runtime.InteropServices;
	using IBM.Data.DB2;
	/// <summary>
	/// This class contains enough information to stored the datatype and value of a DB2VarGraphic type
	/// -1/26/2004: We mark all of the fields of the database system columns protected(using m_) and public methods 
	/// virtual. That's because we want those public methods in "NonGUI" 
	/// namespace can be overridden for debugging and testing purposes.
	/// </summary>
	[GuidAttribute("089A4193-CE0A-475b-B1CB-BC36B1511D94")]
	public class IBMDB2VarGraphic:IBMDB2Graphic{
		
		/// <summary>
		/// Constructor for the IBMDB2VarGraphic class. 
		/// </summary>
		public IBMDB2VarGraphic():base(){
			// This runs after the IBMDB2Graphic constructor, so the graphic defaults are replaced
			// with the VARGRAPHIC values.
			this.m_type=SQL_TYPE_VARGRAPHIC;
			this.m_length=SQL_DEFAULT_VARGRAPHIC_LENGTH;			
			this.m_defaultValue=SQL_DEFAULT_VALUE_VARGRAPHIC;			
			this.m_maxLength=MAX_VARGRAPHIC_LENGTH;
			this.m_compatibleDataTypes=this.ReSetCompatibilityDataTypeList();
			this.m_PromotionalDataTypes=this.ReSetPromotionalDataTypeList();
		}//IBMDB2VarGraphic		

		/// <summary>
		/// recreate Promotional DataTypes list
		/// </summary>
		/// <returns>reference of this.m_PromotionalDataTypes</returns>
		public override SortedList ReSetPromotionalDataTypeList(){
			// Narrowing back to GRAPHIC is left out on purpose; only VARGRAPHIC and DBCLOB remain.
			m_PromotionalDataTypes.Clear();
			//For IBMDB2VarGraphic...			
			//To others...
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
			//For IBMDB2VarGraphic...
			m_compatibleDataTypes.Clear();
			//For this datatype...			
			//to Character
			m_compatibleDataTypes.Add(SQL_TYPE_CHARACTER,SQL_TYPE_CHARACTER);
			//to VARCHAR
			m_compatibleDataTypes.Add(SQL_TYPE_VARCHAR,SQL_TYPE_VARCHAR);
			//to Graphic
			m_compatibleDataTypes.Add(SQL_TYPE_GRAPHIC,SQL_TYPE_GRAPHIC);
			//to Vargraphic
			m_compatibleDataTypes.Add(SQL_TYPE_VARGRAPHIC,SQL_TYPE_VARGRAPHIC);
			//to DBClob
			m_compatibleDataTypes.Add(SQL_TYPE_DBCLOB,SQL_TYPE_DBCLOB);
			
			return m_compatibleDataTypes;
		}//ReSetCompatDataTypesList		
	}//end of class IBMDB2VarGraphic
}//end of namespace
