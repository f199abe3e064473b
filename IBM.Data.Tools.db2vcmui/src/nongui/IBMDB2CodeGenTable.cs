using System;
using System.Xml;
using System.Data.Common;
using IBM.Data.Tools.db2vcmui.nongui.utilities;
using System.Data.OleDb;
using IBM.Data.DB2;
using EnvDTE;
using IBM.Data.Tools.db2vcxml;
using System.ComponentModel;
using System.Collections;
namespace IBM.Data.Tools.db2vcmui.nongui
{
////////////////////////////////////////////////////////////////////////////

/// <summary>
/// This class generates the required code for a table
/// </summary>
/// 
public class IBMDB2CodeGenTable : IBMDB2CodeGenCore
{
  ////////////////////////////////////////////////////////////////////////////

  /////////////////////////////////////////////////////////////////////

  /// <summary>
  /// A default constructor
  /// </summary>
  public IBMDB2CodeGenTable()
  {
    CodeGenClassType = IBMDB2CodeGenCore.CodeGenType.TABLE;
  }

  /////////////////////////////////////////////////////////////////////

  private string m_SQLSelectStatement;

  private string m_SQLInsertStatement;

  private string m_SQLUpdateStatement;

  private string m_SQLDeleteStatement;

  /// <summary>
  /// Holds the nodes representing columns
  /// w/ not_null constraint
  /// </summary>
  private SortedList m_notNullables;

  /// <summary>
  /// The list of columns that will be used in INSERT statements
  /// </summary>
  private SortedList m_chosenInsertedNodes;

  /////////////////////////////////////////////////////////////////////

  /// <summary>
  /// This is a read/write property.
  /// It holds the list of column nodes that
  /// will be inserted via INSERT statements
  /// </summary>
  virtual protected SortedList ChosenInsertedColumns
  {
    set
    {
      m_chosenInsertedNodes = value;
    }

    get
    {
      return m_chosenInsertedNodes;
    }
  }
  /////////////////////////////////////////////////////////////////////

  private string m_tableName;
  /////////////////////////////////////////////////////////////////////

  /// <summary>
  /// This is a read/write property
  /// It holds the name of the table
  /// </summary>
  protected string TableName
  {
    get
    {
      return m_tableName;
    }

    set
    {
      if (value == null)
      { // make sure it is sql-compliant
        // Schema and name are quoted separately, so a schema S and a table T give the quoted S, a
        // dot, then the quoted T, never one quoted string containing the dot.
        value = Utilities.getQuotedNameForObject(
          Utilities.GetChildNodeToString(
          m_currentTopLevelNode, "TABSCHEMA").Trim())
          + "." + Utilities.getQuotedNameForObject(
          Utilities.GetChildNodeToString(
          m_currentTopLevelNode,
          "TABNAME"));
      }

      m_tableName = value;
    } // set(..
  }

  /////////////////////////////////////////////////////////////////////

  /// <summary>
  /// The connection string is used by the component tray object
  /// in the legacy template. In LiveObject Gen mode this piece of code
  /// will never be called.
  /// </summary>
  public override string ConnectionString
  {
    get
    {
      return CodeGenConnectionObj.ConnectionString;
    }

    set
    { // for now ignore it
    }
  }

  /////////////////////////////////////////////////////////////////////

  /// <summary>
  /// This is a read/write property.
  /// It holds the name of the connection object
  /// </summary>
  override public string DBConnectionName
  {
    get
    {
      if (CodeGenConnectionObj != null)
        return CodeGenConnectionObj.DBConnectionName;
      else return null;
    }

    set
    { // for now ignore it
    }
  }

  /////////////////////////////////////////////////////////////////////

  /// <summary>
  /// Initilize the internal variables 
  /// for the start of another row in the resultset
  /// </summary>
  /// <param name="vsCodeBridge"></param>
  override protected void
  InternalVarInitializer(IBMVSCodeBridge vsCodeBridge)
  {
    base.InternalVarInitializer(vsCodeBridge);

    // Order matters here: TableName must be reset before the statements, because the select and
    // insert builders read it, and PrimaryKeyNodeList must be rebuilt before any update clause
    // asks for it.
    ChosenInsertedColumns = null;
    // Setting null does not clear the name; the setter rebuilds it as quoted TABSCHEMA "." quoted
    // TABNAME from the current top level node.
    TableName = null;
    // GetThePrimarykeyColumns replaces NotNullableNodeList with a fresh list, so this null is
    // overwritten on the next line.
    NotNullableNodeList = null;
    PrimaryKeyNodeList = null;

    DraggedColumns = null;

    // Setting the select and insert statements to null rebuilds them for the current table, while
    // update and delete stay null until DoGenerateCode sets them.
    SQLSelectStatement = null;
    SQLInsertStatement = null;
    SQLUpdateStatement = null;
    SQLDeleteStatement = null;

    // The adapter is reset only in live mode, since simulated mode writes declarations instead of
    // holding the component.
    if (LiveObjectCreation)
    {
      DB2DataAdapterCmnd = null;
    }
  }

  /////////////////////////////////////////////////////////////////////

  virtual protected string SelectCommandVarName
  {
    get
    {
      // NumGenID is appended so that several tables in one run get distinct variable names.
      return DEFAULT_SELECT_VAR_NAME + NumGenID;
    }
  }

  virtual protected string InsertCommandVarName
  {
    get
    {
      return DEFAULT_INSERT_VAR_NAME + NumGenID;
    }
  }

  virtual protected string UpdateCommandVarName
  {
    get
    {
      return DEFAULT_UPDATE_VAR_NAME + NumGenID;
    }
  }

  virtual protected string DeleteCommandVarName
  {
    get
    {
      return DEFAULT_DELETE_VAR_NAME + NumGenID;
    }
  }

  virtual protected string DataAdapterVarName
  {
    get
    {
      return DEFAULT_DATAADAPTER_VAR_NAME + NumGenID;
    }
  }

  /////////////////////////////////////////////////////////////////////


  /// <summary>
  /// Checks to see if the colum in qestion is okay for selection
  /// Return true always here, but can be overriden
  /// </summary>
  /// <param name="nd">The xml node for the column</param>
  /// <param name="cName">The name of the column</param>
  virtual protected bool OkToSelect(XmlNode nd, string cName)
  {
    return true;
  }

  /////////////////////////////////////////////////////////////////////

  /// <summary>
  /// This is a protected member function that constructs the select statement
  /// </summary>
  virtual protected string ConstructTheSQLSelectStatement()
  {
    try
    { // we have the usual select stmnt
      XmlNodeList columnNodes
        = m_currentTopLevelNode.SelectNodes("COLUMNS/COLUMN");

      // With no columns the default statement is returned; the caller reports the error later.
      if (columnNodes == null || columnNodes.Count == 0)
        return DEFAULT_SELECT_STATEMENT; // will shortly throw an error

      string selStmnt = "SELECT ";

      string selCols = null;

      string tmp = null;

      foreach (XmlNode columnNode in columnNodes)
      {
        tmp = columnNode.SelectSingleNode("COLNAME").InnerText.Trim();

        if (OkToSelect(columnNode, tmp))
        {
          // get the right form for the column
          tmp = Utilities.getQuotedNameForObject(tmp);
          tmp = tmp + ", ";

          // add it to the column list
          selCols = selCols + tmp;
        }
      }

      // eliminate the last ", "
      selStmnt = selStmnt + selCols.Substring(0, selCols.Length - 2);

      // now add the name of the table
      selStmnt = selStmnt + " FROM " + TableName;

      return selStmnt;
    }
    catch (Exception ex)
    {
      // The exception message takes the place of the statement rather than failing the whole run.
      return ex.Message;
    }
  }

  /////////////////////////////////////////////////////////////////////

  /// <summary>
  /// Check to see if the column is an identity column
  /// </summary>
  /// <param name="nd"></param>
  /// <returns></returns>
  virtual protected bool IsColumnAnIdentityColumn(XmlNode nd)
  {
    XmlNode identityNode = nd.SelectSingleNode("IDENTITY");
    if (identityNode != null)
    {
      string tmp = identityNode.InnerText;
      // Only an IDENTITY text of "Y", in any case, marks an identity column; a missing or blank
      // node counts as not identity.
      if (tmp != null && tmp.Trim().Length != 0 && tmp.ToUpper().Equals("Y"))
        return true;
    }

    return false;
  }

  /////////////////////////////////////////////////////////////////////


  /// <summary>
  /// This is a read/write property
  /// It is meant to be overriden for controlling the behavior
  /// </summary>
  virtual protected SortedList DraggedColumns
  {
    get { return null; }
    set
    {
    }
  }

  /////////////////////////////////////////////////////////////////////

  /// <summary>
  /// This function returns the columns that make up the primary key
  /// </summary>
  /// <returns></returns>
  
  virtual protected SortedList GetThePrimarykeyColumns()
  {
    SortedList primKeyCols = new SortedList();
    // This method also rebuilds the not-nullable list, so both lists always describe the same
    // table.
    NotNullableNodeList = new SortedList();

    XmlNodeList columnNodes
      = m_currentTopLevelNode.SelectNodes("COLUMNS/COLUMN");

    if (columnNodes == null || columnNodes.Count == 0)
      return primKeyCols;

    XmlNode tmpNode = null;
    string tmp, nodeStr, colnm, keySeq;
    string[] placeHolders;
    foreach (XmlNode columnNode in columnNodes)
    {
      colnm = columnNode.SelectSingleNode("COLNAME").InnerText.Trim();

      // first do the not_null fixup
      nodeStr = Utilities.GetChildNodeToString(columnNode,"NULLS");
      // A NULLS value other than "Y" means the column is NOT NULL; a missing NULLS node leaves the
      // column out of both outcomes.
      if (nodeStr != null && !nodeStr.Equals("Y"))
      {
        NotNullableNodeList.Add(colnm,columnNode);
      }
      
      // now go on about your buisness...
      tmpNode = columnNode.SelectSingleNode("KEYSEQ");
      if (tmpNode != null)
      {
         keySeq = tmpNode.InnerText.Trim();
         // KEYSEQ is the 1-based position in the primary key; "0" or blank means the column is not
         // part of it.
         if (keySeq != null && keySeq.Length != 0 && !keySeq.Equals("0"))
         {
           try
           {
             // The list is keyed by the KEYSEQ string, so a duplicate position throws; the client
             // is told and the first column keeps that slot.
             primKeyCols.Add(keySeq,columnNode);
           }
           catch (Exception)
           {
             placeHolders = new string[1] {columnNode.SelectSingleNode("COLNAME").InnerText.Trim()  };
             tmp = CNLS.loadString("CODEGEN_DUP_COL_KEYSEQ_VALUE",placeHolders);
             
             NotifyTheClient(
               DB2CodeGenManager.CodeGenStatus.INTERNAL_DUP_COL_KEYSEQ_VALUE, tmp ,ObjectDescription);
           }
         } // if tmpNode not null
      } // if tmpNode not null
    } // for each XMLElem


    return primKeyCols;
  }
  /////////////////////////////////////////////////////////////////////

  /// <summary>
  /// This is a protected member function that constructs the insert statement
  /// </summary>
  virtual protected string ConstructTheSQLInsertStatement()
  {
    try
    { 
      // Reset on every build so the parameter list matches the columns in this insert, in the same
      // order.
      m_chosenInsertedNodes = new SortedList(); // reset it

      string tmpTN = TableName;
      if (TableName == null || TableName.Length == 0)
      {
        string[] placeHolders = {DEFAULT_SELECT_STATEMENT};
        string tmp =  CNLS.loadString("CODEGEN_NO_TABLE_NAME",placeHolders);
     
        NotifyTheClient(
          DB2CodeGenManager.CodeGenStatus.INTERNAL_NO_TABLE_NAME, tmp ,ObjectDescription);

        // The default select text is returned in place of an insert; it is meant to surface as an
        // error later.
        return DEFAULT_SELECT_STATEMENT; // will soon throw out an error
      }

      string insStmnt = "INSERT INTO  " + tmpTN + " (";

      // and now go with the ?,?,...

      string sCols = null;
      XmlNodeList columnNodes
        = m_currentTopLevelNode.SelectNodes("COLUMNS/COLUMN");

      string tmpSelectVals = "VALUES (";

      string mySelectVals = null;

      int cnt = 0;
      foreach (XmlNode columnNode in columnNodes)
      {


        string tmpStr = columnNode.SelectSingleNode("COLNAME").InnerText.Trim();
        if (OkToInsert(columnNode, tmpStr))
        {
          // get the right form for the column
          tmpStr = Utilities.getQuotedNameForObject(tmpStr);
          sCols = sCols + tmpStr + ", ";
          mySelectVals += "?, ";
          // Keys 0, 1, 2... follow placeholder order; DoGenerateCode reads this list by those
          // indices to add parameters in the same order.
          m_chosenInsertedNodes.Add(cnt++, columnNode);
        }
      }


      // if there where no valid columns then add one with DEFAULT
      if (sCols == null)
      {
        string tmp;
        if (columnNodes.Count != 0)
          tmp = "CODEGEN_ALL_IDENTITY_I_COLUMNS";
        else
          tmp = "CODEGEN_NO_COLUMNS_I";

        string[] placeHolders = { TableName };
        tmp = CNLS.loadString(tmp, placeHolders);

        NotifyTheClient(
           DB2CodeGenManager.CodeGenStatus.TABLE_HAS_NO_COLUMNS,
            tmp, ObjectDescription);

        insStmnt = insStmnt + ") VALUES ()";

        return " ";
      }


      // eat the last ", "
      insStmnt = insStmnt + sCols.Substring(0, sCols.Length - 2);
      // Three chosen columns give "?, ?, ?, " which, trimmed of the last ", ", becomes VALUES (?,
      // ?, ?).
      tmpSelectVals = tmpSelectVals +mySelectVals.Substring(0,mySelectVals.Length-2) + ")";
      // now add the trailer ")"
      insStmnt = insStmnt + ") " + tmpSelectVals;

      return insStmnt;

    } // try
    catch (Exception ex)
    {
      return ex.Message;
    }
  }

  /////////////////////////////////////////////////////////////////////


  /// <summary>
  /// Check to see if we can insert a particular column
  /// </summary>
  /// <param name="col">The column node</param>
  /// <param name="cName">The name of the column</param>
  /// <returns>true if we are allowed</returns>
  virtual protected bool OkToInsert(XmlNode col, string cName)
  {
    string cTypeName = col.SelectSingleNode("TYPENAME").InnerText;

    // Identity and ROWID columns get their values from the database, so the insert never supplies
    // them.
    return (!IsColumnAnIdentityColumn(col) &&
            !cTypeName.Equals(IBMDB2DataType.SQL_TYPE_ROWID));
  }

  /////////////////////////////////////////////////////////////////////

  /// <summary>
  /// This function takes care of the null case
  /// </summary>
  /// <param name="col"></param>
  /// <param name="eq"></param>
  /// <returns></returns>
  virtual protected string FormulateTheNullColumnClause(XmlNode col, string eq)
  {


    string nulls = Utilities.GetChildNodeToString(col, "NULLS");
    string key = Utilities.GetChildNodeToString(col, "KEYSEQ");
    // Non-nullable columns return null so the caller uses a plain comparison; this call throws if
    // NULLS is missing, and the update builder's catch then returns the message.
    if (!nulls.Equals("Y"))
      return null;
    else
    {
     
      string colnm = Utilities.GetChildNodeToString(col, "COLNAME");
      colnm = Utilities.getQuotedNameForObject(colnm); 
 

      IBMDB2Param param = new IBMDB2Param(col);

      string typeInfo 
        = param.GetDataTypeFormalDesc(true,false); 

      // Each nullable column uses two placeholders: equal to the value, or both the value and the
      // column are null. The CAST gives the second placeholder a type, so a column C of INTEGER
      // yields (C = ? OR CAST(? as INTEGER) IS NULL AND C IS NULL).
      return "(" + colnm + eq + " ? OR CAST(? as "+ typeInfo 
        + ") IS NULL AND " + colnm 
        + " IS NULL)";
    }

  }//function

  /////////////////////////////////////////////////////////////////////

  /// <summary>
  /// This function allows to decide which column can go into the update
  /// </summary>
  /// <param name="nd"></param>
  /// <param name="cName"></param>
  /// <returns></returns>
  virtual protected bool OkToUpdate(XmlNode nd, string cName)
  {
    string cTypeName =  Utilities.GetChildNodeToString(nd,"TYPENAME");

    // A missing TYPENAME excludes the column, unlike OkToInsert, which would throw.
    return (!IsColumnAnIdentityColumn(nd) &&
            cTypeName != null &&
            !cTypeName.Equals(IBMDB2DataType.SQL_TYPE_ROWID));
  }

  /////////////////////////////////////////////////////////////////////

  /// <summary>
  /// This function constructs the update statement
  /// using all the informational nodes for the table
  /// </summary>
  /// <param name="updateColNodes">return value
  /// will cantain the SortedList (of XmlNode) that
  /// were used in making the update statement.</param>
  /// <param name="whereStmntAll">output - if not null will
  /// contain a where 1=1 type clause that contains all the columns</param>
  /// <returns></returns>
  virtual protected string ConstructTheUpdateStmnt(
                out SortedList updateColNodes, out string whereStmntAll)
  {
    updateColNodes = new SortedList();
    whereStmntAll = null;

    try
    { // we have the usual update stmnt
      string tName = TableName;
      if (tName == null)
      {
        string[] placeHolders = {CNLS.loadString("CODEGEN_EMPTY_STRING")};
        string tmp = CNLS.loadString("CODEGEN_NO_TABLE_NAME",placeHolders);
    
        NotifyTheClient(
          DB2CodeGenManager.CodeGenStatus.INTERNAL_NO_TABLE_NAME, tmp ,ObjectDescription);
        return null;
      }

      string upStmnt = "UPDATE " + tName + " SET ";

      string sCols = null;
      string whereAll = null;
      XmlNodeList columnNodes
        = m_currentTopLevelNode.SelectNodes("COLUMNS/COLUMN");

      int cnt = 0;
      foreach (XmlNode columnNode in columnNodes)
      {
        string tmpStr = columnNode.SelectSingleNode("COLNAME").InnerText.Trim();
        string colTypeName =  Utilities.GetChildNodeToString(
          columnNode, "TYPENAME");

        string comparisonOperator = " = ";
        // BLOB, CLOB and DBCLOB are compared with like instead of =.
        if (colTypeName != null && colTypeName.Trim().Length != 0)
        {
          colTypeName = colTypeName.Trim().ToUpper();
          if (colTypeName.Equals(IBMDB2DataType.SQL_TYPE_BLOB) ||
            colTypeName.Equals(IBMDB2DataType.SQL_TYPE_DBCLOB) ||
              colTypeName.Equals(IBMDB2DataType.SQL_TYPE_CLOB))
              comparisonOperator = " like ";
        }

        
        if (OkToUpdate(columnNode, tmpStr))
        {
          // Keys 0, 1, 2... match the order of the SET placeholders, which DoGenerateCode reads by
          // index.
          updateColNodes.Add(cnt++, columnNode);
          tmpStr = Utilities.getQuotedNameForObject(tmpStr);
          sCols = sCols + tmpStr + " = ?, ";

        }
        
        // The WHERE covers every column, including those left out of SET; tmpStr is already
        // quoted for updatable columns, and quoting leaves a quoted name as it is.
        string tmpWhere = FormulateTheNullColumnClause(
               columnNode, comparisonOperator);

        if (tmpWhere == null)
          tmpWhere = "(" + Utilities.getQuotedNameForObject(tmpStr) + comparisonOperator + " ?)";
        tmpWhere = tmpWhere + " AND ";

        whereAll = whereAll + tmpWhere ;
      }
      
      // now get rid of extra " AND "
      whereAll = whereAll.Substring(0, whereAll.Length - 4);

      // The all-columns clause is handed back before the no-columns check, so even the blank
      // update still yields a delete condition.
      whereStmntAll = whereAll;

      // if there are no columns then just give them a stub statement
      // it will also throw an error
      if (sCols == null)
      {
        string tmp;
        if (columnNodes.Count != 0)
          tmp = "CODEGEN_ALL_IDENTITY_COLUMNS";
        else
          tmp = "CODEGEN_NO_COLUMNS_U";

        string[] placeHolders = {TableName};
        tmp = CNLS.loadString(
              tmp, placeHolders);
    
        NotifyTheClient(
          DB2CodeGenManager.CodeGenStatus.TABLE_HAS_NO_COLUMNS,
          tmp ,ObjectDescription);

        return " "; 
      }


      // eat the last ", "
      upStmnt = upStmnt + sCols.Substring(0, sCols.Length - 2);

      // if we are given the choice use the primary keys
      String primaryKeyWhereClause;
      if (UserOptionForUsingPrimaryKeys)
          primaryKeyWhereClause = PrimaryKeyWhereClause();
        else
          primaryKeyWhereClause = null;

      // Without the primary key option or without a key, the update matches on every column's
      // original value.
      if (primaryKeyWhereClause == null) // finally use whereAll
        upStmnt = upStmnt + " WHERE " + whereAll;
      else
      {
        upStmnt = upStmnt + " WHERE " + primaryKeyWhereClause;
        // The delete then uses the key clause too, keeping its placeholders in line with the key
        // parameters added in DoGenerateCode.
        whereStmntAll = primaryKeyWhereClause;
      }

      return upStmnt;

    } // try
    catch (Exception ex)
    {
      return ex.Message;
    }

  }

  /////////////////////////////////////////////////////////////////////

  /// <summary>
  /// Gets the where clause based on the Primary Keys
  /// </summary>
  /// <returns></returns>
  protected virtual string PrimaryKeyWhereClause()
  {
    SortedList pkTable = PrimaryKeyNodeList;
    if (pkTable == null || pkTable.Count == 0)
      return null;

    int cnt = 1;

    string whereStmnt = null;
    // Keys are looked up as "1", "2"... up to Count, so a gap in KEYSEQ numbering gives a null
    // node and a throw that the update builder's catch turns into its message.
    while (cnt <= pkTable.Count)
    {
      XmlNode pkNode = (XmlNode) pkTable[cnt.ToString()];
      string pkColnm = pkNode.SelectSingleNode("COLNAME").InnerText;
      pkColnm = Utilities.getQuotedNameForObject(pkColnm);
      whereStmnt = whereStmnt + "(" + pkColnm + "= ?) AND ";

      cnt++;
    } // while

    if (whereStmnt != null)
      whereStmnt = whereStmnt.Substring(0, whereStmnt.Length - 4);

    return whereStmnt;
  }
  /////////////////////////////////////////////////////////////////////

  /// <summary>
  /// This is a read/write property.
  /// It holds the select statement for the dataadapter
  /// </summary>
  virtual public string SQLSelectStatement
  {
    get
    { // we are constructing default select statement
      return m_SQLSelectStatement;
    }

    set
    {
      if (value == null)
      {
        value = ConstructTheSQLSelectStatement();
      }

      m_SQLSelectStatement = value;
    }
  }

  /////////////////////////////////////////////////////////////////////

  private SortedList m_pkNodeList;

  /// <summary>
  /// This is a read/write property. It contains the nodes that are those
  /// corresponding to primary keys
  /// </summary>
  virtual protected SortedList PrimaryKeyNodeList
  {
    get
    {
      return m_pkNodeList;
    }

    set
    {
      // lazy evaluation
      if (value == null)
      {
        // Null triggers a rebuild from the current table, which also refills NotNullableNodeList.
        value = GetThePrimarykeyColumns();
      }

      m_pkNodeList = value;
    }
  }
  /////////////////////////////////////////////////////////////////////

  /// <summary>
  /// This is a read/write property. It contains the nodes that are those
  /// corresponding to columns with a not null constraint
  /// </summary>
  virtual protected SortedList NotNullableNodeList
  {
    get
    {
      return m_notNullables;
    }

    set
    {
      m_notNullables = value;
    }
  }

  /////////////////////////////////////////////////////////////////////

  /// <summary>
  /// This is a read/write property.
  /// It holds the insert statement for the dataadapter
  /// </summary>
  virtual protected string SQLInsertStatement
  {
    get
    { // we are constructing default insert statement
      return m_SQLInsertStatement;
    }

    set
    {
      if (value == null)
      {
        value = ConstructTheSQLInsertStatement();
      }

      m_SQLInsertStatement = value;
    }
  }

  /////////////////////////////////////////////////////////////////////

  /// <summary>
  /// This is a read/write property.
  /// It holds the update statement for the dataadapter
  /// </summary>
  virtual protected string SQLUpdateStatement
  {
    get
    {
      return m_SQLUpdateStatement;
    }

    set
    {
      m_SQLUpdateStatement = value;
    }
  }

  /////////////////////////////////////////////////////////////////////

  /// <summary>
  /// This is a read/write property.
  /// It holds the delete statement for the dataadapter
  /// </summary>
  virtual protected string SQLDeleteStatement
  {

    get
    {
      return m_SQLDeleteStatement;
    }

    set
    {
      m_SQLDeleteStatement = value;
    }
  }
  /////////////////////////////////////////////////////////////////////

  /// <summary>
  /// This is a read only property.
  /// It returns the name of the top level node.
  /// </summary>
  /// 
  override public string TopLevelNodeName
  {
    get
    {
      return  IBMDB2CodeGenCore.TABLE_TOP_LEVEL_NODE_NAME;
    }
  }

  /////////////////////////////////////////////////////////////////////



  /////////////////////////////////////////////////////////////////////
  /// <summary>
  /// This function writes the header
  /// </summary>
  virtual protected void WriteTheXMLElementHeader()
  {
    WriteStartElement(TopLevelNodeName);
    WriteElementString("TABNAME",TableName);
  }

  /////////////////////////////////////////////////////////////////////

  /// <summary>
  /// This is a read only property.
  /// It specifies the path to where the object description node
  /// </summary>
  /// 
  override protected string ObjectsXPath
  {
    get
    {
      return CacheElem.DATACONN + "/" + ObjectType.TABLE + "S/" + ObjectType.TABLE;
    }
  }

  /////////////////////////////////////////////////////////////////////
  private void _DoGenerateSimulatedCode(IBMVSCodeBridge vsCodeBridge,
                                  XmlNode objDesc)
  {
    WriteTheXMLElementHeader();

    // Declarations for the Connection &  Common setup for all 4 Commands &
    // Data Adapter

    string comment = GetAComment(
      "CODEGEN_SETUP_VARIABLES", TableName, DBConnectionName, null);
    vsCodeBridge.AddVariableDeclStmnt(SelectCommandVarName,
      "IBM.Data.DB2.DB2Command",
        comment,
        vsCMAccess.vsCMAccessPrivate.ToString());

    vsCodeBridge.AddVariableDeclStmnt(InsertCommandVarName,
      "IBM.Data.DB2.DB2Command", null,
        vsCMAccess.vsCMAccessPrivate.ToString());

    vsCodeBridge.AddVariableDeclStmnt(UpdateCommandVarName,
      "IBM.Data.DB2.DB2Command", null,
      vsCMAccess.vsCMAccessPrivate.ToString());

    vsCodeBridge.AddVariableDeclStmnt(DeleteCommandVarName,
      "IBM.Data.DB2.DB2Command", null,
        vsCMAccess.vsCMAccessPrivate.ToString());

    comment = GetAComment(
      "CODEGEN_DATA_ADATPER_CMND", TableName, DBConnectionName, null);
    vsCodeBridge.AddVariableDeclStmnt(DataAdapterVarName,
        "IBM.Data.DB2.DB2DataAdapter", 
        comment,
        vsCMAccess.vsCMAccessPrivate.ToString());

    // Create the Connection, Commands and the DataAdapter.
    comment = GetAComment("CODEGEN_INITIALIZERS",
      TableName, DBConnectionName, null);

    vsCodeBridge.AddInitializerStatement(
      vsCodeBridge.LocalVarPrefix + SelectCommandVarName,
      "IBM.Data.DB2.DB2Command", comment, null);

    vsCodeBridge.AddInitializerStatement(
      vsCodeBridge.LocalVarPrefix + InsertCommandVarName,
        "IBM.Data.DB2.DB2Command", null, null);

    vsCodeBridge.AddInitializerStatement(
      vsCodeBridge.LocalVarPrefix + UpdateCommandVarName,
      "IBM.Data.DB2.DB2Command", null, null);

    vsCodeBridge.AddInitializerStatement(
      vsCodeBridge.LocalVarPrefix + DeleteCommandVarName,
        "IBM.Data.DB2.DB2Command", null, null);

    vsCodeBridge.AddInitializerStatement(
      vsCodeBridge.LocalVarPrefix + DataAdapterVarName,
        "IBM.Data.DB2.DB2DataAdapter",
        null, null);

    // Setting up the Connection property for the Commands & DataAdapter
    // & setting up the CommandText for the Commands
    comment = "\r\n" + GetAComment(
      "GENCODE_SETTING_UP_SELECT", TableName, DBConnectionName, null);

    string[] cmdTextSelect = { 
      SQLSelectStatement, IBMVSCodeBridge.IBMVSAssignType.EXPRESSION.ToString() };
    string[] cmdConnSelect = 
      { vsCodeBridge.LocalVarPrefix +CodeGenConnectionObj.Name, 
      IBMVSCodeBridge.IBMVSAssignType.VAR_REFERENCE.ToString() };

    vsCodeBridge.AddSetterStatement(vsCodeBridge.LocalVarPrefix + SelectCommandVarName,
      "CommandText", comment, cmdTextSelect,
           IBMVSCodeBridge.IBMVSAssignType.EXPRESSION.ToString());
    
         
      vsCodeBridge.AddSetterStatement(vsCodeBridge.LocalVarPrefix +
      SelectCommandVarName, "Connection",
      null, cmdConnSelect,
           IBMVSCodeBridge.IBMVSAssignType.VAR_REFERENCE.ToString());

    comment = "\r\n" + GetAComment(
      "GENCODE_SETTING_UP_INSERT", TableName, DBConnectionName, null);
    string[] cmdTextInsert = { 
      SQLInsertStatement, IBMVSCodeBridge.IBMVSAssignType.EXPRESSION.ToString() };
    string[] cmdConnInsert = 
      { vsCodeBridge.LocalVarPrefix + CodeGenConnectionObj.Name, 
        IBMVSCodeBridge.IBMVSAssignType.VAR_REFERENCE.ToString() };
    
       
    vsCodeBridge.AddSetterStatement(vsCodeBridge.LocalVarPrefix + InsertCommandVarName,
      "CommandText", comment, 
        cmdTextInsert, IBMVSCodeBridge.IBMVSAssignType.EXPRESSION.ToString());
 
    vsCodeBridge.AddSetterStatement(vsCodeBridge.LocalVarPrefix +
      InsertCommandVarName, "Connection", null,
          cmdConnInsert, IBMVSCodeBridge.IBMVSAssignType.VAR_REFERENCE.ToString());

    comment = "\r\n" + GetAComment(
      "GENCODE_SETTING_UP_UPDATE", TableName, DBConnectionName, null);
    string[] cmdTextUpdate = { 
      SQLUpdateStatement, IBMVSCodeBridge.IBMVSAssignType.EXPRESSION.ToString() };
    string[] cmdConnUpdate = 
      { vsCodeBridge.LocalVarPrefix + CodeGenConnectionObj.Name,
        IBMVSCodeBridge.IBMVSAssignType.VAR_REFERENCE.ToString() };
 
    vsCodeBridge.AddSetterStatement(vsCodeBridge.LocalVarPrefix + UpdateCommandVarName,
      "CommandText", comment,  cmdTextUpdate,
           IBMVSCodeBridge.IBMVSAssignType.EXPRESSION.ToString() );
 
    vsCodeBridge.AddSetterStatement(vsCodeBridge.LocalVarPrefix +
      UpdateCommandVarName, "Connection", null,
          cmdConnUpdate, IBMVSCodeBridge.IBMVSAssignType.VAR_REFERENCE.ToString());

    comment = "\r\n" + GetAComment(
      "GENCODE_SETTING_UP_DELETE", TableName, DBConnectionName, null);
    string[] cmdTextDelete = { 
      SQLDeleteStatement, IBMVSCodeBridge.IBMVSAssignType.EXPRESSION.ToString() };
    string[] cmdConnDelete = 
      { vsCodeBridge.LocalVarPrefix + CodeGenConnectionObj.Name,
        IBMVSCodeBridge.IBMVSAssignType.VAR_REFERENCE.ToString() };

    vsCodeBridge.AddSetterStatement(vsCodeBridge.LocalVarPrefix + DeleteCommandVarName,
      "CommandText", comment, cmdTextDelete,
           IBMVSCodeBridge.IBMVSAssignType.EXPRESSION.ToString());
    
    
    vsCodeBridge.AddSetterStatement(vsCodeBridge.LocalVarPrefix +
      DeleteCommandVarName, "Connection", null,
          cmdConnDelete, IBMVSCodeBridge.IBMVSAssignType.VAR_REFERENCE.ToString());
  }
  /////////////////////////////////////////////////////////////////////

  /// <summary>
  /// Check with the user for their prefernces for using primary keys
  /// </summary>
  protected virtual bool UserOptionForUsingPrimaryKeys
  {
    get
    {
      bool flag;

      // When no saved preference can be read, primary keys are not used.
      if (UserSettingsUtil.getUserPrimaryKeyOption(out flag))
        return flag;

      return false;
    }
  }

  /////////////////////////////////////////////////////////////////////

 /// <summary>
/// This function is exported. It reads the input data/parameters from the
/// objectdescription node to drive the selection of the more specific functions
/// that actually generate the code
/// </summary>
/// <param name="vsCodeBridge">The bridge to the code generator</param>
/// <param name="objDesc">Object Description node</param>
  override public void DoGenerateCode(IBMVSCodeBridge vsCodeBridge, 
                                      XmlNode objDesc)
  {
    string comment=null;
    // initialize the code gen variables
    Initialize(vsCodeBridge, objDesc);

    // querying might be expensive so do it
    // once per run
    XmlNodeList allObjs = m_objDescNode.SelectNodes(ObjectsXPath);

    foreach(XmlNode singleObj in allObjs)
    {
       // set the appropriate node
       m_currentTopLevelNode = singleObj;
       
    
       // initializing the variables
       InternalVarInitializer(vsCodeBridge);

       XmlNodeList columnNodes
         = m_currentTopLevelNode.SelectNodes("COLUMNS/COLUMN");

       // ========================
       // now do the elaborate technique for restricting the update columns

       string updateColStmnt;
       SortedList updateColNodes;

       string whereStmntAll = null;
       // The update statement must be built before the delete statement, because the delete reuses
       // the WHERE text that ConstructTheUpdateStmnt hands back through whereStmntAll.
       updateColStmnt = ConstructTheUpdateStmnt(out updateColNodes,
          out whereStmntAll);
       SQLUpdateStatement = updateColStmnt;

       // finally construct and set the delete statement, using the
       // where clause that was built for the update statement
        string delStmnt = "DELETE FROM " + this.TableName +
         " WHERE " + whereStmntAll ;

      // When the update builder returned early, whereStmntAll is still null, and the concatenation
      // then leaves nothing after " WHERE ".
      SQLDeleteStatement = delStmnt;
      // ========================


      // Create the connection
      if (!LiveObjectCreation)
      {
        _DoGenerateSimulatedCode(vsCodeBridge, objDesc);
      }
      else
      {
        this.DB2SelectCmnd.CommandText = SQLSelectStatement;
        this.DB2InsertCmnd.CommandText = SQLInsertStatement;
        this.DB2UpdateCmnd.CommandText = SQLUpdateStatement;
        this.DB2DeleteCmnd.CommandText = SQLDeleteStatement;
      }

      XmlNode tmpXmlNode;
      // Parameters are added in the order of the placeholders; the comment goes only on the first
      // generated one.
      for (int inx = 0; inx < ChosenInsertedColumns.Count; inx++)
      {
        tmpXmlNode = (XmlNode) ChosenInsertedColumns[inx];
                
        string tmpStr = tmpXmlNode.SelectSingleNode("COLNAME").InnerText.Trim();
        GenAddParamCode(vsCodeBridge,tmpXmlNode, tmpStr,
          InsertCommandVarName,null,null,comment,this.DB2InsertCmnd);
        comment = null;
      }


      for (int inx = 0; inx < updateColNodes.Count; inx++)
      {
        tmpXmlNode = (XmlNode) updateColNodes[inx];
         
        string tmpStr = tmpXmlNode.SelectSingleNode("COLNAME").InnerText.Trim();

        GenAddParamCode(vsCodeBridge,tmpXmlNode, tmpStr,
          UpdateCommandVarName,null,null,comment,this.DB2UpdateCmnd);
        comment = null;
      }
      
      // if asked to restrict the usage to primary key columns
      SortedList primKeyTable;
      // This must agree with the choice made in ConstructTheUpdateStmnt, or the Original_
      // parameters would not match the WHERE placeholders.
      if (UserOptionForUsingPrimaryKeys)
        primKeyTable = PrimaryKeyNodeList;
      else
        primKeyTable = null;

      if (primKeyTable != null && primKeyTable.Count != 0)
      {
        string tmpStr;

        // The keys are looked up as "1", "2"... as PrimaryKeyWhereClause does, so the Original_
        // parameters follow the WHERE placeholders; the SortedList's own order puts "10" before "2".
        for (int keySeq = 1; keySeq <= primKeyTable.Count; keySeq++)
        {
          tmpXmlNode = (XmlNode) primKeyTable[keySeq.ToString()];
          tmpStr = tmpXmlNode.SelectSingleNode("COLNAME").InnerText;

          GenAddParamCode(vsCodeBridge,tmpXmlNode, tmpStr,
            UpdateCommandVarName, "Original_",null,comment,this.DB2UpdateCmnd);
          GenAddParamCode(vsCodeBridge,tmpXmlNode, tmpStr,
            DeleteCommandVarName, "Original_",null,comment,this.DB2DeleteCmnd);
          comment = null;
        } // for
      
    } // if usePrimaryKeys
    else
    {
      // add all the columns
      foreach (XmlNode columnNode in columnNodes)
      {
        string tmp = columnNode.SelectSingleNode("COLNAME").InnerText;

        GenAddParamCode(vsCodeBridge,columnNode, tmp,
          UpdateCommandVarName, "Original_",null,comment,this.DB2UpdateCmnd);
        GenAddParamCode(vsCodeBridge,columnNode, tmp,
          DeleteCommandVarName, "Original_",null,comment,this.DB2DeleteCmnd);

        string nonul = Utilities.GetChildNodeToString(columnNode, "NULLS");

        // A nullable column has a second placeholder in the WHERE clause, so a matching parameter
        // with suffix "1" follows its first one.
        if (nonul != null && nonul.Equals("Y"))
        {
          GenAddParamCode(vsCodeBridge,columnNode, tmp,
            UpdateCommandVarName, "Original_", "1",
            null,this.DB2UpdateCmnd);
          GenAddParamCode(vsCodeBridge,columnNode, tmp,
            DeleteCommandVarName, "Original_", "1",
            null,this.DB2DeleteCmnd);
        }
      } // foreach

    }

    // rest of the stuff goes here
    if (!LiveObjectCreation)
    {
       this.handleDataAdapterRelatedCode(vsCodeBridge,columnNodes);
      
      // finally spew out all the code
      vsCodeBridge.CodeGenerator();
      // This closes the element for the current table opened by WriteTheXMLElementHeader; the
      // element after the loop closes the one opened at the start of the run.
      WriteEndElement();
    } // if not LiveObjectCreation
    else
    {
      int inx = 0,cnt = 0;
      // The array is sized by GetNumberOfColumnMappings; an override that skips columns in
      // OkToCreateColumnMapping must shrink the count too, or null entries remain.
      int tmpCnt = GetNumberOfColumnMappings(columnNodes);
      DataColumnMapping[] tmpDCM = new DataColumnMapping[tmpCnt];
      foreach (XmlNode columnNode in columnNodes)
      {
        string tmp = columnNode.SelectSingleNode("COLNAME").InnerText;

        if (OkToCreateColumnMapping(columnNode,tmp))
          tmpDCM[cnt++] = new DataColumnMapping(tmp, tmp);
      }

      string tmpN = Utilities.GetChildNodeToString(
           m_currentTopLevelNode,"TABNAME").Trim();

      // Source table "Table" is the default name a data adapter uses when filling, mapped here to
      // the bare TABNAME.
      DB2DataAdapterCmnd.TableMappings.AddRange(
        new System.Data.Common.DataTableMapping[] {
        new System.Data.Common.DataTableMapping("Table", tmpN, tmpDCM)});


      TakeCareOfTheComponentTray(vsCodeBridge);


    }// else live object creation 




    } // while(..)


    WriteEndElement();

  } // DoGenerateCode


  /////////////////////////////////////////////////////////////////////



  /// <summary>
  /// This is used to populate the component tray w/ the right objects
  /// </summary>
  /// <param name="vsCodeBridge">The VS.NET bridge</param>
  
  private
  void handleDataAdapterRelatedCode(IBMVSCodeBridge vsCodeBridge,
                                    XmlNodeList columnNodes)
  {
    // rest of the stuff goes here
        // first wrap the DataColumnMappings
    XmlNode []tmpCreateNodes = new XmlNode[GetNumberOfColumnMappings(columnNodes)];
    // These two entries are reused for every mapping; the first is the source and the second the
    // data set column, both the column name.
    XmlNode [] tmpParams = new XmlNode[2];

    int cnt = 0;
    string tmp;

    foreach (XmlNode columnNode in columnNodes)
    {
      tmp = columnNode.SelectSingleNode("COLNAME").InnerText;

      if (OkToCreateColumnMapping(columnNode,tmp))
      {
        tmpParams[0] = vsCodeBridge.CreateASimpleParameterNode(tmp,
          IBMVSCodeBridge.EXP_STR_CODE_TYPE,null);
        tmpParams[1] = vsCodeBridge.CreateASimpleParameterNode(tmp,
          IBMVSCodeBridge.EXP_STR_CODE_TYPE,null);
        tmpCreateNodes[cnt++] =
          vsCodeBridge.CreateAnInitilizerParamNode(
          "System.Data.Common.DataColumnMapping",null,tmpParams,null);
      }
    }

    // 2
    // nest them: the first puts the tmpCreateNodes into an array
    XmlNode tmpCreateNode = vsCodeBridge.CreateAnInitilizerParamNode(
      "System.Data.Common.DataColumnMapping",
      null, tmpCreateNodes, null, true);

    // 3
    string tmpN = Utilities.GetChildNodeToString(
         m_currentTopLevelNode,"TABNAME").Trim();

    XmlNode [] tmpParams1 =
     { vsCodeBridge.CreateASimpleParameterNode("Table",
      IBMVSCodeBridge.EXP_STR_CODE_TYPE,null),
    vsCodeBridge.CreateASimpleParameterNode(tmpN,
    IBMVSCodeBridge.EXP_STR_CODE_TYPE,null),tmpCreateNode };

    XmlNode tmpCreateNode1 = vsCodeBridge.CreateAnInitilizerParamNode(
      "System.Data.Common.DataTableMapping",null, tmpParams1,null, false);

    XmlNode tmpCreateNode2 = vsCodeBridge.CreateAnInitilizerParamNode(
      "System.Data.Common.DataTableMapping",null, new XmlNode[] {tmpCreateNode1},
      null,true);
    XmlNode [] tmpParams2 = {tmpCreateNode2};
    vsCodeBridge.AddFuncCallStmnt(vsCodeBridge.LocalVarPrefix +
      DataAdapterVarName,      vsCodeBridge.GetterName("TableMappings") +
      ".AddRange",null, tmpParams2);

    // the cmnds
    SetUpTheDataAdapter(vsCodeBridge,SelectCommandVarName,
      "SelectCommand");

    SetUpTheDataAdapter(vsCodeBridge,InsertCommandVarName,
      "InsertCommand");

    SetUpTheDataAdapter(vsCodeBridge,UpdateCommandVarName,
      "UpdateCommand");

    SetUpTheDataAdapter(vsCodeBridge,DeleteCommandVarName,
      "DeleteCommand");
  }
  /////////////////////////////////////////////////////////////////////

  /// <summary>
  /// Used to gen the code that helps construct the component tray
  /// </summary>
  /// <param name="vsCodeBridge"></param>
  override public void TakeCareOfTheComponentTray(IBMVSCodeBridge vsCodeBridge)
  {
    if (!LiveObjectCreation)
      return;

    // first setup the Dataadapter
    DB2Connection dConn = AddTheConnectionToTheComponentTray(vsCodeBridge);

    // Need this for essentially making the dataadapter work
    vsCodeBridge.AddService(typeof(IBM.Data.DB2.DB2DataAdapter), 
      this.DB2DataAdapterCmnd);

      try
      {
          vsCodeBridge.AddToTheComponentTray(DB2DataAdapterCmnd,
              DEFAULT_DATAADAPTER_VAR_NAME);

          // The commands get the tray's connection before they are placed on the tray.
          this.DB2SelectCmnd.Connection = dConn;
          this.DB2InsertCmnd.Connection = dConn;
          this.DB2UpdateCmnd.Connection = dConn;
          this.DB2DeleteCmnd.Connection = dConn;

          vsCodeBridge.AddToTheComponentTray(this.DB2SelectCmnd,
              DEFAULT_SELECT_VAR_NAME);
          vsCodeBridge.AddToTheComponentTray(this.DB2InsertCmnd,
              DEFAULT_INSERT_VAR_NAME);
          vsCodeBridge.AddToTheComponentTray(this.DB2UpdateCmnd,
              DEFAULT_UPDATE_VAR_NAME);
          vsCodeBridge.AddToTheComponentTray(this.DB2DeleteCmnd,
              DEFAULT_DELETE_VAR_NAME);
      }
      finally
      {
          vsCodeBridge.RemoveService(typeof(IBM.Data.DB2.DB2DataAdapter));
      }

    // return the created objects to the main manager
    ReportBackToTheManager(DB2DataAdapterCmnd,
      DEFAULT_DATAADAPTER_VAR_NAME);


  }
  /////////////////////////////////////////////////////////////////////
  /// <summary>
  /// This is used to get the number of dataadapter columnmappings
  /// used in the ADO NET/OLE DB code gen.
  /// Normally we will just return the number of columns
  /// </summary>
  /// <returns></returns>
  virtual protected int GetNumberOfColumnMappings(XmlNodeList columnNodes)
  {
    return columnNodes.Count;
  }
  /////////////////////////////////////////////////////////////////////
  /// <summary>
  /// Used by the above to check if we want to let a column mapping
  /// in or out
  /// </summary>
  /// <param name="colnm"></param>
  /// <returns></returns>
  virtual protected bool OkToCreateColumnMapping(XmlNode colnm, string nm)
  {
    return true;
  }
  /////////////////////////////////////////////////////////////////////

  /// <param name="vsCodeBridge"></param>
    virtual protected void SetUpTheDataAdapter(IBMVSCodeBridge vsCodeBridge,
          string localVarName, string daMethodName)
    {
        string[] tmp =
            {
                vsCodeBridge.LocalVarPrefix + localVarName ,
                    IBMVSCodeBridge.IBMVSAssignType.VAR_REFERENCE.ToString()
            };

        vsCodeBridge.AddSetterStatement(
            vsCodeBridge.LocalVarPrefix +
            DataAdapterVarName, daMethodName, null, tmp,
                IBMVSCodeBridge.IBMVSAssignType.VAR_REFERENCE.ToString());
    }

    /////////////////////////////////////////////////////////////////////

    public override string NodeBlockCodeGen
    {
        get
        {
            return TABLES_BLOCK;
        }
    }
} // class

} // namespace
