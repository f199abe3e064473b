/*
 * Keeps assembly identity strings in static fields and combines them into a full assembly display
 * name for each component record; the static constructor fills the fields on first access, before
 * CompInfo reads them.
 */
namespace db2vsreg {
using System;
internal sealed class DB2Constants {
    public DB2Constants() {
    }
    static DB2Constants() {
        DB2_ASSEMBLY_NAME = "IBM.Data.DB2";
        PUBLIC_KEY_TOKEN = "7c307b91aa13d208";
        DB2_ASSEMBLY_VERSION11 = "9.0.0.1";
        DB2_ASSEMBLY_VERSION20 = "9.0.0.2";
        DB2_TOOLTAB_NAME = "Data";
    }
    public static string DB2_ASSEMBLY_NAME;
    public static string PUBLIC_KEY_TOKEN;
    public static string DB2_ASSEMBLY_VERSION11;
    public static string DB2_ASSEMBLY_VERSION20;
    public static string DB2_TOOLTAB_NAME;
}
internal sealed class CompInfo {
    public CompInfo(string name, string className) {
        _name = name;
        _className = className;
        // Uses VERSION11, not VERSION20, in the display name.
        _assemblyName = string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0}, Version={1}, Culture=neutral, PublicKeyToken={2}", DB2Constants.DB2_ASSEMBLY_NAME, DB2Constants.DB2_ASSEMBLY_VERSION11, DB2Constants.PUBLIC_KEY_TOKEN);
    }
    public string _name;
    public string _className;
    public string _assemblyName;
    /// <summary>
    /// Not set by the constructor, so it starts false.
    /// </summary>
    public bool _toolboxItem;
}
}
