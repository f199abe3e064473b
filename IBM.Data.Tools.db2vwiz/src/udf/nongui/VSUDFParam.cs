using System;
using System.Runtime.InteropServices;
using System.Xml;
using IBM.Data.DB2;
using IBM.Data.Tools.db2vwiz.sp.nongui;

namespace IBM.Data.Tools.db2vwiz.udf.nongui
{
	/// <summary>
	/// Fixes the COM class identifier; changing it breaks anything registered against this one.
	/// </summary>
	[Guid("749CA675-50D7-469e-A878-96D9213EB415")]
	public class VSUDFParam : VSSPParam
	{
		/// The default value for PARAMETER_MODE field used in constructors
		private static string DEFAULT_UDF_PARAM_MODE = CNLS.loadString("PARAM_TYPE_IN");

		/// Construct un-initialized object
		public VSUDFParam() { }
		
		/// Construct object with name only
		public VSUDFParam(string name) : base(name) { }
		
		/// Construct object with name and origin
		public VSUDFParam(string name, string origin) : base(name, origin) { }

		/// Construct an instance and initialize with the 
		/// input XmlNode object.
		public VSUDFParam(XmlNode node) : base(node) { }

		/// Access to default PARAMETER_MODE
		protected override string DefaultParameterMode
		{
			// The static field is set before any instance exists, so this returns the input mode
			// even when a base constructor reads it during construction.
			get { return DEFAULT_UDF_PARAM_MODE; }
		}    
	}
}
