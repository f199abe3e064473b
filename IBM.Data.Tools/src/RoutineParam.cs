using System.Data;
using System.Data.OleDb;

	/// <summary>
	/// RoutineParam holds the name, type, size, and the original Direction value
	/// for each parameter of a routine specified in a query against syscat tables
	/// </summary>
	public class RoutineParam
	{
		/// <summary>
		/// A plain property holder with no checks: each property returns exactly what was last set.
		/// ParamDirection keeps the direction as it was assigned, and ParamValue takes any object.
		/// </summary>
		private OleDbType  paramDataType;
		private string paramName;
		private ParameterDirection paramDirection;
		private int paramSize;
		private byte paramScale;
		private byte paramPrecision;
		private object paramValue;

		public OleDbType ParamDataType
		{ 
			set { paramDataType = value; }
			get { return paramDataType; }
		}

		public string ParamName
		{ 
			set { paramName = value; }
			get { return paramName; }
		}

		public ParameterDirection ParamDirection
		{
			set { paramDirection = value; }
			get { return paramDirection; }
		}

		public int ParamSize
		{
			set { paramSize = value; }
			get { return paramSize; }
		}

		public byte ParamScale
		{
			set { paramScale = value; }
			get { return paramScale; }
		}

		public byte ParamPrecision
		{
			set { paramPrecision = value; }
			get { return paramPrecision; }
		}

		public object ParamValue
		{ 
			set { paramValue = value; }
			get { return paramValue; }
		}

	} //end class RoutineParam
