namespace IBM.Data.Tools.db2vcmui.nongui
{
	using System;
	using System.Collections;
	using System.Runtime.InteropServices;
	/// <summary>
	/// This class contains enough information to stored the datatype and value of a DB2Decimal type
	/// -1/26/2004: We mark all of the fields of the database system columns protected(using m_) and public methods 
	/// virtual. That's because we want those public methods in "NonGUI" 
	/// namespace can be overridden for debugging and testing purposes.
	/// </summary>
	[GuidAttribute("899B4ADC-0B23-4c29-91A0-9A213833B9AD")]
	public class IBMDB2Decimal:IBMDB2DataType{

		/// <summary>
		/// Constructor for the IBMDB2Decimal class. 
		/// </summary>
		public IBMDB2Decimal():base(){
			// Scale is assigned before precision and directly, so neither setter's clamping
			// applies to the defaults.
			this.m_type=SQL_TYPE_DECIMAL;
			this.m_scale=SQL_DEFAULT_DECIMAL_SCALE;
			this.m_precision=SQL_DEFAULT_DECIMAL_PRECISION;
			this.m_defaultValue=SQL_DEFAULT_VALUE_DECIMAL;
			this.m_compatibleDataTypes=this.ReSetCompatibilityDataTypeList();
			this.m_PromotionalDataTypes=this.ReSetPromotionalDataTypeList();
		}//IBMDB2Decimal		
		//override the base function
		/// <summary>
		/// To convert a user input into a .NET recognized type
		/// </summary>
		/// <param name="val"></param>
		/// <returns></returns>
		public override object ConvertValue(string val){
			try{
				// Parsing uses the current culture. Input that is not a number, or exceeds decimal
				// range, returns null; a null string gives 0.
				return Convert.ToDecimal(val);
			}catch(Exception){
				return null;
			}//end of try...catch block
		}//end of ConvertValue		

		/// <summary>
		/// recreate Promotional DataTypes list
		/// </summary>
		/// <returns>reference of this.m_PromotionalDataTypes</returns>
		public override SortedList ReSetPromotionalDataTypeList(){
			// Unlike FLOAT, DECIMAL also promotes to REAL and DOUBLE.
			m_PromotionalDataTypes.Clear();
			//For IBMDB2Decimal...
			//to itself
			m_PromotionalDataTypes.Add(SQL_TYPE_DECIMAL,SQL_TYPE_DECIMAL);
			
			//Real and double runtime system promotion ...
			//The arguments are promoted (cast) to be the same type as the 
			//system operand (FLOAT, REAL, or DOUBLE), before any operation is processed.
			//to real			
			m_PromotionalDataTypes.Add(SQL_TYPE_REAL,SQL_TYPE_REAL);
			//to double
			m_PromotionalDataTypes.Add(SQL_TYPE_DOUBLE,SQL_TYPE_DOUBLE);
			
			return m_PromotionalDataTypes;
		}//end of ReSetPromotionalDataTypeList

		/// <summary>
		/// to recreate the compatible datatype list
		/// </summary>
		/// <returns>reference of this.m_compatibleDataTypes</returns>
		public override SortedList ReSetCompatibilityDataTypeList(){
			//For IBMDB2Decimal...
			m_compatibleDataTypes.Clear();
			//For this datatype...			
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
			//Real and double runtime system promotion ...
			//The arguments are promoted (cast) to be the same type as the 
			//system operand (FLOAT, REAL, or DOUBLE), before any operation is processed.
			//The following says all Floating Point Column Types are compatible
			//to double
			m_compatibleDataTypes.Add(SQL_TYPE_DOUBLE,SQL_TYPE_DOUBLE);
			//to real
			m_compatibleDataTypes.Add(SQL_TYPE_REAL,SQL_TYPE_REAL);
			
			return m_compatibleDataTypes;
		}//ReSetCompatDataTypesList

		public override int Precision{
			get{
				return m_precision;
			}//end of Get Precision

			// The cap comes first. Then, if the new precision is below the current scale, the
			// scale drops with it. For example, precision 3 with scale 5 leaves scale 3.
			set{
				if(value>MAX_DECIMAL_PRECISION)
					value=MAX_DECIMAL_PRECISION;
				m_precision=value;
				if(m_precision<m_scale){//Dependency
				    m_scale=m_precision;
				}
			}//end of Set Precision
		}//end of Property Precision
	
		public override int Scale{
			get{
				return m_scale;
			}//end of Get Scale

			// The scale is limited to MAX_DECIMAL_SCALE and then to the current precision, so set
			// Precision before Scale. Setting scale 4 while precision is 2 stores 2, and raising
			// the precision later does not restore it.
			set{
				if(value>MAX_DECIMAL_SCALE)
					value=MAX_DECIMAL_SCALE;
				if(value>m_precision){//Dependency
					value=m_precision;
				}
				m_scale=value;
			}//end of Set Scale
		}//end of Property Scale

		/// <summary>
		/// Get a formal declaration of this datatype
		/// </summary>
		/// <returns>formal dclaration of this datatype</returns>
		public override string GetFormalDecl(bool excludeExtra,bool includeDefValue){
			// The result is TYPE(precision,scale), for example "(5,2)", and excludeExtra is
			// ignored.
			string strRes=Type+"("+Precision+","+Scale+")";
			//Default value if any...
			if(includeDefValue){
				strRes+="\tDEFAULT\t"+DefaultValue;
			}
			return strRes;
		}//GetFormalDecl
	}//end of class IBMDB2Decimal
}//end of namespace
