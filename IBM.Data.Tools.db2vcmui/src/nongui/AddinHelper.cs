namespace IBM.Data.Tools.db2vcmui.nongui
{
	/// <summary>
	/// What the add-in offers the parts below it. The add-in registers its own helper
	/// (SetGlobalAddinHelper on connect, null on disconnect); callers reach the add-in object
	/// through GetAddinObject without referencing the add-in's assembly.
	/// </summary>
	public abstract class AddinHelper
	{
		private static AddinHelper s_globalHelper;

		public static void SetGlobalAddinHelper(AddinHelper helper)
		{
			s_globalHelper = helper;
		}

		/// <summary>The registered helper's add-in object, or null when no add-in is connected.</summary>
		public static object GetAddinObject()
		{
			return s_globalHelper == null ? null : s_globalHelper.GetAddinObjectInstance();
		}

		public abstract object GetAddinObjectInstance();
		public abstract void ShowExplorer();
		public abstract void ShowDevCenter();
		public abstract void ShowControlCenter();
		public abstract void ShowReplicationCenter();
		public abstract void ShowCommandCenter();
		public abstract void ShowTaskCenter();
		public abstract void ShowHealthCenter();
		public abstract void ShowJournalCenter();
		public abstract void ShowInfoCenter();
		public abstract void SelectConnection(string xmlIn, bool requireSelection, out string xmlOut);
	}
}
