/*
 * Shows a Windows Forms dialog that collects a DB2 database alias, user, password, default owners
 * and a schema filter, and turns them into a ModelConn. Construction runs initDlg, which loads
 * translated texts and the filter criteria, then initDisplay, which lists the local databases
 * found by DB2Enumerator and enables OK only while an alias is entered. To edit an existing
 * connection, the caller then calls initializeDlgForModel, which records the original alias, user
 * and name and leaves the filter page out. OK checks for duplicates, probes the server for its
 * platform, seeds a default filter and closes; the caller then reads ModelConnCreated,
 * FilterValues and ConnString. The bFilterDirty flag is shared by the filter handlers, the tab
 * handler and OK, so that text the user typed is not overwritten.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Windows.Forms;
using IBM.Data.Tools.db2vdbax;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.db2vutlx;
using IBM.Data.Tools.db2vmdlx;
using IBM.Data.Tools.db2vwiz;
using IBM.Data.DB2;
using IBM.Data.Tools.db2vcmui;

namespace IBM.Data.Tools.Explorer
{
	//Class Containing Contents of Other Tabs of the Add Connection Dialog
	[Guid("C972723E-7AA5-4305-BDF9-616962B31757")]
	public  class AddConnDlg : System.Windows.Forms.Form
	{
		#region Controls
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.TabPage page_filter;
		private System.Windows.Forms.TextBox userID;
		private System.Windows.Forms.TextBox password;
		private System.Windows.Forms.CheckBox useFilter;
		private System.Windows.Forms.TextBox filterVal;
		private System.Windows.Forms.TextBox defaultOwner;
		private System.Windows.Forms.Button BUTTON_TEST_CONN;
		private System.Windows.Forms.ComboBox filterCriteria;
		private System.Windows.Forms.Label labelDatabaseAlias;
		private System.Windows.Forms.Label labelUserID;
		private System.Windows.Forms.Label labelPassword;
		/// <summary>
		/// Holds the pages in the order connection, options, filter;
		/// tabControl_SelectedIndexChanged depends on that order through SelectedIndex.
		/// </summary>
		private System.Windows.Forms.TabControl pageFilter;
		private System.Windows.Forms.Label labelSchema;
		private System.Windows.Forms.TabPage page_options;
		private System.Windows.Forms.GroupBox groupBoxAuthId;
		private System.Windows.Forms.Label labelSqlSchemaOrSqlID;
		private System.Windows.Forms.Label labelPackageOwner;
		private System.Windows.Forms.Label labelBuildOwner;
		private System.Windows.Forms.TabPage page_Conn;
		private System.Windows.Forms.HelpProvider helpProvider1;
		private System.Windows.Forms.ComboBox dbAlias;
		private System.Windows.Forms.Label labelConnName;
		private System.Windows.Forms.TextBox connName;
		private System.Windows.Forms.TextBox packageOwner;
		private System.Windows.Forms.TextBox buildOwner;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Button btn_addConnHelp;
		#endregion Controls

		#region Fields and Props
		/// <summary>
		/// Stays null when the parameterless constructor is used, and okButton_Click then skips its
		/// duplicate check.
		/// </summary>
		private ModelUtil modelUtil = null;
		/// <summary>
		/// These three are set only by initializeDlgForModel; a non-null value marks modify mode,
		/// and ConnName and okButton_Click use them to see whether alias and user are unchanged.
		/// </summary>
		private string org_dbAlias = null;
		private string org_userID = null;
		private string org_connName = null;
		/// <summary>
		/// Becomes true once the user edits the filter text or criteria; while it is true,
		/// switching tabs or pressing OK leaves the filter as typed.
		/// </summary>
		private bool bFilterDirty = false;
		/// <summary>
		/// Set only by okButton_Click for a connection that passed the platform probe, so it stays
		/// null after Cancel or after the unchanged-edit path.
		/// </summary>
		private IBM.Data.Tools.db2vcxml.ModelConn modelConn = null;
		public IBM.Data.Tools.db2vcxml.ModelConn ModelConnCreated
		{
			get { return modelConn; }
		}

		public string UserID
		{ get { return userID.Text.Trim();}}
		public string Password
		{ get { return password.Text.Trim();}}
		public string DbAlias
		{ get { return dbAlias.Text.Trim();}}
		/// <summary>
		/// Gives "alias.user", or just the alias when no user is entered. For example, SAMPLE and
		/// db2admin give "SAMPLE.db2admin". The properties trim their text and never return null.
		/// While modifying, the connection keeps its own name as long as alias and user stay.
		/// </summary>
		public string ConnName{
			get{
				// The comparison ignores case, so editing "sample" to "SAMPLE" keeps the stored
				// name.
				if(org_connName != null && string.Compare(org_dbAlias, DbAlias, true) == 0 && string.Compare(org_userID, UserID, true) == 0)
				{
					return org_connName;
				}
				string id = "";
				// UserID comes from Trim and cannot be null, so only the length decides; a user of
				// spaces only counts as empty.
				if(UserID != null && UserID.Length > 0)
				{
					id = DbAlias + '.' + UserID;
				}
				else
				{
	                id = DbAlias;
				}
				return id;
			}
		}
		public string DefaultOwner
		{ get { return defaultOwner.Text.Trim();}}
		public string DefaultPackageOwner
		{ get { return packageOwner.Text.Trim();}}
		public string DefaultBuildOwner
		{ get { return buildOwner.Text.Trim();}}

		//Always choose Online
		public bool OfflineConn
		{ get { return false;}}
		public bool OnlineConn
		{ get { return true;}}

		public bool UseFilter
		{ get { return useFilter.Checked;}}

		/// <summary>
		/// Builds an Exclude-mode Filter with at most one Schema element; the text is split on
		/// single spaces and empty pieces are dropped, so "SYSIBM  SYSCAT" gives "SYSIBM", "" and
		/// "SYSCAT" and keeps two names, while empty text gives a filter with no elements.
		/// </summary>
		public IBM.Data.Tools.db2vcxml.Filter FilterValues
		{
			get
			{
				IBM.Data.Tools.db2vcxml.Filter filter = new IBM.Data.Tools.db2vcxml.Filter();
				ArrayList fileElements = new ArrayList();
				//Limit to one Filter for now
				{
					string filterVals = filterVal.Text.Trim();
					string[] filterArray = filterVals.Split(' ');
					if (filterArray != null && filterArray.Length != 0)
					{
						// read in the filters
						ArrayList filters = new ArrayList();
						foreach (string s in filterArray)
						{
							if (0 != s.Length && !s.Equals(' '))
								filters.Add(s);
						}
						if (filters.Count != 0)
						{
							string filterCriteriaStr = filterCriteria.Text.Trim();
							// The criteria text is one of the translated strings loaded in
							// initDlg, so UIUtil.getFilterCriteriaFromString receives the same
							// text the combo shows.
							IBM.Data.Tools.db2vcxml.FilterElement fileElemnt = new IBM.Data.Tools.db2vcxml.FilterElement(IBM.Data.Tools.db2vcxml.FilterType.Schema, UIUtil.getFilterCriteriaFromString(filterCriteriaStr), filters);
							fileElements.Add(fileElemnt); 
						}
					}
				}
				filter.FilterElements = fileElements;
				filter.Mode =  IBM.Data.Tools.db2vcxml.FilterMode.Exclude;
				return filter;
			}	
		}
		public string FilterCritera
		{ get{return filterCriteria.Text.Trim();}}

		private string connStr;
		/// <summary>
		/// Holds the connection string that the platform probe returns in okButton_Click; it is
		/// null until that probe succeeds.
		/// </summary>
		public string ConnString
		{
			get 
			{
				if (OnlineConn == false)
					connStr = "persist security info=true;database=" + DbAlias + ";user="+UserID+";password="+Password;
				return connStr;
			 }
			 set { connStr = value;}


		}
		#endregion Fields and Props

		#region Ctors

		/// <summary>
		/// Passing modelUtil is what lets OK reject a duplicate alias and user pair.
		/// </summary>
		public AddConnDlg(ModelUtil modelUtil)
		{
			this.modelUtil = modelUtil;
			initDlg();
		}
		
		public AddConnDlg()
		{
			initDlg();
		}

		private void initDlg() 
		{
			// Must come first, because every later step in initDlg touches controls that this
			// creates.
			InitializeComponent();
			_CNLS.RegisterDynamicHelp(helpProvider1, this, "ibmdevurf-AddConnection.htm", "vs.ibmdb.addconnectiondialog");
			IBM.Data.Tools.db2vcxml.UserSettingsUtil.setFontForDialog(this);

			//always translate this ourselves 
			#region TranslateText
			CNLS.loadStringControlText("DlgTitleAddConn", this);
			CNLS.loadStringControlText("Connection", page_Conn);
			CNLS.loadStringControlText("ConnectionName", labelConnName);
			CNLS.loadStringControlText("DatabaseAlias", labelDatabaseAlias);
			CNLS.loadStringControlText("UserID", labelUserID);
			CNLS.loadStringControlText("Password", labelPassword);
			CNLS.loadStringControlText("TestConnection", BUTTON_TEST_CONN);
			CNLS.loadStringControlText("Connection", page_Conn);
			CNLS.loadStringControlText("Filter", page_filter);
			CNLS.loadStringControlText("FilterUsingSpecifiedCriteria", useFilter);
			CNLS.loadStringControlText("Schema", labelSchema);
			CNLS.loadStringControlText("Options",page_options);
			CNLS.loadStringControlText("SQLSchemaorSQLID",labelSqlSchemaOrSqlID);
			CNLS.loadStringControlText("DefaultAuthorizationIDs", groupBoxAuthId);
			CNLS.loadStringControlText("PackageOwner", labelPackageOwner);
			CNLS.loadStringControlText("BuildOwner", labelBuildOwner);
			CNLS.loadStringControlText("Ok", okButton);
			CNLS.loadStringControlText("Cancel", cancelButton);
			CNLS.loadStringControlText("BTN_HELP_TEXT", btn_addConnHelp);
			#endregion TranslateText

			// Later code picks a criterion by setting filterCriteria.Text to one of these same
			// loaded strings, which the drop-down list matches against its items.
			this.filterCriteria.Items.Add(CNLS.loadString("FILTER_SCHEMA_NOT_EQ"));
			this.filterCriteria.Items.Add(CNLS.loadString("FILTER_SCHEMA_CONTAINS"));
			this.filterCriteria.Items.Add(CNLS.loadString("FILTER_SCHEMA_ENDS"));
		    this.filterCriteria.Items.Add(CNLS.loadString("FILTER_SCHEMA_EQ"));
			this.filterCriteria.Items.Add(CNLS.loadString("FILTER_SCHEMA_STARTS"));

			initDisplay();
		}

		/// <summary>
		/// Filling dbAlias and userID fires their TextChanged handlers while org_connName may still
		/// be null, so connName briefly shows a computed alias.user; the assignment after the
		/// originals are stored puts back the saved name.
		/// </summary>
		public void initializeDlgForModel(IBM.Data.Tools.db2vcxml.ModelConn modelConn) 
		{

			dbAlias.Text = modelConn.DatabaseAliasName;
            userID.Text = modelConn.UserName;
			password.Text = modelConn.Password;
			defaultOwner.Text = modelConn.DefaultOwner;
			packageOwner.Text = modelConn.DefaultPackageOwner;
			buildOwner.Text = modelConn.DefaultBuildOwner;

			org_dbAlias = modelConn.DatabaseAliasName;
			org_userID = modelConn.UserName;
			org_connName = modelConn.ConnName;
			connName.Text = modelConn.ConnName;

			//always treat like online conn - since properties page for this model's conn will
			//allow for changing it to offline
			initDisplay();


			foreach (TabPage t in pageFilter.TabPages)
			{
				this.pageFilter.TabPages.Remove(t);
			}
			// Only the connection and options pages are added back, so in modify mode the tab
			// indices seen by the tab handler are 0 and 1.
			this.pageFilter.TabPages.Add(page_Conn);
			this.pageFilter.TabPages.Add(page_options);
		}

		public IBM.Data.Tools.db2vcxml.ModelConn initializeModelFromDlg()
		{
                // Platform and version start as Unknown with an empty string; okButton_Click fills
                // them in from the probe, while the test button uses the model as built here.
                IBM.Data.Tools.db2vcxml.ModelConn modelConn = new IBM.Data.Tools.db2vcxml.ModelConn(ConnName, DbAlias, UserID, Password, 
					DefaultOwner, 
					IBM.Data.Tools.db2vcxml.DbPlatformName.Unknown, IBM.Data.Tools.db2vcxml.DbPlatformVersion.Unknown, "", 
					DefaultPackageOwner, DefaultBuildOwner); 
			return modelConn;
		}

		#endregion Ctors

		#region Toolbox Dialog Functions

		/// <summary>
		/// Can run more than once; each run re-enumerates the databases but adds only names not yet
		/// listed.
		/// </summary>
		public void initDisplay()
		{

			GetDB2EnumeratorInstances();

			// With no alias, OK is disabled and Enter triggers Cancel instead.
			if (DbAlias == null || DbAlias.Length == 0)
			{
				okButton.Enabled = false;
				this.AcceptButton = cancelButton;
			} 
			else 
			{
				okButton.Enabled = true;
				this.AcceptButton = okButton;
			}

			initializeFilter();

			dbAlias.Focus();
		}
		#endregion Toolbox Dialog Functions
		
		#region Function Stubs (Generated)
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

		#region Components Auto Generated
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(AddConnDlg));
			this.pageFilter = new System.Windows.Forms.TabControl();
			this.page_Conn = new System.Windows.Forms.TabPage();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.dbAlias = new System.Windows.Forms.ComboBox();
			this.BUTTON_TEST_CONN = new System.Windows.Forms.Button();
			this.labelPassword = new System.Windows.Forms.Label();
			this.labelUserID = new System.Windows.Forms.Label();
			this.labelDatabaseAlias = new System.Windows.Forms.Label();
			this.password = new System.Windows.Forms.TextBox();
			this.userID = new System.Windows.Forms.TextBox();
			this.connName = new System.Windows.Forms.TextBox();
			this.labelConnName = new System.Windows.Forms.Label();
			this.page_options = new System.Windows.Forms.TabPage();
			this.groupBoxAuthId = new System.Windows.Forms.GroupBox();
			this.labelBuildOwner = new System.Windows.Forms.Label();
			this.labelPackageOwner = new System.Windows.Forms.Label();
			this.packageOwner = new System.Windows.Forms.TextBox();
			this.buildOwner = new System.Windows.Forms.TextBox();
			this.defaultOwner = new System.Windows.Forms.TextBox();
			this.labelSqlSchemaOrSqlID = new System.Windows.Forms.Label();
			this.page_filter = new System.Windows.Forms.TabPage();
			this.useFilter = new System.Windows.Forms.CheckBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.filterVal = new System.Windows.Forms.TextBox();
			this.filterCriteria = new System.Windows.Forms.ComboBox();
			this.labelSchema = new System.Windows.Forms.Label();
			this.okButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.helpProvider1 = new System.Windows.Forms.HelpProvider();
			this.btn_addConnHelp = new System.Windows.Forms.Button();
			this.pageFilter.SuspendLayout();
			this.page_Conn.SuspendLayout();
			this.page_options.SuspendLayout();
			this.groupBoxAuthId.SuspendLayout();
			this.page_filter.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.SuspendLayout();
			// 
			// pageFilter
			// 
			this.pageFilter.Controls.AddRange(new System.Windows.Forms.Control[] {
																					 this.page_Conn,
																					 this.page_options,
																					 this.page_filter});
			this.pageFilter.Location = new System.Drawing.Point(8, 0);
			this.pageFilter.Name = "pageFilter";
			this.pageFilter.SelectedIndex = 0;
			this.pageFilter.Size = new System.Drawing.Size(432, 320);
			this.pageFilter.TabIndex = 0;
			this.pageFilter.SelectedIndexChanged += new System.EventHandler(this.tabControl_SelectedIndexChanged);
			// 
			// page_Conn
			// 
			this.page_Conn.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.groupBox1,
																					this.dbAlias,
																					this.BUTTON_TEST_CONN,
																					this.labelPassword,
																					this.labelUserID,
																					this.labelDatabaseAlias,
																					this.password,
																					this.userID,
																					this.connName,
																					this.labelConnName});
			this.page_Conn.Location = new System.Drawing.Point(4, 22);
			this.page_Conn.Name = "page_Conn";
			this.page_Conn.Size = new System.Drawing.Size(424, 294);
			this.page_Conn.TabIndex = 0;
			this.page_Conn.Click += new System.EventHandler(this.pageConn_Click);
			// 
			// groupBox1
			// 
			this.groupBox1.Location = new System.Drawing.Point(0, 72);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(424, 8);
			this.groupBox1.TabIndex = 9;
			this.groupBox1.TabStop = false;
			// 
			// dbAlias
			// 
			this.dbAlias.Location = new System.Drawing.Point(8, 112);
			this.dbAlias.Name = "dbAlias";
			this.dbAlias.Size = new System.Drawing.Size(408, 21);
			this.dbAlias.TabIndex = 0;
			this.dbAlias.TextChanged += new System.EventHandler(this.dbAlias_TextChanged);
			this.dbAlias.SelectedIndexChanged += new System.EventHandler(this.dbAlias_SelectedIndexChanged);
			// 
			// BUTTON_TEST_CONN
			// 
			this.BUTTON_TEST_CONN.Location = new System.Drawing.Point(296, 264);
			this.BUTTON_TEST_CONN.Name = "BUTTON_TEST_CONN";
			this.BUTTON_TEST_CONN.Size = new System.Drawing.Size(120, 23);
			this.BUTTON_TEST_CONN.TabIndex = 3;
			this.BUTTON_TEST_CONN.Click += new System.EventHandler(this.testConn_Click);
			// 
			// labelPassword
			// 
			this.labelPassword.AutoSize = true;
			this.labelPassword.Location = new System.Drawing.Point(8, 216);
			this.labelPassword.Name = "labelPassword";
			this.labelPassword.Size = new System.Drawing.Size(0, 13);
			this.labelPassword.TabIndex = 5;
			// 
			// labelUserID
			// 
			this.labelUserID.AutoSize = true;
			this.labelUserID.Location = new System.Drawing.Point(8, 152);
			this.labelUserID.Name = "labelUserID";
			this.labelUserID.Size = new System.Drawing.Size(0, 13);
			this.labelUserID.TabIndex = 4;
			// 
			// labelDatabaseAlias
			// 
			this.labelDatabaseAlias.AutoSize = true;
			this.labelDatabaseAlias.Location = new System.Drawing.Point(8, 88);
			this.labelDatabaseAlias.Name = "labelDatabaseAlias";
			this.labelDatabaseAlias.Size = new System.Drawing.Size(0, 13);
			this.labelDatabaseAlias.TabIndex = 3;
			// 
			// password
			// 
			this.password.Location = new System.Drawing.Point(8, 240);
			this.password.Name = "password";
			this.password.PasswordChar = '*';
			this.password.Size = new System.Drawing.Size(408, 20);
			this.password.TabIndex = 2;
			this.password.Text = "";
			// 
			// userID
			// 
			this.userID.Location = new System.Drawing.Point(8, 176);
			this.userID.Name = "userID";
			this.userID.Size = new System.Drawing.Size(408, 20);
			this.userID.TabIndex = 1;
			this.userID.Text = "";
			this.userID.TextChanged += new System.EventHandler(this.userID_TextChanged);
			// 
			// connName
			// 
			this.connName.Location = new System.Drawing.Point(8, 40);
			this.connName.Name = "connName";
			this.connName.ReadOnly = true;
			this.connName.Size = new System.Drawing.Size(408, 20);
			this.connName.TabIndex = 6;
			this.connName.TabStop = false;
			this.connName.Text = "";
			this.connName.TextChanged += new System.EventHandler(this.connName_TextChanged);
			// 
			// labelConnName
			// 
			this.labelConnName.AutoSize = true;
			this.labelConnName.Location = new System.Drawing.Point(8, 16);
			this.labelConnName.Name = "labelConnName";
			this.labelConnName.Size = new System.Drawing.Size(0, 13);
			this.labelConnName.TabIndex = 7;
			// 
			// page_options
			// 
			this.page_options.Controls.AddRange(new System.Windows.Forms.Control[] {
																					   this.groupBoxAuthId,
																					   this.defaultOwner,
																					   this.labelSqlSchemaOrSqlID});
			this.page_options.Location = new System.Drawing.Point(4, 22);
			this.page_options.Name = "page_options";
			this.page_options.Size = new System.Drawing.Size(424, 294);
			this.page_options.TabIndex = 2;
			// 
			// groupBoxAuthId
			// 
			this.groupBoxAuthId.Controls.AddRange(new System.Windows.Forms.Control[] {
																						 this.labelBuildOwner,
																						 this.labelPackageOwner,
																						 this.packageOwner,
																						 this.buildOwner});
			this.groupBoxAuthId.Location = new System.Drawing.Point(8, 96);
			this.groupBoxAuthId.Name = "groupBoxAuthId";
			this.groupBoxAuthId.Size = new System.Drawing.Size(408, 144);
			this.groupBoxAuthId.TabIndex = 2;
			this.groupBoxAuthId.TabStop = false;
			// 
			// labelBuildOwner
			// 
			this.labelBuildOwner.AutoSize = true;
			this.labelBuildOwner.Location = new System.Drawing.Point(8, 24);
			this.labelBuildOwner.Name = "labelBuildOwner";
			this.labelBuildOwner.Size = new System.Drawing.Size(0, 13);
			this.labelBuildOwner.TabIndex = 4;
			// 
			// labelPackageOwner
			// 
			this.labelPackageOwner.AutoSize = true;
			this.labelPackageOwner.Location = new System.Drawing.Point(200, 80);
			this.labelPackageOwner.Name = "labelPackageOwner";
			this.labelPackageOwner.Size = new System.Drawing.Size(0, 13);
			this.labelPackageOwner.TabIndex = 5;
			this.labelPackageOwner.Visible = false;
			// 
			// packageOwner
			// 
			this.packageOwner.Location = new System.Drawing.Point(200, 104);
			this.packageOwner.Name = "packageOwner";
			this.packageOwner.Size = new System.Drawing.Size(192, 20);
			this.packageOwner.TabIndex = 1;
			this.packageOwner.Text = "";
			this.packageOwner.Visible = false;
			// 
			// buildOwner
			// 
			this.buildOwner.Location = new System.Drawing.Point(8, 48);
			this.buildOwner.Name = "buildOwner";
			this.buildOwner.Size = new System.Drawing.Size(392, 20);
			this.buildOwner.TabIndex = 2;
			this.buildOwner.Text = "";
			// 
			// defaultOwner
			// 
			this.defaultOwner.Location = new System.Drawing.Point(8, 48);
			this.defaultOwner.Name = "defaultOwner";
			this.defaultOwner.Size = new System.Drawing.Size(408, 20);
			this.defaultOwner.TabIndex = 0;
			this.defaultOwner.Text = "";
			// 
			// labelSqlSchemaOrSqlID
			// 
			this.labelSqlSchemaOrSqlID.AutoSize = true;
			this.labelSqlSchemaOrSqlID.Location = new System.Drawing.Point(8, 24);
			this.labelSqlSchemaOrSqlID.Name = "labelSqlSchemaOrSqlID";
			this.labelSqlSchemaOrSqlID.Size = new System.Drawing.Size(0, 13);
			this.labelSqlSchemaOrSqlID.TabIndex = 0;
			// 
			// page_filter
			// 
			this.page_filter.Controls.AddRange(new System.Windows.Forms.Control[] {
																					  this.useFilter,
																					  this.groupBox2});
			this.page_filter.Location = new System.Drawing.Point(4, 22);
			this.page_filter.Name = "page_filter";
			this.page_filter.Size = new System.Drawing.Size(424, 294);
			this.page_filter.TabIndex = 1;
			// 
			// useFilter
			// 
			this.useFilter.Checked = true;
			this.useFilter.CheckState = System.Windows.Forms.CheckState.Checked;
			this.useFilter.Location = new System.Drawing.Point(8, 16);
			this.useFilter.Name = "useFilter";
			this.useFilter.Size = new System.Drawing.Size(400, 24);
			this.useFilter.TabIndex = 0;
			this.useFilter.CheckedChanged += new System.EventHandler(this.useFilter_CheckedChanged);
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.filterVal,
																					this.filterCriteria,
																					this.labelSchema});
			this.groupBox2.Location = new System.Drawing.Point(8, 72);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(408, 136);
			this.groupBox2.TabIndex = 3;
			this.groupBox2.TabStop = false;
			// 
			// filterVal
			// 
			this.filterVal.Location = new System.Drawing.Point(8, 96);
			this.filterVal.Name = "filterVal";
			this.filterVal.Size = new System.Drawing.Size(392, 20);
			this.filterVal.TabIndex = 2;
			this.filterVal.Text = "";
			this.filterVal.TextChanged += new System.EventHandler(this.filterVal_TextChanged);
			// 
			// filterCriteria
			// 
			this.filterCriteria.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.filterCriteria.Location = new System.Drawing.Point(8, 56);
			this.filterCriteria.Name = "filterCriteria";
			this.filterCriteria.Size = new System.Drawing.Size(392, 22);
			this.filterCriteria.TabIndex = 1;
			this.filterCriteria.SelectedIndexChanged += new System.EventHandler(this.filterCriteria_SelectedIndexChanged);
			// 
			// labelSchema
			// 
			this.labelSchema.AutoSize = true;
			this.labelSchema.Location = new System.Drawing.Point(8, 32);
			this.labelSchema.Name = "labelSchema";
			this.labelSchema.Size = new System.Drawing.Size(0, 13);
			this.labelSchema.TabIndex = 2;
			// 
			// okButton
			// 
			this.okButton.Location = new System.Drawing.Point(88, 328);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(112, 23);
			this.okButton.TabIndex = 4;
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			// 
			// cancelButton
			// 
			this.cancelButton.Location = new System.Drawing.Point(208, 328);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(112, 23);
			this.cancelButton.TabIndex = 5;
			this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
			// 
			// btn_addConnHelp
			// 
			this.btn_addConnHelp.Location = new System.Drawing.Point(328, 328);
			this.btn_addConnHelp.Name = "btn_addConnHelp";
			this.btn_addConnHelp.Size = new System.Drawing.Size(104, 23);
			this.btn_addConnHelp.TabIndex = 6;
			this.btn_addConnHelp.Click += new System.EventHandler(this.btn_addConnHelp_Click);
			// 
			// AddConnDlg
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(440, 357);
			this.ControlBox = false;
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.btn_addConnHelp,
																		  this.cancelButton,
																		  this.okButton,
																		  this.pageFilter});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.helpProvider1.SetHelpKeyword(this, "vs.ibmdb.addconnectiondialog");
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AddConnDlg";
			this.helpProvider1.SetShowHelp(this, true);
			this.ShowInTaskbar = false;
			this.Load += new System.EventHandler(this.AddConnDlg_Load);
			this.pageFilter.ResumeLayout(false);
			this.page_Conn.ResumeLayout(false);
			this.page_options.ResumeLayout(false);
			this.groupBoxAuthId.ResumeLayout(false);
			this.page_filter.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion
		#endregion Function Stubs (Generated)

		private void page_summary_Click(object sender, System.EventArgs e)
		{
		}

		private void pageConn_Click(object sender, System.EventArgs e)
		{
		}

		private void AddConnDlg_Load(object sender, System.EventArgs e)
		{
		
		}

		private void groupBox2_Enter(object sender, System.EventArgs e)
		{
		
		}

		private void page_options_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		
		}

		private void filterCriteria_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Choosing a criterion counts as a user edit, so later defaults do not replace it.
			this.bFilterDirty = true;
		}

		private void testConn_Click(object sender, System.EventArgs e)
		{
			// Builds a throwaway model to test with and leaves the modelConn field untouched.
			IBM.Data.Tools.db2vcxml.ModelConn modelConn = initializeModelFromDlg();
			IBM.Data.Tools.db2vcxml.DbUtil.testConnection(modelConn);
		}

		private void filterValues_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		
		}

		private void filterVals_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		}

		private void filterMode_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		
		}

		/// <summary>
		/// The checkbox starts checked, so the criteria and value controls start enabled.
		/// </summary>
		private void initializeFilter()
		{
			if (this.UseFilter)
			{
				
				filterCriteria.Enabled = true;
				filterVal.Enabled = true;
			} else {
				filterCriteria.Enabled = false;
				filterVal.Enabled = false;
			}
		}
		private void useFilter_CheckedChanged(object sender, System.EventArgs e)
		{
			initializeFilter();
		}


		private void okButton_Click(object sender, System.EventArgs e)
		{
			bool connectionExists = false;
			// When editing and alias and user are unchanged apart from case, the dialog closes
			// with OK without the duplicate check or the probe, and ModelConnCreated stays null.
			if (org_dbAlias != null && org_dbAlias.Length != 0
				&& org_userID != null
				&& string.Compare(org_dbAlias, DbAlias, true) == 0
				&& string.Compare(org_userID, UserID, true) == 0)
           {
				// trying to edit Properties and Ok without error
				DialogResult = DialogResult.OK;
				Close();
				return;
			}

			// The duplicate check runs only when a ModelUtil was supplied.
			if (modelUtil != null && modelUtil.checkDupConn(DbAlias, UserID))
			{
				System.Windows.Forms.MessageBox.Show(CNLS.loadString("DupConnError"), CNLS.loadString("DuplicateConnection"));
				connectionExists = true;
			}	
			if (connectionExists == false)
			{
				modelConn = initializeModelFromDlg();
				IBM.Data.Tools.db2vcxml.Filter iFil = new IBM.Data.Tools.db2vcxml.Filter();
				if (this.UseFilter)
				{
					iFil = this.FilterValues;
				}
				try
				{
					DbPlatformName platformName;
					DbPlatformVersion platformVersion;
					string cstr;
					// An Unknown platform is turned into an exception so that it shares the single
					// catch; connectionExists then serves as the failure flag that keeps the
					// dialog open.
					IBM.Data.Tools.db2vcxml.DbUtil.dummyOpenGetPlatform(modelConn, out platformName, out platformVersion, out cstr);
					if (platformName == IBM.Data.Tools.db2vcxml.DbPlatformName.Unknown)
						throw new Exception(" ");
					modelConn.PlatformName = platformName;
					modelConn.PlatformVersion = platformVersion;
					modelConn.ConnString = cstr;
					this.ConnString = cstr;
				}
				catch (Exception)
				{
					System.Windows.Forms.MessageBox.Show(CNLS.loadString("ConnectionFailed"), CNLS.loadString("NMP_DAWIZARD_CONPAGE_CAPTION"));
					connectionExists = true;		
				}
			}
			// Seeds the filter unless the user edited it: the default owner with the equals
			// criterion, otherwise the user ID, otherwise the listed schemas with the not-equals
			// criterion; for example, an empty owner and user db2admin give "db2admin" with
			// equals.
			if (connectionExists == false && this.bFilterDirty == false)
			{
				if (DefaultOwner != null && DefaultOwner.Length != 0)
				{
					this.filterVal.Text = DefaultOwner;
                    this.filterCriteria.Text = CNLS.loadString("FILTER_SCHEMA_EQ");
				}
				else if (UserID != null && UserID.Length != 0)
				{
					this.filterVal.Text = UserID;
                    this.filterCriteria.Text = CNLS.loadString("FILTER_SCHEMA_EQ");
				}
				else
				{
					this.filterVal.Text = "SYSIBM SYSCAT SYSSTAT SYSPROC SYSFUN SYSROUTINE XUDFS";
                    this.filterCriteria.Text = CNLS.loadString("FILTER_SCHEMA_NOT_EQ"); 
				}
			}
			if (connectionExists == false)
			{
				DialogResult = DialogResult.OK;
     			Close();
			}
		}
		


		private void connName_TextChanged(object sender, System.EventArgs e)
		{
			
		}

		private void dbAlias_TextChanged(object sender, System.EventArgs e)
		{
			// Same enabling rule as initDisplay, rerun on each keystroke so OK follows the alias
			// field.
			if (DbAlias == null || DbAlias.Length == 0)
			{
				okButton.Enabled = false;
				this.AcceptButton = cancelButton;
			} 
			else 
			{
				okButton.Enabled = true;
				this.AcceptButton = okButton;
			}
			// Refreshes the shown name, which ConnName may keep unchanged in modify mode.
			connName.Text = ConnName;
		}
		private void dbAlias_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (DbAlias == null || DbAlias.Length == 0)
			{
				okButton.Enabled = false;
				this.AcceptButton = cancelButton;
			} 
			else 
			{
				okButton.Enabled = true;
				this.AcceptButton = okButton;
			}

		}

		public void GetDB2EnumeratorInstances() 
		{	 
			string s = null;
			// Enumerate the current DB2 databases.
			IBM.Data.DB2.DB2Enumerator.DB2EnumResults enumResults = IBM.Data.DB2.DB2Enumerator.Enumerate();
			IBM.Data.DB2.DB2Enumerator.DB2EnumResult tmpResult = enumResults.pFirst;
			while(tmpResult != null)
			{
				s = tmpResult.szDatabase;
				if (s != null && s.Trim().Length != 0)
				{
					if (!this.dbAlias.Items.Contains(s))
					{
						this.dbAlias.Items.Add(s);
					}

				}
				tmpResult = tmpResult.pNext;
			}
			IBM.Data.DB2.DB2Enumerator.CloseEnum(enumResults);

		}
		private void userID_TextChanged(object sender, System.EventArgs e)
		{
			connName.Text = ConnName;
		}

		private void cancelButton_Click(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}

		private void btn_addConnHelp_Click(object sender, System.EventArgs e)
		{
			// Opens the help namespace and keyword that initDlg registered on helpProvider1.
			Help.ShowHelp(this, helpProvider1.HelpNamespace, helpProvider1.GetHelpKeyword(this));
		}

		private void tabControl_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Once the user has edited the filter, tab switches leave it alone.
			if (this.bFilterDirty == true)
			{
				return;
			}
			switch (pageFilter.SelectedIndex)
			{
				case 2: //page_filter
					// Applies the same owner, user, then schema-list defaults as okButton_Click
					// when the filter page is shown.
					if (DefaultOwner != null && DefaultOwner.Length != 0)
					{
						this.filterVal.Text = DefaultOwner;
                        this.filterCriteria.Text = CNLS.loadString("FILTER_SCHEMA_EQ");
					}
					else if (UserID != null && UserID.Length != 0)
					{
						this.filterVal.Text = UserID;
                        this.filterCriteria.Text = CNLS.loadString("FILTER_SCHEMA_EQ");
					}
					else
					{
						this.filterVal.Text = "SYSIBM SYSCAT SYSSTAT SYSPROC SYSFUN SYSROUTINE XUDFS";
						this.filterCriteria.Text = CNLS.loadString("FILTER_SCHEMA_NOT_EQ"); 
					}
					// Setting filterVal.Text and filterCriteria.Text above fires their change
					// handlers, which mark the filter dirty; this reset keeps the prefill from
					// counting as a user edit.
					this.bFilterDirty = false;
					break;	
				case 0: // page_1
					this.bFilterDirty = false;
					break;
				case 1: //page_options	
					this.bFilterDirty = false;
					break;

				default:
					break;
			}
		
		}

		private void filterVal_TextChanged(object sender, System.EventArgs e)
		{
			// Any change to the filter text, typed or set in code, marks the filter as edited.
			this.bFilterDirty = true;
		}
	}
}
