namespace IBM.Data.Tools.db2vcmui.nongui
{
	using System;
    using System.Collections;
	using System.Runtime.InteropServices;
	/// <summary>
	/// This class contains enough information to stored the datatype and value of a DB2Float type
	/// -1/26/2004: We mark all of the fields of the database system columns protected(using m_) and public methods 
	/// virtual. That's because we want those public methods in "NonGUI" 
	/// namespace can be overridden for debugging and testing purposes.
	/// </summary>
	[GuidAttribute("9EF7103C-F3CE-4b3b-AAB3-543C52574533")]
	public class IBMDB2Float:IBMDB2DataType{

		/// <summary>
		/// Constructor for the IBMDB2Float class. 
		/// </summary>
		public IBMDB2Float():base(){
			this.m_type=SQL_TYPE_FLOAT;
			// The precision field is set directly, so the MAX_FLOAT_PRECISION cap in the setter is
			// not applied to the default.
			this.m_precision=SQL_DEFAULT_FLOAT_PRECISION;
			this.m_defaultValue=SQL_DEFAULT_VALUE_FLOAT;
			this.m_compatibleDataTypes=this.ReSetCompatibilityDataTypeList();
			this.m_PromotionalDataTypes=this.ReSetPromotionalDataTypeList();
		}//IBMDB2Float

		public override int Precision{
			get{
				return m_precision;
			}//end of Get Precision

			// Only the upper bound is enforced. For example, 100 becomes MAX_FLOAT_PRECISION,
			// while zero or negative values are stored unchanged.
			set{
				//Limited to the maximum precision
				if(value>MAX_FLOAT_PRECISION)
					value=MAX_FLOAT_PRECISION;
				m_precision=value;
			}//end of Set Precision
		}//end of Property Precision
	
		/// <summary>
		/// Get a formal declaration of this datatype
		/// </summary>
		/// <returns>formal dclaration of this datatype</returns>
		public override string GetFormalDecl(bool excludeExtra,bool includeDefValue){
			// This always produces TYPE(precision), and excludeExtra is ignored, so no extra
			// declaration parts are ever added.
			string strRes=Type+"("+Precision+")";
			//Default value if any...
			if(includeDefValue){
				strRes+="\tDEFAULT\t"+DefaultValue;
			}
			return strRes;
		}//GetFormalDecl

		//override the base function
		/// <summary>
		/// To convert a user input into a .NET recognized type
		/// </summary>
		/// <param name="val"></param>
		/// <returns></returns>
		public override object ConvertValue(string val){
			try{
				// Parsing uses the current culture's decimal separator. Empty, null-derived or
				// out-of-range input ends up as null from the catch; a null string gives 0.0.
				return Convert.ToDouble(val);
			}catch(Exception){
				return null;
			}//end of try...catch block
		}//end of ConvertValue		

		/// <summary>
		/// recreate Promotional DataTypes list
		/// </summary>
		/// <returns>reference of this.m_PromotionalDataTypes</returns>
		public override SortedList ReSetPromotionalDataTypeList(){
			// FLOAT promotes only to itself; the other numeric types show up only in the
			// compatible list.
			m_PromotionalDataTypes.Clear();
			//For IBMDB2Float...
			//to itself
			m_PromotionalDataTypes.Add(SQL_TYPE_FLOAT,SQL_TYPE_FLOAT);
			
			return m_PromotionalDataTypes;
		}//end of ReSetPromotionalDataTypeList

		/// <summary>
		/// to recreate the compatible datatype list
		/// </summary>
		/// <returns>reference of this.m_compatibleDataTypes</returns>
		public override SortedList ReSetCompatibilityDataTypeList(){
			//For IBMDB2Float...
			m_compatibleDataTypes.Clear();
			//to Character
			m_compatibleDataTypes.Add(SQL_TYPE_CHARACTER,SQL_TYPE_CHARACTER);
			//to SmallInt
			m_compatibleDataTypes.Add(SQL_TYPE_SMALLINIT,SQL_TYPE_SMALLINIT);
			//to Integer
			m_compatibleDataTypes.Add(SQL_TYPE_INTEGER,SQL_TYPE_INTEGER);
			//to BigInt
			m_compatibleDataTypes.Add(SQL_TYPE_BIGINT,SQL_TYPE_BIGINT);
			//to Decimal
			m_compatibleDataTypes.Add(SQL_TYPE_DECIMAL,SQL_TYPE_DECIMAL);
			//to VARCHAR
			m_compatibleDataTypes.Add(SQL_TYPE_VARCHAR,SQL_TYPE_VARCHAR);
			//to double
			m_compatibleDataTypes.Add(SQL_TYPE_DOUBLE,SQL_TYPE_DOUBLE);
			//to real
			m_compatibleDataTypes.Add(SQL_TYPE_REAL,SQL_TYPE_REAL);
			//to itself
			m_compatibleDataTypes.Add(SQL_TYPE_FLOAT,SQL_TYPE_FLOAT);
			
			return m_compatibleDataTypes;
		}//ReSetCompatDataTypesList
	}//end of class IBMDB2Float
}//end of namespace
