/*
 * Backs a modal WinForms dialog that edits a filter over database objects: schema and name
 * conditions, each with a criteria and space-separated values, a language condition for procedures
 * and functions, and an all/any mode. The FilterValues setter loads an existing Filter into the
 * controls, and the getter rebuilds a new Filter from whatever the user left in them. The
 * useFilter checkbox drives everything: its CheckedChanged handler calls initializeFilter, which
 * enables or disables the inputs and then calls initializeForObjectType to show or hide the
 * language group. The object type must be assigned before the filter is loaded, because that load
 * is what refreshes visibility.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using IBM.Data.DB2;
using IBM.Data.Tools.db2vmdlx;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.db2vutlx;
using IBM.Data.Tools.db2vwiz;
using IBM.Data.Tools.db2vcmui;

namespace IBM.Data.Tools.Explorer
{
	/// <summary>
	/// Dialog for defining the filter applied to a list of database objects.
	/// </summary>
	[GuidAttribute("FBC49647-1DDE-4c0a-9064-D1E9C292CE3C")]
	public class FilterDlg : System.Windows.Forms.Form
	{
		
		private System.Windows.Forms.ComboBox filterCriteria;
		private System.Windows.Forms.TextBox filterVal;
		private System.Windows.Forms.CheckBox useFilter;
		private System.Windows.Forms.Label FILTER_SCHEMA;
		private System.Windows.Forms.Label FILTER_NAME;
		private System.Windows.Forms.Label FILTER_LANGUAGE;
		private System.Windows.Forms.TextBox filterVal_name;
		private System.Windows.Forms.RadioButton FILTER_MEET_ALL;
		private System.Windows.Forms.RadioButton FILTER_MEET_ANY;
		private System.Windows.Forms.ListBox filterVal_lang;
		private System.Windows.Forms.ComboBox filterCrit_name;
		private System.Windows.Forms.Button filter_dlg_ok;
		private System.Windows.Forms.Button filter_dlg_cancel;
		private System.Windows.Forms.HelpProvider helpProvider1;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.GroupBox groupBox_language;
		private System.Windows.Forms.Button btn_filterHelp;
		/// <summary>
		/// Holds the object type being filtered; it sets the dialog title, the language group's
		/// visibility and whether the getter emits a language condition.
		/// </summary>
		private IBM.Data.Tools.db2vcxml.ObjectType objectTypeFilter;
		private System.ComponentModel.Container components = null;
		
		public FilterDlg()
		{
			// Must run first: every later step touches controls that only exist after
			// InitializeComponent creates them.
			InitializeComponent();
			IBM.Data.Tools.db2vutlx._CNLS.RegisterDynamicHelp(
				helpProvider1, this, "ibmdevurf-Filter.htm", "vs.ibmdb.filter");	
			UserSettingsUtil.setFontForDialog(this);		
			// The title is built here from objectTypeFilter as it stands during construction;
			// assigning ObjectTypeFilter later does not rebuild it.
			initializeNLStrings();
					
			// Criteria are stored as the displayed localized text and mapped back through UIUtil,
			// so these keys must match what UIUtil converts.
			filterCriteria.Items.Add(CNLS.loadString("FILTER_SCHEMA_NOT_EQ"));
			filterCriteria.Items.Add(CNLS.loadString("FILTER_SCHEMA_CONTAINS"));
			filterCriteria.Items.Add(CNLS.loadString("FILTER_SCHEMA_ENDS"));
			filterCriteria.Items.Add(CNLS.loadString("FILTER_SCHEMA_EQ"));
			filterCriteria.Items.Add(CNLS.loadString("FILTER_SCHEMA_STARTS"));
		
			// Name uses the same criteria strings as schema, so one mapping serves both.
			filterCrit_name.Items.Add(CNLS.loadString("FILTER_SCHEMA_NOT_EQ"));
			filterCrit_name.Items.Add(CNLS.loadString("FILTER_SCHEMA_CONTAINS"));
			filterCrit_name.Items.Add(CNLS.loadString("FILTER_SCHEMA_ENDS"));
			filterCrit_name.Items.Add(CNLS.loadString("FILTER_SCHEMA_EQ"));
			filterCrit_name.Items.Add(CNLS.loadString("FILTER_SCHEMA_STARTS"));
				
			// These item strings are also the values stored in language conditions, and the setter
			// matches stored values against them, so they must be spelled exactly as stored.
			filterVal_lang.Items.Add("SQL".ToString());
			filterVal_lang.Items.Add("C".ToString());
			filterVal_lang.Items.Add("JAVA".ToString());
			// MultiExtended lets several languages be selected at once.
			filterVal_lang.SelectionMode = SelectionMode.MultiExtended;
		}

		/// <summary>
		/// Joins the values with single spaces, e.g. ["A", "B"] gives "A B". Returns null for an
		/// empty list, so callers can leave the text box as it is.
		/// </summary>
		internal string getStrFromArray(ArrayList ar)
		{			
			string vals = null;				
			bool first = true;
			// foreach casts each element to string, so a non-string element throws
			// InvalidCastException.
			foreach (string val in ar)
			{
				if (first)
				{
					vals = val;								
					first = false;
				}
				else
					vals += val;								
				
				// Every value gets a trailing space, e.g. "A " then "A B "; the Substring below
				// removes only the final one.
				vals += ' ';
			}

			if (vals != null)
				vals = vals.Substring (0, vals.Length - 1);
			return vals;
		}
		
		/// <summary>
		/// This method loads all the localized strings    
		/// </summary>
		private void initializeNLStrings()
		{
			string[] replParams = { XmlObjectUtil.getObjectTypeDisplayName(objectTypeFilter) };
			Text = CNLS.loadString("DlgTitleFilter", replParams);
			CNLS.loadStringControlText("FILTER_MEET_ALL", FILTER_MEET_ALL);
			CNLS.loadStringControlText("FILTER_MEET_ANY", FILTER_MEET_ANY);
			CNLS.loadStringControlText("FilterUsingSpecifiedCriteria", useFilter);
			CNLS.loadStringControlText("Schema", FILTER_SCHEMA);
			CNLS.loadStringControlText("Name", FILTER_NAME);
			CNLS.loadStringControlText("Language", FILTER_LANGUAGE);
			CNLS.loadStringControlText("Ok", filter_dlg_ok);
			CNLS.loadStringControlText("Cancel", filter_dlg_cancel);	
			CNLS.loadStringControlText("BTN_HELP_TEXT", btn_filterHelp);
		}

		/// <summary>
		/// The getter returns a new Filter each call rather than the one passed to the setter, so
		/// any fields not shown in the dialog are not carried over.
		/// </summary>
		public Filter FilterValues
		{
			get
			{
				// Stays null when the checkbox is cleared, so callers get null for "no filter".
				Filter filter = null;
				if (UseFilter)
				{
					filter = new Filter();
					ArrayList filterElements = new ArrayList();
					// Split(' ') yields empty entries for repeated or leading spaces, e.g. "A  B"
					// gives "A", "", "B". The length check below drops them.
					string[] schemaVals = filterVal.Text.Split(' ');
					if (schemaVals != null && schemaVals.Length > 0)
					{
						ArrayList realFilterVals = new ArrayList();
						foreach (string s in schemaVals) 
						{
							if (s.Length != 0 && s.Equals(' ') == false)
							{
								realFilterVals.Add(s);
							}
						}

						// A blank box adds no schema condition at all, rather than one with no
						// values.
						if (realFilterVals.Count > 0)
						{
							// The criteria comes from the combo's displayed localized text, so it
							// depends on the combo holding one of the strings added in the
							// constructor.
							FilterElement filterElement =  new FilterElement(FilterType.SCHEMA, 
								UIUtil.getFilterCriteriaFromString(filterCriteria.Text), realFilterVals);					
							filterElements.Add(filterElement);
						}
					}

					// Same splitting and empty-entry removal as for the schema box, applied to the
					// name box.
					string[] nameVals = filterVal_name.Text.Split(' ');
					if (nameVals != null && nameVals.Length > 0)
					{
						ArrayList realFilterVals = new ArrayList();
						foreach (string s in nameVals) 
						{
							if (s.Length != 0 && s.Equals(' ') == false)
							{
								realFilterVals.Add(s);
							}
						}

						if (realFilterVals.Count > 0)
						{					
							FilterElement filterElement =  new FilterElement(FilterType.NAME, 
								UIUtil.getFilterCriteriaFromString(filterCrit_name.Text), realFilterVals);					
							filterElements.Add(filterElement);
						}
					}

					// Language conditions are built only for procedures and functions. For other
					// types the list selection is ignored even if items are selected.
					switch(ObjectTypeFilter)
					{
						case ObjectType.PROCEDURE:
						case ObjectType.FUNCTION:
							ArrayList realLanguageVals = new ArrayList();
							// Only selected items count, and they are added as their stored
							// strings, e.g. selecting SQL and JAVA yields ["SQL", "JAVA"].
							foreach (int index in filterVal_lang.SelectedIndices)
							{
								if (filterVal_lang.Items[index] != null &&
									filterVal_lang.Items[index].Equals(' ') == false)
								{
									realLanguageVals.Add(filterVal_lang.Items[index]);
								}
							}

							if (realLanguageVals.Count > 0)
							{
								// The language condition always uses the fixed criteria "IN"
								// rather than a user-chosen one.
								FilterElement filterElement =  new FilterElement(FilterType.ROUTINE_IMPL_LANGUAGE,
									"IN", realLanguageVals);					
								filterElements.Add(filterElement);
							}
						break;
					}	
					// With the checkbox set but every box blank, this returns a Filter with an
					// empty element list, not null; loading that back through the setter clears
					// the checkbox.
					filter.FilterElements = filterElements;
					// The mode is taken from the radio buttons even when only one element exists.
					filter.Mode = Mode;
				} 					
				return filter;
			}
			set
			{
				Filter filter = value;
				// A null filter or one with no elements clears the checkbox and leaves the entered
				// values untouched.
				if (filter != null && filter.FilterElements != null 
					&& filter.FilterElements.Count > 0)
				{
					// Setting the checkbox raises CheckedChanged only when the value changes. The
					// call below covers the unchanged case.
					UseFilter = true;

					string vals = null;
					foreach (FilterElement filterElement in filter.FilterElements)
					{
						// Reset for each element so one element's text is not carried into the
						// next.
						vals = null;

						switch (filterElement.FilterType) 
						{
							case FilterType.SCHEMA:							
								filterCriteria.Text = UIUtil.getStringFromFilterCriteria(
									filterElement.Criteria);
								vals = getStrFromArray(filterElement.Values);
								// Null only for an empty value list; the box then keeps its
								// current text.
								if (vals != null)
									filterVal.Text = vals;	
								break;
							case FilterType.NAME:								
								filterCrit_name.Text = UIUtil.getStringFromFilterCriteria(
									filterElement.Criteria);
								
								vals = getStrFromArray(filterElement.Values);
								if (vals != null)
									filterVal_name.Text = vals;	
								break;
							case FilterType.ROUTINE_IMPL_LANGUAGE:	
								// Each stored language value is assigned as the selected item, so
								// the value must equal one of the list's item strings to be found.
								foreach (string val in filterElement.Values)
									filterVal_lang.SelectedItem = val;							
								break;						
						}						
					}

					// The mode is restored only when the filter has elements; otherwise the radio
					// buttons keep their current state.
					Mode = filter.Mode;					
				} else 
				{
					// Clearing the checkbox does not empty the text boxes or the list selection,
					// so those values remain visible while the inputs are disabled.
					UseFilter = false;
				}

				// ObjectTypeFilter should be set before this, because it decides whether the
				// language group is shown.
				initializeFilter();
			}
		}

		/// <summary>
		/// Returns the displayed localized text, not a parsed criteria value.
		/// </summary>
		public string FilterCritera
		{
			get
			{
				return filterCriteria.Text;
			}
		}
		
		public IBM.Data.Tools.db2vcxml.ObjectType ObjectTypeFilter
		{
			get
			{
				return objectTypeFilter;
			}
			set
			{
				objectTypeFilter =  value;
			}
		}

		public bool UseFilter 
		{
			get
			{
				// Setting this to a new value raises CheckedChanged, which reruns
				// initializeFilter.
				return useFilter.Checked;
			}
			set
			{
				useFilter.Checked =  value;
			}
		}

		public FilterMode Mode 
		{
			get
			{
				// Anything other than "all" checked reads as OR, so INVALID is never returned.
				FilterMode mode = FilterMode.INVALID;
				// FILTER_MEET_ANY is never read; the mode depends only on whether FILTER_MEET_ALL
				// is checked.
				if (FILTER_MEET_ALL.Checked == true)
				{
					mode = FilterMode.AND;
				} else 
				{
					mode = FilterMode.OR;
				}						
				return mode;
			}
			set
			{
				// Every value other than AND, including INVALID, selects "any".
				if (value == FilterMode.AND)
				{
					// Both buttons are set explicitly so the pair stays consistent however the
					// radio group reacts.
					FILTER_MEET_ALL.Checked = true;
					FILTER_MEET_ANY.Checked = false;
				}
				else
				{
					FILTER_MEET_ALL.Checked = false;
					FILTER_MEET_ANY.Checked = true;
				}
			}
		}
		
		/// <summary>
		/// Shows the language controls only for procedures and functions, and hides them for all
		/// other types.
		/// </summary>
		public void initializeForObjectType()
		{
			// Reads the field directly, so it reflects the latest ObjectTypeFilter assignment.
			switch (objectTypeFilter)
			{
				case IBM.Data.Tools.db2vcxml.ObjectType.PROCEDURE:
				case IBM.Data.Tools.db2vcxml.ObjectType.FUNCTION:
					filterVal_lang.Visible = true;
					FILTER_LANGUAGE.Visible = true;
					groupBox_language.Visible = true;
				break;				
				default:
					filterVal_lang.Visible = false;
					FILTER_LANGUAGE.Visible = false;
					groupBox_language.Visible = false;
				break;
			}
		}

		public void initializeDlgFromFilter(IBM.Data.Tools.db2vcxml.Filter filter)
		{
			// Equivalent to assigning FilterValues; set ObjectTypeFilter first so the language
			// group is shown or hidden correctly.
			FilterValues =  filter;
		}
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only the designer container is disposed here; the controls belong to the form and
			// are released by base.Dispose.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FilterDlg));
			this.filterCriteria = new System.Windows.Forms.ComboBox();
			this.filterVal = new System.Windows.Forms.TextBox();
			this.useFilter = new System.Windows.Forms.CheckBox();
			this.FILTER_SCHEMA = new System.Windows.Forms.Label();
			this.FILTER_NAME = new System.Windows.Forms.Label();
			this.FILTER_LANGUAGE = new System.Windows.Forms.Label();
			this.filterCrit_name = new System.Windows.Forms.ComboBox();
			this.filterVal_name = new System.Windows.Forms.TextBox();
			this.FILTER_MEET_ALL = new System.Windows.Forms.RadioButton();
			this.FILTER_MEET_ANY = new System.Windows.Forms.RadioButton();
			this.filterVal_lang = new System.Windows.Forms.ListBox();
			this.filter_dlg_ok = new System.Windows.Forms.Button();
			this.filter_dlg_cancel = new System.Windows.Forms.Button();
			this.helpProvider1 = new System.Windows.Forms.HelpProvider();
			this.groupBox_language = new System.Windows.Forms.GroupBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.btn_filterHelp = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// filterCriteria
			// 
			this.filterCriteria.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.filterCriteria.Location = new System.Drawing.Point(16, 112);
			this.filterCriteria.Name = "filterCriteria";
			this.filterCriteria.Size = new System.Drawing.Size(408, 22);
			this.filterCriteria.TabIndex = 3;
			// 
			// filterVal
			// 
			this.filterVal.Location = new System.Drawing.Point(16, 144);
			this.filterVal.Name = "filterVal";
			this.filterVal.Size = new System.Drawing.Size(408, 20);
			this.filterVal.TabIndex = 4;
			this.filterVal.Text = "";
			// 
			// useFilter
			// 
			this.useFilter.Location = new System.Drawing.Point(8, 8);
			this.useFilter.Name = "useFilter";
			this.useFilter.Size = new System.Drawing.Size(432, 24);
			this.useFilter.TabIndex = 0;
			this.useFilter.CheckedChanged += new System.EventHandler(this.useFilter_CheckedChanged);
			// 
			// FILTER_SCHEMA
			// 
			this.FILTER_SCHEMA.AutoSize = true;
			this.FILTER_SCHEMA.Location = new System.Drawing.Point(16, 88);
			this.FILTER_SCHEMA.Name = "FILTER_SCHEMA";
			this.FILTER_SCHEMA.Size = new System.Drawing.Size(0, 13);
			this.FILTER_SCHEMA.TabIndex = 8;
			// 
			// FILTER_NAME
			// 
			this.FILTER_NAME.AutoSize = true;
			this.FILTER_NAME.Location = new System.Drawing.Point(16, 208);
			this.FILTER_NAME.Name = "FILTER_NAME";
			this.FILTER_NAME.Size = new System.Drawing.Size(0, 13);
			this.FILTER_NAME.TabIndex = 9;
			// 
			// FILTER_LANGUAGE
			// 
			this.FILTER_LANGUAGE.AutoSize = true;
			this.FILTER_LANGUAGE.Location = new System.Drawing.Point(16, 320);
			this.FILTER_LANGUAGE.Name = "FILTER_LANGUAGE";
			this.FILTER_LANGUAGE.Size = new System.Drawing.Size(0, 13);
			this.FILTER_LANGUAGE.TabIndex = 10;
			// 
			// filterCrit_name
			// 
			this.filterCrit_name.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.filterCrit_name.Location = new System.Drawing.Point(16, 232);
			this.filterCrit_name.Name = "filterCrit_name";
			this.filterCrit_name.Size = new System.Drawing.Size(408, 22);
			this.filterCrit_name.TabIndex = 5;
			// 
			// filterVal_name
			// 
			this.filterVal_name.Location = new System.Drawing.Point(16, 264);
			this.filterVal_name.Name = "filterVal_name";
			this.filterVal_name.Size = new System.Drawing.Size(408, 20);
			this.filterVal_name.TabIndex = 6;
			this.filterVal_name.Text = "";
			// 
			// FILTER_MEET_ALL
			// 
			this.FILTER_MEET_ALL.Checked = true;
			this.FILTER_MEET_ALL.Location = new System.Drawing.Point(8, 40);
			this.FILTER_MEET_ALL.Name = "FILTER_MEET_ALL";
			this.FILTER_MEET_ALL.Size = new System.Drawing.Size(216, 24);
			this.FILTER_MEET_ALL.TabIndex = 1;
			this.FILTER_MEET_ALL.TabStop = true;
			this.FILTER_MEET_ALL.CheckedChanged += new System.EventHandler(this.FILTER_MEET_ALL_CheckedChanged);
			// 
			// FILTER_MEET_ANY
			// 
			this.FILTER_MEET_ANY.Location = new System.Drawing.Point(240, 40);
			this.FILTER_MEET_ANY.Name = "FILTER_MEET_ANY";
			this.FILTER_MEET_ANY.Size = new System.Drawing.Size(200, 24);
			this.FILTER_MEET_ANY.TabIndex = 2;
			// 
			// filterVal_lang
			// 
			this.filterVal_lang.ItemHeight = 14;
			this.filterVal_lang.Location = new System.Drawing.Point(16, 344);
			this.filterVal_lang.Name = "filterVal_lang";
			this.filterVal_lang.Size = new System.Drawing.Size(408, 46);
			this.filterVal_lang.TabIndex = 7;
			// 
			// filter_dlg_ok
			// 
			this.filter_dlg_ok.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.filter_dlg_ok.Location = new System.Drawing.Point(200, 408);
			this.filter_dlg_ok.Name = "filter_dlg_ok";
			this.filter_dlg_ok.TabIndex = 18;
			this.filter_dlg_ok.Text = "OK";
			// 
			// filter_dlg_cancel
			// 
			this.filter_dlg_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.filter_dlg_cancel.Location = new System.Drawing.Point(280, 408);
			this.filter_dlg_cancel.Name = "filter_dlg_cancel";
			this.filter_dlg_cancel.TabIndex = 19;
			this.filter_dlg_cancel.Text = "Cancel";
			// 
			// groupBox_language
			// 
			this.groupBox_language.Location = new System.Drawing.Point(8, 304);
			this.groupBox_language.Name = "groupBox_language";
			this.groupBox_language.Size = new System.Drawing.Size(432, 96);
			this.groupBox_language.TabIndex = 20;
			this.groupBox_language.TabStop = false;
			// 
			// groupBox2
			// 
			this.groupBox2.Location = new System.Drawing.Point(8, 72);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(432, 112);
			this.groupBox2.TabIndex = 21;
			this.groupBox2.TabStop = false;
			// 
			// groupBox3
			// 
			this.groupBox3.Location = new System.Drawing.Point(8, 192);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(432, 100);
			this.groupBox3.TabIndex = 22;
			this.groupBox3.TabStop = false;
			this.groupBox3.Enter += new System.EventHandler(this.groupBox3_Enter);
			// 
			// btn_filterHelp
			// 
			this.btn_filterHelp.Location = new System.Drawing.Point(360, 408);
			this.btn_filterHelp.Name = "btn_filterHelp";
			this.btn_filterHelp.TabIndex = 23;
			this.btn_filterHelp.Click += new System.EventHandler(this.btn_filterHelp_Click);
			// 
			// FilterDlg
			// 
			this.AcceptButton = this.filter_dlg_ok;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(448, 439);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
			  this.btn_filterHelp,
			  this.filter_dlg_cancel,
			  this.filter_dlg_ok,
			  this.filterVal_lang,
			  this.FILTER_MEET_ANY,
			  this.FILTER_MEET_ALL,
			  this.filterVal_name,
			  this.filterCrit_name,
			  this.FILTER_LANGUAGE,
			  this.FILTER_NAME,
			  this.FILTER_SCHEMA,
			  this.useFilter,
			  this.filterVal,
			  this.filterCriteria,
			  this.groupBox_language,
			  this.groupBox2,
			  this.groupBox3});
			helpProvider1.SetHelpKeyword(this, "vs.ibmdb.filter");
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "FilterDlg";
			helpProvider1.SetShowHelp(this, true);
			this.Load += new System.EventHandler(this.FilterDlg_Load);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Has no body; all setup happens in the constructor and in the FilterValues setter.
		/// </summary>
		private void FilterDlg_Load(object sender, System.EventArgs e)
		{
			
		}
		
		private void initializeFilter()
		{
			// The language list is enabled or disabled along with the other inputs, even when it
			// is hidden for the current object type.
			if (UseFilter)
			{
				filterCriteria.Enabled = true;
				filterCrit_name.Enabled = true;
				filterVal_lang.Enabled = true;
				filterVal.Enabled = true;
				filterVal_name.Enabled = true;
				FILTER_MEET_ALL.Enabled = true;
				FILTER_MEET_ANY.Enabled = true;
			}
			else
			{
				// The checkbox itself and the OK, Cancel and Help buttons stay enabled, so the
				// user can always turn the filter back on or close the dialog.
				filterCriteria.Enabled = false;
				filterCrit_name.Enabled = false;
				filterVal_lang.Enabled = false;
				filterVal.Enabled = false;
				filterVal_name.Enabled = false;
				FILTER_MEET_ALL.Enabled = false;
				FILTER_MEET_ANY.Enabled = false;
			}
			// Visibility is re-evaluated on every checkbox toggle, not only on load.
			initializeForObjectType();
		}
		

		/// <summary>
		/// Wired to useFilter.CheckedChanged in InitializeComponent, so it runs both on user clicks
		/// and when UseFilter is assigned a changed value.
		/// </summary>
		private void useFilter_CheckedChanged(object sender, System.EventArgs e)
		{
			initializeFilter();
		}

		private void FILTER_MEET_ALL_CheckedChanged(object sender, System.EventArgs e)
		{
		
		}

		private void filterVal_lang_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			
		}

		private void groupBox3_Enter(object sender, System.EventArgs e)
		{
		
		}

		private void btn_filterHelp_Click(object sender, System.EventArgs e)
		{
			// Opens help with the namespace held by helpProvider1 and the keyword that
			// InitializeComponent set for this form.
			System.Windows.Forms.Help.ShowHelp(this, this.helpProvider1.HelpNamespace,
				this.helpProvider1.GetHelpKeyword(this));
		}
	}
}
