/*
 * Edits three owner values of a connection (DBDEFAULTOWNER, DBPACKAGEOWNER, DBBUILDOWNER) held as
 * attributes on an XmlNode. InitializeTheWidget reads the attributes through the owner properties,
 * whose setters turn null into an empty string and push the value into the text boxes. TextChanged
 * handlers copy the user's typing back into the backing fields. Apply then writes the fields onto
 * the current node. A null node clears the fields and makes Apply do nothing. The package owner
 * label and field are hidden, but their value is still read and written like the other two.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using System.Xml;
using System.Resources;
using IBM.Data.Tools.db2vutlx;
using IBM.Data.Tools.db2vcmui.nongui.utilities;
using IBM.Data.DB2;


namespace IBM.Data.Tools.db2vcmui.gui
{
	[GuidAttribute("06B0ED56-3AAD-41f1-B601-06A9B9424576")]
	public class DB2ConnOptionsPageWidget : System.Windows.Forms.UserControl
	{

		string m_DefaultOwner;
		string m_PackageOwner;
		string m_BuildOwner;
		/// <summary>
		/// The node that InitializeTheWidget read from and that Apply writes back to.
		/// </summary>
		XmlNode m_currentConnXMLNode;

		private bool m_readOnly;

		private HelpProvider helpProvider1;
        private System.Windows.Forms.Label PackageOwnerLbl;
        private System.Windows.Forms.Label BuildOwnerLbl;
        private System.Windows.Forms.TextBox PackageOwnerField;
        private System.Windows.Forms.TextBox BuildOwnerField;
        private System.Windows.Forms.Label DefOwnerLbl;
        private System.Windows.Forms.TextBox DefaultOwnerField;
        private System.Windows.Forms.GroupBox AuthorizationGroupBox;


        private System.ComponentModel.Container components = null;


		public DB2ConnOptionsPageWidget()
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();

			// A null node leaves every owner empty, and Apply stays a no-op until
			// InitializeTheWidget is given a node.
			internalInitialization(null);
		}

		public DB2ConnOptionsPageWidget( XmlNode connXmlNode)
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();

			internalInitialization(connXmlNode);
		}


		private void internalInitialization(XmlNode node)
		{
			// set the controls Valid Ime mode - it is Set always to Disable, by running this common method
			IBM.Data.Tools.db2vutlx._CNLS.SetControlsImeModeProperty(this);


			putUpAllTheLabels();

            // The labels are loaded before the node is read. The help provider is created
            // afterwards, so it is still null while the widget is first filled.
            InitializeTheWidget(node);


			helpProvider1 = new System.Windows.Forms.HelpProvider();

			// register the control and the sub control(s) for help - ie. be consistent across DBAT
			IBM.Data.Tools.db2vutlx._CNLS.RegisterDynamicHelp(helpProvider1, this,
				"ibmdevtsk-SpecifyingDataConnection.htm",
				"vs.ibmdb.connectionstringeditor");
			
		}

		private void putUpAllTheLabels()
		{
			
			IBM.Data.DB2.CNLS.loadStringControlText("DEFAULT_OWNER", DefOwnerLbl);
            IBM.Data.DB2.CNLS.loadStringControlText("BuildOwner", BuildOwnerLbl);
			IBM.Data.DB2.CNLS.loadStringControlText("PackageOwner", PackageOwnerLbl);
			IBM.Data.DB2.CNLS.loadStringControlText("DefaultAuthorizationIDs", AuthorizationGroupBox); 

		}


		/// <summary>
		/// Setting this directly does not refresh the text boxes. InitializeTheWidget both sets it
		/// and reloads the fields.
		/// </summary>
		public XmlNode CurrentConnXMLNode 
		{ 
			get 
			{ 
				return m_currentConnXMLNode; 
			} 
			set 
			{
				m_currentConnXMLNode = value;
			} 
		}


		/// <summary>
		/// For example, a node with DBDEFAULTOWNER="ADMIN" shows ADMIN in DefaultOwnerField, and a
		/// null from GetXmlAttribute becomes "" through the setter.
		/// </summary>
		public void InitializeTheWidget(XmlNode node)
		{
			// update the widget with the contents of the specified node
			CurrentConnXMLNode = node;

			if (node == null)
			{
				// clear out values
				DefaultOwner=null;
				PackageOwner=null;
				BuildOwner=null;
				return;
			}

			// pick up the values from the current node and update the widget
			DefaultOwner = Utilities.GetXmlAttribute(node, ".", "DBDEFAULTOWNER");
			PackageOwner = Utilities.GetXmlAttribute(node, ".", "DBPACKAGEOWNER");
			BuildOwner   = Utilities.GetXmlAttribute(node, ".", "DBBUILDOWNER");
		}


		/// <summary>
		/// Writes the current field values, which can be empty strings, onto the node. Edits stay
		/// only in the widget until this is called.
		/// </summary>
		public void Apply()
		{
			if (CurrentConnXMLNode == null)
				return;


			Utilities.SetXmlAttribute(CurrentConnXMLNode, ".", "DBDEFAULTOWNER", DefaultOwner);
			Utilities.SetXmlAttribute(CurrentConnXMLNode, ".", "DBPACKAGEOWNER", PackageOwner);
			Utilities.SetXmlAttribute(CurrentConnXMLNode, ".", "DBBUILDOWNER", BuildOwner);
			
		}

		/// <summary>
		/// Only the three text boxes are locked. The setters and Apply still change values and the
		/// node.
		/// </summary>
		public bool ReadOnly 
		{ 
			get 
			{ 
				return m_readOnly; 
			} 
			set 
			{

				DefaultOwnerField.ReadOnly = value;
				PackageOwnerField.ReadOnly = value;
                BuildOwnerField.ReadOnly = value;

				m_readOnly = value;
			} 
		}

	
		public string DefaultOwner
		{
			get
			{
				return m_DefaultOwner;
			}
			set
			{
				// Keeps the backing field non-null, so the getter never returns null after any
				// assignment.
				if (value == null)
					value = "";
				m_DefaultOwner = value;
				// Assigning Text raises TextChanged, which writes the same value back into
				// m_DefaultOwner.
				DefaultOwnerField.Text = value;
			
			}
		}
		public string PackageOwner
		{
			get
			{
				return m_PackageOwner;
			}
			set
			{
				if (value == null)
					value = "";
				m_PackageOwner = value;
				PackageOwnerField.Text = value;
			}
		}

		public string BuildOwner
		{
			get
			{
				return m_BuildOwner;
			}
			set
			{
				if (value == null)
					value = "";
				m_BuildOwner = value;
				BuildOwnerField.Text = value;
				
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
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.AuthorizationGroupBox = new System.Windows.Forms.GroupBox();
            this.PackageOwnerLbl = new System.Windows.Forms.Label();
            this.BuildOwnerLbl = new System.Windows.Forms.Label();
            this.PackageOwnerField = new System.Windows.Forms.TextBox();
            this.BuildOwnerField = new System.Windows.Forms.TextBox();
            this.DefOwnerLbl = new System.Windows.Forms.Label();
            this.DefaultOwnerField = new System.Windows.Forms.TextBox();
            this.AuthorizationGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // AuthorizationGroupBox
            // 
            this.AuthorizationGroupBox.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                                this.PackageOwnerLbl,
                                                                                                this.BuildOwnerLbl,
                                                                                                this.PackageOwnerField,
                                                                                                this.BuildOwnerField});
            this.AuthorizationGroupBox.Location = new System.Drawing.Point(8, 40);
            this.AuthorizationGroupBox.Name = "AuthorizationGroupBox";
            this.AuthorizationGroupBox.Size = new System.Drawing.Size(456, 64);
            this.AuthorizationGroupBox.TabIndex = 0;
            this.AuthorizationGroupBox.TabStop = false;
            this.AuthorizationGroupBox.Text = "groupBox1";
            // 
            // PackageOwnerLbl
            // 
            this.PackageOwnerLbl.Location = new System.Drawing.Point(8, 32);
            this.PackageOwnerLbl.Name = "PackageOwnerLbl";
            this.PackageOwnerLbl.Size = new System.Drawing.Size(192, 16);
            this.PackageOwnerLbl.TabIndex = 33;
            this.PackageOwnerLbl.Text = "lblPackageO";
            this.PackageOwnerLbl.Visible = false;
            // 
            // BuildOwnerLbl
            // 
            this.BuildOwnerLbl.Location = new System.Drawing.Point(8, 32);
            this.BuildOwnerLbl.Name = "BuildOwnerLbl";
            this.BuildOwnerLbl.Size = new System.Drawing.Size(160, 16);
            this.BuildOwnerLbl.TabIndex = 32;
            this.BuildOwnerLbl.Text = "LblBuildO";
            // 
            // PackageOwnerField
            // 
            this.PackageOwnerField.Location = new System.Drawing.Point(208, 32);
            this.PackageOwnerField.Name = "PackageOwnerField";
            this.PackageOwnerField.Size = new System.Drawing.Size(232, 20);
            this.PackageOwnerField.TabIndex = 1;
            this.PackageOwnerField.Text = "";
            this.PackageOwnerField.Visible = false;
            this.PackageOwnerField.TextChanged += new System.EventHandler(this.PackageOwnerField_TextChanged);
            // 
            // BuildOwnerField
            // 
            this.BuildOwnerField.Location = new System.Drawing.Point(208, 32);
            this.BuildOwnerField.Name = "BuildOwnerField";
            this.BuildOwnerField.Size = new System.Drawing.Size(232, 20);
            this.BuildOwnerField.TabIndex = 2;
            this.BuildOwnerField.Text = "";
            this.BuildOwnerField.TextChanged += new System.EventHandler(this.BuildOwnerField_TextChanged);
            // 
            // DefOwnerLbl
            // 
            this.DefOwnerLbl.Location = new System.Drawing.Point(8, 8);
            this.DefOwnerLbl.Name = "DefOwnerLbl";
            this.DefOwnerLbl.Size = new System.Drawing.Size(168, 16);
            this.DefOwnerLbl.TabIndex = 25;
            this.DefOwnerLbl.Text = "lbldefOwner";
            // 
            // DefaultOwnerField
            // 
            this.DefaultOwnerField.Location = new System.Drawing.Point(216, 8);
            this.DefaultOwnerField.Name = "DefaultOwnerField";
            this.DefaultOwnerField.Size = new System.Drawing.Size(240, 20);
            this.DefaultOwnerField.TabIndex = 0;
            this.DefaultOwnerField.Text = "";
            this.DefaultOwnerField.TextChanged += new System.EventHandler(this.DefaultOwnerField_TextChanged);
            // 
            // DB2ConnOptionsPageWidget
            // 
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                          this.DefOwnerLbl,
                                                                          this.DefaultOwnerField,
                                                                          this.AuthorizationGroupBox});
            this.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.Name = "DB2ConnOptionsPageWidget";
            this.Size = new System.Drawing.Size(472, 152);
            this.AuthorizationGroupBox.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Keeps the backing field in step with typing, so DefaultOwner and Apply see edits without
        /// reading the control.
        /// </summary>
        private void DefaultOwnerField_TextChanged(object sender, System.EventArgs e)
        {
            m_DefaultOwner = DefaultOwnerField.Text;
        }

        /// <summary>
        /// The package owner field is hidden, so in practice this runs when the PackageOwner setter
        /// changes its text.
        /// </summary>
        private void PackageOwnerField_TextChanged(object sender, System.EventArgs e)
        {
            m_PackageOwner = PackageOwnerField.Text;
        }

        private void BuildOwnerField_TextChanged(object sender, System.EventArgs e)
        {
            m_BuildOwner = BuildOwnerField.Text;
        }
	}



}
