/*
 * Hosts a read-only DataGrid that shows query result sets inside a tool window. The wrapper first
 * calls LoadDB2GridCtrl, then DisplayDataSet to bind a DataSet. Later, AddResultSet moves further
 * single-table results into that same DataSet under unique names. The finalizer asks the output
 * manager to forget the wrapper so it is no longer matched for new results.
 */
using System;
using EnvDTE;
using System.Windows.Forms;
using System.Data;
using IBM.Data.Tools.db2vtask;
using IBM.Data.Tools.db2vdbtk;
using IBM.Data.DB2;
using System.Drawing;
using System.Runtime.InteropServices;
using IBM.Data.Tools.Explorer;

namespace DB2GridCtrl
{
	[GuidAttribute("01BF64C1-EA8F-4ba7-A009-74B83C1B562A"), ProgId("DB2GridCtrl.DB2GridCtrl")]
	public class ResultsCtl : System.Windows.Forms.UserControl
	{
		private _DTE dte; 
		private System.Windows.Forms.DataGrid resultGrid;
		private System.Data.DataSet dataSet;
		private string tableName;

		private OutputManager m_outputManager = null;
		private CDB2GridControl m_gridControl = null;

		public ResultsCtl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		~ResultsCtl()
		{
			if (m_outputManager != null && m_gridControl != null) 
			{
				m_outputManager.removeGridReference(m_gridControl);
			}
		}
		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.resultGrid = new System.Windows.Forms.DataGrid();
			((System.ComponentModel.ISupportInitialize)(this.resultGrid)).BeginInit();
			this.SuspendLayout();
			// 
			// resultGrid
			// 
			this.resultGrid.BackgroundColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.resultGrid.CaptionBackColor = System.Drawing.SystemColors.Control;
			this.resultGrid.DataMember = "";
			this.resultGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.resultGrid.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.resultGrid.Name = "resultGrid";
			this.resultGrid.Size = new System.Drawing.Size(296, 104);
			this.resultGrid.TabIndex = 2;
			// 
			// ResultsCtl
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.resultGrid});
			this.ImeMode = System.Windows.Forms.ImeMode.Off;
			this.Name = "ResultsCtl";
			this.Size = new System.Drawing.Size(296, 104);
			((System.ComponentModel.ISupportInitialize)(this.resultGrid)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
		public void LoadDB2GridCtrl(_DTE DTE)
		{
			dte = DTE;
			// 
			// resultGrid
			// 
			this.resultGrid.Width = base.Width ; 
			this.resultGrid.Height = base.Height ; 
			this.resultGrid.Location = new Point(0, 0);
			this.resultGrid.ReadOnly = true;
		}
 
		public void DisplayDataSet( DataSet inDataSet, string inTableName, OutputManager inOm, CDB2GridControl inGC )
		{
			dataSet = inDataSet; 
			tableName = inTableName;
			m_outputManager = inOm;
			m_gridControl = inGC;
			resultGrid.SetDataBinding (dataSet, tableName);
			if (inDataSet.Tables.Count == 1)
			{
				try { resultGrid.Expand(-1); } catch (IndexOutOfRangeException) { } // Mono's DataGrid cannot expand all rows
			}
		}

		public void AddResultSet( DataSet inDataSet)
		{
			// Only one-table results are merged; anything else is left untouched.
			if (inDataSet.Tables.Count != 1)
			{
				return;
			}

			DataTable copyTable = inDataSet.Tables[0];
			// A DataTable can belong to only one DataSet, so it is detached from the incoming set
			// before being added below.
			inDataSet.Tables.Clear();
			string newTableName = "";
			GenerateUniqueTableName(copyTable, dataSet, out newTableName);

			if (newTableName.CompareTo(copyTable.TableName) != 0 ) 
			{
				copyTable.TableName = newTableName;
			}

			dataSet.Tables.Add ( copyTable );
			string tn = "";
			// An empty data member binds the whole DataSet, so the grid lists every table, the new
			// one included.
			resultGrid.SetDataBinding(dataSet, tn);
			try { resultGrid.Expand(-1); } catch (IndexOutOfRangeException) { } // Mono's DataGrid cannot expand all rows
		}

		/// <summary>
		/// Keeps the table's own name when it is free; otherwise appends 1, 2 and so on until a
		/// name is unused. For example, if Result and Result1 are both taken, the new name is
		/// Result2.
		/// </summary>
		public void GenerateUniqueTableName( DataTable table, DataSet dataSet, out string newTableName )
		{
			string name = table.TableName;
			if ( dataSet.Tables[name] == null ) 
			{
				newTableName = name;
				return;
			}
			
			int index = 1;
			while(true)
			{
				string possibleName = name + index;
				if ( dataSet.Tables[possibleName] == null ) 
				{
					newTableName = possibleName;
					return;
				}
				index++;
			}
		}
	}
}
