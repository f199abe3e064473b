/*
 * Provides a Windows Forms control for picking, creating, editing and testing DB2 data
 * connections, each held as a DATACONN XML element. Connection names fill a drop-down list and
 * map, through two sorted lists, to a working node and a pristine clone that Reset copies from.
 * Choosing a name first writes the edited fields back into the previous node with Apply, then
 * loads the chosen node's attributes into the alias, user and password controls. An add-in object
 * reached by reflection supplies both the stored connections and new ones, and the DB2 enumerator
 * supplies local database aliases. Properties and the text-change handlers keep fields and
 * controls in step, and each load recomposes a connection string that is pushed into the owned
 * DB2Connection when it differs.
 */
namespace IBM.Data.Tools.db2vcmui.gui
{
  using System;
  using System.Collections;
  using System.Drawing;
  using System.Diagnostics;                           // Debug
  using System.Windows.Forms;                         // HelpProvider
  using System.Xml;                                   // XmlDocument

  using IBM.Data.DB2;                                 // DB2Connection, DB2enumerator, CNLS
  using IBM.Data.Tools.db2vutlx;
  using IBM.Data.Tools.db2vcxml;
  using IBM.Data.Tools.db2vcmui.gui;
  using IBM.Data.Tools.db2vcmui.nongui.utilities;

  /// <summary>
  /// User control holding one DB2Connection and the in-memory set of DATACONN nodes the user can
  /// switch between; the attribute fixes the GUID the class exposes to COM.
  /// </summary>
  [System.Runtime.InteropServices.GuidAttribute("72F392B6-005E-4583-B54A-D09CD814411C")]
  public class DB2ConStringEditorWidget : System.Windows.Forms.UserControl
  {
    /// <summary>
    /// Signature for handlers told about a connection added through the new-connection button; node
    /// is the DATACONN element just loaded.
    /// </summary>
    public delegate void OnConnectionAddEvent(object sender, XmlNode node);
    public delegate void OnDBAliasConnChangedEvent(object sender, string dbAlias);

    /// <summary>
    /// Raised after the add-in returns a new connection and it has been loaded and selected.
    /// </summary>
    public event OnConnectionAddEvent OnNewConnectionAdd;
    /// <summary>
    /// Raised on every text change of the alias box with the alias then held, including changes
    /// made through the DBAlias setter.
    /// </summary>
    public event OnDBAliasConnChangedEvent OnDBAliasConnChanged;

    /// <summary>
    /// Pixels that adjustTheYLocation moves a control upward.
    /// </summary>
    private const int UP_OFFSET = 32;
    private static String HTML_FILE_NAME = "ibmdevtsk-SpecifyingDataConnection.htm";
    private static String F1_KEY_WORD = "vs.ibmdb.connectionstringeditor";

    private DB2Connection m_db2Connection;

    private System.Windows.Forms.HelpProvider helpProvider1;
    private XmlNode m_selectedConnXML;
    /// <summary>
    /// Working DATACONN nodes keyed by trimmed DBCONNNAME; Apply edits these in place.
    /// </summary>
    private SortedList m_connectionXMLList;
    /// <summary>
    /// Clones of each node as first added, under the same keys; Reset copies from here and never
    /// edits these.
    /// </summary>
    private SortedList m_connectionXMLListOriginal;

    private String m_connectionString;
    private String m_userID;
    private String m_password;
    private String m_dbAlias;
    private String m_dbVersion;
    private String m_dbPlatform;
    private String m_connectionName;
    private String m_defaultOwner;
    /// <summary>
    /// Raw DATACONN XML last given to ConnectionStringXML, also used as the fallback connection
    /// list when the add-in yields nothing.
    /// </summary>
    private String m_connectionStringXML;
    private System.Windows.Forms.Button NewConBtn;
    private System.Windows.Forms.ComboBox ConnectionComboBox;
    private System.Windows.Forms.Label m_conComboBoxLabel;
    private System.Windows.Forms.Label labelDatabaseAlias;
    private System.Windows.Forms.Label labelUserID;
    private System.Windows.Forms.Button BUTTON_TEST_CONN;
    private System.Windows.Forms.Label labelPassword;
    private System.Windows.Forms.TextBox UserIDField;
    private System.Windows.Forms.TextBox PasswordField;
    private System.Windows.Forms.ComboBox DBAliasField;
    private System.Windows.Forms.GroupBox groupBox1;

    /// <summary>
    /// Owning editor form; when set, it is notified after each user-driven connection change.
    /// </summary>
    public DB2ConnPropEditorForm m_editorForm = null;

    /// <summary> 
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.Container components = null;
    /// <summary>
    /// Set while ConnectionStringXML selects a name, so the combo's change handler skips Apply and
    /// the reload.
    /// </summary>
    private bool m_ignoreSelectedIndexChangedProperty;

    public DB2ConStringEditorWidget()
    {
      // Null becomes a fresh, empty DB2Connection in the DB2ConnectionInstance setter.
      internalInitialization( null );
    }
    
    public DB2ConStringEditorWidget( DB2Connection conn )
    {
      internalInitialization( conn );
    }

    private void internalInitialization( DB2Connection conn )
    {
      // This call is required by the Windows.Forms Designer.
      InitializeComponent();

      _CNLS.SetControlsImeModeProperty( this );

      // The lists must exist before DB2ConnectionInstance is assigned, because its setter can
      // parse the connection and add a node to them.
      m_ignoreSelectedIndexChangedProperty = false;
      m_connectionXMLList = new SortedList();
      m_connectionXMLListOriginal = new SortedList();
      CurrentConnectionXMLNode = null;
      DB2ConnectionInstance = conn;

      putUpAllTheLabels();

      // Aliases from the DB2 enumerator are loaded before the stored connections, which add any
      // aliases of their own.
      GetDB2EnumeratorInstances();

      // Clears only the combo's items, then fills it from the add-in's list, or from the one
      // connection already loaded when the add-in gives nothing.
      populateTheConnectionComboBox( AllConnectionStrings, true );

      // Register the help file.
      helpProvider1 = new HelpProvider();
      _CNLS.RegisterDynamicHelp( helpProvider1, this, HTML_FILE_NAME, F1_KEY_WORD );
    }

    public DB2Connection DB2ConnectionInstance
    {
      get
      {
        return m_db2Connection;
      }
      set
      {
        // Null is replaced with an empty connection, whose blank string makes the parser fail and
        // clears all fields.
        if ( value == null )
          value = new DB2Connection();
        // Assigned before the fields are loaded, because loading writes the composed string back
        // into this object through ConnectionString.
        m_db2Connection = value;
        initFieldsFromDB2ConInstanceObject();
      }
    }

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      if( disposing )
      {
        if(components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose( disposing );
    }

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.NewConBtn = new System.Windows.Forms.Button();
      this.ConnectionComboBox = new System.Windows.Forms.ComboBox();
      this.m_conComboBoxLabel = new System.Windows.Forms.Label();
      this.labelDatabaseAlias = new System.Windows.Forms.Label();
      this.labelUserID = new System.Windows.Forms.Label();
      this.UserIDField = new System.Windows.Forms.TextBox();
      this.BUTTON_TEST_CONN = new System.Windows.Forms.Button();
      this.labelPassword = new System.Windows.Forms.Label();
      this.PasswordField = new System.Windows.Forms.TextBox();
      this.DBAliasField = new System.Windows.Forms.ComboBox();
      this.groupBox1 = new System.Windows.Forms.GroupBox();
      this.SuspendLayout();
      // 
      // NewConBtn
      // 
      this.NewConBtn.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.NewConBtn.Location = new System.Drawing.Point(464, 24);
      this.NewConBtn.Name = "NewConBtn";
      this.NewConBtn.Size = new System.Drawing.Size(136, 24);
      this.NewConBtn.TabIndex = 6;
      this.NewConBtn.Text = "button1";
      this.NewConBtn.Click += new System.EventHandler(this.NewConBtn_Click);
      // 
      // ConnectionComboBox
      // 
      this.ConnectionComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.ConnectionComboBox.ItemHeight = 16;
      this.ConnectionComboBox.Location = new System.Drawing.Point(8, 24);
      this.ConnectionComboBox.Name = "ConnectionComboBox";
      this.ConnectionComboBox.Size = new System.Drawing.Size(448, 24);
      this.ConnectionComboBox.TabIndex = 0;
      this.ConnectionComboBox.SelectedIndexChanged += new System.EventHandler(this.ConnectionComboBox_SelectedIndexChanged);
      // 
      // m_conComboBoxLabel
      // 
      this.m_conComboBoxLabel.AutoSize = true;
      this.m_conComboBoxLabel.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.m_conComboBoxLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.m_conComboBoxLabel.Location = new System.Drawing.Point(8, 8);
      this.m_conComboBoxLabel.Name = "m_conComboBoxLabel";
      this.m_conComboBoxLabel.Size = new System.Drawing.Size(0, 15);
      this.m_conComboBoxLabel.TabIndex = 5;
      // 
      // labelDatabaseAlias
      // 
      this.labelDatabaseAlias.Location = new System.Drawing.Point(8, 72);
      this.labelDatabaseAlias.Name = "labelDatabaseAlias";
      this.labelDatabaseAlias.Size = new System.Drawing.Size(192, 16);
      this.labelDatabaseAlias.TabIndex = 8;
      this.labelDatabaseAlias.Text = "lbldbAlias";
      // 
      // labelUserID
      // 
      this.labelUserID.Location = new System.Drawing.Point(8, 120);
      this.labelUserID.Name = "labelUserID";
      this.labelUserID.Size = new System.Drawing.Size(200, 16);
      this.labelUserID.TabIndex = 10;
      this.labelUserID.Text = "lbluserID";
      // 
      // UserIDField
      // 
      this.UserIDField.Location = new System.Drawing.Point(8, 136);
      this.UserIDField.Name = "UserIDField";
      this.UserIDField.Size = new System.Drawing.Size(208, 22);
      this.UserIDField.TabIndex = 3;
      this.UserIDField.Text = "";
      this.UserIDField.TextChanged += new System.EventHandler(this.UserIDField_TextChanged);
      // 
      // BUTTON_TEST_CONN
      // 
      this.BUTTON_TEST_CONN.Location = new System.Drawing.Point(464, 136);
      this.BUTTON_TEST_CONN.Name = "BUTTON_TEST_CONN";
      this.BUTTON_TEST_CONN.Size = new System.Drawing.Size(136, 24);
      this.BUTTON_TEST_CONN.TabIndex = 5;
      this.BUTTON_TEST_CONN.Click += new System.EventHandler(this.BUTTON_TEST_CONN_Click);
      // 
      // labelPassword
      // 
      this.labelPassword.Location = new System.Drawing.Point(224, 120);
      this.labelPassword.Name = "labelPassword";
      this.labelPassword.Size = new System.Drawing.Size(200, 16);
      this.labelPassword.TabIndex = 13;
      this.labelPassword.Text = "lpassword";
      // 
      // PasswordField
      // 
      this.PasswordField.Location = new System.Drawing.Point(224, 136);
      this.PasswordField.Name = "PasswordField";
      this.PasswordField.PasswordChar = '*';
      this.PasswordField.Size = new System.Drawing.Size(232, 22);
      this.PasswordField.TabIndex = 4;
      this.PasswordField.Text = "";
      this.PasswordField.TextChanged += new System.EventHandler(this.PasswordField_TextChanged);
      // 
      // DBAliasField
      // 
      this.DBAliasField.Location = new System.Drawing.Point(8, 88);
      this.DBAliasField.Name = "DBAliasField";
      this.DBAliasField.Size = new System.Drawing.Size(448, 24);
      this.DBAliasField.Sorted = true;
      this.DBAliasField.TabIndex = 2;
      this.DBAliasField.TextChanged += new System.EventHandler(this.DBAliasField_TextChanged);
      // 
      // groupBox1
      // 
      this.groupBox1.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.groupBox1.Location = new System.Drawing.Point(8, 56);
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.Size = new System.Drawing.Size(592, 8);
      this.groupBox1.TabIndex = 14;
      this.groupBox1.TabStop = false;
      // 
      // DB2ConStringEditorWidget
      // 
      this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                   this.groupBox1,
                                                                   this.DBAliasField,
                                                                   this.BUTTON_TEST_CONN,
                                                                   this.labelPassword,
                                                                   this.PasswordField,
                                                                   this.UserIDField,
                                                                   this.labelUserID,
                                                                   this.labelDatabaseAlias,
                                                                   this.NewConBtn,
                                                                   this.ConnectionComboBox,
                                                                   this.m_conComboBoxLabel});
      this.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.Name = "DB2ConStringEditorWidget";
      this.Size = new System.Drawing.Size(600, 160);
      this.ResumeLayout(false);
    }

    /// <summary>
    /// Asks the add-in for one new connection, loads it through ConnectionStringXML, which
    /// registers and selects it, and then tells subscribers.
    /// </summary>
    private void NewConBtn_Click(object sender, System.EventArgs e)
    {
      String connectionStr = null;

      // The add-in is expected to return XML for one DATACONN. A missing add-in, a null
      // result or an empty result ends the action silently.
      Object classInstance = nongui.AddinHelper.GetAddinObject();
      if ( classInstance == null )
        return;

      /* Invoke the method of the same name */
      Object result = classInstance.GetType().InvokeMember ("addConnection",
                                                            System.Reflection.BindingFlags.InvokeMethod,
                                                            null,
                                                            classInstance,
                                                            null);
      if ( result == null )
        return;
 
      connectionStr = result.ToString();
      if ( ( connectionStr == null ) || ( connectionStr.Length == 0 ) )
        return;

      ConnectionStringXML = connectionStr;
      // If the returned XML has no root DATACONN element, ConnectionStringXML returns early and
      // this passes the node that was current before.
      if ( OnNewConnectionAdd != null )
        OnNewConnectionAdd( this, CurrentConnectionXMLNode );
    }

    /// <summary>
    /// Walks the enumerator's linked result list from pFirst through pNext, adding each non-blank,
    /// trimmed database name not already present; the alias box keeps them sorted.
    /// </summary>
    public void GetDB2EnumeratorInstances()
    {
      String curDataBaseName = null;

      DB2Enumerator.DB2EnumResults enumResults = DB2Enumerator.Enumerate();
      for ( DB2Enumerator.DB2EnumResult enumResult = enumResults.pFirst ; enumResult != null;
            enumResult = enumResult.pNext )
      {
          curDataBaseName = enumResult.szDatabase;
          if( ( curDataBaseName != null ) && ( curDataBaseName.Trim().Length != 0 ) )
          {
            if ( ! DBAliasField.Items.Contains( curDataBaseName.Trim() ) )
              DBAliasField.Items.Add( curDataBaseName.Trim() );
          }
      }
      // Releases the enumeration once the walk is done.
      DB2Enumerator.CloseEnum( enumResults );
    }

    /// <summary>
    /// Returns the add-in's trimmed getAllConnections result, or null when the add-in is missing or
    /// answers null or an empty string.
    /// </summary>
    private String getListOfAllExistingConnections()
    {
      String strConn = null;

      Object classInstance = nongui.AddinHelper.GetAddinObject();
      if ( classInstance == null )
        return null;

      /* Invoke the method of the same name */
      Object result = classInstance.GetType().InvokeMember ("getAllConnections",
                                                            System.Reflection.BindingFlags.InvokeMethod,
                                                            null,
                                                            classInstance,
                                                            null);
      // The length test is made before trimming, so a result of only spaces comes back as an empty
      // string rather than null.
      if ( ( result == null ) || ( result.ToString().Length == 0 ) )
        return null;

      strConn = result.ToString().Trim();

      return strConn;
    }

    /// <summary>
    /// With clear false, new names are only added to those already shown; a null document leaves
    /// the combo as it is after the optional clear, and LoadXml throws on malformed XML.
    /// </summary>
    private void populateTheConnectionComboBox( String conXML, bool clear )
    {
      if ( clear )
        ConnectionComboBox.Items.Clear();

      if ( conXML == null )
        return;

      XmlDocument xDoc = new XmlDocument();
      xDoc.LoadXml( conXML );
      
      // Only DATACONN children of the root (the explorer's CACHE, or DATACONNECTIONS) are read.
      XmlNodeList xDataConNodes = xDoc.SelectNodes( "/*/" + CacheElem.DATACONN.ToString() );
      foreach ( XmlNode node in xDataConNodes )
        _addToTheConnectionList( node );
    }

    /// <summary>
    /// Registers a node under its trimmed DBCONNNAME and returns true, or returns false without
    /// change when the name is blank or already shown in the combo.
    /// </summary>
    private bool _addToTheConnectionList( XmlNode conNode )
    {
      String conName = Utilities.GetXmlAttribute( conNode, ".", "DBCONNNAME" );
      if ( ( conName == null ) || ( conName.Trim().Length == 0 ) )
        return false;
 
      conName = conName.Trim();

      if ( ! ConnectionComboBox.Items.Contains( conName ) )
      {
        ConnectionComboBox.Items.Add( conName );
        // The live node goes in the working list and a clone in the original list, so Apply's
        // edits to the live node leave the clone untouched for Reset.
        m_connectionXMLList.Add( conName, conNode );
        m_connectionXMLListOriginal.Add( conName, conNode.Clone() );

        // Update the DB alias list.
        String dbAlias = Utilities.GetXmlAttribute( conNode, ".", CacheElem.DBALIAS.ToString() );
        // The node's alias is offered in the alias box too, unless blank or already present.
        if ( ( dbAlias != null ) && ( dbAlias.Trim().Length != 0 ) &&
             ( ! DBAliasField.Items.Contains( dbAlias.Trim() ) ) )
        {
          DBAliasField.Items.Add( dbAlias.Trim() );
        }
 
        return true;
      }
      else 
        return false;
    }

    // Public APIs
    public String ConnectionString
    {
      get
      {
        return m_connectionString;
      }
      set
      {
        // A null value recomposes the string from the current alias, user and password.
        if ( value == null )
          value = ComposeTheConnectionString();
        m_connectionString = value;
        // The string goes into the DB2Connection only when it differs; any exception is only
        // written to debug output, and the stored value is kept anyway.
        try
        {
          if ( ( m_db2Connection.ConnectionString == null ) ||
               ( ! m_db2Connection.ConnectionString.Equals( m_connectionString ) ) ) 
          {
            m_db2Connection.ConnectionString = value;
          }
        }
        catch( Exception exc )
        {
          Debug.WriteLine( exc.Message );
        }
      }
    }
 
    public String DefaultOwner
    {
      get
      {
        return m_defaultOwner;
      }
      set
      {
        if ( value == null )
          value = "";
        m_defaultOwner = value;
      }
    }

    public String DBAlias
    {
      get
      {
        return m_dbAlias;
      }
      set
      {
        if ( value == null )
          value = "";
        m_dbAlias = value;
        // An empty alias clears the box's selection; any other value is written to the box, and a
        // resulting text change reaches the box's handler, which finds the values equal and only
        // raises OnDBAliasConnChanged.
        if ( value == "" )
          DBAliasField.SelectedIndex = -1;
        else
          DBAliasField.Text = value;
      }
    }

    public String DBVersion
    {
      get
      {
        return m_dbVersion;
      }
      set
      {
        if ( value == null )
          value = "";
        m_dbVersion = value;
      }
    }

    public String Platform
    {
      get
      {
        return m_dbPlatform;
      }
      set
      {
        if ( value == null )
          value = "";
        m_dbPlatform = value;
      }
    }
 
    /// <summary>
    /// Null becomes an empty string and the value is mirrored into the masked field; the field's
    /// change handler then sees equal text and writes nothing back.
    /// </summary>
    public String Passwsord
    {
      get
      {
        return m_password;
      }
      set
      {
        if ( value == null )
          value = "";
        m_password = value;
        PasswordField.Text = value;
      }
    }

    /// <summary>
    /// Same mirroring as Passwsord, for the user ID box.
    /// </summary>
    public String UserID
    {
      get
      {
        return m_userID;
      }
      set
      {
        if ( value == null )
          value = "";
        m_userID = value;
        UserIDField.Text = value;
      }
    }
 
    public XmlNode CurrentConnectionXMLNode
    {
      get
      {
        return m_selectedConnXML;
      }
      set
      {
        m_selectedConnXML = value;
      }
    }
    
    public String ConnectionName
    {
      get
      {
        return m_connectionName;
      }
      set
      {
        m_connectionName = value;  
      }
    }
 
    /// <summary>
    /// Reads or selects the combo by its text; null or blank values are ignored.
    /// </summary>
    public String ChosenConnection
    {
      get
      {
        return ConnectionComboBox.Text;
      }
      set
      {
        if ( ( value == null ) || ( value.Trim().Length == 0 ) )
          return;
        ConnectionComboBox.Text = value;
      }
    }

    /// <summary>
    /// The getter falls back to wrapping the last single DATACONN XML in a DATACONNECTIONS root,
    /// which yields an empty list when none was loaded.
    /// </summary>
    public String AllConnectionStrings
    {
      get
      {
        // Get a list of all connections stored in the cache.
        String allConStrs = getListOfAllExistingConnections();
        if ( allConStrs != null )
          return allConStrs;
        else
          return "<DATACONNECTIONS>" +
                  m_connectionStringXML +
                 "</DATACONNECTIONS>";
      }
      set
      {
        // Setting merges further connections without clearing the combo.
        if ( value != null )
          populateTheConnectionComboBox( value, false );
      }
    }
  
    /// <summary>
    /// Setting loads a single DATACONN document, reconciles its name with the listed entries,
    /// registers it, loads its fields and shows its name in the combo.
    /// </summary>
    public String ConnectionStringXML
    {
      get
      {
        return m_connectionStringXML;
      }
      set
      {
        // The raw string is stored before parsing, even when the root turns out not to be
        // DATACONN.
        m_connectionStringXML = value;
        if ( value != null )
        {
          //Load the Connection XML string into an XML Document
          XmlDocument xDoc = new XmlDocument();
          xDoc.LoadXml( value );
          
          // Only a root element named DATACONN matches; any other root ends the load here.
          XmlNode dataConnectionNode = xDoc.SelectSingleNode( "/" + CacheElem.DATACONN.ToString() );
          if( dataConnectionNode == null )
            return;

          String conName = Utilities.GetXmlAttribute( dataConnectionNode, ".", "DBCONNNAME" );
          String dbAlias = Utilities.GetXmlAttribute( dataConnectionNode, ".", CacheElem.DBALIAS.ToString() );
          String tmpconName = Utilities.GetXmlAttribute( dataConnectionNode, ".", CacheElem.USERID.ToString() );
          String generatedConName;
          // The generated name is "alias.user" when a user ID is present, or the alias alone when
          // it is not. It falls back to DBCONNNAME when the alias is null. For example, alias
          // SAMPLE and user db2admin give "SAMPLE.db2admin".
          if ( ( tmpconName != null ) && ( tmpconName.Trim().Length != 0 ) )
          {
            if ( dbAlias != null )
              generatedConName = dbAlias + "." + tmpconName;
            else
              generatedConName = conName;
          }
          else if ( dbAlias != null )
            generatedConName = dbAlias;
          else
            generatedConName = conName;
            
          // A blank name takes the generated one. A name differing case-insensitively that is
          // already in the combo is renamed to the generated one; one not yet listed is kept and
          // shown. For example, DBCONNNAME MyConn with alias SAMPLE and user db2admin becomes
          // SAMPLE.db2admin only if MyConn is already listed.
          if ( ( conName == null ) || ( conName.Trim().Length == 0 ) )
            Utilities.SetXmlAttribute( dataConnectionNode, ".", "DBCONNNAME", generatedConName );
          else if ( ! conName.ToUpper().Equals( generatedConName.ToUpper() ) )
          {
            if ( ( ConnectionComboBox.Items.Count != 0 ) && ( ConnectionComboBox.Items.Contains( conName ) ) )
              Utilities.SetXmlAttribute( dataConnectionNode, ".", "DBCONNNAME", generatedConName );
            else
              generatedConName = conName;
          }

          // When the final name is already listed this adds nothing, yet the next line still loads
          // the fields from the new node.
          _addToTheConnectionList( dataConnectionNode );
          _setTheConProperties( dataConnectionNode );

          // Without the flag, changing the selection would run Apply and reload the fields from
          // the stored list.
          m_ignoreSelectedIndexChangedProperty = true;
          ConnectionComboBox.Text = generatedConName;
          m_ignoreSelectedIndexChangedProperty = false;
        }
      }
    }

    /// <summary>
    /// Builds a self-closing DATACONN element from the current properties; SecurityElement.Escape
    /// turns quotes, ampersands and angle brackets into entities so each value stays inside its
    /// attribute.
    /// </summary>
    public String ComposeTheConXMLString()
    {
      String str = "<" + CacheElem.DATACONN.ToString() +
                   " " + CacheElem.DBALIAS.ToString() + "=\"" + System.Security.SecurityElement.Escape( DBAlias ) + "\"" +
                   " DBCONNNAME=\"" + System.Security.SecurityElement.Escape( ConnectionName ) + "\"" +
                   " " + CacheElem.USERID.ToString() + "=\"" + System.Security.SecurityElement.Escape( UserID ) + "\"" +
                   " " + CacheElem.PASSWORD.ToString() + "=\"" + System.Security.SecurityElement.Escape( Passwsord ) + "\"" +
                   " " + CacheElem.CONNECTIONSTRING.ToString() + "=\"" + System.Security.SecurityElement.Escape( ComposeTheConnectionString() ) + "\"" +
                   " " + CacheElem.DBPLATFORM.ToString() + "=\"" + System.Security.SecurityElement.Escape( Platform ) + "\"" +
                   " " + CacheElem.DBVERSION.ToString() + "=\"" + System.Security.SecurityElement.Escape( DBVersion ) + "\"/>";
      return str;
    }

    /// <summary>
    /// Looks up the combo's text in the working list and loads that node's fields; ConnectionName
    /// takes the combo text first because the lookup uses it.
    /// </summary>
    private void ProcessSelectedText()
    {
      ConnectionName = ConnectionComboBox.Text;
      XmlNode node;
      try
      {
        // SortedList's indexer gives null for an absent key and throws for a null key; a throw is
        // shown to the user and leaves the fields as they were.
        node = (XmlNode) m_connectionXMLList[ConnectionName];
      }
      catch( Exception exc )
      {
        MessageBox.Show( exc.Message );
        return;
      }

      _setTheConProperties( node );
    }

    /// <summary>
    /// Makes the node current and copies its attributes through the property setters, so null
    /// attributes become empty strings and the boxes show the values; the connection string is
    /// recomposed last, after the values it is built from.
    /// </summary>
    private void _setTheConProperties( XmlNode node )
    {
      CurrentConnectionXMLNode = node;
      ConnectionName    = Utilities.GetXmlAttribute( node, ".", "DBCONNNAME" );
      DBAlias           = Utilities.GetXmlAttribute( node, ".", CacheElem.DBALIAS.ToString() );
      UserID            = Utilities.GetXmlAttribute( node, ".", CacheElem.USERID.ToString() );
      Passwsord         = Utilities.GetXmlAttribute( node, ".", CacheElem.PASSWORD.ToString() );
      DBVersion         = Utilities.GetXmlAttribute( node, ".", CacheElem.DBVERSION.ToString() );
      Platform          = Utilities.GetXmlAttribute( node, ".", CacheElem.DBPLATFORM.ToString() );
      DefaultOwner      = Utilities.GetXmlAttribute( node, ".", CacheElem.OWNER.ToString() );
      // We don't want to save for now.
      ConnectionString  = null;
    }

    /// <summary>
    /// For example, alias SAMPLE, user db2admin and password pw give database=SAMPLE;user
    /// Id=db2admin;password=pw;persist security info=true.
    /// </summary>
    public String ComposeTheConnectionString()
    {
      String str = "database=" + DBAlias +
                   ";user Id=" + UserID +
                   ";password=" + Passwsord +
                   ";persist security info=true";
      return str;
    }

    /// <summary>
    /// Fills alias, user and password from the DB2Connection's string and returns true; returns
    /// false, changing nothing, when the connection or its string is missing or blank or no alias
    /// is found.
    /// </summary>
    private bool connectionStringParser()
    {
      DB2Connection db2Conn = DB2ConnectionInstance;
      if ( db2Conn == null )
        return false;
      String connStr = db2Conn.ConnectionString;
      if ( ( connStr == null ) || ( connStr.Trim().Length == 0 ) )
        return false;

      String dbAlias, userID, password;
      Utilities.ParseTheConnectionString( connStr, out dbAlias, out userID, out password );

      if ( ( dbAlias == null ) || ( dbAlias.Trim().Length == 0 ) )
        return false;

      DBAlias = dbAlias;
      UserID = userID;
      Passwsord = password;

      return true;
    }

    /// <summary>
    /// On a parsable connection, builds its DATACONN XML and loads it as a connection entry;
    /// otherwise clears the fields and the combo's selection.
    /// </summary>
    private void initFieldsFromDB2ConInstanceObject()
    {
      if ( connectionStringParser() )
      {
        // A null name makes ComposeTheConXMLString emit an empty DBCONNNAME.
        // ConnectionStringXML then assigns the generated name.
        ConnectionName = null;
        ConnectionStringXML = ComposeTheConXMLString();
      }
      else
      {
        DBAlias = null;
        UserID = null;
        Passwsord = null;
        // If a name was selected, the combo's change handler then clears CurrentConnectionXMLNode.
        ConnectionComboBox.SelectedIndex = -1;
      }
    }

    // This function saves the changes in the UI fields to the memory cache, but
    // not to the actual active Connection.
    public void Apply()
    {
      if ( CurrentConnectionXMLNode == null )
        return;
 
      // Assigning ConnectionString also pushes the composed string into the DB2Connection when it
      // differs; the name, platform and version attributes are not written here.
      ConnectionString = ComposeTheConnectionString();
      Utilities.SetXmlAttribute( CurrentConnectionXMLNode, ".", CacheElem.CONNECTIONSTRING.ToString(), ConnectionString );
      Utilities.SetXmlAttribute( CurrentConnectionXMLNode, ".", CacheElem.DBALIAS.ToString(), DBAlias );
      Utilities.SetXmlAttribute( CurrentConnectionXMLNode, ".", CacheElem.USERID.ToString(), UserID );
      Utilities.SetXmlAttribute( CurrentConnectionXMLNode, ".", CacheElem.PASSWORD.ToString(), Passwsord );
    }

    /// <summary>
    /// Restores the current connection's working node from a fresh clone of its original, keeping
    /// the original clone intact for later resets, then reloads the fields from it.
    /// </summary>
    public void Reset()
    {
      if ( CurrentConnectionXMLNode == null )
        return;
 
      XmlNode node = (XmlNode) m_connectionXMLListOriginal[ConnectionName];
      m_connectionXMLList.Remove( ConnectionName );
      m_connectionXMLList.Add( ConnectionName, node.Clone() );

      // The reload also makes the new clone the current node, replacing the one Apply edited.
      ProcessSelectedText();
    }

    /// <summary>
    /// Same rule as the name generated in ConnectionStringXML, but with no fallback for a null
    /// alias; alias SAMPLE with a blank user gives SAMPLE.
    /// </summary>
    public String GenerateTheConnectionName()
    {
      if ( ( UserID == null ) || ( UserID.Trim().Length == 0 ) )
        return( DBAlias );
      else
        return( DBAlias + "." + UserID );
    }

    private void ConnectionComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
    {
      if ( m_ignoreSelectedIndexChangedProperty )
        return;

      // This could occur if user selects a connection, clicks on the text area
      // of the combo, and selects a space, in which case the selection is reset to none.
      if ( ConnectionComboBox.SelectedIndex == -1 )
      {
        CurrentConnectionXMLNode = null;
        return;
      }

      // Apply runs first, while CurrentConnectionXMLNode is still the previously chosen node, so
      // the edits land there before the new node's values overwrite the fields.
      Apply();
      ProcessSelectedText();

      if ( m_editorForm != null )
        m_editorForm.ConnectionComboSelected();
    }

    /// <summary>
    /// Put up all the labels in the right place.
    /// </summary>
    private void putUpAllTheLabels()
    {
      // Label and button texts come from localized resource strings by key.
      NewConBtn.Text = CNLS.loadString("NMP_DAWIZARD_CONPAGE_NEWCON_BTN_LBL");
      CNLS.loadStringControlText("ConnectionName", m_conComboBoxLabel);
      CNLS.loadStringControlText("DatabaseAlias", labelDatabaseAlias);
      CNLS.loadStringControlText("UserID", labelUserID);
      CNLS.loadStringControlText("Password", labelPassword);
      CNLS.loadStringControlText("TestConnection", BUTTON_TEST_CONN );
    }

    /// <summary>
    /// For example, a control at Y 72 moves to Y 40.
    /// </summary>
    private void adjustTheYLocation(Control ctl)
    {
      ctl.Location = new Point( ctl.Location.X, ctl.Location.Y - UP_OFFSET );
    }

    /// <summary>
    /// Tests the current alias, user and password under a wait cursor, reports the outcome in a
    /// message box and records the platform and version the test returned.
    /// </summary>
    private void BUTTON_TEST_CONN_Click(object sender, System.EventArgs e)
    {
      Cursor currCursor = Cursor.Current;
      Cursor.Current = Cursors.WaitCursor;
  
      ModelConn conInfo = new ModelConn( ConnectionName, DBAlias, UserID, Passwsord, DefaultOwner, true );
      DbPlatformName platform;
      DbPlatformVersion version;
      String label;
      bool testResult = DbUtil.testConnection( conInfo, out platform, out version, out label );

      // The cursor is restored before the message box so the user does not read the result under
      // the wait cursor.
      Cursor.Current = currCursor;

      if ( testResult == true )
        MessageBox.Show( CNLS.loadString("TestConnectionSucceeded"),
                         CNLS.loadString("NMP_DAWIZARD_CONPAGE_CAPTION") );
      else
        MessageBox.Show( CNLS.loadString("TestConnectionFailed"),
                         CNLS.loadString("NMP_DAWIZARD_CONPAGE_CAPTION") );

      // Platform and version are stored whether or not the test succeeded.
      Platform = platform.ToString();
      DBVersion = version.ToString();
    }

    private void DBAliasField_TextChanged(object sender, System.EventArgs e)
    {
      // Copies the edited text into DBAlias only when it differs, so the property's own write back
      // to the box does not loop.
      if ( ( DBAlias == null ) || ( ! DBAlias.Equals( DBAliasField.Text ) ) )
        DBAlias = DBAliasField.Text;
      if ( OnDBAliasConnChanged != null )
        OnDBAliasConnChanged( this, DBAlias );
     }

    private void UserIDField_TextChanged(object sender, System.EventArgs e)
    {
      // Same guarded copy as the alias handler, for the user ID.
      if ( ( UserID == null ) || ( ! UserID.Equals( UserIDField.Text ) ) )
        UserID = UserIDField.Text;
    }

    private void PasswordField_TextChanged(object sender, System.EventArgs e)
    {
      if ( ( Passwsord == null ) || ( ! Passwsord.Equals( PasswordField.Text ) ) )
        Passwsord = PasswordField.Text;
    }

    private void DBAliasField_SelectedIndexChanged( object sender, System.EventArgs e )
    {
    }
  }
}
