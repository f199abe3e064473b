/*
 * Runs a modal dialog for editing a DB2 connection. It has two tabs: an editor widget that holds
 * the alias, credentials and the list of known connections, and an options widget that edits owner
 * settings for the editor's current connection XML node. The form keeps the two in step by
 * reloading the options widget whenever the editor's node changes. It turns widget events into the
 * OK button's enabled state. On OK it writes the options and editor values back, then assigns the
 * composed connection string to the DB2Connection it was given.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


using IBM.Data.Tools.db2vutlx;
using IBM.Data.DB2;
using System.Runtime.InteropServices;
using System.Xml;
using IBM.Data.Tools.db2vcxml;

namespace IBM.Data.Tools.db2vcmui.gui
{
    /// <summary>
    /// The form shares one DB2Connection with its editor widget and sets the widget's m_editorForm
    /// back-reference to itself, so the widget can call public members such as
    /// ConnectionComboSelected.
    /// </summary>
    [GuidAttribute("7A2333EC-5EF9-4683-A6CF-11AFA79DC653")]
    public class DB2ConnPropEditorForm : Form
    {
        /// <summary>
        /// Holds the reference to the DB2Connection instance
        /// </summary>
        private DB2Connection m_db2Connection;
        /// <summary>
        /// Backing flag for MakeOptionTabVisible. It starts false, yet InitializeComponent adds the
        /// options page, so the tab shows until the setter is called with false.
        /// </summary>
        private bool m_optVisible = false;
        /// <summary>
        /// Every constructor must run InitializeComponent before internalInitialization, because
        /// the latter subscribes to and configures widgets that InitializeComponent creates.
        /// </summary>
        public DB2ConnPropEditorForm(DB2Connection conn)
        {
            InitializeComponent();
            internalInitialization(conn);
        }

        public DB2ConnPropEditorForm(string connXML)
        {
            InitializeComponent();
            internalInitialization(null);
            // Runs after internalInitialization, so the alias and new-connection handlers are
            // already attached when the widget receives the XML.
            this.ConnectionStringXML = connXML;
        }
       
        /// <summary>
        /// THIS CONSTRUCTOR TAKES ONE MORE PARAM
        /// </summary>
        /// <param name="conn"></param>
        /// <param name="requireSelection"></param>
        public DB2ConnPropEditorForm(DB2Connection conn, bool requireSelection)
        {
            InitializeComponent();
            internalInitialization(conn);
        }

        public DB2ConnPropEditorForm(string connXML, bool requireSelection)
        {
            InitializeComponent();
            internalInitialization(null);
            this.ConnectionStringXML = connXML;
        }
        /// <summary>
        /// With a null conn a fresh DB2Connection is created, so m_db2Connection is never null
        /// afterwards. OK starts enabled only when the widget's DBAlias is non-blank after
        /// trimming; for example "  " leaves it disabled.
        /// </summary>
        private void internalInitialization(DB2Connection conn)
        {
            m_dB2ConStringEditorWidget.OnNewConnectionAdd += new DB2ConStringEditorWidget.OnConnectionAddEvent(On_NewConnectionAdd);
            m_dB2ConStringEditorWidget.OnDBAliasConnChanged += new IBM.Data.Tools.db2vcmui.gui.DB2ConStringEditorWidget.OnDBAliasConnChangedEvent(On_DBAliasTextChanged);

            _CNLS.SetControlsImeModeProperty(this);
            UserSettingsUtil.setFontForDialog(this);

            if (conn == null)
                conn = new DB2Connection();
            m_db2Connection = conn;
            m_dB2ConStringEditorWidget.DB2ConnectionInstance = conn;

            putUpAllTheLabels();

            helpProvider1 = new System.Windows.Forms.HelpProvider();
            _CNLS.RegisterDynamicHelp(helpProvider1, this, "ibmdevtsk-SpecifyingDataConnection.htm", "vs.ibmdb.connectionstringeditor");
            helpProvider2 = new System.Windows.Forms.HelpProvider();
            _CNLS.RegisterDynamicHelp(helpProvider2, this.m_dB2ConStringEditorWidget, "ibmdevtsk-SpecifyingDataConnection.htm", "vs.ibmdb.connectionstringeditor");
            helpProvider3 = new System.Windows.Forms.HelpProvider();
            _CNLS.RegisterDynamicHelp(helpProvider3, this.m_dB2ConStringOptionsWidget, "ibmdevtsk-SpecifyingDataConnection.htm", "vs.ibmdb.connectionstringeditor");

            m_dB2ConStringEditorWidget.m_editorForm = this;

            if (this.m_dB2ConStringEditorWidget.DBAlias != null && this.m_dB2ConStringEditorWidget.DBAlias.Trim().Length != 0)
            {
                this.OkButton.Enabled = true;
            }
            else
            {
                this.OkButton.Enabled = false;
            }

            this.MinimizeBox = false;
            this.MaximizeBox = false;
            this.ShowInTaskbar = false;
            this.ControlBox = false;

            // Loads the options tab from whatever node the editor currently holds, so both tabs
            // start on the same connection.
            m_dB2ConStringOptionsWidget.InitializeTheWidget(m_dB2ConStringEditorWidget.CurrentConnectionXMLNode);
        }

        /// <summary>
        /// Indexes TabPages[0] and [1], so it must run while the options page is still in the tab
        /// control, before MakeOptionTabVisible can remove it.
        /// </summary>
        private void putUpAllTheLabels()
        {
            this.Text = CNLS.loadString("DB2_CONNECTION_EDITOR_TITLE");
            CNLS.loadStringControlText("Connection", ConTabControl.TabPages[0]);
            CNLS.loadStringControlText("OPTIONS_TAB_TITLE", ConTabControl.TabPages[1]);
            this.OkButton.Text = CNLS.loadString("BTN_OK_TEXT");
            this.CancelButtonn.Text = CNLS.loadString("BTN_CANCEL_TEXT");
            this.ResetButton.Text = CNLS.loadString("Reset");
            this.HelpBtn.Text = CNLS.loadString("BTN_HELP_TEXT");
        }
        /// <summary>
        /// IMPORTANT : THIS IS THE ONLY WAY USERS SHOULD USE TO SET THE CONN XML
        ///             SO THAT CHOSEN CONNECTION ALSO GETS THE PROPER CONNECTION
        ///             OPTION VALUES
        /// </summary>
        public string ConnectionStringXML
        {
            get
            {

                // Rebuilt from the widgets on each read, so the result can differ from the string
                // last assigned.
                return GetConnXML();
            }
            set
            {
                this.m_dB2ConStringEditorWidget.ConnectionStringXML = value;
            }
        }


        public string AllConnectionStringXMLs
        {
            get
            {
                return this.m_dB2ConStringEditorWidget.AllConnectionStrings;
            }
            set
            {
                this.m_dB2ConStringEditorWidget.AllConnectionStrings = value;
            }
        }

        /// <summary>
        /// The setter only replaces the widget's instance. OKButton_Click still writes to
        /// m_db2Connection, the instance fixed at construction.
        /// </summary>
        public DB2Connection DB2ConnectionInstance
        {
            get
            {
                return this.m_dB2ConStringEditorWidget.DB2ConnectionInstance;
            }
            set
            {
                this.m_dB2ConStringEditorWidget.DB2ConnectionInstance = value;
            }
        }
        public string ChosenConnection
        {
            get
            {
                return this.m_dB2ConStringEditorWidget.ChosenConnection;
            }
            set
            {
                this.m_dB2ConStringEditorWidget.ChosenConnection = value;

            }
        }
        /// <summary>
        /// Constructs the XML representation of the 
        /// connection from the database name, user id and password
        /// </summary>        

        public string GetConnXML()
        {
            // Builds one self-closing element from the current widget values, so the getter of
            // ConnectionStringXML always reflects live edits rather than the string last set.
            // Attribute order is fixed: database, connection name, user, password, composed
            // connection string, platform, version, then default, package and build owner from the
            // options tab. Every value passes through SecurityElement.Escape, so quotes, ampersands
            // and angle brackets read back as typed.
            string connStr = "<" + CacheElem.CONNECT.ToString();
            connStr += " " + CacheAttr.DATABASE.ToString() + "=\"" + System.Security.SecurityElement.Escape( m_dB2ConStringEditorWidget.DBAlias ) + "\" ";
            connStr += CacheAttr.CONNECTIONNAME.ToString() + "=\"" + System.Security.SecurityElement.Escape( m_dB2ConStringEditorWidget.ConnectionName ) + "\" ";
            // append attributes         
            connStr += CacheAttr.USERNAME.ToString() + "=\"" + System.Security.SecurityElement.Escape( m_dB2ConStringEditorWidget.UserID ) + "\" ";
            connStr += CacheAttr.PASSWORD.ToString() + "=\"" + System.Security.SecurityElement.Escape( m_dB2ConStringEditorWidget.Passwsord ) + "\" ";
            connStr += CacheAttr.CONNSTR.ToString() + "=\"" + System.Security.SecurityElement.Escape( m_dB2ConStringEditorWidget.ComposeTheConnectionString() ) + "\" ";
            connStr += CacheAttr.PLATFORM.ToString() + "=\"" + System.Security.SecurityElement.Escape( m_dB2ConStringEditorWidget.Platform ) + "\" ";
            connStr += CacheAttr.DBVERSION.ToString() + "=\"" + System.Security.SecurityElement.Escape( m_dB2ConStringEditorWidget.DBVersion ) + "\" ";
            connStr += CacheAttr.DEFAULTOWNER.ToString() + "=\"" + System.Security.SecurityElement.Escape( m_dB2ConStringOptionsWidget.DefaultOwner ) + "\" ";
            connStr += CacheAttr.PACKAGEOWNER.ToString() + "=\"" + System.Security.SecurityElement.Escape( m_dB2ConStringOptionsWidget.PackageOwner ) + "\" ";
            // The last attribute closes the element with "/>", so the result is one empty CONNECT
            // element with no child nodes.
            connStr += CacheAttr.BUILDOWNER.ToString() + "=\"" + System.Security.SecurityElement.Escape( m_dB2ConStringOptionsWidget.BuildOwner ) + "\"/>";

            return connStr;
        }

        private HelpProvider helpProvider1;
        private HelpProvider helpProvider2;
        private HelpProvider helpProvider3;
        private TabControl ConTabControl;
        private TabPage ConnectionTabPage;
        private TabPage ConnOptionsPage;
        private Button ResetButton;
        private Button CancelButtonn;
        private Button HelpBtn;
        private DB2ConnOptionsPageWidget m_dB2ConStringOptionsWidget;
        private Button OkButton;
        private System.ComponentModel.Container components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private DB2ConStringEditorWidget m_dB2ConStringEditorWidget;

        /// <summary>
        /// OK and Cancel carry DialogResult values and are registered as AcceptButton and
        /// CancelButton, so Enter and Escape trigger them. Tab 0 holds the editor widget and tab 1
        /// the options widget, the order that the index checks in this class rely on.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(DB2ConnPropEditorForm));
            this.OkButton = new System.Windows.Forms.Button();
            this.CancelButtonn = new System.Windows.Forms.Button();
            this.ConTabControl = new System.Windows.Forms.TabControl();
            this.ConnectionTabPage = new System.Windows.Forms.TabPage();
            this.m_dB2ConStringEditorWidget = new IBM.Data.Tools.db2vcmui.gui.DB2ConStringEditorWidget();
            this.ConnOptionsPage = new System.Windows.Forms.TabPage();
            this.m_dB2ConStringOptionsWidget = new IBM.Data.Tools.db2vcmui.gui.DB2ConnOptionsPageWidget();
            this.ResetButton = new System.Windows.Forms.Button();
            this.HelpBtn = new System.Windows.Forms.Button();
            this.ConTabControl.SuspendLayout();
            this.ConnectionTabPage.SuspendLayout();
            this.ConnOptionsPage.SuspendLayout();
            this.SuspendLayout();
            // 
            // OkButton
            // 
            this.OkButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.OkButton.Location = new System.Drawing.Point(192, 208);
            this.OkButton.Name = "OkButton";
            this.OkButton.Size = new System.Drawing.Size(96, 24);
            this.OkButton.TabIndex = 9;
            this.OkButton.Click += new System.EventHandler(this.OKButton_Click);
            // 
            // CancelButtonn
            // 
            this.CancelButtonn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CancelButtonn.Location = new System.Drawing.Point(400, 208);
            this.CancelButtonn.Name = "CancelButtonn";
            this.CancelButtonn.Size = new System.Drawing.Size(96, 24);
            this.CancelButtonn.TabIndex = 6;
            this.CancelButtonn.Click += new System.EventHandler(this.CancelButton_Click);
            // 
            // ConTabControl
            // 
            this.ConTabControl.Controls.Add(this.ConnectionTabPage);
            this.ConTabControl.Controls.Add(this.ConnOptionsPage);
            this.ConTabControl.Dock = System.Windows.Forms.DockStyle.Top;
            this.ConTabControl.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ConTabControl.Name = "ConTabControl";
            this.ConTabControl.SelectedIndex = 0;
            this.ConTabControl.Size = new System.Drawing.Size(616, 200);
            this.ConTabControl.TabIndex = 0;
            this.ConTabControl.SelectedIndexChanged += new System.EventHandler(this.ConTabControl_SelectedIndexChanged);
            // 
            // ConnectionTabPage
            // 
            this.ConnectionTabPage.Controls.Add(this.m_dB2ConStringEditorWidget);
            this.ConnectionTabPage.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ConnectionTabPage.Location = new System.Drawing.Point(4, 23);
            this.ConnectionTabPage.Name = "ConnectionTabPage";
            this.ConnectionTabPage.Size = new System.Drawing.Size(608, 173);
            this.ConnectionTabPage.TabIndex = 0;
            this.ConnectionTabPage.Text = "tabPage1";
            // 
            // m_dB2ConStringEditorWidget
            // 
            this.m_dB2ConStringEditorWidget.AllConnectionStrings = "<DATACONNECTIONS></DATACONNECTIONS>";
            this.m_dB2ConStringEditorWidget.ChosenConnection = "";
            this.m_dB2ConStringEditorWidget.ConnectionName = null;
            this.m_dB2ConStringEditorWidget.ConnectionString = "database=;user Id=;password=";
            this.m_dB2ConStringEditorWidget.ConnectionStringXML = null;
            this.m_dB2ConStringEditorWidget.CurrentConnectionXMLNode = null;
            this.m_dB2ConStringEditorWidget.DBAlias = "";
            this.m_dB2ConStringEditorWidget.DBVersion = "";
            this.m_dB2ConStringEditorWidget.DefaultOwner = "";
            this.m_dB2ConStringEditorWidget.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_dB2ConStringEditorWidget.Name = "m_dB2ConStringEditorWidget";
            this.m_dB2ConStringEditorWidget.Passwsord = "";
            this.m_dB2ConStringEditorWidget.Platform = "";
            this.m_dB2ConStringEditorWidget.Size = new System.Drawing.Size(600, 240);
            this.m_dB2ConStringEditorWidget.TabIndex = 1;
            this.m_dB2ConStringEditorWidget.UserID = "";
            // 
            // ConnOptionsPage
            // 
            this.ConnOptionsPage.Controls.Add(this.m_dB2ConStringOptionsWidget);
            this.ConnOptionsPage.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ConnOptionsPage.Location = new System.Drawing.Point(4, 23);
            this.ConnOptionsPage.Name = "ConnOptionsPage";
            this.ConnOptionsPage.Size = new System.Drawing.Size(608, 173);
            this.ConnOptionsPage.TabIndex = 1;
            // 
            // m_dB2ConStringOptionsWidget
            // 
            this.m_dB2ConStringOptionsWidget.BuildOwner = "";
            this.m_dB2ConStringOptionsWidget.CurrentConnXMLNode = null;
            this.m_dB2ConStringOptionsWidget.DefaultOwner = "";
            this.m_dB2ConStringOptionsWidget.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_dB2ConStringOptionsWidget.Location = new System.Drawing.Point(0, 8);
            this.m_dB2ConStringOptionsWidget.Name = "m_dB2ConStringOptionsWidget";
            this.m_dB2ConStringOptionsWidget.PackageOwner = "";
            this.m_dB2ConStringOptionsWidget.ReadOnly = false;
            this.m_dB2ConStringOptionsWidget.Size = new System.Drawing.Size(536, 152);
            this.m_dB2ConStringOptionsWidget.TabIndex = 1;
            // 
            // ResetButton
            // 
            this.ResetButton.Location = new System.Drawing.Point(296, 208);
            this.ResetButton.Name = "ResetButton";
            this.ResetButton.Size = new System.Drawing.Size(96, 24);
            this.ResetButton.TabIndex = 8;
            this.ResetButton.Click += new System.EventHandler(this.ResetButton_Click);
            // 
            // HelpBtn
            // 
            this.HelpBtn.Location = new System.Drawing.Point(504, 208);
            this.HelpBtn.Name = "HelpBtn";
            this.HelpBtn.Size = new System.Drawing.Size(96, 24);
            this.HelpBtn.TabIndex = 7;
            this.HelpBtn.Click += new System.EventHandler(this.HelpBtn_Click);
            // 
            // DB2ConnPropEditorForm
            // 
            this.AcceptButton = this.OkButton;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.CancelButtonn;
            this.ClientSize = new System.Drawing.Size(616, 238);
            this.Controls.Add(this.HelpBtn);
            this.Controls.Add(this.ResetButton);
            this.Controls.Add(this.ConTabControl);
            this.Controls.Add(this.CancelButtonn);
            this.Controls.Add(this.OkButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "DB2ConnPropEditorForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Tag = "";
            this.Text = "Connection String Editor";
            this.ConTabControl.ResumeLayout(false);
            this.ConnectionTabPage.ResumeLayout(false);
            this.ConnOptionsPage.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        
        /// <summary>
        /// Checks that the connection name is not null or empty. When the connection is validated,
        /// the connection name thus generated is stored in the configuration file. Even if the user
        /// does not explicitly supply a name
        /// </summary>

        public void ConnectionNameChecker()
        {
            // A name that is null or only whitespace is replaced by the widget's generated name,
            // so a saved connection always has some name.
            if (this.m_dB2ConStringEditorWidget.ConnectionName == null || this.m_dB2ConStringEditorWidget.ConnectionName.Trim().Length == 0)
                this.m_dB2ConStringEditorWidget.ConnectionName = m_dB2ConStringEditorWidget.GenerateTheConnectionName();
        }
        /// <summary>
        /// DB2 Connection is contructed 
        /// </summary>
        private void OKButton_Click(object sender, EventArgs e)
        {
            // commit the values accross the tabs
            commitTheCurrentStateOfValues();
            
            // Runs after the commit so the generated name is based on the committed values.
            ConnectionNameChecker();
            try
            {

                // Any exception from assigning the connection string is caught here, so the dialog
                // still closes and the connection keeps its previous string.
                this.m_db2Connection.ConnectionString = this.m_dB2ConStringEditorWidget.ComposeTheConnectionString();


            }
            catch (Exception exception)
            {
                string msg = exception.Message;
            }
          
            // Closing a modal form leaves DialogResult as OK, which the button's own DialogResult
            // supplies.
            this.Close();
        }

        private void CancelButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        public string GetSelectedConnName()
        {
            // After OK this returns the generated name if the user left the name blank.
            return m_dB2ConStringEditorWidget.ConnectionName;
        }
        private void ConnOptionsPage_Enter(object sender, EventArgs e)
        {
            m_dB2ConStringOptionsWidget.InitializeTheWidget(m_dB2ConStringEditorWidget.CurrentConnectionXMLNode);
        }

        private void ConTabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Entering the options tab reloads it from the editor's current node. Leaving it
            // copies DefaultOwner back to the editor and applies the options. If
            // MakeOptionTabVisible has removed the page, index 1 never occurs.
            if (ConTabControl.SelectedIndex == 1)
                m_dB2ConStringOptionsWidget.InitializeTheWidget(m_dB2ConStringEditorWidget.CurrentConnectionXMLNode);
            else
            {
                m_dB2ConStringEditorWidget.DefaultOwner = m_dB2ConStringOptionsWidget.DefaultOwner;
                m_dB2ConStringOptionsWidget.Apply();
            }
        }
        private void ResetButton_Click(object sender, EventArgs e)
        {
            // The options widget is reloaded after the reset so it shows the node the editor now
            // points to.
            m_dB2ConStringEditorWidget.Reset();
            m_dB2ConStringOptionsWidget.InitializeTheWidget(m_dB2ConStringEditorWidget.CurrentConnectionXMLNode);
        }

        private void HelpBtn_Click(object sender, EventArgs e)
        {
            // Tab 0 opens help for the editor widget through helpProvider1. Any other tab uses
            // helpProvider2 with the options widget.
            if (ConTabControl.SelectedIndex == 0)
                System.Windows.Forms.Help.ShowHelp(this, helpProvider1.HelpNamespace, helpProvider1.GetHelpKeyword(m_dB2ConStringEditorWidget));
            else
                System.Windows.Forms.Help.ShowHelp(this, helpProvider2.HelpNamespace, helpProvider2.GetHelpKeyword(m_dB2ConStringOptionsWidget));
        }

        public bool MakeOptionTabReadOnly
        {
            get
            {
                return m_dB2ConStringOptionsWidget.ReadOnly;
            }
            set
            {
                m_dB2ConStringOptionsWidget.ReadOnly = value;
            }
        }
        public bool MakeOptionTabVisible
        {
            get
            {
                return m_optVisible;
            }
            set
            {
                this.m_optVisible = value;
                if (!this.m_optVisible)
                {
                    // The Contains checks make repeated sets harmless. Re-adding appends the page
                    // at the end, and with only two pages that puts it back at index 1.
                    if (this.ConTabControl.Controls.Contains(this.ConnOptionsPage))
                        this.ConTabControl.Controls.Remove(this.ConnOptionsPage);
                }
                else
                {
                    if (!this.ConTabControl.Controls.Contains(this.ConnOptionsPage))
                        this.ConTabControl.Controls.Add(this.ConnOptionsPage);
                }
            }
        }
        /// <summary>
        /// Selecting an existing connection always enables OK and moves the options tab to that
        /// connection's node.
        /// </summary>
        public void ConnectionComboSelected()
        {
            this.OkButton.Enabled = true;
            this.m_dB2ConStringOptionsWidget.InitializeTheWidget(this.m_dB2ConStringEditorWidget.CurrentConnectionXMLNode);
        }
        /// <summary>
        /// A newly added connection node goes straight to the options tab and enables OK.
        /// </summary>
        private void On_NewConnectionAdd(object sender, XmlNode conNode)
        {
            m_dB2ConStringOptionsWidget.InitializeTheWidget(conNode);
            this.OkButton.Enabled = true;
        }

        private void On_DBAliasTextChanged(object sender, string dbAliasText)
        {
            // Keeps OK enabled only for a non-blank alias, the same rule internalInitialization
            // applies at start-up.
            if (dbAliasText == null || dbAliasText.Trim().Length == 0)
            {
                this.OkButton.Enabled = false;
            }
            else
            {
                this.OkButton.Enabled = true;
            }
        }
        private void commitTheCurrentStateOfValues()
        {
            // before coming out of this form we need to commit the connection 
            // param values through the tabs.
            m_dB2ConStringOptionsWidget.CurrentConnXMLNode = m_dB2ConStringEditorWidget.CurrentConnectionXMLNode;
            // The options widget is pointed at the editor's current node before Apply, so its
            // values go to the connection chosen in the editor. The editor's Apply follows once
            // the options are written.
            m_dB2ConStringOptionsWidget.Apply();
            m_dB2ConStringEditorWidget.Apply();
        }
    }
}
