using System;
using System.Data;
using IBM.Data.DB2;

namespace IBM.Data.Tools.db2vcmui.gui
{
  /// <summary>
  /// Type specifying the .NET data provider parameters which are used to add new parameters in the add and modify dialogs.
  /// </summary>
  public class DB2Param : nongui.IBMDB2Param
  {
    //Initializing values for parameter type
    public static string NMP_PARAM_MODE_IN = ParameterDirection.Input.ToString();
    public static string NMP_PARAM_MODE_OUT = ParameterDirection.Output.ToString();
    public static string NMP_PARAM_MODE_IN_OUT = ParameterDirection.InputOutput.ToString();
    public static string NMP_PARAM_MODE_RETURN_VALUE = ParameterDirection.ReturnValue.ToString();
    private static string DEFAULT_NMP_PARAMETER_NAME = "Param";
    private string m_mode;
    private string m_sourceColumn;
    private bool m_isNullable;
    private string m_sourceVersion;
    private DataRowVersion m_srcDataRowVersion;
    public DB2Param() : base()
    {
      // This runs after the base constructor, so these defaults replace any values the base set
      // for these members.
      initialize();
    }
    public DB2Param(string name) : base(name)
    {
      initialize();
    }
    public DB2Param(string name, string origin) : base(name, origin)
    {
      initialize();
    }

    /// <summary>
    /// Initializes the object
    /// </summary>
    private void initialize ()
    {
      SourceColumn = null;
      IsNullable = true;
      // Passing null goes through the setter fallbacks, so a new parameter starts as Input with
      // row version Current.
      paramMode = null;
      SourceVersion = null;
    }
    /// <summary>
    /// Gets the default name of the parameter object.
    /// </summary>
    protected override string DefaultParameterName
    {
      get
      {
        return DEFAULT_NMP_PARAMETER_NAME;
      }
    }

    /// <summary>
    /// Gets/Set the mode of the parameter, possible values are Input / Output / In-Out / Return Value
    /// </summary>
    public override string paramMode
    {
      set
      {
        // A null or blank mode falls back to the localized Input label.
        if (value == null || value.Trim() == "")
          value = CNLS.loadString("NMP_PARAM_TYPE_IN");
        // m_mode keeps the localized label shown in the dialogs, and ParamXMLMode gets the
        // matching ParameterDirection name for saving. A label that matches none of the four
        // leaves ParamXMLMode at its previous value.
        m_mode = value;

        //Prepare for serialization
        if (m_mode.Equals(CNLS.loadString("NMP_PARAM_TYPE_IN")))
          this.ParamXMLMode = NMP_PARAM_MODE_IN;
        else if (m_mode.Equals(CNLS.loadString("NMP_PARAM_TYPE_IN_OUT")))
          this.ParamXMLMode = NMP_PARAM_MODE_IN_OUT;
        else if (m_mode.Equals(CNLS.loadString("NMP_PARAM_TYPE_OUT")))
          this.ParamXMLMode = NMP_PARAM_MODE_OUT;
        else if (m_mode.Equals(CNLS.loadString("NMP_PARAM_TYPE_RETURN_VALUE")))
          this.ParamXMLMode = NMP_PARAM_MODE_RETURN_VALUE;
      }
      get
      {
        return m_mode;
      }
    }

    /// <summary>
    /// Gets/Sets the SourceVersion.
    /// </summary>
    public string SourceVersion
    {
      get
      {
        return m_sourceVersion;
      }
      set
      {
        if (value == null)
          value = DataRowVersion.Current.ToString();

        // Matching is exact and case-sensitive, so "Original" sets Original but "original" does
        // not. An unmatched string is still stored, while SourceDataRowVersion keeps its previous
        // value.
        if (value.Equals(DataRowVersion.Current.ToString()))
          m_srcDataRowVersion = DataRowVersion.Current;
        else if (value.Equals(DataRowVersion.Default.ToString()))
          m_srcDataRowVersion = DataRowVersion.Default;
        else if (value.Equals(DataRowVersion.Original.ToString()))
          m_srcDataRowVersion = DataRowVersion.Original;
        else if (value.Equals(DataRowVersion.Proposed.ToString()))
          m_srcDataRowVersion = DataRowVersion.Proposed;
        m_sourceVersion = value;
      }
    }
    /// <summary>
    /// Gets the object of type DataRowVersion.
    /// </summary>
    public DataRowVersion SourceDataRowVersion
    {
      get
      {
        return m_srcDataRowVersion;
      }
    }
    /// <summary>
    /// Gets/Sets the SourceColumn.
    /// </summary>
    public string SourceColumn
    {
      get
      {
        return m_sourceColumn;
      }
      set
      {
        m_sourceColumn = value;
      }
    }
    
    /// <summary>
    /// Gets/Sets the Nullable.
    /// </summary>
    public bool IsNullable
    {
      get
      {
        return m_isNullable;
      }
      set
      {
        m_isNullable = value;
      }
    }
  }
}
