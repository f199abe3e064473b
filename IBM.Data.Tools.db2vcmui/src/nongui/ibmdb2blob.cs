namespace IBM.Data.Tools.db2vcmui.nongui
{
	using System;
	using System.Collections;
	using System.Data;
	using System.Runtime.InteropServices;
	using System.Text;
	using IBM.Data.DB2;
	/// <summary>
	/// This class contains enough information to stored the datatype and value of a DB2Blob type
	/// -1/26/2004: We mark all of the fields of the database system columns protected(using m_) and public methods 
	/// virtual. That's because we want those public methods in "NonGUI" 
	/// namespace can be overridden for debugging and testing purposes.
	/// </summary>
	[GuidAttribute("493900C3-5B48-4024-964D-1CA4561F7BAB")]
	public class IBMDB2Blob:IBMBitClass{

		/// <summary>
		/// Constructor for the IBMDB2Blob class. 
		/// </summary>
		public IBMDB2Blob():base(){
			// These overwrite the defaults set by the IBMBitClass constructor; derived LOB types
			// overwrite them again after this one runs.
			this.m_type=SQL_TYPE_BLOB;
			this.m_length=SQL_DEFAULT_BLOB_LENGTH;
			this.m_unit=SQL_DEFAULT_BLOB_UNIT;
			this.m_defaultValue=SQL_DEFAULT_VALUE_BLOB;
			this.m_maxLength=MAX_BLOB_LENGTH;
			this.m_compatibleDataTypes=this.ReSetCompatibilityDataTypeList();
			this.m_PromotionalDataTypes=this.ReSetPromotionalDataTypeList();
		}//IBMDB2Blob		

		/// <summary>
		/// Get a formal declaration of this datatype
		/// </summary>
		/// <returns>formal dclaration of this datatype</returns>
		public override string GetFormalDecl(bool excludeExtra,bool includeDefValue){			
			// The result is the type name, then the length with an optional unit letter in
			// parentheses, then any extra parts and the default value.
			string strRes=Type+"(";			
			// Only the first letter of the unit is appended, and a unit starting with B adds
			// nothing. For example, length 2 with unit "MB" gives "(2M)", and length 1024 with
			// unit "Bytes" gives "(1024)". An empty Unit string would throw here.
			strRes+=Length+((Unit.ToUpper()[0]!='B')?
							(new string(Unit.ToUpper()[0],1))
							:"");//Only if the letter is not 'B'!
			strRes+=")";
			strRes+=GetTheExtraDeclParts(excludeExtra);
			//Default value if any...
			if(includeDefValue){
				// The default value is appended as it stands, with no quoting, so it has to
				// already be valid literal text.
				strRes+="\tDEFAULT\t"+DefaultValue;
			}//END IF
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
				// Text becomes UTF-8 bytes, so one non-ASCII character can take several bytes of
				// the declared length. A null input throws and comes back as null.
				return System.Text.Encoding.UTF8.GetBytes(val);				
			}catch(Exception){
				return null;
			}//end of try...catch block
		}//end of ConvertValue
		
		///Override the base function for unicode encoding convertion.
		public override string ConvertToString(DB2Parameter db2Param){
			// A null or DBNull parameter value gives null rather than a string; a string, as the CLOB
			// and DBCLOB conversions give, comes back as it is; any other value is assumed to be a
			// byte array.
			if(db2Param.Value==null || (db2Param.Value).Equals(System.DBNull.Value)){
				return null;
			}
			if(db2Param.Value is string){
				return (string)db2Param.Value;
			}
			return System.Text.Encoding.UTF8.GetString((byte[])db2Param.Value);
		}


		/// <summary>
		/// recreate Promotional DataTypes list
		/// </summary>
		/// <returns>reference of this.m_PromotionalDataTypes</returns>
		public override SortedList ReSetPromotionalDataTypeList(){
			m_PromotionalDataTypes.Clear();
			//For IBMDB2Blob...
			
			//To others...
			//to BLOB
			m_PromotionalDataTypes.Add(SQL_TYPE_BLOB,SQL_TYPE_BLOB);
			
			return m_PromotionalDataTypes;
		}//end of ReSetPromotionalDataTypeList

		/// <summary>
		/// to recreate the compatible datatype list
		/// </summary>
		/// <returns>reference of this.m_compatibleDataTypes</returns>
		public override SortedList ReSetCompatibilityDataTypeList(){
			//For IBMDB2Blob...
			m_compatibleDataTypes.Clear();
			//For this datatype...			
			//to Character
			m_compatibleDataTypes.Add(SQL_TYPE_CHARACTER,SQL_TYPE_CHARACTER);
			//to CLOB
			m_compatibleDataTypes.Add(SQL_TYPE_CLOB,SQL_TYPE_CLOB);
			//to GRAPHIC
			m_compatibleDataTypes.Add(SQL_TYPE_GRAPHIC,SQL_TYPE_GRAPHIC);
			//to VARCHAR
			m_compatibleDataTypes.Add(SQL_TYPE_VARCHAR,SQL_TYPE_VARCHAR);
			//to VARGRAPHIC
			m_compatibleDataTypes.Add(SQL_TYPE_VARGRAPHIC,SQL_TYPE_VARGRAPHIC);
			//to DBCLOB
			m_compatibleDataTypes.Add(SQL_TYPE_DBCLOB,SQL_TYPE_DBCLOB);
			//to itself
			m_compatibleDataTypes.Add(SQL_TYPE_BLOB,SQL_TYPE_BLOB);
			
			return m_compatibleDataTypes;
		}//ReSetCompatDataTypesList
	}//end of class IBMDB2Blob
}//end of namespace
