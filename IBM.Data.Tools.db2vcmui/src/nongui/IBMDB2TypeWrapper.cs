/*
 * Wraps one IBMDB2DataType object and exposes its attributes as properties, each getter and setter
 * forwarding to the object held in m_db2Type. IBMDB2DataType.ClassFactory builds that object from
 * a type name in the constructors and again each time Type is set. Setting Type replaces the
 * object, so attributes set before it are not carried over to the new one; Type has to be set
 * before the other attributes.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections; //ArrayList
using System.IO;//StringWriter classes

using IBM.Data.DB2;


using IBM.Data.Tools.db2vcxml;







namespace IBM.Data.Tools.db2vcmui.nongui
{
	/// <summary>
	/// Summary description for IBMDB2TypeWrapper.
	/// </summary>
	[Guid("06BD8849-1153-4c66-8794-CDDD018EC0DA")]
	public class IBMDB2TypeWrapper
	{
		/// <summary>
		/// Public so callers and subclasses can reach the type object directly; IBMDB2Param uses it
		/// for declarations and value conversion.
		/// </summary>
		public IBMDB2DataType m_db2Type;

		#region Constructors
		public IBMDB2TypeWrapper()
		{
			// ClassFactory receives null here, and whatever it builds stays until Type is set.
			m_db2Type = IBMDB2DataType.ClassFactory(null);
		}

		
		public IBMDB2TypeWrapper(string type)
		{		
			m_db2Type = IBMDB2DataType.ClassFactory(type);
		}
		#endregion

		#region property assessors
		public string Type
		{
			get 
			{
				return m_db2Type.Type;
			}
			set
			{
				// Replaces the whole type object rather than renaming it, so any length, scale,
				// precision, flags or encoding set earlier are lost.
				m_db2Type = IBMDB2DataType.ClassFactory(value);
			}
		}

		public bool ForBitData
		{
			get 
			{
				return m_db2Type.ForBitData;
			}
			set
			{
				m_db2Type.ForBitData = value;
			}
		}

		public bool ForMixedData
		{
			get 
			{
				return m_db2Type.ForMixedData;
			}
			set
			{
				m_db2Type.ForMixedData = value;
			}
		}

		/// <summary>
		/// CCSIDSubType forwards the type object's CCSID flag, while CCSIDLength forwards the
		/// numeric value.
		/// </summary>
		public bool CCSIDSubType
		{
			get 
			{
				return m_db2Type.CCSID;
			}
			set
			{
				m_db2Type.CCSID = value;
			}
		}

		public int CCSIDLength
		{
			get 
			{
				return m_db2Type.CCSIDLength;
			}
			set
			{
				m_db2Type.CCSIDLength = value;
			}
		}

		public bool ForSBCSData
		{
			get 
			{
				return m_db2Type.ForSBCSData;
			}
			set
			{
				m_db2Type.ForSBCSData = value;
			}
		}

		/// <summary>
		/// The subtype lives in the type object; these accessors forward the text conversion in
		/// both directions.
		/// </summary>
		public string CharSubType
		{
			get 
			{
				return m_db2Type.ToCharSubTypeString();
			}
			set
			{
				m_db2Type.StringToCharSubType(value);
			}
		}

		public string EncodingSchema
		{
			get 
			{
				return m_db2Type.ToEncodingSchemaString();
			}
			set
			{
				m_db2Type.StringToEncodingSchema(value);
			}
		}
	    
		public bool NoCharSubType
		{
			get 
			{
				return m_db2Type.NoCharSubType;
			}
			set
			{
				m_db2Type.NoCharSubType = value;
			}
		}

		public bool DefaultSchema
		{
			get 
			{
				return m_db2Type.DefaultSchema;
			}
			set
			{
				m_db2Type.DefaultSchema = value;
			}
		}

		public bool EBCDICSchema
		{
			get 
			{
				return m_db2Type.EBCDICSchema;
			}
			set
			{
				m_db2Type.EBCDICSchema = value;
			}
		}

		public bool ASCIISchema
		{
			get 
			{
				return m_db2Type.ASCIISchema;
			}
			set
			{
				m_db2Type.ASCIISchema = value;
			}
		}



		public string paramUnit
		{
			get 
			{
				return m_db2Type.Unit;
			}
			set
			{
				m_db2Type.Unit = value;
			}
		}

		public int paramPrecision
		{
			get 
			{
				return m_db2Type.Precision;
			}
			set
			{
				m_db2Type.Precision = value;
			}
		}
	    
		public int paramScale
		{
			get 
			{
				return m_db2Type.Scale;
			}
			set
			{
				m_db2Type.Scale = value;
			}
		}

		public int paramLength
		{
			get 
			{
				return m_db2Type.Length;
			}
			set
			{
				m_db2Type.Length = value;
			}
		}

		public string DefaultValue
		{
			get 
			{
				return m_db2Type.DefaultValue;
			}
			set
			{
				m_db2Type.DefaultValue = value;
			}
		}			
		#endregion
		public bool ValidateLength(int length)
		{
			return m_db2Type.ValidateLength(length);
		}
		public SortedList CompatibleDataTypes
		{
			get { return m_db2Type.CompatibleDataTypes;}
		}

		public SortedList PromotionalDataTypes
		{
			get { return m_db2Type.PromotionalDataTypes;}
		}

		/// <summary>
		/// Both helpers return whatever list the type object builds; the wrapper adds nothing.
		/// </summary>
		public SortedList MakeTheDtypeCompatibleWithAll()
		{
			return m_db2Type.MakeTheDtypeCompatibleWithAll();
		}

		public SortedList MakeTheDtypePromotableToAll()
		{
			return m_db2Type.MakeTheDtypePromotableToAll();
		}
    
		public string DisplayID
		{
			get { return m_db2Type.DisplayID; }
		}
	}
}
