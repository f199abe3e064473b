/*
 * Tracks DB2DataAdapter instances in a static list so their four commands are disposed along with
 * the adapter. Manage and CommandManager both look the adapter up first. An unknown adapter gets a
 * Disposed handler and a DataAdapterResourceManager snapshot of its commands; a known one has its
 * snapshot refreshed. On disposal the handler disposes each non-null command in the snapshot and
 * drops the entry, so the snapshot must be refreshed whenever the adapter's commands change.
 */
using System;
using System.Collections;
using IBM.Data.DB2;
using System.Runtime.InteropServices;

namespace IBM.Data.Tools.db2vcmui.nongui
{
	[GuidAttribute ("FA0D5F58-85BA-462e-9571-0576C8B0E4B8")]
	
	public class IBMDB2DataAdapterManager 
	{
		/// <summary>
		/// Shared by all callers; it holds at most one entry per adapter, because both entry points
		/// search before adding.
		/// </summary>
		public static ArrayList m_daAdapterList = new ArrayList();
		public static void Manage(DB2DataAdapter da)
		{
			DataAdapterResourceManager dars = GetTheDAResourceManager(da);
			if (dars != null)
			{
				_KeepTrackOfTheCommands(dars, da);
			}
			else
				_Manage(da);
		}
		private static void _Manage(DB2DataAdapter da)
		{
			// The handler is attached once, when the entry is created.
			da.Disposed += new EventHandler(DB2DataAdapterDisposer);
			DataAdapterResourceManager dars = new DataAdapterResourceManager(da);
			m_daAdapterList.Add(dars);
		}
		public static void CommandManager(DB2DataAdapter da)
		{
			DataAdapterResourceManager dars = GetTheDAResourceManager(da);
			if (dars == null)
				_Manage(da);
			else
			{
				_KeepTrackOfTheCommands(dars, da);
			}
		}
		private static void _KeepTrackOfTheCommands(DataAdapterResourceManager dars, DB2DataAdapter da)
		{
			dars.SelectCommand = da.SelectCommand;
			dars.DeleteCommand = da.DeleteCommand;
			dars.InsertCommand = da.InsertCommand;
			dars.UpdateCommand = da.UpdateCommand;
		}
		public static DataAdapterResourceManager GetTheDAResourceManager(DB2DataAdapter da)
		{
			if (da == null)
				return null;
			foreach (DataAdapterResourceManager dars in m_daAdapterList)
			{
				// Matching uses Equals on the adapter, and the first match wins.
				if (dars.DB2DataAdapterInstance.Equals(da))
				{
					return dars;
				}
			}
			return null;
		}
		/// <summary>
		/// Does nothing for an adapter no longer in the list, for example on a second Disposed
		/// event after its entry was removed.
		/// </summary>
		private static void DB2DataAdapterDisposer(object sender, EventArgs args)
		{
			DB2DataAdapter da = (DB2DataAdapter)sender;
			DataAdapterResourceManager dars = GetTheDAResourceManager(da);
			if (dars == null)
				return;
			if (dars.InsertCommand != null)
				dars.InsertCommand.Dispose();
			if (dars.SelectCommand != null)
				dars.SelectCommand.Dispose();
			if (dars.DeleteCommand != null)
				dars.DeleteCommand.Dispose();
			if (dars.UpdateCommand != null)
				dars.UpdateCommand.Dispose();
			m_daAdapterList.Remove(dars);
		}
	}
	public class DataAdapterResourceManager
	{
		private DB2Command m_selectCommand;
		private DB2Command m_deleteCommand;
		private DB2Command m_insertCommand;
		private DB2Command m_updateCommand;
		private DB2DataAdapter m_db2DataAdapter;
		/// <summary>
		/// Captures the adapter's commands at construction; later changes reach it only through the
		/// property setters.
		/// </summary>
		public DataAdapterResourceManager(DB2DataAdapter da)
		{
			m_db2DataAdapter = da;
			m_selectCommand = da.SelectCommand;
			m_deleteCommand = da.DeleteCommand;
			m_insertCommand = da.InsertCommand;
			m_updateCommand = da.UpdateCommand;
		}
		public DB2DataAdapter DB2DataAdapterInstance
		{
			get
			{
				return m_db2DataAdapter;
			}
			set
			{
				m_db2DataAdapter = value;
			}
		}
		public DB2Command SelectCommand
		{
			get
			{
				return m_selectCommand;
			}
			set
			{
				m_selectCommand = value;
			}
		}
		public DB2Command DeleteCommand
		{
			get
			{
				return m_deleteCommand;
			}
			set
			{
				m_deleteCommand = value;
			}
		}
		public DB2Command InsertCommand
		{
			get
			{
				return m_insertCommand;
			}
			set
			{
				m_insertCommand = value;
			}
		}
		public DB2Command UpdateCommand
		{
			get
			{
				return m_updateCommand;
			}
			set
			{
				m_updateCommand = value;
			}
		}
	}
}
