namespace IBM.Data.Tools.db2vcmui.nongui
{
	using System;
	using System.Runtime.InteropServices;
	/// <summary>
	/// This class is for DB2/390's specialUDT datatype. However, it can be utilized during all versions of DB2's database.
	/// -1/26/2004: We mark all of the fields of the database system columns protected(using m_) and public methods 
	/// virtual. That's because we want those public methods in "NonGUI" 
	/// namespace can be overridden for debugging and testing purposes.
	/// </summary>
	[GuidAttribute("4EB13E64-E172-43a6-8F89-9D0117772926")]
	public class IBMDB2SpecialUDT:IBMDB2Integer{

		/// <summary>
		/// Constructor of the IBMDB2SpecialUDT class
		/// </summary>
		public IBMDB2SpecialUDT():base(){
			// Only the type code changes. Length, default value and the other fields keep the
			// values the IBMDB2Integer constructor set.
			this.m_type=SQL_TYPE_SPECIAL_USER_DEFINED;
			//This type of column is compatible with All!
			this.m_compatibleDataTypes=this.m_PromotionalDataTypes=MakeTheDtypeCompatibleWithAll();
		}

		//override the base function
		/// <summary>
		/// To convert a user input into a .NET recognized type
		/// </summary>
		/// <param name="val"></param>
		/// <returns></returns>
		public override object ConvertValue(string val){
			// Input is passed through as a string with no validation, even though DisplayID
			// reports Integer.
			return val;
		}

		public override String DisplayID{
			get{
				// The type is shown as Integer while m_type keeps the special user-defined code.
				return SQL_TYPE_INTEGER;//We use Integer as the Type of this user defined type
			}
		}//end of DisplayID
	}//end of class IBMDB2SpecialUDT
}//end of namespace
