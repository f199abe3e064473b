/*
 * A modal dialog that collects DataAdapter table mappings found through the code bridge and
 * generates a DataSet from the checked ones, either under a new name or into an existing DataSet
 * class. The constructor builds the controls and then fills them. It fills the existing-DataSet
 * combo box first, because the default-name logic reads the names gathered there. The checked list
 * box handlers keep SelectedTableList in step with the checked items, and
 * m_ignoreSelectItemChangedEvent mutes them while the code checks an item itself. OK passes the
 * radio-button choice to DoGenerateDataSet, which runs the generator and then asks the bridge to
 * build the XSD class and place the result on the component tray.
 */
using System;
using System.IO;
using System.Data;
using System.Drawing;
using System.Resources;
using System.Xml.Serialization;
using System.Data.Common;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using IBM.Data.Tools.db2vutlx;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.db2vcmui.nongui;
using IBM.Data.DB2;

using IBM.Data.Tools.db2vcmui.nongui.utilities;

using System.Runtime.InteropServices;

namespace IBM.Data.Tools.db2vcmui.gui
{
[Guid("FEC2CF17-A185-4135-8F2D-F17A5D2EF6E3")]
public class DB2DataSetGenForm : System.Windows.Forms.Form 
{
  public DB2DataSetGenForm(DB2DataAdapter da) 
  {
    // The controls must exist before internalInitialization touches them.
    InitializeComponent();   
    internalInitialization(da);
  }

  private void internalInitialization(DB2DataAdapter da)
  {
    CNLS.SetControlsImeModeProperty(this);
    UserSettingsUtil.setFontForDialog(this);    
    m_vsCodeBridge  = Utilities.GetTheVSCodeGenBridgeInstance();
    m_db2DataAdapter = da;
    // Assigning null goes through the property setters, which store a fresh empty SortedList.
    // Every later Add or Clear on these lists therefore works. This has to happen before
    // internalGUIInitialization adds to ExistingDataSets.
    this.DataSetTableList = null;
    this.SelectedTableList = null;
    this.ExistingDataSets = null;   
    putUpAllTheLabels();
    internalGUIInitialization();
    // This must come after internalGUIInitialization, because the suggested new name is derived
    // from m_ExistingDsetFullNames, which that call fills.
    populateTheTableNameListBox();
    if(ExistingDataSetComboBox.Items.Count == 0)
    {
       ExistingDataSetCheckBox.Enabled = false;
    }
    else
    {
       // Setting Checked fires ExistingDataSetCheckBox_CheckedChanged. That handler enables the
       // combo box and, since its text was cleared, selects the first existing DataSet.
       ExistingDataSetCheckBox.Enabled = true;
       ExistingDataSetCheckBox.Checked = true;
       NewDataSetCheckBox.Checked      = false;
    }
    ShowInTaskbar   = false;
    ControlBox      = false;
    MinimizeBox     = false;
    MaximizeBox     = false;
  }
  
  private void putUpAllTheLabels()
  {
    CNLS.loadStringControlText("GEN_DSET_DLG_DATA_SET", this);
    CNLS.loadStringControlText("GEN_DSET_DLG_NEW", NewDataSetCheckBox);
    CNLS.loadStringControlText("GEN_DSET_DLG_EXISTING", ExistingDataSetCheckBox);
    CNLS.loadStringControlText("GEN_DSET_DLG_DESC", GenDataSetLblDesc);
    CNLS.loadStringControlText("GEN_DSET_DLG_CHOOSE_DSET", ChooseDataSetLbl);
    CNLS.loadStringControlText("GEN_DSET_DLG_TABLE_LIST", ChooseTableLbl);
    CNLS.loadStringControlText("GEN_DSET_DLG_TABLE_LIST", ChooseTableLbl);
    CNLS.loadStringControlText("GEN_DSET_DLG_ADD_DESIGN", AddToDesignerCheckBox);  
    CNLS.loadStringControlText("BTN_OK_TEXT", OKBtn);
    CNLS.loadStringControlText("BTN_HELP_TEXT", HelpBtn);
    CNLS.loadStringControlText("BTN_CANCEL_TEXT", CancelBtn);
  }
  
  /// <summary>
  /// Clean up any resources being used.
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

 
  #region Windows Form Designer generated code
  private void InitializeComponent()
  {
    System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(DB2DataSetGenForm));
    this.GenDataSetLblDesc = new System.Windows.Forms.Label();
    this.ChooseDataSetLbl = new System.Windows.Forms.Label();
    this.ExistingDataSetComboBox = new System.Windows.Forms.ComboBox();
    this.NewDataSetNameTextField = new System.Windows.Forms.TextBox();
    this.AddToDesignerCheckBox = new System.Windows.Forms.CheckBox();
    this.HelpBtn = new System.Windows.Forms.Button();
    this.CancelBtn = new System.Windows.Forms.Button();
    this.OKBtn = new System.Windows.Forms.Button();
    this.TableNameCheckedListBox = new System.Windows.Forms.CheckedListBox();
    this.ExistingDataSetCheckBox = new System.Windows.Forms.RadioButton();
    this.NewDataSetCheckBox = new System.Windows.Forms.RadioButton();
    this.ChooseTableLbl = new System.Windows.Forms.Label();
    this.groupBox1 = new System.Windows.Forms.GroupBox();
    this.SuspendLayout();
    // 
    // GenDataSetLblDesc
    // 
    this.GenDataSetLblDesc.AutoSize = true;
    this.GenDataSetLblDesc.Location = new System.Drawing.Point(7, 8);
    this.GenDataSetLblDesc.Name = "GenDataSetLblDesc";
    this.GenDataSetLblDesc.Size = new System.Drawing.Size(34, 13);
    this.GenDataSetLblDesc.TabIndex = 0;
    this.GenDataSetLblDesc.Text = "label1";
    // 
    // ChooseDataSetLbl
    // 
    this.ChooseDataSetLbl.AutoSize = true;
    this.ChooseDataSetLbl.Location = new System.Drawing.Point(7, 38);
    this.ChooseDataSetLbl.Name = "ChooseDataSetLbl";
    this.ChooseDataSetLbl.Size = new System.Drawing.Size(34, 13);
    this.ChooseDataSetLbl.TabIndex = 1;
    this.ChooseDataSetLbl.Text = "label2";
    // 
    // ExistingDataSetComboBox
    // 
    this.ExistingDataSetComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
    this.ExistingDataSetComboBox.Location = new System.Drawing.Point(110, 61);
    this.ExistingDataSetComboBox.Name = "ExistingDataSetComboBox";
    this.ExistingDataSetComboBox.Size = new System.Drawing.Size(219, 22);
    this.ExistingDataSetComboBox.TabIndex = 8;
    // 
    // NewDataSetNameTextField
    // 
    this.NewDataSetNameTextField.Location = new System.Drawing.Point(110, 98);
    this.NewDataSetNameTextField.Name = "NewDataSetNameTextField";
    this.NewDataSetNameTextField.Size = new System.Drawing.Size(219, 20);
    this.NewDataSetNameTextField.TabIndex = 1;
    this.NewDataSetNameTextField.Text = "";
    // 
    // AddToDesignerCheckBox
    // 
    this.AddToDesignerCheckBox.Checked = true;
    this.AddToDesignerCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
    this.AddToDesignerCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
    this.AddToDesignerCheckBox.Location = new System.Drawing.Point(7, 273);
    this.AddToDesignerCheckBox.Name = "AddToDesignerCheckBox";
    this.AddToDesignerCheckBox.Size = new System.Drawing.Size(314, 22);
    this.AddToDesignerCheckBox.TabIndex = 3;
    // 
    // HelpBtn
    // 
    this.HelpBtn.Location = new System.Drawing.Point(263, 311);
    this.HelpBtn.Name = "HelpBtn";
    this.HelpBtn.Size = new System.Drawing.Size(69, 21);
    this.HelpBtn.TabIndex = 4;
    this.HelpBtn.Text = "button1";
    // 
    // CancelBtn
    // 
    this.CancelBtn.Location = new System.Drawing.Point(190, 311);
    this.CancelBtn.Name = "CancelBtn";
    this.CancelBtn.Size = new System.Drawing.Size(68, 21);
    this.CancelBtn.TabIndex = 5;
    this.CancelBtn.Text = "button2";
    this.CancelBtn.Click += new System.EventHandler(this.CancelBtn_Click);
    // 
    // OKBtn
    // 
    this.OKBtn.Location = new System.Drawing.Point(117, 311);
    this.OKBtn.Name = "OKBtn";
    this.OKBtn.Size = new System.Drawing.Size(68, 21);
    this.OKBtn.TabIndex = 6;
    this.OKBtn.Text = "button3";
    this.OKBtn.Click += new System.EventHandler(this.OKBtn_Click);
    // 
    // TableNameCheckedListBox
    // 
    this.TableNameCheckedListBox.CheckOnClick = true;
    this.TableNameCheckedListBox.Location = new System.Drawing.Point(7, 159);
    this.TableNameCheckedListBox.Name = "TableNameCheckedListBox";
    this.TableNameCheckedListBox.Size = new System.Drawing.Size(322, 79);
    this.TableNameCheckedListBox.Sorted = true;
    this.TableNameCheckedListBox.TabIndex = 2;
    this.TableNameCheckedListBox.SelectedIndexChanged += new System.EventHandler(this.TableNameCheckedListBox_SelectedIndexChanged);
    this.TableNameCheckedListBox.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.TableNameCheckedListBox_ItemCheck);
    // 
    // ExistingDataSetCheckBox
    // 
    this.ExistingDataSetCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
    this.ExistingDataSetCheckBox.Location = new System.Drawing.Point(29, 61);
    this.ExistingDataSetCheckBox.Name = "ExistingDataSetCheckBox";
    this.ExistingDataSetCheckBox.Size = new System.Drawing.Size(81, 22);
    this.ExistingDataSetCheckBox.TabIndex = 7;
    this.ExistingDataSetCheckBox.Text = "Existing";
    this.ExistingDataSetCheckBox.CheckedChanged += new System.EventHandler(this.ExistingDataSetCheckBox_CheckedChanged);
    // 
    // NewDataSetCheckBox
    // 
    this.NewDataSetCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
    this.NewDataSetCheckBox.Location = new System.Drawing.Point(29, 98);
    this.NewDataSetCheckBox.Name = "NewDataSetCheckBox";
    this.NewDataSetCheckBox.Size = new System.Drawing.Size(73, 23);
    this.NewDataSetCheckBox.TabIndex = 9;
    this.NewDataSetCheckBox.Text = "New";
    this.NewDataSetCheckBox.CheckedChanged += new System.EventHandler(this.NewDataSetCheckBox_CheckedChanged);
    // 
    // ChooseTableLbl
    // 
    this.ChooseTableLbl.AutoSize = true;
    this.ChooseTableLbl.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
    this.ChooseTableLbl.Location = new System.Drawing.Point(7, 136);
    this.ChooseTableLbl.Name = "ChooseTableLbl";
    this.ChooseTableLbl.Size = new System.Drawing.Size(34, 13);
    this.ChooseTableLbl.TabIndex = 6;
    this.ChooseTableLbl.Text = "label3";
    // 
    // groupBox1
    // 
    this.groupBox1.Location = new System.Drawing.Point(0, 23);
    this.groupBox1.Name = "groupBox1";
    this.groupBox1.Size = new System.Drawing.Size(336, 7);
    this.groupBox1.TabIndex = 10;
    this.groupBox1.TabStop = false;
    // 
    // DB2DataSetGenForm
    // 
    this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
    this.ClientSize = new System.Drawing.Size(337, 340);
    this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                this.groupBox1,
                                                                this.NewDataSetCheckBox,
                                                                this.ExistingDataSetCheckBox,
                                                                this.TableNameCheckedListBox,
                                                                this.OKBtn,
                                                                this.CancelBtn,
                                                                this.HelpBtn,
                                                                this.AddToDesignerCheckBox,
                                                                this.ChooseTableLbl,
                                                                this.ChooseDataSetLbl,
                                                                this.GenDataSetLblDesc,
                                                                this.NewDataSetNameTextField,
                                                                this.ExistingDataSetComboBox});
    this.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
    this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
    this.HelpButton = true;
    this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
    this.MaximizeBox = false;
    this.MinimizeBox = false;
    this.Name = "DB2DataSetGenForm";
    this.Text = "DB2DataSetGenForm";
    this.Load += new System.EventHandler(this.DB2DataSetGenForm_Load);
    this.ResumeLayout(false);

  }
  #endregion

  
  private void ExistingDataSetCheckBox_CheckedChanged(object sender, EventArgs e)
  {
     if(ExistingDataSetCheckBox.Checked)
     {
        ExistingDataSetComboBox.Enabled = true;
        // When nothing is shown yet, the first entry in the sorted Items collection becomes the
        // selection. With an empty list, the combo stays blank.
        if(ExistingDataSetComboBox.Text == null || ExistingDataSetComboBox.Text.Trim().Length == 0)
        {
          IEnumerator iter = ExistingDataSetComboBox.Items.GetEnumerator();          
          if(iter.MoveNext())
          {
             String val = (String)iter.Current;
             ExistingDataSetComboBox.Text = val;
             return; 
          }
        }      
     }
     else
     {
        ExistingDataSetComboBox.Enabled = false;
     }
  }
  
  private void NewDataSetCheckBox_CheckedChanged(object sender, EventArgs e)
  {
     if(NewDataSetCheckBox.Checked)
     {
        NewDataSetNameTextField.Enabled = true;
     }
     else
     {
        NewDataSetNameTextField.Enabled = false;
     }
  }
  
  private void TableNameCheckedListBox_SelectedIndexChanged(object sender, System.EventArgs e)
  {
     // With CheckOnClick set, a click also raises ItemCheck. The Contains guards below make the
     // second pass a no-op, so SortedList.Add is never given a duplicate key.
     if(DataSetTableList.Count == 0 || TableNameCheckedListBox.SelectedIndex < 0)
     {
        return;
     }
     if(m_ignoreSelectItemChangedEvent)
     {
	return;
     }
     if(TableNameCheckedListBox.GetItemChecked(TableNameCheckedListBox.SelectedIndex))
     {
        DbDataAdapter da = (DbDataAdapter)DataSetTableList[TableNameCheckedListBox.SelectedItem];
        if(!SelectedTableList.Contains(TableNameCheckedListBox.SelectedItem))
        {                
           SelectedTableList.Add(TableNameCheckedListBox.SelectedItem, da);          
        }
     }
     else
     {
        if(SelectedTableList.Contains(TableNameCheckedListBox.SelectedItem))
        {
           SelectedTableList.Remove(TableNameCheckedListBox.SelectedItem);
        }
     } 
    
  }

  private void TableNameCheckedListBox_ItemCheck(object sender, ItemCheckEventArgs e)
  {
     if(DataSetTableList.Count == 0 || m_ignoreSelectItemChangedEvent)
     {
        return;
     }
     object item = TableNameCheckedListBox.Items[e.Index];
     // ItemCheck fires before the item's checked state changes. So e.NewValue, not GetItemChecked,
     // tells whether the table is being added or removed.
     if(e.NewValue == CheckState.Checked)
     {
        if(!SelectedTableList.Contains(item))
        {
           SelectedTableList.Add(item, DataSetTableList[item]);
        }
     }
     else if(SelectedTableList.Contains(item))
     {
        SelectedTableList.Remove(item);
     }
  }

  private void CancelBtn_Click(object sender, EventArgs e)
  {
     this.Close();
  }

  private void OKBtn_Click(object sender, EventArgs e)
  {
     _DoGenerateTheDataSet();
     this.Close();
  }

  public SortedList SelectedTableList
  {
     get
     {
         return m_selectedTables;
     }
     
     set
     {
         // A null value is replaced by an empty list, so after construction the getter does not
         // return null.
         if(value == null)
	 {
	   value = new SortedList();
	 }
         m_selectedTables = value;
     }
  }

  public SortedList DataSetTableList
  {
     get
     {
        return m_dataSetTableList;
     }
     set
     {
	if(value == null)
	{
	   value = new SortedList();
	}
        m_dataSetTableList = value; 
     }
  }
  
  private void populateTheTableNameListBox()
  {
    // The method is run once, from the constructor. Clearing first means both lists hold only what
    // this pass adds.
    this.DataSetTableList.Clear();
    this.SelectedTableList.Clear();
    // Without a bridge, the list box and the new-name field stay empty.
    if(m_vsCodeBridge == null)
    {
      return;
    }
    string val;
    ArrayList daArray  = m_vsCodeBridge.GetNumberOfAlikeComponents(typeof(DbDataAdapter));
    for(int k=0; k<daArray.Count; k++)
    {
       DbDataAdapter da = (DbDataAdapter)daArray[k];
       string compName = da.Site.Name;
       for(int i=0; i<da.TableMappings.Count; i++)
       {
          // Each key has the form "table(component)", for example "EMPLOYEE(db2DataAdapter1)". Its
          // value is the adapter that owns the mapping.
          val =  da.TableMappings[i].DataSetTable + "(" + compName + ")";
          this.TableNameCheckedListBox.Items.Add(val); 
          this.DataSetTableList.Add(val, da);
          if(da.Equals(m_db2DataAdapter))
          {
             // Every mapping of the adapter passed to the constructor is pre-checked. The flag
             // stops the ItemCheck and SelectedIndexChanged handlers from acting on the
             // SetItemChecked call. The entry is then added to SelectedTableList directly.
             this.m_ignoreSelectItemChangedEvent = true;
             this.TableNameCheckedListBox.SelectedItem = val;
             this.TableNameCheckedListBox.SetItemChecked(this.TableNameCheckedListBox.SelectedIndex, true);
             this.SelectedTableList.Add(val, da);
             this.m_ignoreSelectItemChangedEvent = false;
          }       
       }
    }    
    //now we look at the existing datasets to figure out what is going on 
    int max=0;
    int tmpVal;
    SortedList tmpList = new SortedList();
    for(int i=0; i<m_ExistingDsetFullNames.Count; i++)
    {
      string dsName = (string)m_ExistingDsetFullNames[i];
      string simpleName = justGetTheDataSetName(dsName);
      // The prefix test ignores case. A suffix that does not parse as an integer counts as 0.
      if(simpleName.Trim().ToUpper().StartsWith(DB2_DEFAULT_DATA_SET_NAME.ToUpper()))
      {
         tmpList.Add(simpleName, simpleName);
         string tmp = simpleName.Substring(DB2_DEFAULT_DATA_SET_NAME.Length);
         try
         {
           //we just want to see here if the tmp version is an int
	   tmpVal = Int32.Parse(tmp);
         }
         catch(Exception)
         {
           tmpVal = 0;            
         }
         if(tmpVal > max)
         {
           max = tmpVal;
         }
      }
    }
    // This picks the lowest unused number below the highest found, else the next number after it.
    // For example, if DB2DataSet1 and DB2DataSet3 exist, max becomes 4, and i=2 gives
    // "DB2DataSet2". With no matching names, max becomes 1, the loop is skipped, and the result is
    // "DB2DataSet1".
    max = max + 1;
    for(int i=1; i<max; i++)
    {
       val = DB2_DEFAULT_DATA_SET_NAME + i.ToString();
       if(!tmpList.Contains(val))
       {
         NewDataSetNameTextField.Text = val;
	 return;
       }
    }
    NewDataSetNameTextField.Text = DB2_DEFAULT_DATA_SET_NAME + max;

  }
  
  public DataSet DoGenerateDataSet(String dataSetName, DataSet existingDataSet, bool addToDesigner)
  {      
     // With no checked tables there is nothing to generate, so the caller gets null.
     if(this.SelectedTableList == null || this.SelectedTableList.Count == 0)
     {
       return null;
     }     
     IBMVSDataSetGenerator dsg = new IBMVSDataSetGenerator(dataSetName, existingDataSet, this.SelectedTableList);
     string xsdFileName;
     Cursor oldCurs = Cursor.Current;
     Cursor.Current = Cursors.WaitCursor;
     IBMVSCodeBridge vsCodeBridge  = Utilities.GetTheVSCodeGenBridgeInstance();
     string projectHome = null;  
     if(vsCodeBridge != null)
     {
        projectHome = vsCodeBridge.GetCurrentProjectDirectory();
     }
     // The XSD is written under the project directory when the bridge can supply one, otherwise
     // under the process's current directory.
     if(projectHome == null)
     {        
         projectHome = Directory.GetCurrentDirectory();
     }
     DataSet aDs = dsg.Generate(out xsdFileName, projectHome);
     // With no XSD file name, the generated DataSet is returned without any designer or
     // class-generation steps. Every return path after the wait cursor is set restores the
     // previous cursor.
     if( xsdFileName == null)
     {
       Cursor.Current = oldCurs;
       return aDs;
     }
     if(vsCodeBridge != null)
     {
        if(existingDataSet == null)
        {
           // For a new DataSet, a class is generated from the XSD. When the user asked for it, an
           // instance of that class replaces the plain generated DataSet and goes on the tray.
           vsCodeBridge.AutoGenerateXSDClass(xsdFileName);
           if(addToDesigner)
           {
              string dsName = aDs.DataSetName;
              ArrayList arList = vsCodeBridge.GetClassOfType("System.Data.DataSet", dsName);
              if(arList.Count == 0)
              {
                 Cursor.Current = oldCurs;
                 return aDs;
              }
              string compType = (string)arList[0];
              Type  compTypeObj = Type.GetType(compType);
              aDs = (DataSet) Activator.CreateInstance(compTypeObj);
              string justName;
              // The component name lower-cases the first three characters and appends "1".
              // "DB2DataSet1" becomes "db2DataSet11", and a short name like "Ds" becomes "ds1".
              if(dsName.Length > 3)
              {                 
                 justName = dsName.Substring(0,3).ToLower() + dsName.Substring(3) + "1";
              }
              else
              {
                justName = dsName.ToLower() + "1";
              }
              bool compAdded = vsCodeBridge.ReplaceCompInComponentTray(aDs, justName);      
              if(!compAdded)
              {
                Cursor.Current = oldCurs;
                return aDs;
              }           
           }
        }
        else
        {
           // For an existing DataSet, the instance is added to the tray under its DataSetName only
           // if it is not already there. A failed add returns before the XSD class is regenerated.
           if(addToDesigner)
           {
              bool compAdded;              
              if(!vsCodeBridge.SpecificCompExistsOnTheComponentTray(aDs.GetType(), aDs))
              {
                string dsName = aDs.DataSetName;
                compAdded = vsCodeBridge.ReplaceCompInComponentTray(aDs, dsName);                           
                if(!compAdded)
                {
                    Cursor.Current = oldCurs;
                    return aDs;
                }
              }
           }
           vsCodeBridge.AutoReGenerateXSDClass(xsdFileName, aDs.DataSetName);
        }
     }
     Cursor.Current = oldCurs;
     return aDs;
  }
  
  public DataSet _DoGenerateTheDataSet()
  {
    string dataSetName;
    DataSet dSet = null;
    if(ExistingDataSetCheckBox.Checked)
    {
       // The combo text is the full class name that keys ExistingDataSets. The generator receives
       // only its last dot-separated part.
       dataSetName = ExistingDataSetComboBox.Text;
       dSet = (DataSet)ExistingDataSets[dataSetName];
       dataSetName = justGetTheDataSetName(dataSetName);         
    }
    else
    {
       dataSetName = NewDataSetNameTextField.Text;
    }     
    return DoGenerateDataSet(dataSetName, dSet, AddToDesignerCheckBox.Checked);
  }
  
  public SortedList ExistingDataSets
  {
     set
     {
        if(value == null)
        {
	   value = new SortedList();
        }
        m_existingDataSets = value;
     }
     
     get
     {
        return m_existingDataSets;
     }
  }

  private string justGetTheDataSetName(String name)
  {
    string retVal;
    //we want to get just the end name
    string[] pathComps = name.Split('.');
    if(pathComps == null || pathComps.Length == 0)
    {
      retVal = name;
    }              
    else
    {
      // The last dot-separated segment is kept. "MyApp.Data.DB2DataSet1" gives "DB2DataSet1", and
      // a name without dots is returned unchanged.
      retVal = pathComps[pathComps.Length-1];
    }    
    return retVal;
  }

  private DataSet getTheCompDataSet(String name, ArrayList compArray)
  {
    DataSet retVal;
    //we want to get just the end name
    string curName = justGetTheDataSetName(name);
    // An existing component instance whose DataSetName matches the simple name is reused.
    // Otherwise an instance is created from the full type name.
    for(int i=0; i<compArray.Count; i++)
    {
      retVal = (DataSet)compArray[i];
      if(retVal.DataSetName.Equals(curName))
      {
        return retVal;
      }
    }
    //now we create a new one
    try
    {
       Type  compTypeObj = Type.GetType(name);
       retVal = (DataSet) Activator.CreateInstance(compTypeObj);
    }
    catch(Exception e)
    {
       // A failure is shown to the user and yields null. internalGUIInitialization then leaves
       // that DataSet out of the combo box.
       MessageBox.Show(e.Message);
       retVal = null;
    }    
    return retVal;
  }

  private void DB2DataSetGenForm_Load(object sender, EventArgs e)
  {
   
  }

  private void internalGUIInitialization()
  {
     ExistingDataSetComboBox.Items.Clear();
     ExistingDataSetComboBox.Sorted = true;
     string val = null;
     // Without a bridge, both lists are empty, so the combo stays empty and the Existing option is
     // later disabled.
     m_ExistingDsetFullNames = (m_vsCodeBridge == null) ? new ArrayList() : m_vsCodeBridge.GetClassOfType("System.Data.DataSet");
     DataSet tmp;            
     ArrayList arrayList = (m_vsCodeBridge == null) ? new ArrayList() : m_vsCodeBridge.GetNumberOfAlikeComponents(typeof(DataSet));
     for(int i=0; i<m_ExistingDsetFullNames.Count; i++)
     {
       val = (string)m_ExistingDsetFullNames[i];
       tmp = getTheCompDataSet(val, arrayList);      
       if(tmp != null)
       {             
         ExistingDataSets.Add(val, tmp);
         ExistingDataSetComboBox.Items.Add(val);   
       }
     }
     // The dialog starts in "new DataSet" mode. Setting NewDataSetCheckBox.Checked enables the
     // name field through its CheckedChanged handler.
     ExistingDataSetCheckBox.Checked = false;
     this.ExistingDataSetComboBox.Text = null;
     ExistingDataSetComboBox.Enabled = false;
     NewDataSetCheckBox.Checked = true;
     NewDataSetNameTextField.Focus();   
  }

  private System.Windows.Forms.Label GenDataSetLblDesc;
  private System.Windows.Forms.Label ChooseDataSetLbl;
  public      System.Windows.Forms.ComboBox ExistingDataSetComboBox;
  public      System.Windows.Forms.TextBox NewDataSetNameTextField;
  private System.Windows.Forms.CheckedListBox TableNameCheckedListBox;
  private System.Windows.Forms.Button HelpBtn;
  private System.Windows.Forms.Button CancelBtn;
  private System.Windows.Forms.Button OKBtn;
  public      System.Windows.Forms.RadioButton ExistingDataSetCheckBox;
  public      System.Windows.Forms.RadioButton NewDataSetCheckBox;
  private System.Windows.Forms.Label ChooseTableLbl;
  
  private System.Windows.Forms.GroupBox groupBox1;
  private DB2DataAdapter        m_db2DataAdapter;
  private IBMVSCodeBridge       m_vsCodeBridge;

  /// <summary>
  /// Every table mapping found, keyed by the "table(component)" string shown in the list box, with
  /// the owning DbDataAdapter as value.
  /// </summary>
  private SortedList      m_dataSetTableList;
  private System.Windows.Forms.CheckBox AddToDesignerCheckBox;
  /// <summary>
  /// Prefix for suggested new DataSet names. A number is appended to it.
  /// </summary>
  public  static String   DB2_DEFAULT_DATA_SET_NAME = "DB2DataSet";

  /// <summary>
  /// The subset of m_dataSetTableList whose items are currently checked. It is what the generator
  /// receives.
  /// </summary>
  private SortedList      m_selectedTables;
  /// <summary>
  /// Full DataSet class names mapped to the DataSet instance used when generating into that class.
  /// </summary>
  private SortedList      m_existingDataSets;
  /// <summary>
  /// Set while populateTheTableNameListBox checks items itself, so the two list box handlers return
  /// at once.
  /// </summary>
  private bool            m_ignoreSelectItemChangedEvent;
  private System.ComponentModel.Container components = null;
  /// <summary>
  /// Full class names of the project's DataSet types, as returned by the bridge.
  /// populateTheTableNameListBox reads them to choose the default new name.
  /// </summary>
  private System.Collections.ArrayList m_ExistingDsetFullNames;   
}
}
