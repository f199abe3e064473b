////////////////////////////////////////////////////////////////////
//
//   DbDataType.cs
//   A lightweight class used to translate back and forth between<br>
//   OleDbType and DataSetType
//
////////////////////////////////////////////////////////////////////


namespace IBM.Data.Tools.db2vdbax
{
	/// <summary>
	/// A lightweight class is used to translate back and forth between<br>
	/// OleDbType and DataSetType
	/// </summary>
	public class DbDataType
	{

		/// <summary>
		/// Constructor
		/// </summary>
		public DbDataType()  {
		}
	} 
} 
