/*
 * A Windows Forms control that edits one DB2 parameter data type held in an IBMDB2TypeWrapper. It
 * shows only the length, unit, precision, scale, bit-data, subtype, encoding and CCSID fields that
 * fit the chosen SQL type and the OS390 or AS400 flags. The client sets the flags, calls
 * AdjustForOS390 and optionally PopulateWidgetWithAllDataTypes to fill the lists, assigns
 * IBMDB2DataTypeObject, then calls SetTheParamTypeAttrs to lay out the fields. Picking a type in
 * the SQL type box stores it in the wrapper, resets the fields to that type's defaults and raises
 * OnSQLTypeChanged with the wrapper. The other controls' handlers write their values into the same
 * wrapper, and some check limits, showing a message box and restoring a value.
 */
using System.ComponentModel;
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using EnvDTE;
using IBM.Data.Tools.db2vcmui.nongui;
using IBM.Data.Tools.db2vcmui.eventargs;
namespace IBM.Data.Tools.db2vcmui.gui {
	/// <summary>
	/// Summary description for IBMDB2DataTypeWidget.
	/// </summary>
	[Guid("D8A28F5A-348B-4968-8933-693FC974E160")]
	public class IBMDB2DataTypeWidget : System.Windows.Forms.UserControl {
		/// <summary>
		/// Builds the controls, then installs an empty wrapper through the property setter so the
		/// handlers always have a type to read and write.
		/// </summary>
		public IBMDB2DataTypeWidget() {
			InitializeComponent();
			IBMDB2DataTypeObject = null;
			m_LengthErrorMessage = new SortedList();
			// Each row of LENGTH_ERROR_MESSAGES pairs a type name with its message, and the type
			// name becomes the key; SortedList.Add throws if two rows share a key.
			for (int i = 0; i < LENGTH_ERROR_MESSAGES.GetLength(0); i++)
				m_LengthErrorMessage.Add(LENGTH_ERROR_MESSAGES[i, 0], LENGTH_ERROR_MESSAGES[i, 1]);
			// The designer positions are captured here, before SetTheParamTypeAttrs moves the
			// encoding controls into the subtype slot for graphic types, so they can be put back
			// for character types.
			m_pointSchemaLabel = EncodingSchemaLabel.Location;
			m_pointSchemaField = EncodingSchemaComboBox.Location;
			m_pointSubTypeLabel = CharacterSubTypeLabel.Location;
			m_pointSubTypeField = CharacterSubTypeComboBox.Location;
		}

		/// <summary>
		/// Designer layout. Most fields start hidden, and several pairs share a position because at
		/// most one of each pair shows for a given type: length and precision, scale and unit, and
		/// encoding and CCSID. The SQL type box is not a drop-down list, so the user can also type
		/// a type name.
		/// </summary>
		private void InitializeComponent() {
			this.CCSIDLabel = new System.Windows.Forms.Label();
			this.CCSIDNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.EncodingSchemaComboBox = new System.Windows.Forms.ComboBox();
			this.EncodingSchemaLabel = new System.Windows.Forms.Label();
			this.CharacterSubTypeComboBox = new System.Windows.Forms.ComboBox();
			this.CharacterSubTypeLabel = new System.Windows.Forms.Label();
			this.ForBitDataCheckBox = new System.Windows.Forms.CheckBox();
			this.ParamScaleNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.ParamScaleLabel = new System.Windows.Forms.Label();
			this.ParamUnitComboBox = new System.Windows.Forms.ComboBox();
			this.ParamUnitLabel = new System.Windows.Forms.Label();
			this.ParamLengthNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.ParamLengthLabel = new System.Windows.Forms.Label();
			this.ParamPrecisionNumbericUpDown = new System.Windows.Forms.NumericUpDown();
			this.ParamPrecisionLabel = new System.Windows.Forms.Label();
			this.ParamSQLTypeComboBox = new System.Windows.Forms.ComboBox();
			this.ParamSQLTypeLabel = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.CCSIDNumericUpDown)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ParamScaleNumericUpDown)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ParamLengthNumericUpDown)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ParamPrecisionNumbericUpDown)).BeginInit();
			this.SuspendLayout();
			// 
			// CCSIDLabel 
			// 
			this.CCSIDLabel.AutoSize = true;
			this.CCSIDLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.CCSIDLabel.Location = new System.Drawing.Point(168, 56);
			this.CCSIDLabel.Name = "CCSIDLabel";
			this.CCSIDLabel.TabIndex = 52;
			this.CCSIDLabel.Size = new System.Drawing.Size(0, 13);
			this.CCSIDLabel.Visible = false;
			// 
			// CCSIDNumericUpDown 
			// 
			this.CCSIDNumericUpDown.Location = new System.Drawing.Point(168, 72);
			this.CCSIDNumericUpDown.Maximum = new decimal(new int[] {
			62245,
			0,
			0,
			0});
			this.CCSIDNumericUpDown.Minimum = new decimal(new int[] {
			36,
			0,
			0,
			0});
			this.CCSIDNumericUpDown.Name = "CCSIDNumericUpDown";
			this.CCSIDNumericUpDown.Size = new System.Drawing.Size(80, 20);
			this.CCSIDNumericUpDown.TabIndex = 7;
			this.CCSIDNumericUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.CCSIDNumericUpDown.Value = new decimal(new int[] {
			37,
			0,
			0,
			0});
			this.CCSIDNumericUpDown.Visible = false;
			this.CCSIDNumericUpDown.MouseUp += new System.Windows.Forms.MouseEventHandler(this.CCSIDNumericUpDown_MouseUp);
			this.CCSIDNumericUpDown.Leave += new System.EventHandler(this.CCSIDNumericUpDown_Leave);
			// 
			// EncodingSchemaComboBox 
			// 
			this.EncodingSchemaComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.EncodingSchemaComboBox.ImeMode = System.Windows.Forms.ImeMode.On;
			this.EncodingSchemaComboBox.ItemHeight = 14;
			this.EncodingSchemaComboBox.Location = new System.Drawing.Point(168, 72);
			this.EncodingSchemaComboBox.Name = "EncodingSchemaComboBox";
			this.EncodingSchemaComboBox.Size = new System.Drawing.Size(80, 22);
			this.EncodingSchemaComboBox.TabIndex = 8;
			this.EncodingSchemaComboBox.Visible = false;
			this.EncodingSchemaComboBox.SelectedValueChanged += new System.EventHandler(this.EncodingSchemaComboBox_SelectedValueChanged);
			// 
			// EncodingSchemaLabel 
			// 
			this.EncodingSchemaLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.EncodingSchemaLabel.Location = new System.Drawing.Point(168, 56);
			this.EncodingSchemaLabel.Name = "EncodingSchemaLabel";
			this.EncodingSchemaLabel.Size = new System.Drawing.Size(120, 16);
			this.EncodingSchemaLabel.TabIndex = 49;
			this.EncodingSchemaLabel.Visible = false;
			// 
			// CharacterSubTypeComboBox 
			// 
			this.CharacterSubTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.CharacterSubTypeComboBox.ImeMode = System.Windows.Forms.ImeMode.On;
			this.CharacterSubTypeComboBox.ItemHeight = 14;
			this.CharacterSubTypeComboBox.Location = new System.Drawing.Point(0, 72);
			this.CharacterSubTypeComboBox.Name = "CharacterSubTypeComboBox";
			this.CharacterSubTypeComboBox.Size = new System.Drawing.Size(152, 22);
			this.CharacterSubTypeComboBox.TabIndex = 6;
			this.CharacterSubTypeComboBox.SelectedValueChanged += new System.EventHandler(this.CharacterSubTypeComboBox_SelectedValueChanged);
			// 
			// CharacterSubTypeLabel 
			// 
			this.CharacterSubTypeLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.CharacterSubTypeLabel.Location = new System.Drawing.Point(0, 56);
			this.CharacterSubTypeLabel.Name = "CharacterSubTypeLabel";
			this.CharacterSubTypeLabel.Size = new System.Drawing.Size(152, 16);
			this.CharacterSubTypeLabel.TabIndex = 47;
			this.CharacterSubTypeLabel.Text = "Character Subtype";
			this.CharacterSubTypeLabel.Visible = false;
			// 
			// ForBitDataCheckBox 
			// 
			this.ForBitDataCheckBox.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.ForBitDataCheckBox.Location = new System.Drawing.Point(272, 8);
			this.ForBitDataCheckBox.Name = "ForBitDataCheckBox";
			this.ForBitDataCheckBox.Size = new System.Drawing.Size(120, 56);
			this.ForBitDataCheckBox.TabIndex = 3;
			this.ForBitDataCheckBox.Text = "Dla danych bitowych";
			this.ForBitDataCheckBox.Visible = false;
			this.ForBitDataCheckBox.CheckedChanged += new System.EventHandler(this.ForBitDataCheckBox_CheckedChanged);
			// 
			// ParamScaleNumericUpDown 
			// 
			this.ParamScaleNumericUpDown.Location = new System.Drawing.Point(272, 24);
			this.ParamScaleNumericUpDown.Maximum = new decimal(new int[] {
			31,
			0,
			0,
			0});
			this.ParamScaleNumericUpDown.Name = "ParamScaleNumericUpDown";
			this.ParamScaleNumericUpDown.Size = new System.Drawing.Size(64, 20);
			this.ParamScaleNumericUpDown.TabIndex = 4;
			this.ParamScaleNumericUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.ParamScaleNumericUpDown.Visible = false;
			this.ParamScaleNumericUpDown.TextChanged += new System.EventHandler(this.ParamScaleNumericUpDown_TextChanged);
			this.ParamScaleNumericUpDown.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ParamScaleNumericUpDown_MouseUp);
			this.ParamScaleNumericUpDown.KeyUp += new System.Windows.Forms.KeyEventHandler(this.ParamScaleNumericUpDown_KeyUp);
			// 
			// ParamScaleLabel 
			// 
			this.ParamScaleLabel.AutoSize = true;
			this.ParamScaleLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.ParamScaleLabel.Location = new System.Drawing.Point(272, 8);
			this.ParamScaleLabel.Name = "ParamScaleLabel";
			this.ParamScaleLabel.TabIndex = 40;
			this.ParamScaleLabel.Size = new System.Drawing.Size(0, 13);
			this.ParamScaleLabel.Visible = false;
			// 
			// ParamUnitComboBox 
			// 
			this.ParamUnitComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ParamUnitComboBox.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.ParamUnitComboBox.ItemHeight = 14;
			this.ParamUnitComboBox.Items.AddRange(new object[] {
			 "bytes",
			 "gigabytes",
			 "kilobytes",
			 "megabytes"});
			this.ParamUnitComboBox.Location = new System.Drawing.Point(272, 24);
			this.ParamUnitComboBox.Name = "ParamUnitComboBox";
			this.ParamUnitComboBox.Sorted = true;
			this.ParamUnitComboBox.Size = new System.Drawing.Size(86, 22);
			this.ParamUnitComboBox.TabIndex = 5;
			this.ParamUnitComboBox.Visible = false;
			this.ParamUnitComboBox.SelectedValueChanged += new System.EventHandler(this.ParamUnitComboBox_SelectedValueChanged);
			// 
			// ParamUnitLabel 
			// 
			this.ParamUnitLabel.AutoSize = true;
			this.ParamUnitLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.ParamUnitLabel.Location = new System.Drawing.Point(272, 8);
			this.ParamUnitLabel.Name = "ParamUnitLabel";
			this.ParamUnitLabel.TabIndex = 44;
			this.ParamUnitLabel.Size = new System.Drawing.Size(0, 13);
			this.ParamUnitLabel.Visible = false;
			// 
			// ParamLengthNumericUpDown 
			// 
			this.ParamLengthNumericUpDown.Location = new System.Drawing.Point(168, 24);
			this.ParamLengthNumericUpDown.Maximum = new decimal(new int[] {
			2147483468,
			0,
			0,
			0});
			this.ParamLengthNumericUpDown.Minimum = new decimal(new int[] {
			1,
			0,
			0,
			0});
			this.ParamLengthNumericUpDown.Name = "ParamLengthNumericUpDown";
			this.ParamLengthNumericUpDown.Size = new System.Drawing.Size(80, 20);
			this.ParamLengthNumericUpDown.TabIndex = 2;
			this.ParamLengthNumericUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.ParamLengthNumericUpDown.Value = new decimal(new int[] {
			1,
			0,
			0,
			0});
			this.ParamLengthNumericUpDown.Visible = false;
			this.ParamLengthNumericUpDown.TextChanged += new System.EventHandler(this.ParamLengthNumericUpDown_TextChanged);
			this.ParamLengthNumericUpDown.KeyUp += new System.Windows.Forms.KeyEventHandler(this.ParamLengthNumericUpDown_KeyUp);
			// 
			// ParamLengthLabel 
			// 
			this.ParamLengthLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.ParamLengthLabel.Location = new System.Drawing.Point(168, 8);
			this.ParamLengthLabel.Name = "ParamLengthLabel";
			this.ParamLengthLabel.Size = new System.Drawing.Size(88, 16);
			this.ParamLengthLabel.TabIndex = 38;
			this.ParamLengthLabel.Text = "Length";
			this.ParamLengthLabel.Visible = false;
			// 
			// ParamPrecisionNumbericUpDown 
			// 
			this.ParamPrecisionNumbericUpDown.Location = new System.Drawing.Point(168, 24);
			this.ParamPrecisionNumbericUpDown.Maximum = new decimal(new int[] {
			31,
			0,
			0,
			0});
			this.ParamPrecisionNumbericUpDown.Name = "ParamPrecisionNumbericUpDown";
			this.ParamPrecisionNumbericUpDown.Size = new System.Drawing.Size(64, 20);
			this.ParamPrecisionNumbericUpDown.TabIndex = 3;
			this.ParamPrecisionNumbericUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.ParamPrecisionNumbericUpDown.Visible = false;
			this.ParamPrecisionNumbericUpDown.TextChanged += new System.EventHandler(this.ParamPrecisionNumbericUpDown_TextChanged);
			this.ParamPrecisionNumbericUpDown.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ParamPrecisionNumbericUpDown_MouseUp);
			this.ParamPrecisionNumbericUpDown.KeyUp += new System.Windows.Forms.KeyEventHandler(this.ParamPrecisionNumbericUpDown_KeyUp);
			// 
			// ParamPrecisionLabel 
			// 
			this.ParamPrecisionLabel.AutoSize = true;
			this.ParamPrecisionLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.ParamPrecisionLabel.Location = new System.Drawing.Point(168, 8);
			this.ParamPrecisionLabel.Name = "ParamPrecisionLabel";
			this.ParamPrecisionLabel.TabIndex = 42;
			this.ParamPrecisionLabel.Size = new System.Drawing.Size(0, 13);
			this.ParamPrecisionLabel.Visible = false;
			// 
			// ParamSQLTypeComboBox 
			// 
			this.ParamSQLTypeComboBox.ImeMode = System.Windows.Forms.ImeMode.On;
			this.ParamSQLTypeComboBox.ItemHeight = 14;
			this.ParamSQLTypeComboBox.Items.AddRange(new object[] {
			 "BIGINT",
			 "BLOB",
			 "CHARACTER",
			 "CLOB",
			 "DATE",
			 "DBCLOB",
			 "DECIMAL",
			 "DOUBLE",
			 "FLOAT",
			 "GRAPHIC",
			 "INTEGER",
			 "REAL",
			 "SMALLINT",
			 "TIME",
			 "TIMESTAMP",
			 "VARCHAR",
			 "VARGRAPHIC"});
			this.ParamSQLTypeComboBox.Location = new System.Drawing.Point(0, 24);
			this.ParamSQLTypeComboBox.Name = "ParamSQLTypeComboBox";
			this.ParamSQLTypeComboBox.Sorted = true;
			this.ParamSQLTypeComboBox.Size = new System.Drawing.Size(152, 22);
			this.ParamSQLTypeComboBox.TabIndex = 0;
			this.ParamSQLTypeComboBox.KeyUp += new System.Windows.Forms.KeyEventHandler(this.ParamSQLTypeComboBox_KeyUp);
			this.ParamSQLTypeComboBox.SelectedValueChanged += new System.EventHandler(this.ParamSQLTypeComboBox_SelectedValueChanged);
			this.ParamSQLTypeComboBox.Leave += new System.EventHandler(this.ParamSQLTypeComboBox_Leave);
			// 
			// ParamSQLTypeLabel 
			// 
			this.ParamSQLTypeLabel.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.ParamSQLTypeLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.ParamSQLTypeLabel.Location = new System.Drawing.Point(0, 8);
			this.ParamSQLTypeLabel.Name = "ParamSQLTypeLabel";
			this.ParamSQLTypeLabel.Size = new System.Drawing.Size(112, 16);
			this.ParamSQLTypeLabel.TabIndex = 36;
			this.ParamSQLTypeLabel.Text = "Type";
			// 
			// IBMDB2DataTypeWidget 
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
			this.CCSIDLabel,
			this.CCSIDNumericUpDown,
			this.EncodingSchemaComboBox,
			this.EncodingSchemaLabel,
			this.CharacterSubTypeComboBox,
			this.CharacterSubTypeLabel,
			this.ForBitDataCheckBox,
			this.ParamScaleNumericUpDown,
			this.ParamScaleLabel,
			this.ParamUnitComboBox,
			this.ParamUnitLabel,
			this.ParamLengthNumericUpDown,
			this.ParamLengthLabel,
			this.ParamPrecisionNumbericUpDown,
			this.ParamPrecisionLabel,
			this.ParamSQLTypeComboBox,
			this.ParamSQLTypeLabel});
			this.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Name = "IBMDB2DataTypeWidget";
			this.Size = new System.Drawing.Size(400, 104);
			((System.ComponentModel.ISupportInitialize)(this.CCSIDNumericUpDown)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ParamScaleNumericUpDown)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ParamLengthNumericUpDown)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ParamPrecisionNumbericUpDown)).EndInit();
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Hides the type-dependent fields but leaves the SQL type box and the CCSID controls
		/// alone. Subtype and encoding are hidden only in OS390 or AS400 mode, the only modes that
		/// show them.
		/// </summary>
		private void makeSQLTypeWidgetsInvisible() {
			ParamLengthNumericUpDown.Visible = false;
			ParamUnitComboBox.Visible = false;
			ParamScaleNumericUpDown.Visible = false;
			ParamPrecisionNumbericUpDown.Visible = false;
			ForBitDataCheckBox.Visible = false;
			ParamPrecisionLabel.Visible = false;
			ParamScaleLabel.Visible = false;
			ParamUnitLabel.Visible = false;
			ParamLengthLabel.Visible = false;
			if (OS390 || AS400) {
				this.CharacterSubTypeLabel.Visible = false;
				this.CharacterSubTypeComboBox.Visible = false;
				this.EncodingSchemaLabel.Visible = false;
				this.EncodingSchemaComboBox.Visible = false;
			}
		}

		///<summary>
		/// This method sets the attribute of SQL Type combobox based on selected SQL Type. The second parameter defaultValue is used to determine if 
		// the paramlength,precision and scale and paramunit values are set to default values or not                                        
		///</summary>
		public void SetTheParamTypeAttrs( bool defaultValue )
		{
           	 	// With defaultValue false the box is first reloaded from the wrapper, and the
           	 	// fields then show the stored length, precision, scale and unit. With true the box
           	 	// text stands and the fields get the type's defaults.
           	 	if (!defaultValue)
					ParamSQLTypeComboBox.Text = m_currentType.DisplayID;
				// All type checks below use the trimmed, upper-cased box text, so " varchar"
				// matches VARCHAR.
				string tempText = ParamSQLTypeComboBox.Text.Trim().ToUpper();
	
	           	// AS400 rebuilds the subtype list for every character or graphic type, so its
	           	// choices always match the type now shown.
	           	if (AS400)
	           	{
		            	if (tempText.Equals(IBMDB2DataType.SQL_TYPE_DBCLOB) || tempText.Equals(IBMDB2DataType.SQL_TYPE_GRAPHIC) || tempText.Equals(IBMDB2DataType.SQL_TYPE_VARGRAPHIC) || tempText.Equals(IBMDB2DataType.SQL_TYPE_CLOB)
		            		|| tempText.Equals(IBMDB2DataType.SQL_TYPE_CHARACTER) || tempText.Equals(IBMDB2DataType.SQL_TYPE_VARCHAR))
		            	{
						this.CharacterSubTypeComboBox.Items.Clear();
	
						// Graphic types offer only no subtype or a CCSID. CLOB adds mixed and SBCS
						// data. CHARACTER and VARCHAR also get FOR BIT DATA.
						if (tempText.Equals(IBMDB2DataType.SQL_TYPE_DBCLOB) || tempText.Equals(IBMDB2DataType.SQL_TYPE_GRAPHIC) || tempText.Equals(IBMDB2DataType.SQL_TYPE_VARGRAPHIC))
						{
							this.CharacterSubTypeComboBox.Items.Add(IBMDB2DataType.CHAR_NO_SUBTYPE);
							this.CharacterSubTypeComboBox.Items.Add(IBMDB2DataType.CCSID_CHAR_SUBTYPE);
						}
						else if (tempText.Equals(IBMDB2DataType.SQL_TYPE_CLOB))
						{
							this.CharacterSubTypeComboBox.Items.Add(IBMDB2DataType.CHAR_NO_SUBTYPE);
							this.CharacterSubTypeComboBox.Items.Add(IBMDB2DataType.CHAR_FOR_MIXED_DATA);
							this.CharacterSubTypeComboBox.Items.Add(IBMDB2DataType.CHAR_FOR_SBCS_DATA);
							this.CharacterSubTypeComboBox.Items.Add(IBMDB2DataType.CCSID_CHAR_SUBTYPE);
						}
						else
						{
							this.CharacterSubTypeComboBox.Items.Add(IBMDB2DataType.CHAR_NO_SUBTYPE);
							this.CharacterSubTypeComboBox.Items.Add(IBMDB2DataType.CHAR_FOR_MIXED_DATA);
							this.CharacterSubTypeComboBox.Items.Add(IBMDB2DataType.CHAR_FOR_SBCS_DATA);
							this.CharacterSubTypeComboBox.Items.Add(IBMDB2DataType.CCSID_CHAR_SUBTYPE);
							this.CharacterSubTypeComboBox.Items.Add(IBMDB2DataType.CHAR_FOR_BIT_DATA);
						}
	
						// Selecting the stored subtype raises
						// CharacterSubTypeComboBox_SelectedValueChanged, which returns at once
						// because the item equals the wrapper's subtype.
						this.CharacterSubTypeComboBox.SelectedItem = m_currentType.CharSubType;
						this.CharacterSubTypeComboBox.Visible = true;
						this.CharacterSubTypeLabel.Visible = true;
	
						// The CCSID field shows only for the CCSID subtype, filled from the
						// wrapper. NumericUpDown.Value throws if the stored CCSIDLength lies
						// outside the control's Minimum and Maximum.
						if (m_currentType.CharSubType.Equals(IBMDB2DataType.CCSID_CHAR_SUBTYPE))
						{
							this.CCSIDNumericUpDown.Visible = true;
							this.CCSIDLabel.Visible = true;
							this.CCSIDNumericUpDown.Value = m_currentType.CCSIDLength;
						}
						else
						{
							this.CCSIDNumericUpDown.Visible = false;
							this.CCSIDLabel.Visible = false;
						}
		        		}
		        		else
		        		{
						// Non-character types on AS400 show no subtype or CCSID.
						this.CharacterSubTypeComboBox.Visible = false;
						this.CharacterSubTypeLabel.Visible = false;
						this.CCSIDNumericUpDown.Visible = false;
	        				this.CCSIDLabel.Visible = false;
				}
			}

			// OS390 never shows the bit-data check box; FOR BIT DATA is a subtype item there
			// instead.
			if (OS390)
			{
				ForBitDataCheckBox.Visible = false;

				// CLOB loses the FOR BIT DATA item and other types get it back if it is missing.
				// Example: CLOB then VARCHAR removes it, then appends it again at the end of the
				// list.
				if (tempText.Equals(IBMDB2DataType.SQL_TYPE_CLOB))
				{
					if (this.CharacterSubTypeComboBox.Items.Contains(IBMDB2DataType.CHAR_FOR_BIT_DATA))
			                {
			                    this.CharacterSubTypeComboBox.Items.Remove(IBMDB2DataType.CHAR_FOR_BIT_DATA);
			                }
				}
				else
				{
					if (!this.CharacterSubTypeComboBox.Items.Contains(IBMDB2DataType.CHAR_FOR_BIT_DATA))
			                {
			                    this.CharacterSubTypeComboBox.Items.Add(IBMDB2DataType.CHAR_FOR_BIT_DATA);
					}
				}

				this.EncodingSchemaComboBox.SelectedItem = m_currentType.EncodingSchema;
				this.CharacterSubTypeComboBox.SelectedItem = m_currentType.CharSubType;

				// Character types put the encoding controls back in their own place beside the
				// subtype. Encoding is hidden while FOR BIT DATA is the selected subtype.
				if (tempText.Equals(IBMDB2DataType.SQL_TYPE_CHARACTER) || tempText.Equals(IBMDB2DataType.SQL_TYPE_VARCHAR) || tempText.Equals(IBMDB2DataType.SQL_TYPE_CLOB))
				{
					EncodingSchemaLabel.Location = m_pointSchemaLabel;
					EncodingSchemaComboBox.Location = m_pointSchemaField;
					CharacterSubTypeLabel.Visible = true;
					CharacterSubTypeComboBox.Visible = true;
		       	        	
		       	        	if (!IBMDB2DataType.CHAR_FOR_BIT_DATA.Equals(this.CharacterSubTypeComboBox.SelectedItem))
					{
						EncodingSchemaLabel.Visible = true;
				            	EncodingSchemaComboBox.Visible = true;
					}
					else
					{
						EncodingSchemaLabel.Visible = false;
				            	EncodingSchemaComboBox.Visible = false;
					}      	
				}
				else if (tempText.Equals(IBMDB2DataType.SQL_TYPE_GRAPHIC) || tempText.Equals(IBMDB2DataType.SQL_TYPE_VARGRAPHIC) || tempText.Equals(IBMDB2DataType.SQL_TYPE_DBCLOB))
				{
					// Graphic types have no subtype, so the encoding controls take the subtype's
					// slot at the left edge.
					EncodingSchemaLabel.Location = m_pointSubTypeLabel;
					EncodingSchemaComboBox.Location = m_pointSubTypeField;
					CharacterSubTypeLabel.Visible = false;
					CharacterSubTypeComboBox.Visible = false;
					EncodingSchemaLabel.Visible = true;
				    	EncodingSchemaComboBox.Visible = true;
				}
				else
				{
					CharacterSubTypeLabel.Visible = false;
					CharacterSubTypeComboBox.Visible = false;
					EncodingSchemaLabel.Visible = false;
					EncodingSchemaComboBox.Visible = false;
				}      	
			}


		    // LOB types show length and unit and hide precision, scale and bit data.
		    if (tempText.Equals(IBMDB2DataType.SQL_TYPE_BLOB)
		     || tempText.Equals(IBMDB2DataType.SQL_TYPE_CLOB)
		     || tempText.Equals(IBMDB2DataType.SQL_TYPE_DBCLOB))
		    {
		         ParamLengthNumericUpDown.Visible = true;
		         ParamUnitComboBox.Visible = true;
		         ParamScaleNumericUpDown.Visible = false;
		         ParamPrecisionNumbericUpDown.Visible = false;
		         ForBitDataCheckBox.Visible = false;
		         ParamPrecisionLabel.Visible = false;
		         ParamScaleLabel.Visible = false;
		         ParamUnitLabel.Visible = true;
		         ParamLengthLabel.Visible = true;
		
			 // In default mode DBCLOB gets its own default length, while BLOB and CLOB share
			 // SQL_DEFAULT_CLOB_LENGTH. All three get the default unit.
			 if ( defaultValue == true)
			 {
			     if (tempText.Equals(IBMDB2DataType.SQL_TYPE_DBCLOB))
			     {
				         ParamLengthNumericUpDown.Value = IBMDB2DataType.SQL_DEFAULT_DBCLOB_LENGTH;
				}
		
			     else
			     {
					 ParamLengthNumericUpDown.Value = IBMDB2DataType.SQL_DEFAULT_CLOB_LENGTH;
			     }
		   	         ParamUnitComboBox.Text = IBMDB2DataType.SQL_DEFAULT_BLOB_UNIT;
			 }
			 else
			 {
		           	 // Setting the length Value raises TextChanged, which runs
		           	 // validateLengthNumericUpDownControl and writes the length back into the
		           	 // wrapper.
		           	 ParamLengthNumericUpDown.Value = m_currentType.paramLength;
		         	 ParamUnitComboBox.Text = m_currentType.paramUnit;
			 }
		
			 // When precision and scale change to zero, their TextChanged handlers also write zero
			 // into the wrapper, so a LOB carries no leftover numeric settings.
			 ParamScaleNumericUpDown.Value = 0;
			 ParamPrecisionNumbericUpDown.Value = 0;
		    }
		    else if (tempText.Equals(IBMDB2DataType.SQL_TYPE_CHARACTER)
		          || tempText.Equals(IBMDB2DataType.SQL_TYPE_VARCHAR)
		          || tempText.Equals(IBMDB2DataType.SQL_TYPE_GRAPHIC)
		          || tempText.Equals(IBMDB2DataType.SQL_TYPE_VARGRAPHIC))
		    {
		        // Character and graphic types show only a length and clear the unit, scale and
		        // precision.
		        ParamLengthNumericUpDown.Visible = true;
		        ParamUnitComboBox.Visible = false;
		        ParamScaleNumericUpDown.Visible = false;
		        ParamPrecisionNumbericUpDown.Visible = false;
		        ParamPrecisionLabel.Visible = false;
		        ParamScaleLabel.Visible = false;
		        ParamUnitLabel.Visible = false;
		        ParamUnitComboBox.Text = null;
		        ParamScaleNumericUpDown.Value = 0;
		        ParamPrecisionNumbericUpDown.Value = 0;
		        ParamLengthLabel.Visible = true;
		
		       if ( (tempText.Equals(IBMDB2DataType.SQL_TYPE_VARCHAR))
		         || (tempText.Equals(IBMDB2DataType.SQL_TYPE_CHARACTER)) )
		            {
					// The bit-data check box is offered only for CHARACTER and VARCHAR outside
					// OS390 and AS400; those two modes handle bit data through the subtype list.
					// Setting Checked raises CheckedChanged, which writes the same value back to
					// the wrapper.
					if ( ! ( OS390 || AS400 ) )
				    {
							ForBitDataCheckBox.Visible = true;
							ForBitDataCheckBox.Checked = m_currentType.ForBitData;
					}
		          }
		           else
		             {
		             ForBitDataCheckBox.Visible = false;
		           }
		
				// Default mode reselects the stored encoding and subtype and then applies the
				// per-type default length, matched by literal type names.
				if ( defaultValue == true)
				{
					this.EncodingSchemaComboBox.SelectedItem = m_currentType.EncodingSchema;
					this.CharacterSubTypeComboBox.SelectedItem = m_currentType.CharSubType;
		
				if (tempText.Equals("CHARACTER"))
				{
		       	          ParamLengthNumericUpDown.Value = IBMDB2DataType.SQL_DEFAULT_CHARACTER_LENGTH;
				}
				else if (tempText.Equals("VARCHAR"))
				{
		                  ParamLengthNumericUpDown.Value = IBMDB2DataType.SQL_DEFAULT_VARCHAR_LENGTH;
				}
				else if (tempText.Equals("GRAPHIC"))
				{
		                  ParamLengthNumericUpDown.Value = IBMDB2DataType.SQL_DEFAULT_GRAPHIC_LENGTH;
				}
				else if (tempText.Equals("VARGRAPHIC"))
				{
		                  ParamLengthNumericUpDown.Value = IBMDB2DataType.SQL_DEFAULT_VARGRAPHIC_LENGTH;
				}
			       }
			       else
			       {
		               // Stored mode restores the wrapper's own length for any of the four types.
		               ParamLengthNumericUpDown.Value = m_currentType.paramLength;
			       }
		    }
		    else if (tempText.Equals(IBMDB2DataType.SQL_TYPE_DECIMAL))
		    {
		       ParamLengthNumericUpDown.Visible = false;
		       ParamUnitComboBox.Visible = false;
		       ParamScaleNumericUpDown.Visible = true;
		       ParamPrecisionNumbericUpDown.Visible = true;
		       ForBitDataCheckBox.Visible = false;
		       ParamPrecisionLabel.Visible = true;
		       ParamScaleLabel.Visible = true;
		       ParamUnitLabel.Visible = false;
		       ParamLengthLabel.Visible = false;
		       
		       // The maximum sits one above the decimal limit, so the spinner can reach a value
		       // that validateThePrecisionValue then reports and pulls back.
		       ParamPrecisionNumbericUpDown.Maximum = IBMDB2DataType.MAX_DECIMAL_PRECISION+1;
		       ParamScaleNumericUpDown.Maximum = IBMDB2DataType.MAX_DECIMAL_SCALE;
		
				if (defaultValue)
				{
		         // Default mode applies the decimal defaults; otherwise the stored precision and
		         // scale come back from the wrapper.
		         ParamPrecisionNumbericUpDown.Value = IBMDB2DataType.SQL_DEFAULT_DECIMAL_PRECISION;
		       	 ParamScaleNumericUpDown.Value = IBMDB2DataType.SQL_DEFAULT_DECIMAL_SCALE;
			}
			else
			{
		         ParamPrecisionNumbericUpDown.Value = m_currentType.paramPrecision;
		       	 ParamScaleNumericUpDown.Value = m_currentType.paramScale;
			}
		       // DECIMAL uses no unit, so the unit text is cleared.
		       ParamUnitComboBox.Text = null;
		    }
		    else if (tempText.Equals(IBMDB2DataType.SQL_TYPE_INTEGER)
		          || tempText.Equals(IBMDB2DataType.SQL_TYPE_BIGINT)
		          || tempText.Equals(IBMDB2DataType.SQL_TYPE_SMALLINIT)
		          || tempText.Equals(IBMDB2DataType.SQL_TYPE_REAL)
		          || tempText.Equals(IBMDB2DataType.SQL_TYPE_DOUBLE)
		          || tempText.Equals(IBMDB2DataType.SQL_TYPE_DATE)
		          || tempText.Equals(IBMDB2DataType.SQL_TYPE_TIME)
		          || tempText.Equals(IBMDB2DataType.SQL_TYPE_TIMESTAMP))
		    {
		    	// Fixed-size types show no parameters. OS390 also hides subtype and encoding here;
		    	// AS400 already hid them above.
		    	ParamLengthNumericUpDown.Visible = false;
		        ParamUnitComboBox.Visible = false;
		        ParamScaleNumericUpDown.Visible = false;
		        ParamPrecisionNumbericUpDown.Visible = false;
		        ForBitDataCheckBox.Visible = false;
			if (OS390)
			{
				this.CharacterSubTypeLabel.Visible = false;
				this.CharacterSubTypeComboBox.Visible = false;
				this.EncodingSchemaLabel.Visible = false;
				this.EncodingSchemaComboBox.Visible = false;
			}
		        ParamPrecisionLabel.Visible = false;
		        ParamScaleLabel.Visible = false;
		        ParamUnitLabel.Visible = false;
		        ParamLengthLabel.Visible = false;
		        ParamUnitComboBox.Text = null;
		        ParamScaleNumericUpDown.Value = 0;
		        ParamPrecisionNumbericUpDown.Value = 0;
		    }
		    else if (tempText.Equals(IBMDB2DataType.SQL_TYPE_FLOAT))
		    {
		        ParamLengthNumericUpDown.Visible = false;
		        ParamUnitComboBox.Visible = false;
		        ParamScaleNumericUpDown.Visible = false;
		        ParamPrecisionNumbericUpDown.Visible = true;
		        ParamPrecisionLabel.Visible = true;
		        ParamScaleLabel.Visible = false;
		        ParamUnitLabel.Visible = false;
		        ParamLengthLabel.Visible = false;
		        ForBitDataCheckBox.Visible = false;
		        ParamUnitComboBox.Text = null;
		        ParamScaleNumericUpDown.Value = 0;
		
		        // FLOAT precision can spin one above its default, which serves as its limit here.
		        ParamPrecisionNumbericUpDown.Maximum = IBMDB2DataType.SQL_DEFAULT_FLOAT_PRECISION+1;
		
		    
		        // Default mode uses the FLOAT default precision; otherwise the stored precision is
		        // restored.
		        if (defaultValue)
		           ParamPrecisionNumbericUpDown.Value = IBMDB2DataType.SQL_DEFAULT_FLOAT_PRECISION;
		        else
		           ParamPrecisionNumbericUpDown.Value = m_currentType.paramPrecision;
		    }
		    else
		    {
		       // An unknown name, such as a typed custom type or ROWID, hides every parameter
		       // field. The name is added to the list upper-cased if FindStringExact, which
		       // ignores case, finds no match, so it can be chosen later.
		       makeSQLTypeWidgetsInvisible();
				 if (tempText != "" && tempText != null)
				 {
				 	int index = ParamSQLTypeComboBox.FindStringExact(tempText.ToUpper());
				 	if (index == -1)
				 		ParamSQLTypeComboBox.Items.Add(tempText.ToUpper());
				 }
		    }
	}

		/// <summary>
		/// Leaving the box blank restores the wrapper's type. Otherwise the typed text is handled
		/// as if it had been selected.
		/// </summary>
		private void ParamSQLTypeComboBox_Leave(object sender, System.EventArgs e)
		{
			if ((ParamSQLTypeComboBox.Text.Trim() == "") || (ParamSQLTypeComboBox.Text == null))
			   {
				SetTheParamTypeAttrs(false);
			   }
			else
				{
				ParamSQLTypeComboBox_SelectedValueChanged(sender, e);
				  }
		}

		/// <summary>
		/// Fields are hidden while a name is being typed. They reappear when Leave or a selection
		/// lays them out for the finished name.
		/// </summary>
		private void ParamSQLTypeComboBox_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			makeSQLTypeWidgetsInvisible();
		}

		/// <summary>
		/// Event Handler to set the Parameter Data Type.
		/// Sets the Targeted Data Type class also.
		/// </summary>
		private void ParamSQLTypeComboBox_SelectedValueChanged(object sender, System.EventArgs e)
		 {
			// The check compares case-sensitively before upper-casing. Example: a typed "varchar"
			// against a stored VARCHAR passes and is stored as VARCHAR.
			if (m_currentType.Type.Equals(ParamSQLTypeComboBox.Text))
				return;
			
		   ParamSQLTypeComboBox.Text = ParamSQLTypeComboBox.Text.ToUpper();
		   m_currentType.Type = ParamSQLTypeComboBox.Text;
		   // A new type always gets default parameters, not the old type's values.
		   SetTheParamTypeAttrs(true);
		   
		   // Notify the delegates that the Type has changed
		   // also pass the new type as a parameter to the delegates
		   if ( m_sqlTypeChangedHandler != null)
		   {
		   	IBMVSNetEventArgs deleArgs = new IBMVSNetEventArgs(this.m_currentType);
		   	m_sqlTypeChangedHandler(sender, deleArgs);
		   }
		 }

		private void ParamLengthNumericUpDown_KeyUp(object sender,KeyEventArgs e)
		{
			// Key and text changes both run the length check, so typed and spun values are both
			// seen.
			validateLengthNumericUpDownControl();
		}

		private void ParamLengthNumericUpDown_TextChanged(object sender, System.EventArgs e)
		{
			validateLengthNumericUpDownControl();
		}

		/// <summary>
		/// Event Handlers to validate the Parameter Length field's value against the max value allowed.
		/// It pops a dialog box to the user warning of how long the maximum value can go.
		/// WARNING : The variable LENGTH_ERROR_MESSAGES is an array with error messages and dialog box
		///           titles. This works only so long as the Error Message Server does not switch to a
		///           utility like PropertyResourceBudle
		/// </summary>
		private void validateLengthNumericUpDownControl()
		{
			// Parses the box text into the wrapper's paramLength. The message branch runs only if
			// paramLength then reads back a value other than the one just assigned. It looks up
			// the message by the wrapper's type, splits it at "$$" into text and title, shows it,
			// and writes the number into both the wrapper and the box.
			int number;
			// The text as typed or spun: Mono's box can keep its old Value for a typed one.
			if ( m_currentType == null || !int.TryParse(ParamLengthNumericUpDown.Text, out number))
				return;
			m_currentType.paramLength = number;
			if (number == m_currentType.paramLength)
				return;
			string message = (string)m_LengthErrorMessage[m_currentType.Type];
			// Example: "Too long$$Length" has index 8, giving text "Too long" and title "Length"
			// (length 16 - 8 - 2 = 6).
			int index = message.IndexOf("$$");
			string errMessage = message.Substring(0,index);
			string title   = message.Substring(index+2, message.Length-index-2);
			MessageBox.Show(errMessage, title);
			m_currentType.paramLength = number;
			ParamLengthNumericUpDown.Value = m_currentType.paramLength;
		}

		
		//
		// Validation for the Precision value.
		//

		// NOTE: If more complex validation is needed, you may want to use the TextChanged event.
		
		private void ParamPrecisionNumbericUpDown_KeyUp(object sender,KeyEventArgs e)
		{
           // Key and mouse release both run the same precision check.
           validateThePrecisionValue();
		}

		private void ParamPrecisionNumbericUpDown_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
           validateThePrecisionValue();
		}

		private void ParamPrecisionNumbericUpDown_TextChanged(object sender, System.EventArgs e)
		{
			// Only text that parses reaches the wrapper; partial or empty input and a missing
			// wrapper are ignored.
			int precision;
			if ( m_currentType != null && int.TryParse(ParamPrecisionNumbericUpDown.Text, out precision))
				m_currentType.paramPrecision = precision;
		}

		/// <summary>
		/// Pulls precision above MAX_DECIMAL_PRECISION back to that limit with a message. It then
		/// silently lowers scale to precision. Example: precision 10 and scale 12 become scale 10.
		/// </summary>
		private void validateThePrecisionValue()
		{
			if(ParamPrecisionNumbericUpDown.Value > IBMDB2DataType.MAX_DECIMAL_PRECISION)
			{
				MessageBox.Show(IBM.Data.DB2.CNLS.loadString("ERR_PRECISION_TOO_LONG"),IBM.Data.DB2.CNLS.loadString("ERR_PRECISION_TITLE_LONG"));
				ParamPrecisionNumbericUpDown.Value = IBMDB2DataType.MAX_DECIMAL_PRECISION;
			}
			if ( ParamScaleNumericUpDown.Value > ParamPrecisionNumbericUpDown.Value )
				ParamScaleNumericUpDown.Value = ParamPrecisionNumbericUpDown.Value;	
			
		}

		private void ForBitDataCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			// Reads the wrapper without a null check, relying on the property setter never storing
			// null.
			m_currentType.ForBitData = this.ForBitDataCheckBox.Checked;
		}

		//
		// Validation for the Scale value.
		//
		// NOTE: If more complex validation is needed, you may want to use the TextChanged event.
		 
		private void ParamScaleNumericUpDown_KeyUp(object sender,KeyEventArgs e)
		{
            // Scale is checked on key and mouse release, like precision.
            validateTheScaleValue();
		}

		private void ParamScaleNumericUpDown_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
            validateTheScaleValue();
		}

		 /// <summary>
		 /// Scale may not exceed precision. Example: scale 8 with precision 5 shows the message and
		 /// sets scale to 5.
		 /// </summary>
		 private void validateTheScaleValue()
		{
		    if(ParamScaleNumericUpDown.Value > ParamPrecisionNumbericUpDown.Value)
			{
				MessageBox.Show(IBM.Data.DB2.CNLS.loadString("ERR_SCALE_TOO_LONG"),IBM.Data.DB2.CNLS.loadString("ERR_SCALE_TITLE_LONG"));
				ParamScaleNumericUpDown.Value = ParamPrecisionNumbericUpDown.Value;
			}
		}
		 private void ParamScaleNumericUpDown_TextChanged(object sender, System.EventArgs e)
		{
			int scale;
			// Same rule as for precision: unparsable text or a missing wrapper leaves the stored
			// scale unchanged.
			if ( m_currentType != null && int.TryParse(ParamScaleNumericUpDown.Text, out scale))
				m_currentType.paramScale = scale;
		}

		private void CCSIDNumericUpDown_Leave(object sender, System.EventArgs e)
		{
			// The CCSID is checked when focus leaves and after a spin click, not on each
			// keystroke.
			validateCCSIDLength();
		}

		private void CCSIDNumericUpDown_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			validateCCSIDLength();
		}

		/// <summary>
		/// Applies only while the CCSID subtype is stored, and returns early if the value equals
		/// the stored one. A value below MIN_CCSID_LENGTH or above MAX_CCSID_LENGTH is replaced by
		/// the stored value and reported. Otherwise the value is stored.
		/// </summary>
		private void validateCCSIDLength()
		{	
			if ( m_currentType == null 
				|| !(m_currentType.CharSubType.Equals(IBMDB2DataType.CCSID_CHAR_SUBTYPE)))
				return;

			// decimal.ToInt32 truncates toward zero.
			int number = decimal.ToInt32(CCSIDNumericUpDown.Value);
			if (m_currentType.CCSIDLength == number)
				return;

			// Min value.
			if(CCSIDNumericUpDown.Value < IBMDB2DataType.MIN_CCSID_LENGTH)
			{
				// The box is restored before the message box opens, so the control already shows a
				// valid value while the dialog is up.
				CCSIDNumericUpDown.Value = m_currentType.CCSIDLength;
				MessageBox.Show(IBM.Data.DB2.CNLS.loadString("ERR_MIN_CCSID_LENGTH_REACHED"),
					IBM.Data.DB2.CNLS.loadString("ERR_CCSID_INVALID_LENGTH"));
				return;
			}
			// Max Value.
			if(CCSIDNumericUpDown.Value > IBMDB2DataType.MAX_CCSID_LENGTH)
			{
				CCSIDNumericUpDown.Value = m_currentType.CCSIDLength;
				MessageBox.Show(IBM.Data.DB2.CNLS.loadString("ERR_MAX_CCSID_LENGTH_REACHED"),
					IBM.Data.DB2.CNLS.loadString("ERR_CCSID_INVALID_LENGTH"));
				return;
			}
			m_currentType.CCSIDLength = number;
		}

		private void EncodingSchemaComboBox_SelectedValueChanged(object sender, System.EventArgs e)
		{
			// Reselecting the stored encoding, as SetTheParamTypeAttrs does, returns without
			// writing.
			if (this.EncodingSchemaComboBox.SelectedItem.Equals(m_currentType.EncodingSchema))
				return;
			m_currentType.EncodingSchema = (string)this.EncodingSchemaComboBox.SelectedItem;
		}

		private void CharacterSubTypeComboBox_SelectedValueChanged(object sender, System.EventArgs e)
		{
			// As with the encoding, reselecting the stored subtype returns here, so visibility and
			// the stored subtype change only on a different choice. Removing the selected subtype
			// from the list (FOR BIT DATA for CLOB on OS390) leaves no choice and changes nothing.
			if (this.CharacterSubTypeComboBox.SelectedItem == null || this.CharacterSubTypeComboBox.SelectedItem.Equals(m_currentType.CharSubType))
				return;
			// On OS390, FOR BIT DATA hides the encoding controls and any other subtype shows them.
			if (OS390) 
			{
				if (this.CharacterSubTypeComboBox.SelectedItem.Equals(IBMDB2DataType.CHAR_FOR_BIT_DATA))
				{
					EncodingSchemaComboBox.Visible = false;
			        	EncodingSchemaLabel.Visible = false;
				}
				else
				{
		         		EncodingSchemaComboBox.Visible = true;
			        	EncodingSchemaLabel.Visible = true;
				}
			}
			else if (AS400) 
			{
				// On AS400 the CCSID field appears only for the CCSID subtype, loaded with the
				// stored CCSID.
				if (this.CharacterSubTypeComboBox.SelectedItem.Equals(IBMDB2DataType.CCSID_CHAR_SUBTYPE))
				{
					this.CCSIDNumericUpDown.Visible = true;
					this.CCSIDLabel.Visible = true;
					this.CCSIDNumericUpDown.Value = m_currentType.CCSIDLength;
				}
				else
				{
					this.CCSIDNumericUpDown.Visible = false;
					this.CCSIDLabel.Visible = false;
				}
			}
			// The wrapper is updated last, after visibility, so the equality check above compares
			// against the previous subtype.
			m_currentType.CharSubType = (string) this.CharacterSubTypeComboBox.SelectedItem;
		}

		private void ParamUnitComboBox_SelectedValueChanged(object sender, System.EventArgs e)
		{
			// Copies the unit text straight to the wrapper on every change, including the null set
			// when a type uses no unit.
			m_currentType.paramUnit = ParamUnitComboBox.Text;
		}

		/// <summary>
		/// Widget has a SQL Type Combo box, Parameter Length text field , length type 
		/// combo box, precision and scale numeric value controls. Int he InitializeComponent method
		/// all these components are initialized to some defaults. We need a method to set widget field's 
		/// attributes only and allows the client to selectively enable / disable widget components
		/// based on SQL type, or widget specific property info.
		/// This method is supposed to be invoked by the client. The SQL Combo box reflects the
		/// widget only through the client.
		/// Under some circumstances (such as when a Stored Procedure is just being dragged into a 
		/// design environment) the also need to populate the combo box first
		/// </summary>
		public void PopulateWidgetWithAllDataTypes()
		{
			// Replaces the designer's type list and any typed-in additions with DBTYPE_LIST.
			ParamSQLTypeComboBox.Items.Clear();
			string[] items = IBMDB2DataType.DBTYPE_LIST;
			for (int i = 0 ; i < items.Length ; i++)
			{
				ParamSQLTypeComboBox.Items.Add(items[i]);
			}
		}

		/// <summary>
		/// Widget usually gets created on a Win Form. We need to adjust for the 
		/// extra types for OS390
		/// </summary>
		public void AdjustForOS390()
		{
			// Outside AS400 the encoding and subtype lists are filled once here. AS400 builds its
			// subtype list per type in SetTheParamTypeAttrs. The OS390 and AS400 flags must be set
			// before this call.
			if (!AS400) 
			{
			EncodingSchemaComboBox.Items.Add(IBMDB2DataType.ENCODING_DEFAULT);
			EncodingSchemaComboBox.Items.Add(IBMDB2DataType.ENCODING_ASCII);
			EncodingSchemaComboBox.Items.Add(IBMDB2DataType.ENCODING_EBCDIC);
			
		        CharacterSubTypeComboBox.Items.Add(IBMDB2DataType.CHAR_NO_SUBTYPE); 
			CharacterSubTypeComboBox.Items.Add(IBMDB2DataType.CHAR_FOR_MIXED_DATA);
			CharacterSubTypeComboBox.Items.Add(IBMDB2DataType.CHAR_FOR_SBCS_DATA);
			CharacterSubTypeComboBox.Items.Add(IBMDB2DataType.CHAR_FOR_BIT_DATA);
			}

			if (OS390)  
			{
				// OS390 starts with blank encoding and subtype text and adds ROWID. ROWID matches
				// no branch in SetTheParamTypeAttrs, so it shows no parameter fields.
				this.EncodingSchemaComboBox.Text = "";
				this.CharacterSubTypeComboBox.Text = "";
				ParamSQLTypeComboBox.Items.Add(IBMDB2DataType.SQL_TYPE_ROWID) ;
			}
		}

		public IBMDB2TypeWrapper IBMDB2DataTypeObject
		{
			get { return m_currentType; }
			set
			{
				// A null assignment gets a new empty wrapper, so m_currentType never holds null
				// once the constructor has run.
				if (value == null)
					value = new IBMDB2TypeWrapper();
				m_currentType = value;
			}
		}

		/// <summary>
		/// Plain flags that SetTheParamTypeAttrs and the handlers read on each call. Changing a
		/// flag takes effect at the next layout.
		/// </summary>
		public bool OS390
		{
			get { return m_OS390; }
			set { m_OS390 = value; }
		}

		public bool AS400
		{
			get { return m_AS400; }
			set { m_AS400 = value; }
		}

		/// <summary>
		/// Returns the box text, which can differ from the wrapper's type until a selection or
		/// Leave copies it.
		/// </summary>
		public string Type
		{
			get { return ParamSQLTypeComboBox.Text; }
			set
			{
				// A blank or null type clears the fields and hides them without touching the
				// wrapper.
				if (value == null || value.Trim() == "")
				{
					ParamSQLTypeComboBox.Text = null;
					ParamUnitComboBox.Text = null;
					ParamScaleNumericUpDown.Value = 0;
					ParamPrecisionNumbericUpDown.Value = 0;
					makeSQLTypeWidgetsInvisible();
					return;
				}
				// Setting the text can select a matching list item and so run
				// ParamSQLTypeComboBox_SelectedValueChanged, which resets the fields to defaults.
				ParamSQLTypeComboBox.Text = value.Trim();
			}
		}

		// Member Data
		private bool m_OS390;
		private bool m_AS400;
		/// <summary>
		/// The wrapper shared by every handler; all edits in the control are written into it.
		/// </summary>
		private IBMDB2TypeWrapper m_currentType;
		// Since the widget components get hidden and unhidden we need to remember
		// the original locations
		private System.Drawing.Point m_pointSchemaLabel;
		private System.Drawing.Point m_pointSchemaField;
		private System.Drawing.Point m_pointSubTypeLabel;
		private System.Drawing.Point m_pointSubTypeField;

        /// <summary>
        /// An array with the Error Message and Dialog Box Title
        /// Note the hard coded $$ as delimiter
        /// </summary>
		private static string[,] LENGTH_ERROR_MESSAGES = { 
                            {  IBMDB2DataType.SQL_TYPE_VARCHAR, IBM.Data.DB2.CNLS.loadString("ERR_VARCHAR_LENGTH_TOO_LONG") + "$$" + IBM.Data.DB2.CNLS.loadString("ERR_VARCHAR_LENGTH_TITLE")},
                            {  IBMDB2DataType.SQL_TYPE_CHARACTER, IBM.Data.DB2.CNLS.loadString("ERR_CHARACTER_LENGTH_TOO_LONG") + "$$" + IBM.Data.DB2.CNLS.loadString("ERR_CHARACTER_LENGTH_TITLE")},
                            {  IBMDB2DataType.SQL_TYPE_BLOB, IBM.Data.DB2.CNLS.loadString("ERR_BLOB_LENGTH_TOO_LONG") + "$$" + IBM.Data.DB2.CNLS.loadString("ERR_BLOB_LENGTH_TITLE")},
                            {  IBMDB2DataType.SQL_TYPE_CLOB, IBM.Data.DB2.CNLS.loadString("ERR_CLOB_LENGTH_TOO_LONG") + "$$" + IBM.Data.DB2.CNLS.loadString("ERR_CLOB_LENGTH_TITLE")},
                            {  IBMDB2DataType.SQL_TYPE_DBCLOB, IBM.Data.DB2.CNLS.loadString("ERR_DBCLOB_LENGTH_TOO_LONG") + "$$" + IBM.Data.DB2.CNLS.loadString("ERR_DBCLOB_LENGTH_TITLE")},
                            {  IBMDB2DataType.SQL_TYPE_GRAPHIC, IBM.Data.DB2.CNLS.loadString("ERR_GRAPHIC_LENGTH_TOO_LONG") + "$$" + IBM.Data.DB2.CNLS.loadString("ERR_GRAPHIC_LENGTH_TITLE")},
                            {  IBMDB2DataType.SQL_TYPE_VARGRAPHIC, IBM.Data.DB2.CNLS.loadString("ERR_VARGRAPHIC_LENGTH_TOO_LONG") + "$$" + IBM.Data.DB2.CNLS.loadString("ERR_VARGRAPHIC_LENGTH_TITLE")}
                                                     };
        /// <summary>
        /// Contains an association between error and message string stored in the 
        /// above array
        /// </summary>
		private SortedList m_LengthErrorMessage;

		/// <summary>
		/// When a new SQLType is selected by user, we send a
		/// delegate/eventhandler message to the changed.
		/// </summary>
		private EventHandler m_sqlTypeChangedHandler = null;
		/// <summary>
		/// MethodImplOptions.Synchronized locks the instance around add and remove, so listeners
		/// can subscribe from other threads without losing updates to the delegate.
		/// </summary>
		public event EventHandler OnSQLTypeChanged {
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { m_sqlTypeChangedHandler = (EventHandler)(m_sqlTypeChangedHandler+value); }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { m_sqlTypeChangedHandler = (EventHandler)(m_sqlTypeChangedHandler-value); }
		}
		private System.Windows.Forms.Label CCSIDLabel;
		private System.Windows.Forms.NumericUpDown CCSIDNumericUpDown;
		private System.Windows.Forms.ComboBox EncodingSchemaComboBox;
		private System.Windows.Forms.Label EncodingSchemaLabel;
		private System.Windows.Forms.ComboBox CharacterSubTypeComboBox;
		private System.Windows.Forms.Label CharacterSubTypeLabel;
		private System.Windows.Forms.CheckBox ForBitDataCheckBox;
		private System.Windows.Forms.NumericUpDown ParamScaleNumericUpDown;
		private System.Windows.Forms.Label ParamScaleLabel;
		private System.Windows.Forms.ComboBox ParamUnitComboBox;
		private System.Windows.Forms.Label ParamUnitLabel;
		private System.Windows.Forms.NumericUpDown ParamLengthNumericUpDown;
		private System.Windows.Forms.Label ParamLengthLabel;
		private System.Windows.Forms.NumericUpDown ParamPrecisionNumbericUpDown;
		private System.Windows.Forms.Label ParamPrecisionLabel;
		public System.Windows.Forms.ComboBox ParamSQLTypeComboBox;
		public System.Windows.Forms.Label ParamSQLTypeLabel;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Disposes the designer container only when called through Dispose(true); the base class
		/// disposes the child controls.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
	}
}
