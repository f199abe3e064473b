/*
 * Models DB2 column data types through static name, limit and default constants; static lookups
 * that turn a DB2 type name into a subclass instance, a .NET type, a C# type name, or an
 * IBM.Data.DB2.DB2Type value or its text, and back; and a per-instance description of one column
 * type. ClassFactory is the entry point: it trims and upper-cases the name, picks a subclass, and
 * falls back to a plain instance that keeps the name. Both constructors reset state through
 * internalInitialization. Callers then set Length, Scale, Precision, the default value, encoding
 * and subtype flags, and read declaration text back through GetFormalDecl and
 * GetTheExtraDeclParts. A Length above a set maximum raises OnMaxErrorLength and is clamped.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections;

using IBM.Data.Tools.db2vcmui.eventargs;
using System.Globalization;
namespace IBM.Data.Tools.db2vcmui.nongui
{
    /// <summary>
    /// The Guid attribute fixes the COM class identifier for this type. As a base class it holds
    /// the shared state that the type-specific subclasses created by ClassFactory build on.
    /// </summary>
    [Guid("51B63A3C-D823-40ad-A1AE-4EC2B6EE45BD")]
    public class IBMDB2DataType
    {
        /// <summary>
        /// The type-name constants are upper case because every lookup below compares with Equals
        /// after upper-casing (or expects upper-cased input), so the match is exact and
        /// case-sensitive.
        /// </summary>
        public static string SQL_TYPE_BIGINT = "BIGINT";
        public static string SQL_TYPE_INTEGER = "INTEGER";
        /// <summary>
        /// INT, CHAR and DEC are aliases; ClassFactory maps them to the same classes as INTEGER,
        /// CHARACTER and DECIMAL.
        /// </summary>
        public static string SQL_TYPE_INT = "INT";
        public static string SQL_TYPE_REAL = "REAL";
        public static string SQL_TYPE_DATE = "DATE";
        public static string SQL_TYPE_SMALLINIT = "SMALLINT";
        public static string SQL_TYPE_DOUBLE = "DOUBLE";
        public static string SQL_TYPE_TIME = "TIME";
        public static string SQL_TYPE_TIMESTAMP = "TIMESTAMP";
        public static string SQL_TYPE_BLOB = "BLOB";
        public static string SQL_TYPE_CLOB = "CLOB";
        public static string SQL_TYPE_DBCLOB = "DBCLOB";
        public static string SQL_TYPE_CHARACTER = "CHARACTER";
        public static string SQL_TYPE_CHAR = "CHAR";
        public static string SQL_TYPE_VARCHAR = "VARCHAR";
        public static string SQL_TYPE_GRAPHIC = "GRAPHIC";
        public static string SQL_TYPE_VARGRAPHIC = "VARGRAPHIC";
        public static string SQL_TYPE_FLOAT = "FLOAT";
        public static string SQL_TYPE_DECIMAL = "DECIMAL";
        public static string SQL_TYPE_DEC = "DEC";
        public static string SQL_TYPE_ROWID = "ROWID";
        public static string SQL_TYPE_IDENTITY = "IDENTITY";
        /// <summary>
        /// This name is matched only by ClassFactory and the two .NET-type lookups, where it yields
        /// IBMDB2SpecialUDT and string.
        /// </summary>
        public static string SQL_TYPE_SPECIAL_USER_DEFINED = "SPECIAL_USER_DEFINED_DTYPE";

        /// <summary>
        /// Holds 19 names: every constant above except the aliases INT, CHAR and DEC and the
        /// special user-defined name. It reads earlier static fields, so it must stay below them,
        /// because static initializers run in textual order.
        /// </summary>
        public static string[] DBTYPE_LIST = { SQL_TYPE_BIGINT, SQL_TYPE_INTEGER, SQL_TYPE_REAL, SQL_TYPE_DATE, SQL_TYPE_SMALLINIT, SQL_TYPE_DOUBLE,
            SQL_TYPE_TIME, SQL_TYPE_TIMESTAMP, SQL_TYPE_BLOB, SQL_TYPE_CLOB, SQL_TYPE_DBCLOB, SQL_TYPE_CHARACTER, SQL_TYPE_VARCHAR,SQL_TYPE_GRAPHIC,
            SQL_TYPE_VARGRAPHIC, SQL_TYPE_FLOAT, SQL_TYPE_DECIMAL,SQL_TYPE_ROWID, SQL_TYPE_IDENTITY};

        /// <summary>
        /// Unit words; the BLOB, CLOB and DBCLOB default units below use bytes.
        /// </summary>
        public static string SQL_UNIT_BYTES = "bytes";
        public static string SQL_UNIT_KILOBYTES = "kilobytes";
        public static string SQL_UNIT_GIGABYTES = "gigabytes";
        public static string SQL_UNIT_MEGABYTES = "megabytes";

        /// <summary>
        /// Static initializers run top to bottom, so this copy of SQL_TYPE_VARCHAR depends on that
        /// field being declared above it. ClassFactory and the lookups use it whenever they are
        /// given null.
        /// </summary>
        public static string SQL_DEFAULT_TYPE = SQL_TYPE_VARCHAR;
        /// <summary>
        /// This sentinel (-1) marks m_maxLength as "no limit" and m_CCSIDLength as "no value";
        /// ValidateLength and the Length setter test for it.
        /// </summary>
        public static int SQL_NOT_APPLICABLE = -1;

        /// <summary>
        /// These defaults are plain numbers for callers to apply. The base constructor does not use
        /// them; it sets length 1 and scale and precision 0.
        /// </summary>
        public static int SQL_DEFAULT_VARCHAR_LENGTH = 4000;
        public static int SQL_DEFAULT_CHARACTER_LENGTH = 254;
        public static int SQL_DEFAULT_GRAPHIC_LENGTH = 127;
        public static int SQL_DEFAULT_VARGRAPHIC_LENGTH = 2000;
        public static int SQL_DEFAULT_DECIMAL_PRECISION = 5;
        public static int SQL_DEFAULT_DECIMAL_SCALE = 0;
        public static int SQL_DEFAULT_FLOAT_PRECISION = 5;
        public static int SQL_DEFAULT_BLOB_LENGTH = 1;
        public static string SQL_DEFAULT_BLOB_UNIT = SQL_UNIT_BYTES;
        public static int SQL_DEFAULT_CLOB_LENGTH = 1;
        public static string SQL_DEFAULT_CLOB_UNIT = SQL_UNIT_BYTES;
        public static int SQL_DEFAULT_DBCLOB_LENGTH = 2;
        public static string SQL_DEFAULT_DBCLOB_UNIT = SQL_UNIT_BYTES;

        /// <summary>
        /// Default values are SQL literal text: quoted strings such as "' '" go into a DEFAULT
        /// clause as they stand, and "NULL" is the keyword rather than a string.
        /// </summary>
        public static string SQL_DEFAULT_VALUE_VARCHAR = "' '";
        public static string SQL_DEFAULT_BLOB_VALUE = "NULL";
        public static string SQL_DEFAULT_VALUE_CHARACTER = "NULL";
        public static string SQL_DEFAULT_VALUE_ROWID = "NULL";
        public static string SQL_DEFAULT_VALUE_CLOB = "' '";
        public static string SQL_DEFAULT_VALUE_GRAPHIC = "' '";
        public static string SQL_DEFAULT_VALUE_VARGRAPHIC = "' '";
        public static string SQL_DEFAULT_VALUE_DBCLOB = "' '";
        public static string SQL_DEFAULT_VALUE_BLOB = "' '";
        public static string SQL_DEFAULT_VALUE_DECIMAL = "0.0";
        public static string SQL_DEFAULT_VALUE_IDENTITY = "0";
        public static string SQL_DEFAULT_VALUE_INTEGER = "0";
        public static string SQL_DEFAULT_VALUE_BIGINIT = "0";
        public static string SQL_DEFAULT_VALUE_SMALLINIT = "0";
        public static string SQL_DEFAULT_VALUE_REAL = "0";
        public static string SQL_DEFAULT_VALUE_DOUBLE = "0";
        public static string SQL_DEFAULT_VALUE_FLOAT = "0";
        /// <summary>
        /// These date and time defaults are static initializers, so the clock is read once, when
        /// the type is first initialized. They are not refreshed per instance or per call.
        /// </summary>
        public static string SQL_DEFAULT_VALUE_DATE = "'" +
            System.DateTime.Today.ToString("yyyy-MM-dd",
            System.Globalization.DateTimeFormatInfo.CurrentInfo) + "'";
        public static string SQL_DEFAULT_VALUE_TIME = "'" +
            System.DateTime.Now.ToString("hh:mm:ss",
            System.Globalization.DateTimeFormatInfo.CurrentInfo) + "'";
        public static string SQL_DEFAULT_VALUE_TIMESTAMP = "'" +
            System.DateTime.Now.ToString("yyy-MM-dd.hh:mm:ss.ffffff",
            System.Globalization.DateTimeFormatInfo.CurrentInfo) + "'";

        public static bool SQL_DEFAULT_FORBITDATA_VARCHAR = false;
        public static bool SQL_DEFAULT_FORBITDATA_CHAR = false;

        /// <summary>
        /// These limits are public constants for callers. The base class only enforces m_maxLength,
        /// which stays SQL_NOT_APPLICABLE here.
        /// </summary>
        public static int MAX_BLOB_LENGTH = 2147483467;
        public static int MAX_DBCLOB_LENGTH = 1073741823;
        public static int MAX_CLOB_LENGTH = 2147483467;
        public static int MAX_CHARACTER_LENGTH = 254;
        public static int MAX_VARCHAR_LENGTH = 32762;
        public static int MAX_GRAPHIC_LENGTH = 127;
        public static int MAX_VARGRAPHIC_LENGTH = 16336;
        public static int MAX_DECIMAL_PRECISION = 31;
        public static int MAX_DECIMAL_SCALE = 31;
        public static int MAX_FLOAT_PRECISION = 31;

        /// <summary>
        /// The encoding names are the display strings exchanged by ToEncodingSchemaString and
        /// StringToEncodingSchema.
        /// </summary>
        public static string ENCODING_EBCDIC = "EBCDIC";
        public static string ENCODING_ASCII = "ASCII";
        public static string ENCODING_DEFAULT = "Default";

        /// <summary>
        /// The subtype display strings are exchanged by ToCharSubTypeString and
        /// StringToCharSubType. They differ from the upper-case SQL clauses produced by
        /// GetTheExtraDeclParts.
        /// </summary>
        public static string CHAR_FOR_BIT_DATA = "For Bit Data";
        public static string CHAR_FOR_MIXED_DATA = "For Mixed Data";
        public static string CHAR_FOR_SBCS_DATA = "For SBCS Data";
        public static string CHAR_NO_SUBTYPE = "No Character Subtype";
        public static string CCSID_CHAR_SUBTYPE = "CCSID";

        public static int MAX_CCSID_LENGTH = 62244;
        public static int MIN_CCSID_LENGTH = 37;

        /// <summary>
        /// The handler's bool result is not read by OnLengthMaxErrorCallBack.
        /// </summary>
        public delegate bool IBMDB2DTypeEventHandler(object sender,
            IBMVSNetEventArgs arg);

        /// <summary>
        /// Raised by the Length setter before it clamps an oversized value. The event data object
        /// is the maximum length.
        /// </summary>
        public event IBMDB2DTypeEventHandler OnMaxErrorLength = null;

        /// <summary>
        /// A Length assignment above m_maxLength is clamped to that maximum.
        /// </summary>
        protected int m_length;
        protected int m_scale;
        protected int m_precision;
        protected String m_unit;
        protected String m_type;
        protected String m_defaultValue;
        /// <summary>
        /// SQL_NOT_APPLICABLE means unlimited. The base class never changes it, so a plain instance
        /// accepts any length.
        /// </summary>
        protected int m_maxLength;
        /// <summary>
        /// The subtype flags are read by NoCharSubType, ToCharSubTypeString and
        /// GetTheExtraDeclParts. Setting NoCharSubType to true clears all three together.
        /// </summary>
        protected bool m_forBitData;
        protected bool m_forSBCSData;
        protected bool m_forMixedData;
        /// <summary>
        /// The two schema flags define DefaultSchema: it is true exactly when both are false.
        /// </summary>
        protected bool m_EBCDICSchema;
        protected bool m_ASCIISchema;
        protected bool m_CCSID;
        protected int m_CCSIDLength;

        /// <summary>
        /// Both lists map a type name to itself. Callers get the live list objects through the
        /// properties, so clearing or refilling them is seen by anyone holding a reference.
        /// </summary>
        protected SortedList m_compatibleDataTypes;
        protected SortedList m_PromotionalDataTypes;

        /// <summary>
        /// With no name, internalInitialization falls back to SQL_DEFAULT_TYPE, so the instance
        /// reports VARCHAR.
        /// </summary>
        public IBMDB2DataType()
        {
            internalInitialization(null);
        }

        /// <summary>
        /// The name is stored trimmed and upper-cased but is not checked against the known types.
        /// </summary>
        public IBMDB2DataType(String type)
        {
            internalInitialization(type);
        }

        /// <summary>
        /// Because of the normalisation below, " int " becomes "INT" and returns IBMDB2Integer, and
        /// null becomes "VARCHAR" and returns IBMDB2VarChar.
        /// </summary>
        public static IBMDB2DataType ClassFactory(String type)
        {
            if (type == null)
                type = SQL_DEFAULT_TYPE;
            type = type.Trim().ToUpper();

            // Each branch needs an exact match after normalisation. "VARCHAR(20)" or "CHAR FOR BIT
            // DATA" matches none and goes to the fallback.
            if (type.Equals(SQL_TYPE_BIGINT))
                return new IBMDB2BigInit();
            else if (type.Equals(SQL_TYPE_INTEGER))
                return new IBMDB2Integer();
            else if (type.Equals(SQL_TYPE_IDENTITY))
                return new IBMDB2Identity();
            else if (type.Equals(SQL_TYPE_INT))
                return new IBMDB2Integer();
            else if (type.Equals(SQL_TYPE_CLOB))
                return new IBMDB2Clob();
            else if (type.Equals(SQL_TYPE_BLOB))
                return new IBMDB2Blob();
            else if (type.Equals(SQL_TYPE_DBCLOB))
                return new IBMDB2DBClob();
            else if (type.Equals(SQL_TYPE_SMALLINIT))
                return new IBMDB2SmallInit();
            else if (type.Equals(SQL_TYPE_CHARACTER))
                return new IBMDB2Character();
            else if (type.Equals(SQL_TYPE_CHAR))
                return new IBMDB2Character();
            else if (type.Equals(SQL_TYPE_VARCHAR))
                return new IBMDB2VarChar();
            else if (type.Equals(SQL_TYPE_GRAPHIC))
                return new IBMDB2Graphic();
            else if (type.Equals(SQL_TYPE_VARGRAPHIC))
                return new IBMDB2VarGraphic();
            else if (type.Equals(SQL_TYPE_DECIMAL))
                return new IBMDB2Decimal();
            else if (type.Equals(SQL_TYPE_DEC))
                return new IBMDB2Decimal();
            else if (type.Equals(SQL_TYPE_FLOAT))
                return new IBMDB2Float();
            else if (type.Equals(SQL_TYPE_DATE))
                return new IBMDB2Date();
            else if (type.Equals(SQL_TYPE_TIME))
                return new IBMDB2Time();
            else if (type.Equals(SQL_TYPE_TIMESTAMP))
                return new IBMDB2TimeStamp();
            else if (type.Equals(SQL_TYPE_REAL))
                return new IBMDB2Real();
            else if (type.Equals(SQL_TYPE_DOUBLE))
                return new IBMDB2Double();
            else if (type.Equals(SQL_TYPE_ROWID))
                return new IBMDB2RowId();
            else if (type.Equals(SQL_TYPE_SPECIAL_USER_DEFINED))
                return new IBMDB2SpecialUDT();
            // An unknown name still yields an instance, a base one whose Type is that normalised
            // name, so callers never receive null.
            return new IBMDB2DataType(type);
        }

        /// <summary>
        /// Null, unknown and special user-defined names all resolve to String. FLOAT and REAL both
        /// give Single, TIME gives TimeSpan, and BLOB and ROWID give byte arrays.
        /// </summary>
        public static System.Type GetVSSystemEquivDataType(String type)
        {
            if (type == null)
                type = SQL_DEFAULT_TYPE;
            type = type.Trim().ToUpper();
            if (type.Equals(SQL_TYPE_BIGINT))
                return typeof(Int64);
            else if (type.Equals(SQL_TYPE_INTEGER))
                return typeof(Int32);
            else if (type.Equals(SQL_TYPE_INT))
                return typeof(Int32);
            else if (type.Equals(SQL_TYPE_CLOB))
                return typeof(System.String);
            else if (type.Equals(SQL_TYPE_BLOB))
                return typeof(System.Byte[]);
            else if (type.Equals(SQL_TYPE_DBCLOB))
                return typeof(System.String);
            else if (type.Equals(SQL_TYPE_SMALLINIT))
                return typeof(System.Int16);
            else if (type.Equals(SQL_TYPE_CHARACTER))
                return typeof(System.String);
            else if (type.Equals(SQL_TYPE_CHAR))
                return typeof(System.String);
            else if (type.Equals(SQL_TYPE_VARCHAR))
                return typeof(System.String);
            else if (type.Equals(SQL_TYPE_GRAPHIC))
                return typeof(System.String);
            else if (type.Equals(SQL_TYPE_VARGRAPHIC))
                return typeof(System.String);
            else if (type.Equals(SQL_TYPE_DECIMAL))
                return typeof(System.Decimal);
            else if (type.Equals(SQL_TYPE_DEC))
                return typeof(System.Decimal);
            else if (type.Equals(SQL_TYPE_FLOAT))
                return typeof(System.Single);
            else if (type.Equals(SQL_TYPE_DATE))
                return typeof(System.DateTime);
            else if (type.Equals(SQL_TYPE_TIME))
                return typeof(System.TimeSpan);
            else if (type.Equals(SQL_TYPE_TIMESTAMP))
                return typeof(System.DateTime);
            else if (type.Equals(SQL_TYPE_REAL))
                return typeof(System.Single);
            else if (type.Equals(SQL_TYPE_DOUBLE))
                return typeof(System.Double);
            else if (type.Equals(SQL_TYPE_ROWID))
                return typeof(System.Byte[]);
            else if (type.Equals(SQL_TYPE_SPECIAL_USER_DEFINED))
                return typeof(System.String);
            return typeof(System.String);
        }

        /// <summary>
        /// Returns the same mapping as GetVSSystemEquivDataType, but as C# source text. REAL gives
        /// "Single" and FLOAT gives "float", which are the same .NET type; unknown names give
        /// "string".
        /// </summary>
        public static String GetVSSystemEquivDataTypeToString(String type)
        {
            if (type == null)
                type = SQL_DEFAULT_TYPE;
            type = type.Trim().ToUpper();
            if (type.Equals(SQL_TYPE_BIGINT))
                return "long";
            else if (type.Equals(SQL_TYPE_INTEGER))
                return "int";
            else if (type.Equals(SQL_TYPE_INT))
                return "int";
            else if (type.Equals(SQL_TYPE_CLOB))
                return "string";
            else if (type.Equals(SQL_TYPE_BLOB))
                return "Byte[]";
            else if (type.Equals(SQL_TYPE_DBCLOB))
                return "string";
            else if (type.Equals(SQL_TYPE_SMALLINIT))
                return "short";
            else if (type.Equals(SQL_TYPE_CHARACTER))
                return "string";
            else if (type.Equals(SQL_TYPE_CHAR))
                return "string";
            else if (type.Equals(SQL_TYPE_VARCHAR))
                return "string";
            else if (type.Equals(SQL_TYPE_GRAPHIC))
                return "string";
            else if (type.Equals(SQL_TYPE_VARGRAPHIC))
                return "string";
            else if (type.Equals(SQL_TYPE_DECIMAL))
                return "Decimal";
            else if (type.Equals(SQL_TYPE_DEC))
                return "Decimal";
            else if (type.Equals(SQL_TYPE_FLOAT))
                return "float";
            else if (type.Equals(SQL_TYPE_DATE))
                return "DateTime";
            else if (type.Equals(SQL_TYPE_TIME))
                return "TimeSpan";
            else if (type.Equals(SQL_TYPE_TIMESTAMP))
                return "DateTime";
            else if (type.Equals(SQL_TYPE_REAL))
                return "Single";
            else if (type.Equals(SQL_TYPE_DOUBLE))
                return "double";
            else if (type.Equals(SQL_TYPE_ROWID))
                return "Byte[]";
            else if (type.Equals(SQL_TYPE_SPECIAL_USER_DEFINED))
                return "string";
            return "string";
        }

        /// <summary>
        /// The input is used as given, with no null check, trim or upper-casing, so it must already
        /// be upper case. Null throws NullReferenceException. Exact names are tried first, then the
        /// LONG and BIT forms; ROWID and IDENTITY have no branch and end at Char.
        /// </summary>
        public static IBM.Data.DB2.DB2Type GetIBMDataDB2EquivalentDtypeEnum(String type)
        {
            if (type.Equals(SQL_TYPE_BIGINT))
                return IBM.Data.DB2.DB2Type.BigInt;
            else if (type.Equals(SQL_TYPE_INTEGER))
                return IBM.Data.DB2.DB2Type.Integer;
            else if (type.Equals(SQL_TYPE_INT))
                return IBM.Data.DB2.DB2Type.Integer;
            else if (type.Equals(SQL_TYPE_CLOB))
                return IBM.Data.DB2.DB2Type.Clob;
            else if (type.Equals(SQL_TYPE_BLOB))
                return IBM.Data.DB2.DB2Type.Blob;
            else if (type.Equals(SQL_TYPE_DBCLOB))
                return IBM.Data.DB2.DB2Type.DbClob;
            else if (type.Equals(SQL_TYPE_SMALLINIT))
                return IBM.Data.DB2.DB2Type.SmallInt;
            else if (type.Equals(SQL_TYPE_CHARACTER))
                return IBM.Data.DB2.DB2Type.Char;
            else if (type.Equals(SQL_TYPE_CHAR))
                return IBM.Data.DB2.DB2Type.Char;
            else if (type.Equals(SQL_TYPE_VARCHAR))
                return IBM.Data.DB2.DB2Type.VarChar;
            else if (type.Equals(SQL_TYPE_GRAPHIC))
                return IBM.Data.DB2.DB2Type.Graphic;
            else if (type.Equals(SQL_TYPE_VARGRAPHIC))
                return IBM.Data.DB2.DB2Type.VarGraphic;
            else if (type.Equals(SQL_TYPE_DECIMAL))
                return IBM.Data.DB2.DB2Type.Decimal;
            else if (type.Equals(SQL_TYPE_DEC))
                return IBM.Data.DB2.DB2Type.Numeric;
            else if (type.Equals(SQL_TYPE_FLOAT))
                return IBM.Data.DB2.DB2Type.Float;
            else if (type.Equals(SQL_TYPE_DATE))
                return IBM.Data.DB2.DB2Type.Date;
            else if (type.Equals(SQL_TYPE_TIME))
                return IBM.Data.DB2.DB2Type.Time;
            else if (type.Equals(SQL_TYPE_TIMESTAMP))
                return IBM.Data.DB2.DB2Type.Timestamp;
            else if (type.Equals(SQL_TYPE_REAL))
                return IBM.Data.DB2.DB2Type.Real;
            else if (type.Equals(SQL_TYPE_DOUBLE))
                return IBM.Data.DB2.DB2Type.Double;
            
            else if (type.StartsWith("LONG"))
            {
                // "LONG VARCHAR" has no BIT, so it becomes LongVarChar. "LONG VARGRAPHIC" fails
                // the VARCHAR search, because "VARGRAPHIC" does not contain it, and becomes
                // LongVarGraphic.
                if (type.IndexOf("BIT") == -1)
                {
                    if (type.IndexOf(SQL_TYPE_VARCHAR) != -1)
                        return IBM.Data.DB2.DB2Type.LongVarChar;
                    else if (type.IndexOf(SQL_TYPE_VARGRAPHIC) != -1)
                        return IBM.Data.DB2.DB2Type.LongVarGraphic;
                }
                else
                {
                    // "LONG VARCHAR FOR BIT DATA" becomes LongVarBinary. A LONG name matching none
                    // of these branches continues to the BIT test below.
                    if (type.IndexOf(SQL_TYPE_VARCHAR) != -1)
                        return IBM.Data.DB2.DB2Type.LongVarBinary;
                }
            }

            // Example: "CHAR(10) FOR BIT DATA" starts with CHAR, so it gives Binary. "VARCHAR(10)
            // FOR BIT DATA" does not start with CHAR, so it reaches the VARCHAR branch and gives
            // VarBinary.
            if (type.IndexOf("BIT") != -1)
            {
                if (type.StartsWith(SQL_TYPE_CHAR) || type.StartsWith(SQL_TYPE_CHARACTER))
                    return IBM.Data.DB2.DB2Type.Binary;
                else if (type.StartsWith(SQL_TYPE_VARCHAR))
                    return IBM.Data.DB2.DB2Type.VarBinary;
            }

            // Any name left unmatched, including unrecognised text, maps to Char.
            return IBM.Data.DB2.DB2Type.Char;
        }

        /// <summary>
        /// Equals on the boxed enum matches only a DB2Type with the same value. The return is
        /// always the canonical name, so Char gives CHARACTER rather than CHAR and Numeric gives
        /// DEC.
        /// </summary>
        public static String GetDB2TypeFromIBMDataDB2DtypeEnum(Enum type)
        {
            if (type.Equals(IBM.Data.DB2.DB2Type.BigInt))
                return SQL_TYPE_BIGINT;
            else if (type.Equals(IBM.Data.DB2.DB2Type.Integer))
                return SQL_TYPE_INTEGER;
            else if (type.Equals(IBM.Data.DB2.DB2Type.Clob))
                return SQL_TYPE_CLOB;
            else if (type.Equals(IBM.Data.DB2.DB2Type.Blob))
                return SQL_TYPE_BLOB;
            else if (type.Equals(IBM.Data.DB2.DB2Type.DbClob))
                return SQL_TYPE_DBCLOB;
            else if (type.Equals(IBM.Data.DB2.DB2Type.SmallInt))
                return SQL_TYPE_SMALLINIT;
            else if (type.Equals(IBM.Data.DB2.DB2Type.Char))
                return SQL_TYPE_CHARACTER;
            else if (type.Equals(IBM.Data.DB2.DB2Type.VarChar))
                return SQL_TYPE_VARCHAR;
            else if (type.Equals(IBM.Data.DB2.DB2Type.Graphic))
                return SQL_TYPE_GRAPHIC;
            else if (type.Equals(IBM.Data.DB2.DB2Type.VarGraphic))
                return SQL_TYPE_VARGRAPHIC;
            else if (type.Equals(IBM.Data.DB2.DB2Type.Decimal))
                return SQL_TYPE_DECIMAL;
            else if (type.Equals(IBM.Data.DB2.DB2Type.Numeric))
                return SQL_TYPE_DEC;
            else if (type.Equals(IBM.Data.DB2.DB2Type.Float))
                return SQL_TYPE_FLOAT;
            else if (type.Equals(IBM.Data.DB2.DB2Type.Date))
                return SQL_TYPE_DATE;
            else if (type.Equals(IBM.Data.DB2.DB2Type.Time))
                return SQL_TYPE_TIME;
            else if (type.Equals(IBM.Data.DB2.DB2Type.Timestamp))
                return SQL_TYPE_TIMESTAMP;
            else if (type.Equals(IBM.Data.DB2.DB2Type.Real))
                return SQL_TYPE_REAL;
            else if (type.Equals(IBM.Data.DB2.DB2Type.Double))
                return SQL_TYPE_DOUBLE;

            // Unlisted DB2Type values, and enums of any other type, give VARCHAR.
            return SQL_TYPE_VARCHAR;
        }

        /// <summary>
        /// Has the same input rules as GetIBMDataDB2EquivalentDtypeEnum (upper-case, non-null), but
        /// returns text. ROWID is mapped here, and unmatched names give null rather than a default.
        /// </summary>
        public static String GetIBMDataDB2EquivalentDtype(String type)
        {
            if (type.Equals(SQL_TYPE_BIGINT))
                return "IBM.Data.DB2.DB2Type.BigInt";
            else if (type.Equals(SQL_TYPE_INTEGER))
                return "IBM.Data.DB2.DB2Type.Integer";
            else if (type.Equals(SQL_TYPE_INT))
                return "IBM.Data.DB2.DB2Type.Integer";
            else if (type.Equals(SQL_TYPE_CLOB))
                return "IBM.Data.DB2.DB2Type.Clob";
            else if (type.Equals(SQL_TYPE_BLOB))
                return "IBM.Data.DB2.DB2Type.Blob";
            else if (type.Equals(SQL_TYPE_DBCLOB))
                return "IBM.Data.DB2.DB2Type.DbClob";
            else if (type.Equals(SQL_TYPE_SMALLINIT))
                return "IBM.Data.DB2.DB2Type.SmallInt";
            else if (type.Equals(SQL_TYPE_CHARACTER))
                return "IBM.Data.DB2.DB2Type.Char";
            else if (type.Equals(SQL_TYPE_CHAR))
                return "IBM.Data.DB2.DB2Type.Char";
            else if (type.Equals(SQL_TYPE_VARCHAR))
                return "IBM.Data.DB2.DB2Type.VarChar";
            else if (type.Equals(SQL_TYPE_GRAPHIC))
                return "IBM.Data.DB2.DB2Type.Graphic";
            else if (type.Equals(SQL_TYPE_VARGRAPHIC))
                return "IBM.Data.DB2.DB2Type.VarGraphic";
            else if (type.Equals(SQL_TYPE_DECIMAL))
                return "IBM.Data.DB2.DB2Type.Decimal";
            else if (type.Equals(SQL_TYPE_DEC))
                return "IBM.Data.DB2.DB2Type.Numeric";
            else if (type.Equals(SQL_TYPE_FLOAT))
                return "IBM.Data.DB2.DB2Type.Float";
            else if (type.Equals(SQL_TYPE_DATE))
                return "IBM.Data.DB2.DB2Type.Date";
            else if (type.Equals(SQL_TYPE_TIME))
                return "IBM.Data.DB2.DB2Type.Time";
            else if (type.Equals(SQL_TYPE_TIMESTAMP))
                return "IBM.Data.DB2.DB2Type.Timestamp";
            else if (type.Equals(SQL_TYPE_REAL))
                return "IBM.Data.DB2.DB2Type.Real";
            else if (type.Equals(SQL_TYPE_DOUBLE))
                return "IBM.Data.DB2.DB2Type.Double";
            else if (type.Equals(SQL_TYPE_ROWID))
                return "IBM.Data.DB2.DB2Type.RowId";

            else if (type.StartsWith("LONG"))
            {
                // The LONG results are bare member names without the "IBM.Data.DB2.DB2Type."
                // prefix that the exact matches above carry.
                if (type.IndexOf("BIT") == -1)
                {
                    if (type.IndexOf(SQL_TYPE_VARCHAR) != -1)
                        return "LongVarChar";
                    else if (type.IndexOf(SQL_TYPE_VARGRAPHIC) != -1)
                        return "LongVarGraphic";
                }
                else
                {
                    if (type.IndexOf(SQL_TYPE_VARCHAR) != -1)
                        return "LongVarBinary";
                }
            }

            // Same prefix test as the enum version: a CHAR or CHARACTER name with BIT gives
            // "Binary", and a VARCHAR name with BIT gives "VarBinary".
            if (type.IndexOf("BIT") != -1)
            {
                if (type.StartsWith(SQL_TYPE_CHAR) || type.StartsWith(SQL_TYPE_CHARACTER))
                    return "Binary";
                else if (type.StartsWith(SQL_TYPE_VARCHAR))
                    return "VarBinary";
            }

            // Null here tells the caller no equivalent was found.
            return null;
        }

        /// <summary>
        /// Translates DBTYPE_ names to DB2 names. The input is upper-cased, not trimmed, and null
        /// throws. For example, "dbtype_i4" gives INTEGER, DBTYPE_BYTES gives CHARACTER and
        /// DBTYPE_WSTR gives GRAPHIC.
        /// </summary>
        public static String GetDB2EquivalentType(String dtype)
        {
            dtype = dtype.ToUpper();
            if (dtype.Equals("DBTYPE_I2"))
                return SQL_TYPE_SMALLINIT;
            else if (dtype.Equals("DBTYPE_I4"))
                return SQL_TYPE_INTEGER;
            else if (dtype.Equals("DBTYPE_I8"))
                return SQL_TYPE_BIGINT;
            else if (dtype.Equals("DBTYPE_R4"))
                return SQL_TYPE_REAL;
            else if (dtype.Equals("DBTYPE_R8"))
                return SQL_TYPE_DOUBLE;
            else if (dtype.Equals("DBTYPE_NUMERIC"))
                return SQL_TYPE_DECIMAL;
            else if (dtype.Equals("DBTYPE_DBDATE"))
                return SQL_TYPE_DATE;
            else if (dtype.Equals("DBTYPE_DBTIME"))
                return SQL_TYPE_TIME;
            else if (dtype.Equals("DBTYPE_DBTIMESTAMP"))
                return SQL_TYPE_TIMESTAMP;
            else if (dtype.Equals("DBTYPE_BYTES"))
                return SQL_TYPE_CHARACTER;
            else if (dtype.Equals("DBTYPE_WSTR"))
                return SQL_TYPE_GRAPHIC;
            else if (dtype.Equals("DBTYPE_WSTR"))
                return SQL_TYPE_GRAPHIC;

            // Any other name, including strings with surrounding spaces, maps to VARCHAR.
            return SQL_TYPE_VARCHAR;
        }

        /// <summary>
        /// Checks the derived DefaultSchema first, then ASCII before EBCDIC, so ASCII wins if both
        /// flags were somehow set.
        /// </summary>
        public virtual String ToEncodingSchemaString()
        {
            if (DefaultSchema)
                return ENCODING_DEFAULT;
            else if (ASCIISchema)
                return ENCODING_ASCII;
            else if (EBCDICSchema)
                return ENCODING_EBCDIC;
            return null;
        }

        /// <summary>
        /// Matching is exact and case-sensitive. Any other text, including "Default", takes the
        /// last branch. A null argument throws.
        /// </summary>
        public virtual void StringToEncodingSchema(String encoding)
        {
            if (encoding.Equals(ENCODING_ASCII))
                this.ASCIISchema = true;
            else if (encoding.Equals(ENCODING_EBCDIC))
                this.EBCDICSchema = true;
            else this.DefaultSchema = true;
        }

        /// <summary>
        /// The base returns the text unchanged; overrides may supply a typed value for the column.
        /// </summary>
        public virtual Object ConvertValue(String val)
        {
            return val;
        }

        /// <summary>
        /// Returns null for a null or DBNull value and also when conversion throws, so callers
        /// cannot tell an empty parameter from a failed conversion.
        /// </summary>
        public virtual String ConvertToString(IBM.Data.DB2.DB2Parameter db2Param)
        {
            if ((db2Param.Value == null) || (db2Param.Value.Equals(System.DBNull.Value)))
                return null;
            try
            {
                // Convert.ToString formats through IConvertible with the current culture, so
                // numbers and dates follow local settings.
                return System.Convert.ToString(db2Param.Value);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Precedence is bit data, then SBCS, then mixed, then CCSID. Unlike the NoCharSubType
        /// getter, this method also checks the CCSID flag before reporting no subtype.
        /// </summary>
        public virtual String ToCharSubTypeString()
        {
            if (ForBitData)
                return CHAR_FOR_BIT_DATA;
            else if (ForSBCSData)
                return CHAR_FOR_SBCS_DATA;
            else if (ForMixedData)
                return CHAR_FOR_MIXED_DATA;
            else if (CCSID)
                return CCSID_CHAR_SUBTYPE;
            else return CHAR_NO_SUBTYPE;
        }

        /// <summary>
        /// Uses exact, case-sensitive matches against the display strings. Anything else, including
        /// CHAR_NO_SUBTYPE, sets NoCharSubType, which clears every subtype flag and m_CCSID. A null
        /// argument throws.
        /// </summary>
        public virtual void StringToCharSubType(String subType)
        {
            if (subType.Equals(CHAR_FOR_BIT_DATA))
                this.ForBitData = true;
            else if (subType.Equals(CHAR_FOR_SBCS_DATA))
                this.ForSBCSData = true;
            else if (subType.Equals(CHAR_FOR_MIXED_DATA))
                this.ForMixedData = true;
            else if (subType.Equals(CCSID_CHAR_SUBTYPE))
                this.CCSID = true;
            else this.NoCharSubType = true;
        }

        /// <summary>
        /// Called by both constructors, so each instance starts from the same baseline before
        /// subclass code runs.
        /// </summary>
        private void internalInitialization(String type)
        {
            if (type == null)
                type = SQL_DEFAULT_TYPE;
            // Clears any handlers, so subscribers must attach after construction.
            OnMaxErrorLength = null;
            type = type.Trim().ToUpper();
            m_type = type;
            // The baseline is length 1, scale 0 and precision 0, with no unit and the keyword NULL
            // as the default value.
            m_length = 1;
            m_scale = 0;
            m_precision = 0;
            m_unit = null;
            m_defaultValue = "NULL";
            // With no maximum, the Length setter never clamps and ValidateLength always succeeds
            // until a subclass sets one.
            m_maxLength = SQL_NOT_APPLICABLE;
            m_CCSID = false;
            m_CCSIDLength = SQL_NOT_APPLICABLE;
            // These two assignments go through the virtual setters. They clear the subtype flags,
            // m_CCSID and both schema flags, leaving the instance with no subtype and the default
            // encoding.
            this.NoCharSubType = true;
            this.DefaultSchema = true;
            // Fresh lists per instance, so type lists are never shared between instances.
            m_compatibleDataTypes = new System.Collections.SortedList();
            m_PromotionalDataTypes = new System.Collections.SortedList();
        }

        /// <summary>
        /// Empties the existing list in place and returns that same object, so a caller can refill
        /// it directly.
        /// </summary>
        public virtual SortedList ReSetCompatibilityDataTypeList()
        {
            m_compatibleDataTypes.Clear();
            return m_compatibleDataTypes;
        }

        public virtual SortedList ReSetPromotionalDataTypeList()
        {
            m_PromotionalDataTypes.Clear();
            return m_PromotionalDataTypes;
        }

        /// <summary>
        /// Clears first because SortedList.Add throws on a duplicate key. Refilling without the
        /// clear would fail on the first name. Adds 16 names, one fewer than DBTYPE_LIST's 19 minus
        /// ROWID and IDENTITY, because FLOAT is left out as well.
        /// </summary>
        private SortedList NormalizeToAllDataTypes(SortedList s)
        {
            s.Clear();
            s.Add(SQL_TYPE_BIGINT, SQL_TYPE_BIGINT);
            s.Add(SQL_TYPE_INTEGER, SQL_TYPE_INTEGER);
            s.Add(SQL_TYPE_REAL, SQL_TYPE_REAL);
            s.Add(SQL_TYPE_DATE, SQL_TYPE_DATE);
            s.Add(SQL_TYPE_SMALLINIT, SQL_TYPE_SMALLINIT);
            s.Add(SQL_TYPE_DOUBLE, SQL_TYPE_DOUBLE);
            s.Add(SQL_TYPE_TIME, SQL_TYPE_TIME);
            s.Add(SQL_TYPE_TIMESTAMP, SQL_TYPE_TIMESTAMP);
            s.Add(SQL_TYPE_BLOB, SQL_TYPE_BLOB);
            s.Add(SQL_TYPE_CLOB, SQL_TYPE_CLOB);
            s.Add(SQL_TYPE_DBCLOB, SQL_TYPE_DBCLOB);
            s.Add(SQL_TYPE_CHARACTER, SQL_TYPE_CHARACTER);
            s.Add(SQL_TYPE_VARCHAR, SQL_TYPE_VARCHAR);
            s.Add(SQL_TYPE_GRAPHIC, SQL_TYPE_GRAPHIC);
            s.Add(SQL_TYPE_VARGRAPHIC, SQL_TYPE_VARGRAPHIC);
            s.Add(SQL_TYPE_DECIMAL, SQL_TYPE_DECIMAL);
            
            return s;
        }

        /// <summary>
        /// The list object is the same one that was passed in, so references obtained earlier from
        /// CompatibleDataTypes see the full set.
        /// </summary>
        public SortedList MakeTheDtypeCompatibleWithAll()
        {
            m_compatibleDataTypes = NormalizeToAllDataTypes(m_compatibleDataTypes);
            return m_compatibleDataTypes;
        }

        /// <summary>
        /// Works like MakeTheDtypeCompatibleWithAll, but fills the promotion list.
        /// </summary>
        public SortedList MakeTheDtypePromotableToAll()
        {
            m_PromotionalDataTypes = NormalizeToAllDataTypes(m_PromotionalDataTypes);
            return m_PromotionalDataTypes;
        }

        public SortedList CompatibleDataTypes
        {
            get { return m_compatibleDataTypes; }
        }

        /// <summary>
        /// The base shows the normalised type name. Overrides may show something else in lists.
        /// </summary>
        public virtual String DisplayID
        {
            get { return Type; }
        }

        public SortedList PromotionalDataTypes
        {
            get { return m_PromotionalDataTypes; }
        }

        /// <summary>
        /// Read by ToCharSubTypeString and GetTheExtraDeclParts. StringToCharSubType assigns it for
        /// the CCSID subtype.
        /// </summary>
        public virtual bool CCSID
        {
            get { return m_CCSID; }
            set { m_CCSID = false; }
        }

        /// <summary>
        /// Holds SQL_NOT_APPLICABLE after construction. GetTheExtraDeclParts writes it after "
        /// CCSID " when the CCSID flag is set and neither schema flag is.
        /// </summary>
        public virtual int CCSIDLength
        {
            get { return m_CCSIDLength; }
            set { m_CCSIDLength = SQL_NOT_APPLICABLE; }
        }

        /// <summary>
        /// Gives the same verdict as the Length setter, but without clamping or raising the event.
        /// For example, with a maximum of 254, 254 passes and 255 fails. Any length passes while
        /// the maximum is SQL_NOT_APPLICABLE.
        /// </summary>
        public virtual bool ValidateLength(int length)
        {
            if (m_maxLength == SQL_NOT_APPLICABLE)
                return true;
            if (length <= m_maxLength)
                return true;
            else return false;
        }

        public String Type
        {
            get { return m_type; }
        }

        /// <summary>
        /// The base declaration is the type name, followed by tab-separated DEFAULT text when
        /// requested. A fresh VARCHAR gives "VARCHAR\tDEFAULT\tNULL".
        /// </summary>
        public virtual String GetFormalDecl(bool excludeExtra, bool includeDefValue)
        {
            String decl = Type;
            if (includeDefValue)
                decl += "\tDEFAULT\t" + DefaultValue;
            return decl;
        }

        public virtual int Length
        {
            get { return m_length; }
            // Example: with m_maxLength 254, assigning 300 raises OnMaxErrorLength carrying 254
            // and then stores 254. With no maximum, any value is stored, including zero or a
            // negative number.
            set
            {
                if ((m_maxLength != SQL_NOT_APPLICABLE) && (value > m_maxLength))
                {
                    // The event fires before clamping, and clamping happens whether or not a
                    // handler is attached.
                    OnLengthMaxErrorCallBack();
                    value = m_maxLength;
                }
                m_length = value;
            }
        }

        public virtual int Scale
        {
            get { return m_scale; }
            // Stored as given; the base applies no bound here, not even MAX_DECIMAL_SCALE.
            set
            {
                m_scale = value;
            }
        }

        public virtual int Precision
        {
            get { return m_precision; }
            // Stored as given; the base applies no bound here, not even MAX_DECIMAL_PRECISION or
            // MAX_FLOAT_PRECISION.
            set
            {
                m_precision = value;
            }
        }

        public String Unit
        {
            get { return m_unit; }
            set { m_unit = value; }
        }

        /// <summary>
        /// Expected to hold SQL literal text, because GetFormalDecl pastes it after DEFAULT without
        /// quoting.
        /// </summary>
        public virtual String DefaultValue
        {
            get { return m_defaultValue; }
            set
            {
                m_defaultValue = value;
            }
        }

        /// <summary>
        /// Derived, not stored: true exactly when neither ASCIISchema nor EBCDICSchema reports
        /// true.
        /// </summary>
        public virtual bool DefaultSchema
        {
            get
            {
                if (!ASCIISchema && !EBCDICSchema)
                    return true;
                else return false;
            }
            set
            {
                // Only true acts. Assigning false leaves both schema flags as they are.
                if (value == true)
                {
                    this.ASCIISchema = false;
                    this.EBCDICSchema = false;
                }
            }
        }

        public virtual bool ASCIISchema
        {
            get { return m_ASCIISchema; }
            set { m_ASCIISchema = false; }
        }

        public virtual bool EBCDICSchema
        {
            get { return m_EBCDICSchema; }
            set { m_EBCDICSchema = false; }
        }

        public virtual bool ForSBCSData
        {
            get { return m_forSBCSData; }
            set { m_forSBCSData = false; }
        }

        public virtual bool ForMixedData
        {
            get { return m_forMixedData; }
            set { m_forMixedData = false; }
        }
        public virtual bool ForBitData
        {
            get { return m_forBitData; }
            set { m_forBitData = false;  }
        }

        /// <summary>
        /// Derived from the three subtype fields only; m_CCSID does not affect the getter.
        /// </summary>
        public virtual bool NoCharSubType
        {
            get
            {
                if (!m_forSBCSData && !m_forMixedData && !m_forBitData)
                    return true;
                else return false;
            }
            set
            {
                // Only true acts. It clears the three subtype fields and also m_CCSID, which the
                // getter ignores.
                if (value == true)
                {
                    m_forSBCSData = false;
                    m_forMixedData = false;
                    m_forBitData = false;
                    m_CCSID = false;
                }
            }
        }

        /// <summary>
        /// Builds the clauses that follow a type in a column declaration, each with a leading space
        /// so the result can be appended directly. For example, bit data plus EBCDIC gives " FOR
        /// BIT DATA CCSID EBCDIC".
        /// </summary>
        public String GetTheExtraDeclParts(bool excludeForBitData)
        {
            // Starts as null. String concatenation treats null as empty, so the first clause
            // simply becomes the text. If no flag applies, the method returns null rather than an
            // empty string.
            String extra = null;
            if (this.ForBitData)
            {
                // When excludeForBitData is true, bit data adds nothing, and the SBCS and mixed
                // branches are still skipped because this else-if chain has already matched.
                if (!excludeForBitData)
                    extra += " FOR BIT DATA";
            }
            else if (this.ForSBCSData)
                extra += " FOR SBCS DATA";
            else if (this.ForMixedData)
                extra += " FOR MIXED DATA";
            // The encoding clause is independent of the subtype clause. Schema flags take priority
            // over an explicit CCSID, which produces text such as " CCSID 37" from CCSIDLength.
            if (EBCDICSchema == true)
                extra += " CCSID EBCDIC";
            else if (ASCIISchema == true)
                extra += " CCSID ASCII";
            else if (CCSID == true)
                extra += " CCSID " + this.CCSIDLength;
            return extra;
        }

        /// <summary>
        /// Sends the current maximum to subscribers so they can report it. Does nothing when there
        /// are no subscribers.
        /// </summary>
        private void OnLengthMaxErrorCallBack()
        {
            IBMVSNetEventArgs arg = new IBMVSNetEventArgs(this);
            arg.EventDataObject = m_maxLength;
            if (OnMaxErrorLength != null)
                OnMaxErrorLength(this, arg);
        }
    }
}
