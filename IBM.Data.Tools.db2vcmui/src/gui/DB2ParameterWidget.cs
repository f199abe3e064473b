/*
 * A Windows Forms user control for editing the parameters of a DB2 command: a list box on the left
 * holds DB2Param objects keyed by name in m_parametersList, and a group box on the right edits the
 * one held in CurrentParam. When the list box selection changes, CurrentParam is set and
 * fillInTheParamRelatedGUIControls copies its fields into the detail controls, whose change
 * handlers write edits back into the same object. AutoReflectTheParameters scans command text for
 * named parameters and question marks and adds the ones not yet listed.
 * UpdateTheDB2CommandInstance writes the listed parameters into a DB2Command in order-position
 * order, and UpdateTheWidgetWithDB2Command loads them back. Renames and removals raise
 * CommandTextReplaceParamEvent so the owner can rewrite the command text.
 */
using System;
using WSystem = System;
using WSDraw = System.Drawing;
using WSForms = System.Windows.Forms;
using System.Collections;
using System.Data;
using System.Runtime.InteropServices;

using IBM.Data.DB2;
using IBM.Data.Tools.db2vutlx;
using IBM.Data.Tools.db2vcmui.nongui;

namespace IBM.Data.Tools.db2vcmui.gui
{
	/// <summary>
	/// Summary description for DB2ParameterWidget.
	/// </summary>
	[GuidAttribute("7B41320E-83F6-4588-B1A3-B3F61D83925D")]
	public class DB2ParameterWidget : WSForms.UserControl
	{
		private WSForms.HelpProvider helpProvider1;
		/// <summary>
		/// ValidateTheNameField cuts trimmed names longer than this; it matches the MaxLength of 18
		/// given to ParamNameField.
		/// </summary>
		private static int	MAX_NAME_LENGTH=18;
		/// <summary>
		/// Length given to every parameter created from command text, both named ones and those
		/// made for question marks.
		/// </summary>
		private static int  DEFAULT_SQL_PARAM_LENGTH=8;

		private IBMVSNetListBox ParamListBox;
		private WSForms.GroupBox ParamParameterGroupBox;
		private IBMDB2DataTypeWidget ParameterType;
		private WSForms.Label CourceColumnLabel;
		private WSForms.TextBox SourceColumnTextField;
		private WSForms.CheckBox IsNullableCheckBox;
		private WSForms.Label ParamModeLabel;
		private WSForms.ComboBox ParamModeComboBox;
		private WSForms.Label ParamOrderLabel;
		private WSForms.NumericUpDown ParamPositionField;
		private WSForms.TextBox ParamNameField;
		private WSForms.Label ParamNameLabel;
		/// <summary>
		/// Every detail-control change handler writes into this object, so it must be set before
		/// those handlers can fire.
		/// </summary>
		private DB2Param m_currentParam;
		private WSForms.ComboBox SourceVersionComoBox;
		private WSForms.Label SourceVersionLabel;

		/// <summary>
		/// Event args carry the replacement text in the constructor and the text to find in
		/// StringData, which is always ":" followed by the old parameter name.
		/// </summary>
		public delegate void CommandTextReplaceEvent(object sender, eventargs.IBMVSNetEventArgs arg);
		public event CommandTextReplaceEvent CommandTextReplaceParamEvent = null;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private WSystem.ComponentModel.Container components = null;

		/// <summary>
		/// Handed to the list box as its item collection in the constructor; this control reads it
		/// when scanning command text and when building a DB2Command.
		/// </summary>
		private SortedList  m_parametersList;

		/// <summary>
		/// Guards fillInTheParamRelatedGUIControls so it does not start again while it is already
		/// updating the controls.
		/// </summary>
		private bool		m_alreadyInProcessOfExecuting=false;

		/// <summary>
		/// The parameter list is created before InitializeComponent, and the list box receives it
		/// only after the controls exist.
		/// </summary>
		public DB2ParameterWidget()
		{
			m_parametersList=new System.Collections.SortedList();
			InitializeComponent();
			_CNLS.SetControlsImeModeProperty(this);
            ParamNameField.LostFocus += new WSystem.EventHandler(this.ParamNameField_LostFocus);
			putUpAllTheLabels();
			ParamListBox.RegisterNumericUpDownControl(this.ParamPositionField);
			ParamListBox.ListBoxItemObjectCollection=m_parametersList;
			helpProvider1 = new WSForms.HelpProvider();
			_CNLS.RegisterDynamicHelp(helpProvider1, this,"ibmdevurf-DB2ParamterSpecification.htm","vs.ibmdb.parameterspecification");

		}
		

		/// <summary>
		/// Combo item order is In, Out, InOut, ReturnValue for the mode, and the DataRowVersion
		/// names Current, Default, Original, Proposed for the source version. The chosen text is
		/// stored as-is in CurrentParam.
		/// </summary>
		private void putUpAllTheLabels()
		{
			this.ParamListBox.ListBoxLabel			=global::IBM.Data.DB2.CNLS.loadString("NMP_DB2PARM_LSTBOX_LBL");
            this.ParamListBox.RemoveButtonText		=global::IBM.Data.DB2.CNLS.loadString("NMP_DB2PARM_RMVBTN_LBL");
            this.ParamListBox.AddButtonText		=global::IBM.Data.DB2.CNLS.loadString("NMP_DB2PARM_ADDBTN_LBL");

			this.ParamParameterGroupBox.Text		=global::IBM.Data.DB2.CNLS.loadString("NMP_DB2PARM_GRPBOX_LBL");
			this.ParamNameLabel.Text				=global::IBM.Data.DB2.CNLS.loadString("NMP_DB2PARM_NAME_FLD_LBL");
			this.ParamModeLabel.Text				=global::IBM.Data.DB2.CNLS.loadString("NMP_DB2PARM_MODE_FLD_LBL");
			this.ParamOrderLabel.Text				=global::IBM.Data.DB2.CNLS.loadString("NMP_DB2PARM_ORDER_FLD_LBL");
			this.CourceColumnLabel.Text				=global::IBM.Data.DB2.CNLS.loadString("NMP_DB2PARM_SRCCLMN_FLD_LBL");
			this.IsNullableCheckBox.Text			=global::IBM.Data.DB2.CNLS.loadString("NMP_DB2PARM_ISNULLABLE_FLD_LBL");
			this.SourceVersionLabel.Text			=global::IBM.Data.DB2.CNLS.loadString("NMP_SOURCE_VERSION_LABEL");


			this.ParamModeComboBox.Items.Add	(global::IBM.Data.DB2.CNLS.loadString("NMP_PARAM_TYPE_IN"));
			this.ParamModeComboBox.Items.Add	(global::IBM.Data.DB2.CNLS.loadString("NMP_PARAM_TYPE_OUT"));
			this.ParamModeComboBox.Items.Add	(global::IBM.Data.DB2.CNLS.loadString("NMP_PARAM_TYPE_IN_OUT"));
            this.ParamModeComboBox.Items.Add	(global::IBM.Data.DB2.CNLS.loadString("NMP_PARAM_TYPE_RETURN_VALUE"));

            this.SourceVersionComoBox.Items.Add(global::System.Data.DataRowVersion.Current.ToString());
            this.SourceVersionComoBox.Items.Add(global::System.Data.DataRowVersion.Default.ToString());
            this.SourceVersionComoBox.Items.Add(global::System.Data.DataRowVersion.Original.ToString());
            this.SourceVersionComoBox.Items.Add(global::System.Data.DataRowVersion.Proposed.ToString());

		}


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}

			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.ParamListBox           = new gui.IBMVSNetListBox();
			this.ParamParameterGroupBox	= new WSForms.GroupBox();
            this.SourceVersionLabel     = new WSForms.Label();
            this.SourceVersionComoBox   = new WSForms.ComboBox();
            this.ParameterType			= new gui.IBMDB2DataTypeWidget();
			this.CourceColumnLabel		= new WSForms.Label();
			this.SourceColumnTextField	= new WSForms.TextBox();
			this.IsNullableCheckBox		= new WSForms.CheckBox();
			this.ParamModeLabel			= new WSForms.Label();
			this.ParamModeComboBox		= new WSForms.ComboBox();
			this.ParamOrderLabel		= new WSForms.Label();
			this.ParamPositionField		= new WSForms.NumericUpDown();
			this.ParamNameField			= new WSForms.TextBox();
			this.ParamNameLabel			= new WSForms.Label();
			this.ParamParameterGroupBox.SuspendLayout();
			((WSystem.ComponentModel.ISupportInitialize)(this.ParamPositionField)).BeginInit();
			this.SuspendLayout();
            this.ParamListBox.AddButtonText = "";
            this.ParamListBox.DuplicateNotAllowed = true;
            this.ParamListBox.Font = new System.Drawing.Font("Arial", 8.25F, ((WSDraw.FontStyle)(WSDraw.FontStyle.Regular)), ((WSDraw.GraphicsUnit)(WSDraw.GraphicsUnit.Point)), ((System.Byte)(0)));
            this.ParamListBox.IgnoreSelectedIndexChanged = false;
            this.ParamListBox.ListBoxItemObjectCollection = null;
            this.ParamListBox.ListBoxLabel = "Add Your Label text Here";
            this.ParamListBox.Location = new System.Drawing.Point(8, 8);
            this.ParamListBox.Name = "ParamListBox";
            this.ParamListBox.RemoveButtonText = "";
            this.ParamListBox.SelectedListBoxItemIndex = -1;
            this.ParamListBox.Size = new System.Drawing.Size(240, 280);
            this.ParamListBox.TabIndex = 0;
            this.ParamListBox.OnSelectedItemChanged += new System.EventHandler(this.ParamListBox_OnSelectedItemChanged);
            this.ParamListBox.OnMoveUpListItemBefore += new System.EventHandler(this.ParamListBox_OnMoveUpListItemBefore);
            this.ParamListBox.OnAddClickButton += new System.EventHandler(this.ParamListBox_OnAddClickButton);
            this.ParamListBox.OnRemoveShuffleUp += new System.EventHandler(this.ParamListBox_OnRemoveShuffleUp);
            this.ParamListBox.OnAddListItem += new System.EventHandler(this.ParamListBox_OnAddListItem);
            this.ParamListBox.OnRemoveListItemAfter += new System.EventHandler(this.ParamListBox_OnRemoveListItemAfter);
            this.ParamListBox.OnMoveDownListItemAfter += new System.EventHandler(this.ParamListBox_OnMoveDownListItemAfter);
            this.ParamListBox.OnRemoveListItemBefore += new IBMVSNetListBox.BoolReturnTypeEvent(this.ParamListBox_OnRemoveListItemBefore);
            this.ParamListBox.OnReplaceItemAfter += new System.EventHandler(this.ParamListBox_OnReplaceItemAfter);
            this.ParamListBox.OnMoveDownListItemBefore += new System.EventHandler(this.ParamListBox_OnMoveDownListItemBefore);
            this.ParamListBox.OnMoveUpListItemAfter += new System.EventHandler(this.ParamListBox_OnMoveUpListItemAfter);
            this.ParamListBox.OnDuplcateItemEncountered += new IBMVSNetListBox.DuplcateItemEncountered(this.ParamListBox_OnDuplcateItemEncountered);
            this.ParamParameterGroupBox.Controls.AddRange(new WSForms.Control[] {
            this.SourceVersionLabel,
            this.SourceVersionComoBox,
            this.ParameterType,
            this.CourceColumnLabel,
            this.SourceColumnTextField,
            this.IsNullableCheckBox,
            this.ParamModeLabel,
            this.ParamModeComboBox,
            this.ParamOrderLabel,
            this.ParamPositionField,
            this.ParamNameField,
            this.ParamNameLabel});
            this.ParamParameterGroupBox.Enabled = false;
            this.ParamParameterGroupBox.Font = new System.Drawing.Font("Arial", 8.25F, ((WSDraw.FontStyle)(WSDraw.FontStyle.Regular)), ((WSDraw.GraphicsUnit)(WSDraw.GraphicsUnit.Point)), ((System.Byte)(0)));
            this.ParamParameterGroupBox.Location = new System.Drawing.Point(256, 8);
            this.ParamParameterGroupBox.Name = "ParamParameterGroupBox";
            this.ParamParameterGroupBox.Size = new System.Drawing.Size(416, 272);
            this.ParamParameterGroupBox.TabIndex = 8;
            this.ParamParameterGroupBox.TabStop = false;
            this.ParamParameterGroupBox.Text = "Parameter Detail";
            // 
            // SourceVersionLabel
            // 
            this.SourceVersionLabel.AutoSize = true;
            this.SourceVersionLabel.Location = new WSDraw.Point(184, 72);
            this.SourceVersionLabel.Name = "SourceVersionLabel";
            this.SourceVersionLabel.Size = new WSDraw.Size(0, 13);
            this.SourceVersionLabel.TabIndex = 26;
            // 
            // SourceVersionComoBox
            // 
            this.SourceVersionComoBox.DropDownStyle = WSForms.ComboBoxStyle.DropDownList;
            this.SourceVersionComoBox.ItemHeight = 14;
            this.SourceVersionComoBox.Location = new WSDraw.Point(184, 88);
            this.SourceVersionComoBox.Name = "SourceVersionComoBox";
            this.SourceVersionComoBox.Size = new WSDraw.Size(120, 22);
            this.SourceVersionComoBox.TabIndex = 5;
            this.SourceVersionComoBox.SelectedIndexChanged += new System.EventHandler(this.SourceVersionComoBox_SelectedIndexChanged);
            // 
            // ParameterType
            // 
            this.ParameterType.AS400 = false;
            this.ParameterType.Font = new WSDraw.Font("Arial", 8.25F, WSDraw.FontStyle.Regular, WSDraw.GraphicsUnit.Point, ((System.Byte)(0)));
            this.ParameterType.Location = new WSDraw.Point(16, 160);
            this.ParameterType.Name = "ParameterType";
            this.ParameterType.OS390 = false;
            this.ParameterType.Size = new WSDraw.Size(392, 56);
            this.ParameterType.TabIndex = 7;
            this.ParameterType.Type = "";
            // 
            // CourceColumnLabel
            // 
            this.CourceColumnLabel.AutoSize = true;
            this.CourceColumnLabel.ImeMode = WSForms.ImeMode.NoControl;
            this.CourceColumnLabel.Location = new WSDraw.Point(16, 72);
            this.CourceColumnLabel.Name = "CourceColumnLabel";
            this.CourceColumnLabel.Size = new WSDraw.Size(0, 13);
            this.CourceColumnLabel.TabIndex = 23;
            // 
            // SourceColumnTextField
            // 
            this.SourceColumnTextField.Location = new WSDraw.Point(16, 88);
            this.SourceColumnTextField.Name = "SourceColumnTextField";
            this.SourceColumnTextField.Size = new WSDraw.Size(152, 20);
            this.SourceColumnTextField.TabIndex = 4;
            this.SourceColumnTextField.Text = "";
            this.SourceColumnTextField.TextChanged += new System.EventHandler(this.SourceColumnTextField_TextChanged);
            // 
            // IsNullableCheckBox
            // 
            this.IsNullableCheckBox.Location = new WSDraw.Point(16, 120);
            this.IsNullableCheckBox.Name = "IsNullableCheckBox";
            this.IsNullableCheckBox.Size = new WSDraw.Size(328, 24);
            this.IsNullableCheckBox.TabIndex = 6;
            this.IsNullableCheckBox.CheckedChanged += new System.EventHandler(this.IsNullableCheckBox_CheckedChanged);
            // 
            // ParamModeLabel
            // 
            this.ParamModeLabel.AutoSize = true;
            this.ParamModeLabel.ImeMode = WSForms.ImeMode.NoControl;
            this.ParamModeLabel.Location = new WSDraw.Point(184, 24);
            this.ParamModeLabel.Name = "ParamModeLabel";
            this.ParamModeLabel.Size = new WSDraw.Size(0, 13);
            this.ParamModeLabel.TabIndex = 10;
            // 
            // ParamModeComboBox
            // 
            this.ParamModeComboBox.DropDownStyle = WSForms.ComboBoxStyle.DropDownList;
            this.ParamModeComboBox.ItemHeight = 14;
            this.ParamModeComboBox.Location = new WSDraw.Point(184, 40);
            this.ParamModeComboBox.Name = "ParamModeComboBox";
            this.ParamModeComboBox.Size = new WSDraw.Size(120, 22);
            this.ParamModeComboBox.TabIndex = 2;
            this.ParamModeComboBox.SelectedIndexChanged += new System.EventHandler(this.ParamModeComboBox_SelectedIndexChanged);
            // 
            // ParamOrderLabel
            // 
            this.ParamOrderLabel.AutoSize = true;
            this.ParamOrderLabel.ImeMode = WSForms.ImeMode.NoControl;
            this.ParamOrderLabel.Location = new WSDraw.Point(328, 24);
            this.ParamOrderLabel.Name = "ParamOrderLabel";
            this.ParamOrderLabel.Size = new WSDraw.Size(0, 13);
            this.ParamOrderLabel.TabIndex = 8;
            // 
            // ParamPositionField
            // 
            this.ParamPositionField.Location = new WSDraw.Point(328, 40);
            this.ParamPositionField.Name = "ParamPositionField";
            this.ParamPositionField.Size = new WSDraw.Size(64, 20);
            this.ParamPositionField.TabIndex = 3;
            this.ParamPositionField.TextAlign = WSForms.HorizontalAlignment.Center;
            // 
            // ParamNameField
            // 
            this.ParamNameField.Location = new WSDraw.Point(16, 40);
            this.ParamNameField.MaxLength = 18;
            this.ParamNameField.Name = "ParamNameField";
            this.ParamNameField.Size = new WSDraw.Size(152, 20);
            this.ParamNameField.TabIndex = 1;
            this.ParamNameField.Text = "";
            this.ParamNameField.WordWrap = false;
            this.ParamNameField.KeyUp += new WSForms.KeyEventHandler(this.ParamNameField_KeyUp);
            // 
            // ParamNameLabel
            // 
            this.ParamNameLabel.AutoSize = true;
            this.ParamNameLabel.ImeMode = WSForms.ImeMode.NoControl;
            this.ParamNameLabel.Location = new WSDraw.Point(16, 24);
            this.ParamNameLabel.Name = "ParamNameLabel";
            this.ParamNameLabel.Size = new WSDraw.Size(0, 13);
            this.ParamNameLabel.TabIndex = 6;
            // 
            // DB2ParameterWidget
            // 
            this.Controls.AddRange(new WSForms.Control[] {
            this.ParamListBox,
            this.ParamParameterGroupBox});
            this.Name = "DB2ParameterWidget";
            this.Size = new WSDraw.Size(680, 288);
			this.ParamParameterGroupBox.ResumeLayout(false);
			((WSystem.ComponentModel.ISupportInitialize)(this.ParamPositionField)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Setting this also binds the data type widget to the same DB2Param, so both edit one
		/// object.
		/// </summary>
		public DB2Param CurrentParam
		{
			get{return m_currentParam;}
			set
			{
				ParameterType.IBMDB2DataTypeObject	=value;
				m_currentParam						=value;
			}
		}

		/// <summary>
		/// Resets every detail control to empty; used when the list has no parameters left.
		/// </summary>
		private void clearAllParamWidgets()
		{
			ParameterType.Type		=null;
			ParamNameField.Text		=null;
			ParamModeComboBox.Text	=null;
            SourceColumnTextField.Text = "";
            SourceVersionComoBox.Text = null;
			IsNullableCheckBox.CheckState = WSForms.CheckState.Unchecked;
			ParamModeComboBox.SelectedText=null;
		}


		/// <summary>
		/// With an empty list the controls are cleared and the group is disabled. Otherwise they
		/// are filled from CurrentParam, and each assignment can raise the matching change handler,
		/// which writes the same value back.
		/// </summary>
		private void fillInTheParamRelatedGUIControls()
		{

			if(m_alreadyInProcessOfExecuting)
				return;
        
			m_alreadyInProcessOfExecuting=true;

			if(ParamListBox.NumberOfItemsInTheListBox==0)
			{
				clearAllParamWidgets();
				ParamParameterGroupBox.Enabled=false;
			}
			else
			{
				ParamParameterGroupBox.Enabled	=true;
				ParamModeComboBox.SelectedItem	=CurrentParam.paramMode;
				ParameterType.SetTheParamTypeAttrs(false);
				ParamNameField.Text				=CurrentParam.paramName;
				SourceVersionComoBox.Text       =CurrentParam.SourceVersion;
				SourceColumnTextField.Text		=CurrentParam.SourceColumn;
				if(CurrentParam.IsNullable)
					IsNullableCheckBox.CheckState = WSForms.CheckState.Checked;
				else
					IsNullableCheckBox.CheckState = WSForms.CheckState.Unchecked;

				ParamModeComboBox.SelectedText	=CurrentParam.paramMode;

			}

			m_alreadyInProcessOfExecuting=false;

		}

		/// <summary>
		/// Creates a blank parameter, makes it current and adds it to the list box under its name.
		/// </summary>
		private void ParamListBox_OnAddClickButton(object sender, System.EventArgs e)
		{
			CurrentParam = new DB2Param(null, null);
			ParamListBox.AddToTheListBox(CurrentParam,CurrentParam.paramName);
		}

		/// <summary>
		/// Sets the 1-based order position to the list box item count at the time this event is
		/// raised.
		/// </summary>
		private void ParamListBox_OnAddListItem(object sender, System.EventArgs e)
		{
			CurrentParam.paramOrderPosition=ParamListBox.NumberOfItemsInTheListBox;
		}

		
		private void ParamListBox_OnSelectedItemChanged(object sender,System.EventArgs ee)
		{
			
			// Nothing is selected, or the event carries no parameter, so the detail controls are
			// left as they are.
			if(ParamListBox.SelectedListBoxItemIndex==-1)
				return;
            eventargs.IBMVSNetEventArgs ev = (eventargs.IBMVSNetEventArgs)ee;
            if (ev.EventDataObject == null)
            {
                return;
            }
			CurrentParam=(DB2Param)ev.EventDataObject;
			fillInTheParamRelatedGUIControls();

		}

		/// <summary>
		/// Shows the duplicate-name message and returns true to the list box.
		/// </summary>
		private bool ParamListBox_OnDuplcateItemEncountered(object sender, string key)
		{
			WSForms.MessageBox.Show(global::IBM.Data.DB2.CNLS.loadString("WIZ_DUPLICATE_PARAM"), global::IBM.Data.DB2.CNLS.loadString("WIZ_DUP_MSG_TITLE"));
			return true;
		}


		/// <summary>
		/// Each move handler sets the moved parameter's position to the event index plus one, so
		/// index 0 becomes position 1. Only this handler also makes the moved parameter current.
		/// </summary>
		private void ParamListBox_OnMoveDownListItemAfter(object sender, System.EventArgs ee)
		{
            eventargs.IBMVSNetEventArgs ev = (eventargs.IBMVSNetEventArgs)ee;
			DB2Param lParam = CurrentParam = (DB2Param)ev.EventDataObject;
			lParam.paramOrderPosition=ev.Index+1;
		}

		private void ParamListBox_OnMoveDownListItemBefore(object sender, System.EventArgs ee)
		{
            eventargs.IBMVSNetEventArgs ev = (eventargs.IBMVSNetEventArgs)ee;
			DB2Param lParam = (DB2Param)ev.EventDataObject;
			lParam.paramOrderPosition=ev.Index+1;
		}

		private void ParamListBox_OnMoveUpListItemAfter(object sender, System.EventArgs ee)
		{
            eventargs.IBMVSNetEventArgs ev = (eventargs.IBMVSNetEventArgs)ee;
			DB2Param lParam = (DB2Param)ev.EventDataObject;
			lParam.paramOrderPosition=ev.Index+1;
		}
		private void ParamListBox_OnMoveUpListItemBefore(object sender, System.EventArgs ee)
		{
            eventargs.IBMVSNetEventArgs ev = (eventargs.IBMVSNetEventArgs)ee;
			DB2Param lParam = (DB2Param)ev.EventDataObject;
			lParam.paramOrderPosition=ev.Index+1;
		}

		/// <summary>
		/// Takes the current parameter's position from the selected index plus one, then refreshes
		/// the controls, which clears and disables them if the list is now empty.
		/// </summary>
		private void ParamListBox_OnRemoveListItemAfter(object sender, System.EventArgs e)
		{
			CurrentParam.paramOrderPosition=ParamListBox.SelectedListBoxItemIndex+1;
			fillInTheParamRelatedGUIControls();
		}

	

		/// <summary>
		/// Parameters with no Origin entries were not found in the command text, so they are
		/// removed without further work. For the others, the owner is asked to replace ":" plus the
		/// name with "?", and Origin is emptied. The method always returns true.
		/// </summary>
		private bool ParamListBox_OnRemoveListItemBefore(object sender, eventargs.IBMVSNetEventArgs arg)
		{
            DB2Param lParam = (DB2Param)arg.EventDataObject;

            if (lParam.Origin == null || lParam.Origin.Count == 0)
                return true;

            if(CommandTextReplaceParamEvent!=null)
			{
                eventargs.IBMVSNetEventArgs ev = new eventargs.IBMVSNetEventArgs("?");
				ev.StringData=":"+ lParam.paramName;
				CommandTextReplaceParamEvent(this,ev);
			}
			lParam.Origin.Clear();
			return true;
		}

		/// <summary>
		/// A parameter shifted by a removal gets the event index plus one as its position; events
		/// without a parameter are ignored.
		/// </summary>
		private void ParamListBox_OnRemoveShuffleUp(object sender, System.EventArgs ee)
		{
            eventargs.IBMVSNetEventArgs ev = (eventargs.IBMVSNetEventArgs)ee;
            if (ev.EventDataObject == null)
                return;

			DB2Param lParam=(DB2Param)ev.EventDataObject;
			lParam.paramOrderPosition=ev.Index+1;
		}

		/// <summary>
		/// Asks the owner to replace ":" plus lParam.paramName with ":" plus the new name from
		/// ev.StringData. It relies on paramName still holding the old name, and
		/// ParamNameField_LostFocus assigns the new name only after ReplaceTheListBoxEntry returns.
		/// </summary>
		private void ParamListBox_OnReplaceItemAfter(object sender, System.EventArgs ee)
		{
            eventargs.IBMVSNetEventArgs ev = (eventargs.IBMVSNetEventArgs)ee;
            if (ev.EventDataObject == null)
                return;
			DB2Param lParam=(DB2Param)ev.EventDataObject;
            string lNewParamName = ev.StringData;

			if(CommandTextReplaceParamEvent!=null)
			{
				
                eventargs.IBMVSNetEventArgs arg = new eventargs.IBMVSNetEventArgs(':' + lNewParamName);
				arg.StringData=":"+ lParam.paramName;
				CommandTextReplaceParamEvent(this,arg);
            }

		}

		/// <summary>
		/// On every key release the name is checked for length and the list box entry text is
		/// refreshed.
		/// </summary>
		private void ParamNameField_KeyUp(object sender, WSForms.KeyEventArgs e)
		{
			nameValidator(ParamNameField,ParamListBox,global::IBM.Data.DB2.CNLS.loadString("ERR_PARAM_NAME_TOO_LONG"),global::IBM.Data.DB2.CNLS.loadString("ERR_TITLE_PARAM_NAME_LONG"));
		}

		private void nameValidator(WSForms.TextBox field,IBMVSNetListBox listBox,String err, String title)
		{

			// With no items there is no entry to rename.
			if(listBox.NumberOfItemsInTheListBox==0)return;
			ValidateTheNameField(field,err,title);
			listBox.ReplaceTheListBoxEntry(field.Text,null,true);
		}

		/// <summary>
		/// Null or blank names are left alone. A trimmed name longer than MAX_NAME_LENGTH is cut to
		/// its first 18 characters and a message is shown; a 20-character name loses its last two
		/// characters.
		/// </summary>
		private void ValidateTheNameField(WSForms.TextBox field, String err, String title)
		{
			String buffer =field.Text;
			if(buffer== null ) return;

			buffer=buffer.Trim();
			if(buffer.Equals(""))return;

			int t=MAX_NAME_LENGTH;
			if(buffer.Length>t)
			{
				field.Text = buffer.Substring(0,t);
				WSForms.MessageBox.Show(err,title);
				return;
			}
		}

		/// <summary>
		/// A blank name is restored from CurrentParam.paramName. Otherwise the list box is asked to
		/// move the entry from the old key to the new text. paramName changes only if the list box
		/// accepts; otherwise the field reverts.
		/// </summary>
		private void ParamNameField_LostFocus(object sender, System.EventArgs e)
		{
			if(ParamNameField.Text == null || ParamNameField.Text.Trim().Equals(""))
			{
				ParamNameField.Text = CurrentParam.paramName;
				ParamListBox.ReplaceTheListBoxEntry(ParamNameField.Text,null,true);
				return;
			}
			// The old key is captured before the call, because paramName must not change until the
			// list box accepts the new one.
			String oldKeyToBeRemovedFromTheListBoxKeysCollection = CurrentParam.paramName;
			if(ParamListBox.ReplaceTheListBoxEntry(ParamNameField.Text,oldKeyToBeRemovedFromTheListBoxKeysCollection,false))
			{
				CurrentParam.paramName=ParamNameField.Text;
			}
			else
				ParamNameField.Text = CurrentParam.paramName;
		}

		private void SourceColumnTextField_TextChanged(object sender, System.EventArgs e)
		{
			CurrentParam.SourceColumn			=SourceColumnTextField.Text;
		}

		private void IsNullableCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			CurrentParam.IsNullable				=(IsNullableCheckBox.CheckState==WSForms.CheckState.Checked);
		}

		/// <summary>
		/// Named parameters are counted first, then the question marks are added. numParams is the
		/// total, and the list holds a DB2Param for each named parameter and each new question
		/// mark.
		/// </summary>
		public WSystem.Collections.SortedList GetTheTotalNumberOfSqlParams(String cmdString, out int numParams)
		{
			SortedList pList=getTheSQLStatementsParameters(cmdString);
			pList			=getTheQuestionMarks(pList,cmdString,out numParams);
			return pList;
		}

		/// <summary>
		/// Each parameter not already in the list box is made current and added. A zero count
		/// returns early and leaves the list untouched.
		/// </summary>
		public int AutoReflectTheParameters(String cmdString)
		{
			int numParams=0;
			SortedList pList=GetTheTotalNumberOfSqlParams(cmdString, out numParams);
			if(numParams==0)return 0;
			foreach (String paramName in pList.Keys)
			{
				if(ParamListBox.CheckForDuplicate(paramName))
					continue;
				CurrentParam = (DB2Param)pList[paramName];
				ParamListBox.AddToTheListBox(CurrentParam,CurrentParam.paramName);
			}
			return  numParams;
		}

		/// <summary>
		/// Removes sqlName from the Origin of every listed parameter, adding replacedKeyValue in
		/// its place when that is not null. With null it clears the previous scan's marks before a
		/// rescan.
		/// </summary>
		private void _removeAndReplaceParamSQLOrigin(String sqlName, String replacedKeyValue)
		{
			if(m_parametersList.Count==0)return;
		
			String key;
			foreach (object tmp in m_parametersList.Keys)
			{
				key = (String)tmp;
				var lParam = (DB2Param)m_parametersList[key];
                if(lParam.Origin != null && lParam.Origin.Count>0 && lParam.Origin.Contains(sqlName))
				{
					lParam.Origin.Remove(sqlName);
					if(replacedKeyValue!=null)
						lParam.Origin.Add(replacedKeyValue,lParam);
				}
			}
		}


		/// <summary>
		/// numParams starts as the count of named parameters, and each "?" adds one. New
		/// question-mark parameters are made only for positions not already covered by list box
		/// items and named parameters. With an empty list box, one named parameter and two question
		/// marks, i runs from 1 to 2, so two parameters are made; with two items already listed, i
		/// starts at 3 and none are made.
		/// </summary>
		private SortedList getTheQuestionMarks(SortedList pList,String cmdString, out int numParams)
		{
			if(pList==null)
				numParams=0;
			else
				numParams=pList.Count;
			int lNumberOfQuestionMarks=0;
			int k = 0;
			// Moving k past each found mark keeps the search advancing, so every "?" is counted
			// once.
			while ((k=cmdString.IndexOf("?",k)) != -1) 
			{
				k ++;
				lNumberOfQuestionMarks++;
			}
			if(lNumberOfQuestionMarks==0)
				return pList;
			numParams=numParams + lNumberOfQuestionMarks;
			if(pList==null)
				pList	=new SortedList();
			lNumberOfQuestionMarks = lNumberOfQuestionMarks + pList.Count;
			int lListBoxItemCount	=ParamListBox.NumberOfItemsInTheListBox + pList.Count;
			for(int i=lListBoxItemCount;i<lNumberOfQuestionMarks;i++)
			{
				var lParam	=new DB2Param();
				lParam.paramLength=DEFAULT_SQL_PARAM_LENGTH;
				// A generated name is retried until it clashes with neither this scan's list nor
				// the list box.
				while(pList.Contains(lParam.paramName)||ParamListBox.CheckForDuplicate(lParam.paramName))
				{
					lParam.paramName = lParam.GetAParamName();
				}
				pList.Add(lParam.paramName,lParam);
			}
			return pList;
		}
		/// <summary>
		/// First clears the "SomeID" origin from all listed parameters, then gets the names from
		/// GetTheSQLParameters. A name already listed reuses its DB2Param and gets that origin
		/// back; an unknown name gets a new DB2Param. Returns null when nothing is found, which
		/// getTheQuestionMarks treats as zero named parameters.
		/// </summary>
		private SortedList getTheSQLStatementsParameters(String cmdString)
		{
			SortedList foundKeysSortedList = new SortedList();
			String key;
			String lSqlName="SomeID";
			_removeAndReplaceParamSQLOrigin(lSqlName,null);
			SortedList lList =nongui.utilities.Utilities.GetTheSQLParameters(cmdString,"SomeID");
			if(lList==null || lList.Count==0)return null;
			foreach (object tmp in lList.Keys)
			{
				key = (String)tmp;
				DB2Param lParam;
				// The found-list lookup uses the trimmed key, but the m_parametersList lookup uses
				// the key as given.
				if(!foundKeysSortedList.Contains(key.Trim()))
				{
					if(m_parametersList.Contains(key))
					{
						lParam = (DB2Param)m_parametersList[key];
						if(!lParam.Origin.Contains(lSqlName))
							lParam.Origin.Add(lSqlName,lParam);
					}
					else
					{
						lParam = new DB2Param(key,lSqlName);
						lParam.paramLength=DEFAULT_SQL_PARAM_LENGTH;
					}
					// Stored under the parameter's own name, which the trimmed-key lookup above
					// relies on.
					foundKeysSortedList.Add(lParam.paramName, lParam);
				}
				else
				{
					lParam = (DB2Param)foundKeysSortedList[key.Trim()];
					if(!lParam.Origin.Contains(lSqlName))
						lParam.Origin.Add(lSqlName,lParam);
				}
			}
			return foundKeysSortedList;
		}

		/// <summary>
		/// Null or unknown mode strings default to Input.
		/// </summary>
		private WSystem.Data.ParameterDirection getParamDir(String pDir)
		{
			if(pDir==null)return WSystem.Data.ParameterDirection.Input;
			if(pDir.Equals(DB2Param.NMP_PARAM_MODE_IN))
				return WSystem.Data.ParameterDirection.Input;
			else if(pDir.Equals(DB2Param.NMP_PARAM_MODE_OUT))
				return WSystem.Data.ParameterDirection.Output;
			else if(pDir.Equals(DB2Param.NMP_PARAM_MODE_IN_OUT))
				return WSystem.Data.ParameterDirection.InputOutput;
			else if(pDir.Equals(DB2Param.NMP_PARAM_MODE_RETURN_VALUE))
				return WSystem.Data.ParameterDirection.ReturnValue;
			else
				return WSystem.Data.ParameterDirection.Input;
		}
		/// <summary>
		/// Called with the enum name of a DB2Parameter direction; anything unmatched gets the
		/// localized In label.
		/// </summary>
		private string db2ParamDirectionToMode(String pDir)
		{
			if(pDir.Equals(DB2Param.NMP_PARAM_MODE_IN))
				return global::IBM.Data.DB2.CNLS.loadString("NMP_PARAM_TYPE_IN");
			else if(pDir.Equals(DB2Param.NMP_PARAM_MODE_IN_OUT))
				return global::IBM.Data.DB2.CNLS.loadString("NMP_PARAM_TYPE_IN_OUT");
			else if(pDir.Equals(DB2Param.NMP_PARAM_MODE_OUT))
				return global::IBM.Data.DB2.CNLS.loadString("NMP_PARAM_TYPE_OUT");
			else if(pDir.Equals(DB2Param.NMP_PARAM_MODE_RETURN_VALUE))
				return global::IBM.Data.DB2.CNLS.loadString("NMP_PARAM_TYPE_RETURN_VALUE");
			else
				return global::IBM.Data.DB2.CNLS.loadString("NMP_PARAM_TYPE_IN");
		}

		/// <summary>
		/// A count mismatch is rejected only for CommandType.Text, with a message; other command
		/// types always pass.
		/// </summary>
		public bool CheckIfNumberOfParamsAreOk(out int numParams, ref string cmdText, out SortedList paramList, CommandType cmdType)
		{
			paramList = GetTheTotalNumberOfSqlParams(cmdText,out numParams);
			if(numParams!=m_parametersList.Count && cmdType==CommandType.Text)
			{
				WSForms.MessageBox.Show(global::IBM.Data.DB2.CNLS.loadString("NMP_PARAM_NOT_ENOUGH"),global::IBM.Data.DB2.CNLS.loadString("NMP_NOT_ENOUGH_PARAM_TITLE"));
				return false;
			}
			return true;
		}
		/// <summary>
		/// The text is assigned first, and Parameters is cleared only after the count check passes,
		/// so a failed check leaves the old parameters. The caller's cmdText is rewritten through
		/// ref, with ":" plus the name turned into "?" for every parameter that has Origin entries.
		/// </summary>
		public bool UpdateTheDB2CommandInstance(DB2Command cmd, ref String cmdText)
		{
			cmd.CommandText=cmdText;
			int numParams;
			SortedList lParamList;
			if(!CheckIfNumberOfParamsAreOk( out numParams, ref cmdText, out lParamList, cmd.CommandType))
			{
				return false;
			}


			cmd.Parameters.Clear();
			// With no listed parameters the command ends with no parameters and the unchanged
			// text.
			if(m_parametersList.Count==0)return true;
			var lOrderedParamList=new SortedList();
			foreach (string key in m_parametersList.Keys)
			{
				var lParam = (DB2Param)m_parametersList[key];
                if (lParam.Origin.Count > 0)
                    cmdText = cmdText.Replace(":" + lParam.paramName, "?");
				// Position 1 becomes key 0. Positions must run 1 to n without gaps, because the
				// next loop looks up keys 0 to Count-1. SortedList.Add throws on a repeated
				// position.
				int court = lParam.paramOrderPosition-1;
				lOrderedParamList.Add(court,lParam);
			}

			for(int i=0;i<lOrderedParamList.Count;i++)
			{
				var lParam = (DB2Param)lOrderedParamList[i];
				String lWType;
				String paramVarName;
				String sourceColumn;
				string paramMode;
				lWType = lParam.Type;
				int size = lParam.paramLength;
				int lPrecision = 0;
				int lScale	   = lParam.paramScale;

				var lIsNullable= lParam.IsNullable;

				// For DECIMAL and FLOAT the precision goes out and size as 0. DECIMAL with
				// precision 10 and scale 2 becomes size 0, precision 10, scale 2.
				if (lWType.Equals(IBMDB2DataType.SQL_TYPE_DECIMAL) || lWType.Equals(IBMDB2DataType.SQL_TYPE_FLOAT))
				{
					lPrecision = lParam.paramPrecision;
					size = 0;
				}
				else
					lPrecision = 0;

				paramMode	= lParam.ParamXMLMode;
				paramVarName = lParam.paramName;
				sourceColumn = lParam.SourceColumn;
				// The stored type name is mapped to the DB2 provider's type enum.
				var lDB2DataTypeEnum	=IBMDB2DataType.GetIBMDataDB2EquivalentDtypeEnum(lWType);

				// The arguments are name, type, size, direction, nullability, precision, scale,
				// source column, source row version, and a null value. Precision and scale are
				// cast to byte.
				DB2Parameter lParam1 = new DB2Parameter(
					paramVarName,
					lDB2DataTypeEnum,
					size,
					getParamDir(paramMode),
					lIsNullable,
					(byte)lPrecision,
					(byte)lScale,
					sourceColumn,
					lParam.SourceDataRowVersion,
					null);

				cmd.Parameters.Add(lParam1);
			}


			// Set again so the command carries the text with named parameters replaced by "?".
			cmd.CommandText = cmdText;

			return true;
		}

		/// <summary>
		/// Positions follow the collection order from 1. DECIMAL and FLOAT keep their precision
		/// with length 0, as on the write path. The last parameter added stays current when the
		/// controls are refreshed, and the command text is returned unchanged.
		/// </summary>
		public String UpdateTheWidgetWithDB2Command(DB2Command cmd)
		{
			String cmdString= cmd.CommandText;

			DB2ParameterCollection lCmdParams=cmd.Parameters;
			int lCnt = lCmdParams.Count;
			for(int i=0;i<lCnt;i++)
			{
				DB2Parameter lParam = lCmdParams[i];
				CurrentParam = new DB2Param();
				CurrentParam.paramName	= lParam.ParameterName;
				// The type is stored as the DB2Type enum name and compared with the
				// SQL_TYPE_DECIMAL and SQL_TYPE_FLOAT names.
				CurrentParam.Type		= lParam.DB2Type.ToString();
				CurrentParam.paramLength	= (int)lParam.Size;
				if(CurrentParam.Type.Equals(IBMDB2DataType.SQL_TYPE_DECIMAL) || CurrentParam.Type.Equals(IBMDB2DataType.SQL_TYPE_FLOAT))
				{
					CurrentParam.paramPrecision = (int)lParam.Precision;
					CurrentParam.paramLength 	= 0;
				}
                CurrentParam.SourceVersion      = lParam.SourceVersion.ToString();
				CurrentParam.SourceColumn		= lParam.SourceColumn;
				CurrentParam.IsNullable			= lParam.IsNullable;
				CurrentParam.paramScale			= (int)lParam.Scale;
				CurrentParam.paramOrderPosition	= i+1;
				CurrentParam.paramMode			= db2ParamDirectionToMode(lParam.Direction.ToString());
				ParamListBox.AddToTheListBox(CurrentParam,CurrentParam.paramName);
			}
			fillInTheParamRelatedGUIControls();
			return cmdString;
		}

		/// <summary>
		/// Stores the localized mode label shown in the combo box.
		/// </summary>
		private void ParamModeComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			CurrentParam.paramMode=ParamModeComboBox.Text;
		}

        private void SourceVersionComoBox_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            CurrentParam.SourceVersion			=SourceVersionComoBox.Text;
        }

    }
}
