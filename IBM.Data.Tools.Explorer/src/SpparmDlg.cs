/*
 * A modal dialog for entering values for a routine's input parameters in an editable list view.
 * The ParamValues setter receives parameter records and shows only the Input and InputOutput ones,
 * while keeping the full list. initizeParams can build those records from tree nodes and pass them
 * to the setter. The getter rebuilds records from the rows, including the typed value, then
 * appends the remaining kept records in their original order.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using IBM.Data.DB2;
using IBM.Data.Tools.db2vcxml;
using System.Data;

namespace IBM.Data.Tools.Explorer
{
	/// <summary>
	/// Summary description for SpparmDlg.
	/// </summary>
	/// 
	[GuidAttribute("96B4FBA2-3143-4d02-AD7B-35E695EAAEEE")]	
	public class SpparmDlg : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button spparm_ok;
		private System.Windows.Forms.Button spparm_cancel;
		private System.Windows.Forms.ListView parmList;
		private System.Windows.Forms.HelpProvider helpProvider1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Full parameter list from the last ParamValues set, in original order; while null, the
		/// getter returns only the rows.
		/// </summary>
		ArrayList actualParamList = null;

		public SpparmDlg()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			initializeNls();
			// Column order must match the sub-item indexes in ParamValues: 0 value, 1 mode, 2
			// name, 3 schema, 4 type, 5 length.
			parmList.View = View.Details;
			parmList.Columns.Add(CNLS.loadString("Value"),100, HorizontalAlignment.Left);
			parmList.Columns.Add(CNLS.loadString("PARM_MODE"),100, HorizontalAlignment.Left);
			parmList.Columns.Add(CNLS.loadString("Name"),100, HorizontalAlignment.Left);
			parmList.Columns.Add(CNLS.loadString("Schema"),100, HorizontalAlignment.Left);
			parmList.Columns.Add(CNLS.loadString("Type"),100, HorizontalAlignment.Left);
			parmList.Columns.Add(CNLS.loadString("Length"),100, HorizontalAlignment.Left);
			// Label editing changes only the item text, the first column, so only the value is
			// editable.
			parmList.LabelEdit = true;

		}

		public void initializeNls()
		{
			CNLS.loadStringControlText("Ok", spparm_ok);
			CNLS.loadStringControlText("Cancel", spparm_cancel);
		}

		public ArrayList ParamValues 
		{
			get
			{
				ArrayList retVal = new ArrayList();
				foreach ( ListViewItem item in parmList.Items )
				{
					// Sub-item 0 is the item text, the value the user typed.
					RoutineParamProperties param = new RoutineParamProperties( item.SubItems[ 2 ].Text, item.SubItems[ 3 ].Text, item.SubItems[ 4 ].Text, item.SubItems[ 5 ].Text, item.SubItems[ 1 ].Text, item.SubItems[ 0 ].Text );
					retVal.Add( param );
				}
				// add the out and return params in the order they came in
				if ( actualParamList != null ) 
				{
					foreach ( RoutineParamProperties param in actualParamList )
					{
						// Input and InputOutput records are skipped because they already came from
						// rows; for example, [in A, out B, inout C, return R] yields A, C, B, R.
						switch (XmlObjectUtil.getParamDirectionFromString(param.ParamDirection))
						{
							case ParameterDirection.Input:
							case ParameterDirection.InputOutput:
								break;
							default:
								retVal.Add( param );
								break;
						}
					}
				}
				return retVal;			
			}
			set
			{
				ArrayList trees = (ArrayList) value;
				// Each set replaces the kept list.
				actualParamList = new ArrayList();
				foreach ( RoutineParamProperties params2 in trees )
				{
					// The value column starts empty for the user to fill in.
					ListViewItem item = new ListViewItem("");
					item.SubItems.Add(params2.ParamDirection);
					item.SubItems.Add(params2.Name);
					item.SubItems.Add(params2.Owner);
					item.SubItems.Add(params2.Datatype);
					item.SubItems.Add(params2.Length);
					actualParamList.Add(params2);
					// only add the input params 
					ParameterDirection direction = XmlObjectUtil.getParamDirectionFromString(params2.ParamDirection);
					if ((direction == ParameterDirection.InputOutput) || (direction == ParameterDirection.Input))
						parmList.Items.Add( item );
				}
				// Preselects the first row; when no input parameters exist nothing is selected.
				if ( parmList.Items.Count != 0 )
					parmList.Items[0].Selected = true;
			}
		}
		/**
		 * This function was added to allow the bindings to
		 * initialize the values of the grid with an array
		 * list; helpful when the values need to be initialized
		 * before the dialog is actually opened ( such a store
		 * procedure call with dynamic binding )
		 */
		public void initizeParams( TreeNodeCollection nodes )
		{

			ArrayList result = new ArrayList();
			// Each node must be a RoutineDetTreeNode, or the foreach cast throws
			// InvalidCastException.
			foreach( RoutineDetTreeNode node in nodes)
			{
				RoutineParamProperties val = new RoutineParamProperties(node);
				result.Add(val);
			}
			// Goes through the setter so rows and the kept list are filled before the dialog is
			// shown.
			ParamValues = result;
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
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.parmList = new System.Windows.Forms.ListView();
			this.spparm_ok = new System.Windows.Forms.Button();
			this.spparm_cancel = new System.Windows.Forms.Button();
			this.helpProvider1 = new System.Windows.Forms.HelpProvider();
			this.SuspendLayout();
			// 
			// parmList
			// 
			this.parmList.Location = new System.Drawing.Point(16, 24);
			this.parmList.Name = "parmList";
			this.parmList.Size = new System.Drawing.Size(352, 200);
			this.parmList.TabIndex = 0;
			this.parmList.SelectedIndexChanged += new System.EventHandler(this.parmList_SelectedIndexChanged);
			// 
			// spparm_ok
			// 
			this.spparm_ok.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.spparm_ok.Location = new System.Drawing.Point(216, 240);
			this.spparm_ok.Name = "spparm_ok";
			this.spparm_ok.TabIndex = 1;
			// 
			// spparm_cancel
			// 
			this.spparm_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.spparm_cancel.Location = new System.Drawing.Point(296, 240);
			this.spparm_cancel.Name = "spparm_cancel";
			this.spparm_cancel.TabIndex = 2;
			// 
			// SpparmDlg
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(384, 273);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.spparm_cancel,
																		  this.spparm_ok,
																		  this.parmList});
			this.helpProvider1.SetHelpKeyword(this, "vs.ibmdb.specifyparametervalues");
			this.Name = "SpparmDlg";
			this.helpProvider1.SetShowHelp(this, true);
			this.Text = "spparmDlg";
			this.Load += new System.EventHandler(this.SpparmDlg_Load);
			this.ResumeLayout(false);

		}
		#endregion

		private void SpparmDlg_Load(object sender, System.EventArgs e)
		{
		
		}

		private void parmList_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		
		}		
	}
}
