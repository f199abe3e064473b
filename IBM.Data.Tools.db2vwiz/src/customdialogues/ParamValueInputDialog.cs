using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using IBM.Data.Tools.db2vcmui.nongui;
using System.Runtime.InteropServices;

using IBM.Data.DB2;
using IBM.Data.Tools.db2vutlx;
using IBM.Data.Tools.db2vcxml;

namespace IBM.Data.Tools.db2vwiz.customdialogues
{
	#region ParamValueInputDialog_dlg

    /// <summary>
    /// This is the dialog that I modified from the VS sample dialog box
    /// used by user to input the param value for each parameter
    /// </summary>
	
    [GuidAttribute("E2944D26-CE42-43d3-8A4A-E96B404424B5")]		
	public class ParamValueInputDialog : System.Windows.Forms.Form
	{
        #region ParamValueInputDialog_vars

            DataSet m_paramDataSet;
            DataTable m_dataTable;
            SortedList m_paramList;

            /// <summary>
            /// These indices must match the order in which MakeDataSet adds the columns and
            /// AddCustomDataTableStyle adds the column styles: name 0, type 1, null 2, value 3. The
            /// grid indexers below read cells by these positions.
            /// </summary>
            int NULL_CHECK_BOX_COL_NUMBER = 2;
            int PARAM_VALUE_COL_NUMBER = 3;

            // The following represent the columns in the data grid.
            string PARAM_NAME_COLUMN = CNLS.loadString("WIZ_PARAM_NAME");
            string PARAM_TYPE_COLUMN = CNLS.loadString("WIZ_PARAM_TYPE");
            string PARAM_NULL_COLUMN = CNLS.loadString("NULL");
            string PARAM_VALUE_COLUMN = CNLS.loadString("Value");

            /// <summary>
            /// A value equal to this marker is read back as null by populateTheTable. For example,
            /// if the "NULL" resource is "NULL", the marker is "(null)".
            /// </summary>
            static string NULL_NOTATION_STRING = "(" + CNLS.loadString("NULL").ToLower() + ")";
            // Data set name.
            static string PARAMETER_DATASET_NAME = "ParametersDataSet";
            // Data table name.
            static string PARAMETER_TABLE_NAME = "Parameters";
	
        #endregion ParamValueInputDialog_vars

        private System.Windows.Forms.HelpProvider helpProvider1;
        private System.Windows.Forms.DataGrid ParamDataGrid;
        private System.Windows.Forms.Button OKButton;
        private System.Windows.Forms.Button CancelButtonn;
        private System.Windows.Forms.Button HlpBtn;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Component components = null;

        #region ParamValueInputDialog_constructors

        /// <summary>
        /// THe only constructor. in which it takes the param list used
        /// by the GUI to collect user input about the param value for
        /// each parameter
        /// </summary>
        /// <param name="paramList"></param>
        public ParamValueInputDialog( SortedList paramList)
        {
            // InitializeComponent must run first, because internalInitialization uses
            // ParamDataGrid and the buttons it creates.
            InitializeComponent();
            internalInitialization(paramList);

        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // The disposing flag is true only for an explicit Dispose call; managed components are
            // released only in that case.
            if( disposing )
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #endregion ParamValueInputDialog_constructors

        #region ParamValueInputDialog_Windows_Form_Designer_generated_code
		
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ParamValueInputDialog));
            this.ParamDataGrid = new System.Windows.Forms.DataGrid();
            this.OKButton = new System.Windows.Forms.Button();
            this.CancelButtonn = new System.Windows.Forms.Button();
            this.HlpBtn = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.ParamDataGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // ParamDataGrid
            // 
            this.ParamDataGrid.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.ParamDataGrid.BackgroundColor = System.Drawing.SystemColors.Control;
            this.ParamDataGrid.CaptionBackColor = System.Drawing.SystemColors.Control;
            this.ParamDataGrid.CaptionFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.ParamDataGrid.CaptionForeColor = System.Drawing.SystemColors.ControlText;
            this.ParamDataGrid.DataMember = "";
            this.ParamDataGrid.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.ParamDataGrid.GridLineColor = System.Drawing.Color.DarkGray;
            this.ParamDataGrid.HeaderBackColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.ParamDataGrid.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.ParamDataGrid.Location = new System.Drawing.Point(8, 8);
            this.ParamDataGrid.Name = "ParamDataGrid";
            this.ParamDataGrid.Size = new System.Drawing.Size(648, 184);
            this.ParamDataGrid.TabIndex = 0;
            this.ParamDataGrid.Tag = "";
            this.ParamDataGrid.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ParamDataGrid_MouseUp);
			this.ParamDataGrid.Navigate += new NavigateEventHandler( this.ParamDataGrid_Navigate );

			// 
            // OKButton
            // 
            this.OKButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.OKButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.OKButton.Location = new System.Drawing.Point(376, 200);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new System.Drawing.Size(89, 24);
            this.OKButton.TabIndex = 3;
            this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
            // 
            // CancelButtonn
            // 
            this.CancelButtonn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.CancelButtonn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CancelButtonn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.CancelButtonn.Location = new System.Drawing.Point(472, 200);
            this.CancelButtonn.Name = "CancelButtonn";
            this.CancelButtonn.Size = new System.Drawing.Size(89, 24);
            this.CancelButtonn.TabIndex = 1;
            this.CancelButtonn.Click += new System.EventHandler(this.CancelButtonn_Click);
            // 
            // HlpBtn
            // 
            this.HlpBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.HlpBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.HlpBtn.Location = new System.Drawing.Point(568, 200);
            this.HlpBtn.Name = "HlpBtn";
            this.HlpBtn.Size = new System.Drawing.Size(89, 24);
            this.HlpBtn.TabIndex = 2;
            this.HlpBtn.Click += new System.EventHandler(this.HelpBtn_Click);
            // 
            // ParamValueInputDialog
            // 
            this.AcceptButton = this.OKButton;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.AutoScroll = true;
            this.CancelButton = this.CancelButtonn;
            this.ClientSize = new System.Drawing.Size(664, 232);
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                          this.HlpBtn,
                                                                          this.CancelButtonn,
                                                                          this.OKButton,
                                                                          this.ParamDataGrid});
			this.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.HelpButton = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ParamValueInputDialog";
            this.Load += new System.EventHandler(this.Form1_Load);
            ((System.ComponentModel.ISupportInitialize)(this.ParamDataGrid)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion ParamValueInputDialog_Windows_Form_Designer_generated_code

        #region ParamValueInputDialog_Other_accessories_and_functions_defined


		private void internalInitialization(SortedList paramList)
        {
            _CNLS.SetControlsImeModeProperty(this);

            UserSettingsUtil.setFontForDialog(this);

            // Initialize the param_list.
            ParamList = paramList;

            // Initialize the labels &  Buttons
            putUpAllTheLabels();
        
            // Add Grid Table Styles.
            AddCustomDataTableStyle();

            // Create a data set and bind it to our datagrid.
            MakeDataSet();

            // Initialize the help stuff
            this.helpProvider1 = new System.Windows.Forms.HelpProvider();
            // Sets the namespace and keyword that HelpBtn_Click later reads from helpProvider1.
            // This must run before the Help button can be used.
            _CNLS.RegisterDynamicHelp(this.helpProvider1, this, "ibmdevurf-SpecifyParamterValues.htm", "vs.ibmdb.specifyparametervalues");

            // Disable some of this dailog's icons
            ShowInTaskbar = false; 
            // With ControlBox off, the dialog closes only through OK, Cancel or the Escape/Enter
            // bindings set in InitializeComponent.
            ControlBox = false;
            MaximizeBox = false;
            MinimizeBox = false;
        }

		private void putUpAllTheLabels()
        {
		
            Text = CNLS.loadString("PARAM_DLG_TITLE" );
            this.OKButton.Text = CNLS.loadString("BTN_OK_TEXT" );
            this.CancelButtonn.Text = CNLS.loadString( "BTN_CANCEL_TEXT" );
            this.HlpBtn.Text = CNLS.loadString("BTN_HELP_TEXT");
        }

        /// <summary>
        /// The attributes collected.
        /// </summary>
        public SortedList ParamList
        {
            get { return m_paramList; }
            // Null is replaced by an empty list so callers can use Count and the indexer without a
            // null check.
            set 
            {
                if ( value == null )
                    value = new SortedList();
                m_paramList = value; 
            }
        }

        /// <summary>
        /// Returns the procedure name on data grid title
        /// </summary>
        public string ProcedureNameTitle
        {
            get { return ParamDataGrid.CaptionText; }
            set { ParamDataGrid.CaptionText = value; }
        }



        /// <summary>
        /// Builds one grid row per parameter. It also rewrites param.paramValue in place, stripping
        /// quotes and turning blanks into null, even if the dialog is later cancelled.
        /// </summary>
        private void populateTheTable()
        {
            // ParamList is never null because its setter replaces null with an empty list. With no
            // parameters the table is left empty.
            if ( ParamList.Count == 0 )
                return;

            DataRow row;
            string paramName;
            IBMDB2Param param;
            // each row represents a param
            foreach (string paramName1 in ParamList.Keys) {
                paramName = paramName1;
                param = (IBMDB2Param)ParamList[paramName];

                // take out any quote that I added on when we build
                // param for web service in procedure builder
                if ( param.paramValue != null && param.paramValue.Trim().Length != 0 )
                {
                    string str = param.paramValue.Trim();
                    // Removes one pair of surrounding single quotes, so "'abc'" becomes "abc".
                    // Only the outer pair goes; "''x''" becomes "'x'".
                    if ( str.Length >= 2 && str.StartsWith("'") && str.EndsWith("'") )
                        str = str.Substring(1, str.Length-2);
                    
                    param.paramValue = str;
                }
                // Create a new row from our table.

                row = m_dataTable.NewRow();

                // The name cell is later used as the key into ParamList in OKButton_Click and
                // ParamDataGrid_MouseUp. So param.paramName must equal the key it is stored under.
                row[PARAM_NAME_COLUMN] = param.paramName;
                row[PARAM_TYPE_COLUMN] = param.GetDataTypeFormalDesc(false, false);

                // must initialize these two places even when value is null.
                if ( param.paramValue == null ||
                     param.paramValue.Equals(NULL_NOTATION_STRING) )
                 {
                     // Null rows always get both the checkbox set and the marker text. The value
                     // cell is therefore never left as DBNull for them.
                     row[PARAM_NULL_COLUMN] = true;

                     // We really don't need this because when you put up a value.
                     // on a grid and the actual VALUE is set to NULL - so the
                     // cell is actually Empty.  All we need out of the cell
                     // is a NULL or value
                     row[PARAM_VALUE_COLUMN] = NULL_NOTATION_STRING;
                 }
                 else
                 {
                     // Reaching here means the value is not the marker. Whitespace-only text is
                     // treated as null, so "   " becomes a checked row with a null value.
                     if ( param.paramValue == null ||
                          param.paramValue.Trim().Length == 0 )
                     {
                        row[PARAM_NULL_COLUMN] = true;
                        param.paramValue = null;
                     }
                     else
                     {
                        row[PARAM_NULL_COLUMN] = false;
                     }
					 //SF908501
                     row[PARAM_VALUE_COLUMN] = param.paramValue;
                 }

                // Add the row to the table.
                m_dataTable.Rows.Add(row);
            }
        }

       private void AddCustomDataTableStyle()
       {
            // Create a new DataGridTableStyle and modify the
            // GridColumnStyles collection so that the column headings 
            // reflect the values of the custom
            // mappings in the PropertyDescriptors. Assign the
            // new DataGridTableStyle object to the DataGrid control.

            DataGridTableStyle dgTableStyle = new DataGridTableStyle(); 
            dgTableStyle.GridLineColor = System.Drawing.Color.DarkGray;
            // MappingName must equal the DataTable name, or the grid ignores this style and shows
            // default columns.
            dgTableStyle.MappingName = PARAMETER_TABLE_NAME;
            // Name column.
            //++SF908501
            DataGridColumnStyle column = 
                new DataGridTextBoxColumn();
            column.ReadOnly = true;
            column.MappingName=PARAM_NAME_COLUMN;
            column.HeaderText=PARAM_NAME_COLUMN;
            column.Width = 147;
            dgTableStyle.GridColumnStyles.Add(column);

            // Attribute column.
            column = 
                new DataGridTextBoxColumn();
            column.ReadOnly = true;
            column.MappingName=PARAM_TYPE_COLUMN;
            column.HeaderText=PARAM_TYPE_COLUMN;
            column.Width = 150;
            dgTableStyle.GridColumnStyles.Add(column);

            // VALUE TYPE column.
            DataGridColumnStyle nullColumnStyle  = 
                new DataGridBoolColumn();
            nullColumnStyle.MappingName=PARAM_NULL_COLUMN;
            nullColumnStyle.HeaderText=PARAM_NULL_COLUMN;
            nullColumnStyle.Width = 31;
            ((DataGridBoolColumn)nullColumnStyle).AllowNull = false;

            dgTableStyle.GridColumnStyles.Add(nullColumnStyle);

            // This style lets OnCell_EditEvent veto editing. The value cell stays read-only in
            // practice while the null box is checked.
            IBMDataGridTextBoxColumnStyle valueColumnStyle  = 
                new IBMDataGridTextBoxColumnStyle();
            //++SF908501
            valueColumnStyle.ReadOnly = false;
            valueColumnStyle.MappingName=PARAM_VALUE_COLUMN;
            valueColumnStyle.HeaderText=PARAM_VALUE_COLUMN;
            valueColumnStyle.Width = 278;
            valueColumnStyle.EditEvent += new IBMDataGridTextBoxColumnStyle.EditEventDelegate(
            this.OnCell_EditEvent);

            dgTableStyle.GridColumnStyles.Add(valueColumnStyle);
                
            ParamDataGrid.TableStyles.Add(dgTableStyle); 
        }

		/// <summary>
		/// Moving forward to a child view gives a new DataView. AllowNew is switched off again so
		/// the grid shows no blank append row.
		/// </summary>
		private void ParamDataGrid_Navigate( object sender, System.Windows.Forms.NavigateEventArgs ne )
		{
			if ( ne.Forward )
			{
				CurrencyManager cm = 
					(CurrencyManager) BindingContext[ParamDataGrid.DataSource, 
									 ParamDataGrid.DataMember];
				DataView dv = (DataView) cm.List;
				dv.AllowNew = false;
			}
		}

		private void MakeDataSet()
        {
            // Create a new DataSet with the name
            // PARAMETER_DATASET_NAME and a new DataTable with name
            // PARAMETER_TABLE_NAME, and add the table to the DataSet.
            m_paramDataSet = new DataSet(PARAMETER_DATASET_NAME);
            m_dataTable = new DataTable(PARAMETER_TABLE_NAME);

            // Create DataColumn objects and add them to
            // the DataTable.

            DataColumn name_col = 
                new DataColumn(PARAM_NAME_COLUMN);
            DataColumn attribute_col = 
                new DataColumn(PARAM_TYPE_COLUMN);
            DataColumn null_col = 
                new DataColumn(PARAM_NULL_COLUMN, typeof(bool));
            DataColumn value_col = 
                new DataColumn(PARAM_VALUE_COLUMN);    

            m_dataTable.Columns.Add(name_col);
            m_dataTable.Columns.Add(attribute_col);
            m_dataTable.Columns.Add(null_col);
            m_dataTable.Columns.Add(value_col);

            m_paramDataSet.Tables.Add(m_dataTable);

            // Add custom rows to table.
            populateTheTable();

            // SetDataBinding comes before DataSource is set to the table itself. BindingContext
            // below is then looked up with that table as the key.
            ParamDataGrid.SetDataBinding(m_paramDataSet, PARAMETER_TABLE_NAME);
            ParamDataGrid.DataSource = m_paramDataSet.Tables[PARAMETER_TABLE_NAME];
            // The CurrencyManager must be fetched with the same key as ParamDataGrid.DataSource,
            // or a different list is returned.
            CurrencyManager cm = 
				(CurrencyManager) BindingContext[ParamDataGrid.DataSource];
			DataView dv = (DataView) cm.List;
			// Rows correspond one-to-one with parameters, so adding a row from the grid is turned
			// off.
			dv.AllowNew = false;
			// No box is being edited yet, so each box shows its row's value.
			ParamDataGrid.EndEdit(ParamDataGrid.TableStyles[0].GridColumnStyles[NULL_CHECK_BOX_COL_NUMBER], 0, true);
        }

        /// <summary>
        /// Writes each row back to its parameter, using column positions 0, 2 and 3.
        /// </summary>
        private void OKButton_Click(object sender, System.EventArgs e)
        {
            // commit the editing
            CurrencyManager cmgr = (CurrencyManager) 
                BindingContext[ParamDataGrid.DataSource];
                
			// Count comes from the CurrencyManager, so it covers exactly the rows in the bound
			// view.
			int rowCount = cmgr.Count;
			// we just need these two columns
			string paramName;
			object param_value;
			// used to make sure if user check the null box, then we must treat
			// the value as a null regardless of what's in the value column
			bool valueIsNull;

			IBMDB2Param param;

			for ( int i=0; i<rowCount;i++ )
			{
				paramName = (string)ParamDataGrid[i, 0];
				valueIsNull = (bool)ParamDataGrid[i, 2];
                    param_value = ParamDataGrid[i, 3];
                
				param = (IBMDB2Param)ParamList[paramName];

                // A checked null box wins over any text in the value cell. An empty value cell,
                // which holds DBNull, is also stored as null.
                if ( valueIsNull ||
                     param_value.Equals(System.DBNull.Value) )
                {
                    param.paramValue = null;
                }
                else
                {
                    // The value column was created without a type, so it holds strings and this
                    // cast holds for any non-DBNull cell.
                    param.paramValue = (string)param_value;
                }
            }
            Close();        
        }

        
        private void CancelButtonn_Click(System.Object sender, 
			System.EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Clicking the null checkbox is handled here by flipping the bool, not by the grid's own
        /// checkbox editing.
        /// </summary>
        private void ParamDataGrid_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Create a HitTestInfo object using the HitTest method.

            DataGrid.HitTestInfo hitTestInfo = ParamDataGrid.HitTest(e.X, e.Y);
            
            try
            {
                if ( hitTestInfo.Type == DataGrid.HitTestType.Cell &&
                    hitTestInfo.Column == NULL_CHECK_BOX_COL_NUMBER )
                {
                    // Reading the cell back after the toggle gives the new state that decides the
                    // value text.
                    ParamDataGrid[hitTestInfo.Row, hitTestInfo.Column] = 
                        !(bool)ParamDataGrid[hitTestInfo.Row, hitTestInfo.Column];

                    bool valueIsNull = 
                        (bool)ParamDataGrid[hitTestInfo.Row, hitTestInfo.Column];

                    string paramName = 
                        (string)ParamDataGrid[hitTestInfo.Row, 0];

                    IBMDB2Param param = 
                        (IBMDB2Param)ParamList[paramName];


					// based on the new state, manually update the current value
					if ( valueIsNull )
					{
                        ParamDataGrid[hitTestInfo.Row, PARAM_VALUE_COL_NUMBER] = NULL_NOTATION_STRING;
					}
                    else
                    {
                        // Unchecking restores the value held in the parameter object, not text
                        // typed earlier in this dialog. Grid edits reach the parameter only in
                        // OKButton_Click.
                        ParamDataGrid[hitTestInfo.Row, PARAM_VALUE_COL_NUMBER] = param.paramValue;
                    }
                    // The grid's own edit of the box is dropped, so this toggle is the only one, and
                    // the row is drawn anew.
                    ParamDataGrid.EndEdit(ParamDataGrid.TableStyles[0].GridColumnStyles[hitTestInfo.Column], hitTestInfo.Row, true);
                    ParamDataGrid.Invalidate();
                }
            }
            catch (Exception exc)
            {
                // Any failure in the toggle is shown to the user instead of escaping the mouse
                // handler.
                MessageBox.Show(exc.ToString());
            }
        }

        #region HelpBtn_Click

        private void HelpBtn_Click(object sender, System.EventArgs e)
        {
            Help.ShowHelp(this, this.helpProvider1.HelpNamespace, this.helpProvider1.GetHelpKeyword(this));
            // Drill in the ParamValueInputDialog object to get the help namespace
            // that will cause the specified namespace help to come up via a pop up
            // of our Associate Help namespace, file and tag 
        }

        #endregion HelpBtn_Click
        private void Form1_Load(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Returning false stops the value cell from entering edit mode while the row's null box is
        /// checked.
        /// </summary>
        bool OnCell_EditEvent(Object sender,int rowNum)
        {
            bool valueIsNull = (bool)ParamDataGrid[rowNum, this.NULL_CHECK_BOX_COL_NUMBER];

            if ( valueIsNull )
            {
                // select the row, just to prevent some flalish
                // behavuor of the datagrid, try this, when the value
                // colummn editing is disabled, and you try to use Arrow key.
                // ERROR can occur
                ParamDataGrid.Select(rowNum);
            }

            // True lets editing go ahead, which happens only when the row is not marked null.
            return !valueIsNull;
        }

        #endregion ParamValueInputDialog_Other_accessories_and_functions_defined
    }
    #endregion ParamValueInputDialog_dlg

    #region IBMDataGridTextBoxColumnStyle

    /// <summary>
    /// This column style raises EditEvent before editing a cell so that the owner can refuse the
    /// edit.
    /// </summary>
    [GuidAttribute("B870F980-3308-45dc-B34E-BCA89B2C7C58")]
    public class IBMDataGridTextBoxColumnStyle : DataGridTextBoxColumn
    {
        public delegate bool EditEventDelegate(System.Object sender,int rowNum);
    public event EditEventDelegate EditEvent=null;
        System.Windows.Forms.DataGrid m_dataGrid;
        SortedList m_paramList;
        DataSet m_dataSet;
        DataTable m_dataTable;

        public IBMDataGridTextBoxColumnStyle()
        {}

        /// <summary>
        /// This stores references for later use. Nothing in this class reads m_dataSet.
        /// </summary>
        public void Initialize(System.Windows.Forms.DataGrid dg,
                               SortedList pList,
                               DataSet ds,  // this is not really in use anymore.
                               DataTable dt)
        {
            m_dataGrid = dg;
            m_paramList = pList;
            m_dataTable = dt;
            m_dataSet = ds;
        }

        public SortedList ParamList
        { 
            get { return m_paramList;}
            set { m_paramList = value; }
        }

    /// <summary>
    /// If the handler returns false, base.Edit is skipped and no text box appears. With no handler
    /// attached, editing always goes ahead.
    /// </summary>
    protected override void Edit(System.Windows.Forms.CurrencyManager source,
                                     int rowNum, 
                                     System.Drawing.Rectangle bounds, 
        bool readOnly, 
        string instantText, bool cellIsVisible)
        {
    if (EditEvent != null) 
        if(! EditEvent(this,rowNum)) return;

            base.Edit (source, rowNum, bounds, readOnly, instantText, cellIsVisible);
        }
    }

    #endregion IBMDataGridTextBoxColumnStyle
}
