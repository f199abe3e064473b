/*
 * Holds the stored procedure build options (precompile options, compiler path, compiler command, a
 * keep-files flag and an integer value) in instance fields and mirrors them into three text fields
 * and a check box. SetTheWidgetValues reads them from the server through the parser's ExecuteSP
 * and fills the controls, the change handlers copy user edits back into the fields, and
 * StoreTheWidgetValues sends the fields back through a second ExecuteSP call. Setting
 * ModelConnObject or ConnectionXML rebuilds the parser and, once a connection resolves, takes a
 * snapshot that ResetTheValues later restores. When the parser has no connection, server calls are
 * skipped and only the fields are used.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using IBM.Data.Tools.db2vwiz.sp.nongui;
using IBM.Data.Tools.db2vcmui;
using IBM.Data.Tools.db2vcmui.nongui.utilities;
using IBM.Data.DB2;
using System.Data;
using IBM.Data.Tools.db2vcxml;

namespace IBM.Data.Tools.db2vwiz.cutomdialogues
{
	/// <summary>
	/// Fixed COM identity for the control, supplied through the InteropServices Guid attribute.
	/// </summary>
	[Guid("B019A2A8-8F87-4759-BBF0-26453FEEA2E8")]
	public class BldStoredProcOptionsWidget : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Needed Fields
		/// </summary>
		/// 
		private VSSPMetaDataParser m_metaDataparser;
		private ModelConn m_modelConn;
		private string m_connXML;
		private string m_preCompileOptions;
		private string m_CompilerPath;
		private string m_CompilerCommand;
		/// <summary>
		/// Read from the fifth output parameter and written back as the fifth input; no control
		/// displays it.
		/// </summary>
		private int    m_intColumn;
		/// <summary>
		/// Kept as text because the server value may be any of the forms KeepFilesOnServer accepts,
		/// while the check box writes only "TRUE" or "FALSE".
		/// </summary>
		private string m_KeepFiles;
		
		/// <summary>
		/// Snapshot fields, written only by SaveForLaterResetting and read only by ResetTheValues;
		/// they stay null and 0 until the first snapshot.
		/// </summary>
		private string m_ResetpreCompileOptions;
		private string m_ResetCompilerPath;
		private string m_ResetCompilerCommand;
		private int    m_ResetintColumn;
		private string m_ResetKeepFiles;

		private System.Windows.Forms.Label DescriptionLabel;
		private System.Windows.Forms.Label CompEnvLabel;
		private System.Windows.Forms.Label CompOptions;
		private System.Windows.Forms.Label PreCompOptionsLabel;
		private System.Windows.Forms.Button RefreshButton;
		private System.Windows.Forms.CheckBox KeepFilesCheckBox;
		private IBM.Data.Tools.db2vcmui.gui.SQLISenseCtrl CompEnvField;
		private IBM.Data.Tools.db2vcmui.gui.SQLISenseCtrl CompOptField;
		private IBM.Data.Tools.db2vcmui.gui.SQLISenseCtrl PreCompOptField;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Simple constructor
		/// </summary>
		public BldStoredProcOptionsWidget ()
		{
			// InitializeComponent must run first, because internalInitialization sets texts on the
			// controls it creates.
			InitializeComponent();
			internalInitialization ( null, null );
		}

		/// <summary>
		/// Parameterised Constructor
		/// </summary>
		/// <param name="connXML"> XML string representing a connection </param>
		public BldStoredProcOptionsWidget ( string connXML )
		{
			InitializeComponent();
			internalInitialization ( connXML, null );
		}

		/// <summary>
		/// Parameterised Constructor
		/// </summary>
		/// <param name="mConn"> db2vcxml.ModelConn object referring to a connection </param>
		public BldStoredProcOptionsWidget ( ModelConn mConn )
		{
			InitializeComponent();
			internalInitialization ( null, mConn );
		}

		/// <summary>
		/// Common code executed by various constructors.
		/// </summary>
		/// <param name="connXML">db2vcxml.ModelConn</param>
		private void internalInitialization ( string connXML, ModelConn conn )
		{
			UserSettingsUtil.setFontForControl(this);
			putUpAllTheLabels();
			// Either argument may be null; the cached m_modelConn is whatever the parser resolves,
			// and unlike the property setters no snapshot is taken here.
			m_metaDataparser = new VSSPMetaDataParser ( connXML, conn );
			m_modelConn = m_metaDataparser.ModelConnInstance;
			m_connXML	= connXML;
		}

		/// <summary>
		/// Used to Localize the string from the resource files
		/// </summary>
		private void putUpAllTheLabels()
		{
			DescriptionLabel.Text		= CNLS.loadString( "SP_BLD_OPT_DESC" );
			CompEnvLabel.Text			= CNLS.loadString( "SP_BLD_COMP_ENV_LBL" );
			CompOptions.Text			= CNLS.loadString( "SP_BLD_COMP_OPTIONS_LBL" );
			PreCompOptionsLabel.Text	= CNLS.loadString( "SP_BLD_PRE_COMP_OPTIONS_LBL" );
			KeepFilesCheckBox.Text		= CNLS.loadString( "SP_BLD_KEEP_FILE_LBL" );
			RefreshButton.Text			= CNLS.loadString( "Refresh" );
		}

		/// <summary>
		/// Setting up the parameters, required for calling the stored procedure, to store the values
		/// </summary>
		/// <returns>ArrayList containing the input parameters</returns>
		private ArrayList setUpTheInParameters()
		{
			// Builds five input parameters in a fixed order: slots 0 to 3 are VarChar(1024) and
			// slot 4 is an Integer. StoreTheWidgetValues fills them by index, so this order must
			// match the one it uses.
			ArrayList inParametersList = new ArrayList();
			DB2Parameter	pre_path = new DB2Parameter( "MyParam1", DB2Type.VarChar, 1024 );
			pre_path.Direction		 = System.Data.ParameterDirection.Input;
			DB2Parameter    complr_path = new DB2Parameter( "MyParam2", DB2Type.VarChar, 1024 );
			complr_path.Direction	= System.Data.ParameterDirection.Input;
			DB2Parameter	complr_cmd = new DB2Parameter( "MyParam3", DB2Type.VarChar, 1024 );
			complr_cmd.Direction		= System.Data.ParameterDirection.Input;
			DB2Parameter	complr_opt = new DB2Parameter( "MyParam4", DB2Type.VarChar, 1024 );
			complr_opt.Direction		= System.Data.ParameterDirection.Input;
			DB2Parameter	keepfiles = new DB2Parameter( "MyParam5", DB2Type.Integer );
			keepfiles.Direction		= System.Data.ParameterDirection.Input;
			inParametersList.Add( pre_path );
			inParametersList.Add( complr_path );
			inParametersList.Add( complr_cmd );
			inParametersList.Add( complr_opt );
			inParametersList.Add( keepfiles );
			return inParametersList;
		}

		/// <summary>
		/// Setting up the parameters, required for calling the stored procedure, to get the values
		/// </summary>
		/// <returns>ArrayList containing the output parameters</returns>
		private ArrayList setUpTheParameters()
		{
			// Same five slots as setUpTheInParameters but with Output direction;
			// SetTheWidgetValues reads the returned values by the same indices.
			ArrayList parametersList = new ArrayList();
			DB2Parameter	pre_path = new DB2Parameter( "MyParam1", DB2Type.VarChar, 1024 );
			pre_path.Direction		 = System.Data.ParameterDirection.Output;
			DB2Parameter    complr_path = new DB2Parameter( "MyParam2", DB2Type.VarChar, 1024 );
			complr_path.Direction	= System.Data.ParameterDirection.Output;
			DB2Parameter	complr_cmd = new DB2Parameter( "MyParam3", DB2Type.VarChar, 1024 );
			complr_cmd.Direction		= System.Data.ParameterDirection.Output;
			DB2Parameter	complr_opt = new DB2Parameter( "MyParam4", DB2Type.VarChar, 1024 );
			complr_opt.Direction		= System.Data.ParameterDirection.Output;
			DB2Parameter	keepfiles = new DB2Parameter( "MyParam5", DB2Type.Integer );
			keepfiles.Direction		= System.Data.ParameterDirection.Output;
			parametersList.Add( pre_path );
			parametersList.Add( complr_path );
			parametersList.Add( complr_cmd );
			parametersList.Add( complr_opt );
			parametersList.Add( keepfiles );
			return parametersList;
		}

		/// <summary>
		/// This method gets the values from the server. The UI is filled with the values got from the server.
		/// This uses the metadataparser, and the setTheWidgetValues uses the values in the instance variables.
		/// The instance variables could be overwritten by the users choice.
		/// </summary>
		public void SetTheWidgetValues()
		{
			// if there is no metadata object or if there is no connection object, just fill with the information
			// present in the instance variables. This will be for initialization.
			if (( m_metaDataparser == null ) || ( m_metaDataparser.ModelConnInstance == null))
			{
				_setTheWidgetValues();
				return ;
			}
			// Fields are refreshed only when the call returns values; on null they keep their
			// current contents and the controls are filled from them.
			ArrayList parametersList = setUpTheParameters();
			ArrayList parameterValues = m_metaDataparser.ExecuteSP( "db2psmdr!psmd_GetCompilerVariables", parametersList );
			if ( parameterValues != null )
			{
				// Index mapping: 0 precompile options, 1 compiler path, 2 compiler command, 3
				// keep-files text, 4 integer value converted with Convert.ToInt32.
				m_CompilerPath		= (string)parameterValues[1];
				m_CompilerCommand	= (string)parameterValues[2];
				m_preCompileOptions	= (string)parameterValues[0];
				m_KeepFiles			= (string)parameterValues[3];
				m_intColumn			= Convert.ToInt32( parameterValues[4] );
			}
			_setTheWidgetValues();
		}

		private void _setTheWidgetValues()
		{
			// Reading KeepFilesOnServer also normalizes m_KeepFiles. For example, a server value "
			// yes" becomes "YES" and checks the box; if the box changes state, its handler then
			// rewrites the field as "TRUE".
			if ( KeepFilesOnServer )
				KeepFilesCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			else
				KeepFilesCheckBox.CheckState = System.Windows.Forms.CheckState.Unchecked;
			// Setting each Text raises TextChanged, which copies the same value back into its
			// field.
			CompEnvField.Text				= m_CompilerPath;
			CompOptField.Text				= m_CompilerCommand;
			PreCompOptField.Text				= m_preCompileOptions;
		}

		/// <summary>
		/// This saves the values in the instance variables to the DB2 server through a stored procedure call.
		/// Nothing is stored when there is no connection object.
		/// </summary>
		public void StoreTheWidgetValues()
		{
			// With no connection nothing is sent and no error is raised.
			if (( m_metaDataparser == null ) || ( m_metaDataparser.ModelConnInstance == null))
				return ;
			// Slots are filled in the same order the values are read: precompile options, compiler
			// path, compiler command, keep-files text, integer value.
			ArrayList parametersList = setUpTheInParameters();		// setup the parameter list, (for the SP call)
			DB2Parameter parameter = (DB2Parameter)parametersList[0];
			parameter.Value = m_preCompileOptions;
			parameter = (DB2Parameter)parametersList[1];
			parameter.Value = m_CompilerPath;
			parameter = (DB2Parameter)parametersList[2];
			parameter.Value = m_CompilerCommand;
			parameter = (DB2Parameter)parametersList[3];
			parameter.Value	= m_KeepFiles;
			parameter = (DB2Parameter)parametersList[4];
			parameter.Value	= m_intColumn;
			m_metaDataparser.ExecuteSP( "db2psmdr!psmd_SetCompilerVariables", parametersList );
		}

		/// <summary>
		/// This resets the values in the input widget to the data stored previously in the connection instance.
		/// </summary>
		public void ResetTheValues()
		{
			// Restores the snapshot, writes it to the server, then reads it back, so the controls
			// show what the server holds afterwards; without a connection both server steps are
			// skipped and the controls show the restored fields.
			m_preCompileOptions		= m_ResetpreCompileOptions;
			m_KeepFiles				= m_ResetKeepFiles;
			m_CompilerPath			= m_ResetCompilerPath;
			m_CompilerCommand		= m_ResetCompilerCommand;
			m_intColumn				= m_ResetintColumn;
			StoreTheWidgetValues();
			SetTheWidgetValues();
		}

		/// <summary>
		/// This is used to hide or show the refresh button on the widget
		/// </summary>
		public bool ShowRefresh
		{
			get
			{
				return this.RefreshButton.Visible;
			}
			set
			{
				RefreshButton.Visible = value;
			}
		}

		/// <summary>
		/// Backed by m_CompilerCommand and shown in CompOptField, not in the compiler path field.
		/// </summary>
		public string CompileOptions
		{
			get
			{
				return m_CompilerCommand;
			}
			set
			{
				m_CompilerCommand = value;
				CompOptField.Text = m_CompilerCommand;
			}
		}

		public string PreCompileOptions
		{
			get
			{
				return m_preCompileOptions;
			}
			set
			{
				m_preCompileOptions = value;
				PreCompOptField.Text = value;
			}
		}

		public string CompileEnvirnoment
		{
			get
			{
				return m_CompilerPath;
			}
			set
			{
				m_CompilerPath = value;
				CompEnvField.Text = m_CompilerPath;
			}
		}

		/// <summary>
		/// Null or blank gives false; otherwise the trimmed, uppercased text is stored back and
		/// compared. "1", "Y", "YES", "ON", "T" and "TRUE" give true, and any other text, such as
		/// "0" or "NO", gives false.
		/// </summary>
		public bool KeepFilesOnServer
		{
			get
			{
				if (( m_KeepFiles == null ) || ( m_KeepFiles.Trim().Length == 0 ))
					return false;
				m_KeepFiles = m_KeepFiles.Trim().ToUpper();
				if (( m_KeepFiles.Equals( "1" ) ) ||
					( m_KeepFiles.Equals( "Y" ) ) ||
					( m_KeepFiles.Equals( "YES" ) ) ||
					( m_KeepFiles.Equals( "ON" ) ) ||
					( m_KeepFiles.Equals( "T" ) ) ||
					( m_KeepFiles.Equals( "TRUE" ) ))
					return true;
				return false;
			}
			set
			{
				// bool.ToString yields "True" or "False", so after ToUpper the field holds "TRUE"
				// or "FALSE" and the check box is set to match.
				m_KeepFiles = value.ToString().ToUpper();
				if ( m_KeepFiles.Trim().ToString().Equals( "TRUE" ) )
					this.KeepFilesCheckBox.CheckState = System.Windows.Forms.CheckState.Checked ;
				else
					this.KeepFilesCheckBox.CheckState = System.Windows.Forms.CheckState.Unchecked;
			}

		}

		/// <summary>
		/// A new parser is built from the connection alone. Only when it resolves a connection does
		/// SaveForLaterResetting run, which also loads the server values into the controls.
		/// </summary>
		public ModelConn ModelConnObject
		{
			set
			{
				m_metaDataparser = new VSSPMetaDataParser ( null, value );
				m_modelConn = m_metaDataparser.ModelConnInstance;
				if ( m_modelConn != null )
					SaveForLaterResetting();
			}
			get
			{
				return m_modelConn;
			}	
		}

		/// <summary>
		/// The XML string is kept even when no connection resolves from it; in that case no
		/// snapshot is taken.
		/// </summary>
		public string ConnectionXML
		{
			get
			{
				return m_connXML;
			}
			set
			{
				m_connXML = value;
				m_metaDataparser = new VSSPMetaDataParser ( value, null );
				m_modelConn = m_metaDataparser.ModelConnInstance;
				if ( m_modelConn != null )
					SaveForLaterResetting();
			}
		}

		/// <summary>
		/// This basically copies the values in the instance variables to backup values. Hence reset will start from these values.
		/// </summary>
		public void SaveForLaterResetting()
		{
			// Loading first means the snapshot holds the server's current values when connected,
			// not whatever the fields held before.
			SetTheWidgetValues() ;
			m_ResetpreCompileOptions	= m_preCompileOptions;
			m_ResetCompilerPath			= m_CompilerPath;
			m_ResetCompilerCommand		= m_CompilerCommand;
			m_ResetintColumn			= m_intColumn;
			m_ResetKeepFiles			= m_KeepFiles;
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
			this.DescriptionLabel = new System.Windows.Forms.Label();
			this.CompEnvLabel = new System.Windows.Forms.Label();
			this.CompOptions = new System.Windows.Forms.Label();
			this.PreCompOptionsLabel = new System.Windows.Forms.Label();
			this.CompEnvField = new IBM.Data.Tools.db2vcmui.gui.SQLISenseCtrl();
			this.CompOptField = new IBM.Data.Tools.db2vcmui.gui.SQLISenseCtrl();
			this.PreCompOptField = new IBM.Data.Tools.db2vcmui.gui.SQLISenseCtrl();
			this.RefreshButton = new System.Windows.Forms.Button();
			this.KeepFilesCheckBox = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// DescriptionLabel
			// 
			this.DescriptionLabel.Location = new System.Drawing.Point(8, 8);
			this.DescriptionLabel.Name = "DescriptionLabel";
			this.DescriptionLabel.Size = new System.Drawing.Size(624, 48);
			this.DescriptionLabel.TabIndex = 0;
			// 
			// CompEnvLabel
			// 
			this.CompEnvLabel.AutoSize = true;
			this.CompEnvLabel.Location = new System.Drawing.Point(8, 64);
			this.CompEnvLabel.Name = "CompEnvLabel";
			this.CompEnvLabel.Size = new System.Drawing.Size(0, 15);
			this.CompEnvLabel.TabIndex = 1;
			// 
			// CompOptions
			// 
			this.CompOptions.AutoSize = true;
			this.CompOptions.Location = new System.Drawing.Point(8, 96);
			this.CompOptions.Name = "CompOptions";
			this.CompOptions.Size = new System.Drawing.Size(0, 15);
			this.CompOptions.TabIndex = 2;
			// 
			// PreCompOptionsLabel
			// 
			this.PreCompOptionsLabel.AutoSize = true;
			this.PreCompOptionsLabel.Location = new System.Drawing.Point(8, 128);
			this.PreCompOptionsLabel.Name = "PreCompOptionsLabel";
			this.PreCompOptionsLabel.Size = new System.Drawing.Size(0, 15);
			this.PreCompOptionsLabel.TabIndex = 3;
			// 
			// CompEnvField
			// 
			this.CompEnvField.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World, ((System.Byte)(0)));
			this.CompEnvField.GrayedOutCode = null;
			this.CompEnvField.Location = new System.Drawing.Point(208, 64);
			this.CompEnvField.MakeITColorfull = true;
			this.CompEnvField.Multiline = false;
			this.CompEnvField.Name = "CompEnvField";
			this.CompEnvField.Size = new System.Drawing.Size(392, 24);
			this.CompEnvField.TabIndex = 0;
			this.CompEnvField.Text = "";
			this.CompEnvField.UserDefinedKeyWords = null;
			this.CompEnvField.WordWrap = false;
			this.CompEnvField.TextChanged += new System.EventHandler(this.CompEnvField_TextChanged);
			// 
			// CompOptField
			// 
			this.CompOptField.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World, ((System.Byte)(0)));
			this.CompOptField.GrayedOutCode = null;
			this.CompOptField.Location = new System.Drawing.Point(208, 96);
			this.CompOptField.MakeITColorfull = true;
			this.CompOptField.Multiline = false;
			this.CompOptField.Name = "CompOptField";
			this.CompOptField.Size = new System.Drawing.Size(392, 24);
			this.CompOptField.TabIndex = 1;
			this.CompOptField.Text = "";
			this.CompOptField.UserDefinedKeyWords = null;
			this.CompOptField.WordWrap = false;
			this.CompOptField.TextChanged += new System.EventHandler(this.CompOptField_TextChanged);
			// 
			// PreCompOptField
			// 
			this.PreCompOptField.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World, ((System.Byte)(0)));
			this.PreCompOptField.GrayedOutCode = null;
			this.PreCompOptField.Location = new System.Drawing.Point(208, 128);
			this.PreCompOptField.MakeITColorfull = true;
			this.PreCompOptField.Multiline = false;
			this.PreCompOptField.Name = "PreCompOptField";
			this.PreCompOptField.Size = new System.Drawing.Size(392, 24);
			this.PreCompOptField.TabIndex = 3;
			this.PreCompOptField.Text = "";
			this.PreCompOptField.UserDefinedKeyWords = null;
			this.PreCompOptField.WordWrap = false;
			this.PreCompOptField.TextChanged += new System.EventHandler(this.PreCompOptField_TextChanged);
			// 
			// RefreshButton
			// 
			this.RefreshButton.Location = new System.Drawing.Point(8, 192);
			this.RefreshButton.Name = "RefreshButton";
			this.RefreshButton.TabIndex = 6;
			this.RefreshButton.Click += new System.EventHandler(this.RefreshButton_Click);
			// 
			// KeepFilesCheckBox
			// 
			this.KeepFilesCheckBox.Location = new System.Drawing.Point(8, 160);
			this.KeepFilesCheckBox.Name = "KeepFilesCheckBox";
			this.KeepFilesCheckBox.Size = new System.Drawing.Size(544, 24);
			this.KeepFilesCheckBox.TabIndex = 5;
			this.KeepFilesCheckBox.CheckedChanged += new System.EventHandler(this.KeepFilesCheckBox_CheckedChanged);
			// 
			// BldStoredProcOptionsWidget
			// 
			this.Controls.Add(this.KeepFilesCheckBox);
			this.Controls.Add(this.RefreshButton);
			this.Controls.Add(this.PreCompOptField);
			this.Controls.Add(this.CompOptField);
			this.Controls.Add(this.CompEnvField);
			this.Controls.Add(this.PreCompOptionsLabel);
			this.Controls.Add(this.CompOptions);
			this.Controls.Add(this.CompEnvLabel);
			this.Controls.Add(this.DescriptionLabel);
			this.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World, ((System.Byte)(0)));
			this.Name = "BldStoredProcOptionsWidget";
			this.Size = new System.Drawing.Size(640, 216);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Reloads from the server; when values come back, unsaved edits in the fields are
		/// replaced.
		/// </summary>
		private void RefreshButton_Click(object sender, System.EventArgs e)
		{
			SetTheWidgetValues();
		}

		/// <summary>
		/// These handlers keep the fields in step with typing, which is why StoreTheWidgetValues
		/// can read the fields without reading the controls.
		/// </summary>
		private void CompEnvField_TextChanged(object sender, System.EventArgs e)
		{
			m_CompilerPath = CompEnvField.Text;
		}

		private void CompOptField_TextChanged(object sender, System.EventArgs e)
		{
			m_CompilerCommand = CompOptField.Text;		
		}

		private void PreCompOptField_TextChanged(object sender, System.EventArgs e)
		{
			m_preCompileOptions = PreCompOptField.Text;		
		}

		/// <summary>
		/// The check box always writes the canonical "TRUE" or "FALSE", whatever form the server
		/// value had.
		/// </summary>
		private void KeepFilesCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			if ( KeepFilesCheckBox.Checked ) 
				m_KeepFiles = "TRUE";
			else
				m_KeepFiles = "FALSE";		
		}

		private void CompOptButton_Click(object sender, System.EventArgs e)
		{
			// The filter offers three choices: DB2 or SQL script files, text files and all files,
			// each label loaded from resources.
			string m_filter		= CNLS.loadString("DB2FILES") + " (*.db2;*.sql)|*.db2;*.sql|"
				+ CNLS.loadString("TEXTFILES") + " (*.txt)|*.txt|" 
				+ CNLS.loadString("ALLFILES") + " (*.*)|*.*";
			string filename  = Utilities.SelectAFileDlg( m_filter, CNLS.loadString("SP_COMP_OPT_FL_DLG_TITLE"), this );
			CompOptField.Focus();			
			// The chosen file's whole content replaces the compile options text.
			CompOptField.Text = Utilities.ReadFromTheFile(filename);
			m_CompilerCommand = CompOptField.Text;
		}

		private void button1_Click(object sender, System.EventArgs e)
		{
			string m_filter		= CNLS.loadString("DB2FILES") + " (*.db2;*.sql)|*.db2;*.sql|"
				+ CNLS.loadString("TEXTFILES") + " (*.txt)|*.txt|" + CNLS.loadString("ALLFILES") + " (*.*)|*.*";
			// Same file pick as CompOptButton_Click, but the content fills the precompile options
			// field.
			string filename		= Utilities.SelectAFileDlg( m_filter, CNLS.loadString("SP_PRE_COMP_OPT_FL_DLG_TITLE") , this );
			PreCompOptField.Focus();
			PreCompOptField.Text = Utilities.ReadFromTheFile(filename);
			m_preCompileOptions	= PreCompOptField.Text;		
		}
	}
}
