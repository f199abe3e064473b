/*
 * Builds a DataSet schema from data adapters and writes it to an .xsd file. Generate asks each
 * DbDataAdapter in the sorted list to fill a fresh DataSet's schema. GetTheDASchema then merges
 * those schemas into the existing DataSet, or into a new one when none was given. Tables the
 * adapters supply are replaced, and foreign keys and relations are stripped and then rebuilt from
 * a clone taken beforehand wherever the matching tables and columns still exist. The result
 * becomes DataSetInstance, is given a namespace and is written to the project directory. An
 * existing DataSet is modified in place.
 */
using System;
using System.IO;
using System.Data;
using System.Collections;
using System.Data.Common;
using System.Runtime.InteropServices;

namespace IBM.Data.Tools.db2vcmui
{
	[ Guid ("F730735C-7D6A-416d-92A4-0BC4CC2F126D")]
	public class IBMVSDataSetGenerator
	{
		/// <summary>
		/// Keys are cast to string; values that are not DbDataAdapter are ignored by Generate.
		/// </summary>
		private SortedList	m_tblDataSetList;
		private DataSet		m_dataSet;
		private string		m_dataSetName;
		public static string DEFAULT_NAME = "dataSet";
		private string		m_xsdString;
		private DataSet		m_existingDataSet;

        /// <summary>
        /// Constructor
        /// <summary>
		public IBMVSDataSetGenerator(string dataSetName, DataSet existingDataSet, SortedList dataSetTblList)
		{
			m_dataSetName		= dataSetName;
			// Goes through the setter, which creates an empty DataSet; m_dataSetName must be
			// assigned first because the setter names the DataSet with it.
			DataSetInstance		= null;
			m_tblDataSetList	= dataSetTblList;
			m_existingDataSet	= existingDataSet;
		}

        /// <summary>
        /// Get/Set the XSD string
        /// <summary>
		public string XSDString
		{
			set {
				m_xsdString = value;
			}
			get {
				return m_xsdString;
			}
		}

        /// <summary>
        /// Get/Set the data set instance for which to generate code...
        /// <summary>
		public DataSet DataSetInstance
		{
			set {
				// A null value becomes an empty DataSet, and any assigned DataSet is renamed to
				// m_dataSetName.
				if (value == null)
					value = new DataSet ();
				m_dataSet = value;
				m_dataSet.DataSetName  = m_dataSetName;
			}
			get {
				return m_dataSet;
			}
		}

		private string GetTableName (string adapterTableName)
		{
			int newindex;
			// Cuts at the last dot: "A.B.C" gives "A.B". A name with no dot, or whose only dot is
			// at index 0, is returned unchanged.
			if ((newindex = adapterTableName.LastIndexOf(".")) > 0) 
                return adapterTableName.Substring(0, newindex); 
			else
				return adapterTableName;
		}

		public DataSet GetTheDASchema(DataSet[] adapterSchemas)
		{
			DataSet ret;
			if(m_existingDataSet == null)
			{
				ret = new DataSet();
			}
			else
			{
				ret = m_existingDataSet;
			}

			// The clone keeps the relations that are cleared next; it is the only record used to
			// rebuild them afterwards.
			DataSet tempRet = ret.Clone();

			//clear the foreign key constraints before reconstructing them
			ret.Relations.Clear();
			foreach (DataTable tbl in ret.Tables)
			{
				ConstraintCollection constraints = tbl.Constraints;
				int constIndex;
				for(constIndex = 0; constIndex < constraints.Count; constIndex++)
				{
					if(constraints[constIndex] is ForeignKeyConstraint)
					{
						// After RemoveAt the next constraint shifts into the same index, so the
						// index is stepped back to avoid skipping it.
						constraints.RemoveAt(constIndex);
						constIndex --;
					}					
				}
			}

			//recreate the tables from the adapter schemas			
			foreach(DataSet newSchema in adapterSchemas)
			{
				foreach(DataTable tab in newSchema.Tables)
				{
					// A table that an adapter also supplies is dropped, with its remaining
					// constraints cleared, so Merge brings in the adapter's definition. Tables
					// that no adapter supplies are kept unchanged.
					if(ret.Tables.Contains(tab.TableName))
					{
						ret.Tables[tab.TableName].Constraints.Clear();
						ret.Tables.Remove(tab.TableName);
					}
				}				
			}

			foreach(DataSet newSchema in adapterSchemas)
				ret.Merge(newSchema);

			//recreate the relationships which have just been deleted
			for(int relIndex = 0; relIndex < tempRet.Relations.Count; relIndex++)
			{
				DataRelation oldRelation = tempRet.Relations[relIndex];
				DataColumnCollection parentCols = null;
				DataColumnCollection childCols = null;
				string parentTableName = GetTableName (oldRelation.ParentTable.TableName);
				string childTableName  = GetTableName (oldRelation.ChildTable.TableName);
				
				try
				{
					// The string indexer returns null for a missing table, so .Columns throws and
					// the relation is skipped.
					parentCols = ret.Tables[parentTableName].Columns;
					childCols = ret.Tables[childTableName].Columns;
				}
				catch(Exception){continue;}

				DataColumn[] oldParentDataColumns = oldRelation.ParentColumns;
				DataColumn[] oldChildDataColumns = oldRelation.ChildColumns;

				// FindColumns returns null if any column is missing, so a relation is rebuilt only
				// when every parent and child column still exists by name.
				DataColumn[] columnsInNewDataSetParentTable = FindColumns(parentCols, oldParentDataColumns);
				if(columnsInNewDataSetParentTable != null)
				{
					DataColumn[] columnsInNewDataSetChildTable = FindColumns(childCols, oldChildDataColumns);
					if(columnsInNewDataSetChildTable != null)
					{
						DataRelation newRelation = null;
						try
						{
							newRelation = new DataRelation(oldRelation.RelationName, 
								columnsInNewDataSetParentTable, 
								columnsInNewDataSetChildTable);
							ret.Relations.Add(newRelation);
						}
						catch(Exception)
						{
							// A single relation that cannot be rebuilt, such as one with
							// mismatched column types, is skipped.
							continue;
						}
					}
					else
						continue;
				}
				else
					continue;
			}

			return ret;
		}

		private DataColumn [] FindColumns(DataColumnCollection destColumns, 
			DataColumn [] srcColumns)
		{
			// Matches columns by name only and keeps the source order, so parent and child columns
			// stay paired position by position.
			DataColumn[] ret = new DataColumn[srcColumns.Length];
			for (int i=0; i < srcColumns.Length; i++)
			{
				ret [i] = FindColumn (destColumns, srcColumns[i]);
				if(ret[i] == null)
					return null;
			}
			return ret;
		}

		private DataColumn FindColumn (DataColumnCollection columns, DataColumn column)
		{
			for (int i = 0; i < columns.Count; i ++)
			{
				// String.Compare here is case-sensitive, so "ID" and "id" do not match.
				if(String.Compare (columns[i].ColumnName, column.ColumnName) == 0)				
					return columns [i]; 
			}
			return null;
		}
        /// <summary>
        /// Generate the data set...
        /// <summary>
        /// <param name="flName"      > Output: The file name in which generated...
        /// <returns DataSet          > Output: The instantiated data set...     
		public DataSet Generate (out string flName, string projDirectory)
		{

			// At first this is just the file name, e.g. "dataSet.xsd", used for the namespace; it
			// is replaced with the full path before writing.
			flName = m_dataSetName + ".xsd";
			IEnumerator myEnumerator = m_tblDataSetList.Keys.GetEnumerator(); 
			DbDataAdapter        adpt;
            string               key;    
			// Sized for all entries; only the filled slots are passed along.
			DataSet[] schemas = new DataSet[m_tblDataSetList.Count];
			int       count  = 0;

			while (myEnumerator.MoveNext())
			{
                key  = (string) myEnumerator.Current;
                adpt = m_tblDataSetList [key] as DbDataAdapter;
                if (adpt != null)
				{
					schemas[count] = new DataSet (m_dataSetName);
					// count advances only for adapters. With 3 entries of which 2 are adapters,
					// the array of 3 is resized to 2, so no null slot reaches GetTheDASchema.
					adpt.FillSchema (schemas[count++], SchemaType.Mapped);
				}
			}

			Array.Resize(ref schemas, count);
			DataSetInstance = GetTheDASchema(schemas);

			// Add the target name space definition...
			if(m_existingDataSet == null)
			{
				DataSetInstance.Namespace = "http://www.tempuri.org/"+flName;
			}
			else
			{
				// An existing DataSet keeps its own namespace instead of getting one derived from
				// the file name.
				DataSetInstance.Namespace = m_existingDataSet.Namespace;
			}
			// Write this to file...
			flName = Path.Combine (projDirectory, flName);
			DataSetInstance.WriteXmlSchema (flName);
            return DataSetInstance;
        }

 	}
}
