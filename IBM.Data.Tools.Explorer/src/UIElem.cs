/*
 * UIElem holds string constants for explorer node labels, schema filter choices and system schema
 * names. UIUtil converts between localized schema-filter captions and the operator keywords "NOT
 * IN", "IN", "contains", "startswith" and "endswith", in both directions.
 */
using System;
using Microsoft.Win32;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Runtime.InteropServices;
using IBM.Data.DB2;
namespace IBM.Data.Tools.Explorer
{
    #region UI ELEMENT
    [Guid("20A90C49-8B2D-4628-A6F1-7E0DBA9DF411")]
    public class UIElem
    {
        // constants
        public const string TABLES = "Tables";
        public const string VIEWS = "Views";
        public const string SPS = "Stored Procedures";
        public const string FUNCTIONS = "Functions";
        public const string SCALAR = "Scalar";
        public const string TABLE = "TABLE";
        public const string NICKNAME = "NickName";
        public const string FILTER_SCHEMA_NOT_EQ = "Not Equal to the names";
        public const string FILTER_SCHEMA_EQ = "Equals to the names";
        public const string FILTER_SCHEMA_CONTAINS = "Contains the characters";
        public const string FILTER_SCHEMA_STARTS = "Starts with the characters";
        public const string FILTER_SCHEMA_ENDS = "Ends with the characters";
        /// <summary>
        /// The default schema filter value, a space-separated list of six system schema names.
        /// </summary>
        public const string FILTER_SCHEMA_DEFAULT_VALUES = "SYSIBM SYSCAT SYSSTAT SYSPROC SYSFUN SYSROUTINE"; 
        // ctor
        public UIElem()
        {
        }
        public const string SYSIBM = "SYSIBM";
        public const string SYSSTAT = "SYSSTAT";
        public const string SYSFUN = "SYSFUN";
        public const string SYSPROCEDURE = "SYSPROCEDURE";
        public const string SYSROUTINE = "SYSROUTINE";
        public const string SYSFUNCTION = "SYSFUNCTION";

    }
    
    public class UIUtil
    {
        /// <summary>
        /// From a contextmenu item get a entry in the schema filter
        /// </summary>
        /// <param name="filterCriteria"></param>
        /// <returns></returns>
        public static string getFilterCriteriaFromString(string filterCriteria)
        {
            // Checks the caption against each localized filter caption, ignoring case; for example
            // the caption loaded for FILTER_SCHEMA_STARTS returns "startswith". Text that matches
            // none of them returns null. The checks do not stop early, so if two captions localize
            // to the same text, the later check wins.
            string retVal = null;
            if (String.Compare(CNLS.loadString("FILTER_SCHEMA_NOT_EQ"), filterCriteria, true) == 0)
            {
                retVal = "NOT IN";
            }
            if (String.Compare(CNLS.loadString("FILTER_SCHEMA_CONTAINS"), filterCriteria, true) == 0)
            {
                retVal = "contains";
            }
            if (String.Compare(CNLS.loadString("FILTER_SCHEMA_ENDS"), filterCriteria, true) == 0)
            {
                retVal = "endswith";
            }
            if (String.Compare(CNLS.loadString("FILTER_SCHEMA_EQ"), filterCriteria, true) == 0)
            {
                retVal = "IN";
            }
            if (String.Compare(CNLS.loadString("FILTER_SCHEMA_STARTS"), filterCriteria, true) == 0)
            {
                retVal = "startswith";
            }
            return retVal;
        }
        /// <summary>
        /// For a given string return the filter criteria string.
        /// </summary>
        /// <param name="filterCriteria"></param>
        /// <returns></returns>

        public static string getStringFromFilterCriteria(string filterCriteria)
        {
            // The inverse of getFilterCriteriaFromString, also ignoring case, so "in" gives the
            // caption loaded for FILTER_SCHEMA_EQ. Unknown operators return null.
            string retVal = null;
            if (String.Compare("NOT IN", filterCriteria, true) == 0)
            {
                retVal = CNLS.loadString("FILTER_SCHEMA_NOT_EQ");
            }
            if (String.Compare("contains", filterCriteria, true) == 0)
            {
                retVal = CNLS.loadString("FILTER_SCHEMA_CONTAINS");
            }
            if (String.Compare("endswith", filterCriteria, true) == 0)
            {
                retVal = CNLS.loadString("FILTER_SCHEMA_ENDS");
            }
            if (String.Compare("IN", filterCriteria, true) == 0)
            {
                retVal = CNLS.loadString("FILTER_SCHEMA_EQ");
            }
            if (String.Compare("startswith", filterCriteria, true) == 0)
            {
                retVal = CNLS.loadString("FILTER_SCHEMA_STARTS");
            }
            return retVal;
        }

    }
    #endregion
}
