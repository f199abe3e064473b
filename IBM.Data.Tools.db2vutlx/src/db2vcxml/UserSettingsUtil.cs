using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;

namespace IBM.Data.Tools.db2vcxml
{
	/// <summary>
	/// The user's options (userOptions.xml, root USEROPTIONS, one element per option). Each getter
	/// returns true when the option is set; otherwise its out value is the default.
	/// </summary>
	public class UserSettingsUtil
	{
		private static XmlDocument userSettingsAsDom = new XmlDocument();

		public static XmlDocument UserSettingsAsDom
		{
			get { return userSettingsAsDom; }
			set { userSettingsAsDom = value; }
		}

		private static string getOption(string name)
		{
			XmlNode node = userSettingsAsDom == null ? null
				: userSettingsAsDom.SelectSingleNode("/" + UserSettings.USEROPTIONS.ToString() + "/" + name);
			if (node == null || node.InnerText.Trim().Length == 0)
				return null;
			return node.InnerText.Trim();
		}

		private static bool getString(string name, string defaultValue, out string value)
		{
			value = getOption(name);
			if (value != null)
				return true;
			value = defaultValue;
			return false;
		}

		private static bool getInt(string name, int defaultValue, out int value)
		{
			string text = getOption(name);
			if (text != null && Int32.TryParse(text, out value))
				return true;
			value = defaultValue;
			return false;
		}

		private static bool getBool(string name, bool defaultValue, out bool value)
		{
			string text = getOption(name);
			if (text != null && Boolean.TryParse(text, out value))
				return true;
			value = defaultValue;
			return false;
		}

		// seconds a statement may run
		public static bool getTimeout(out int timeout) { return getInt("TIMEOUT", 30, out timeout); }
		// rows shown when a table's data is fetched
		public static bool getMaxRows(out int maxRows) { return getInt("MAXROWS", 100, out maxRows); }
		// rows a query may return; -1 is no limit
		public static bool getMaxRowsToRetrieve(out int maxRows) { return getInt("MAXROWSTORETRIEVE", -1, out maxRows); }
		// whether the explorer reads the objects of a connection ahead of time
		public static bool getPreloadSetting(out bool preload) { return getBool("PRELOAD", false, out preload); }
		// separator between the statements of a script
		public static bool getStatementSeparator(out string separator) { return getString("STATEMENTSEPARATOR", "@", out separator); }
		public static bool get390BuildUtility(out string utility) { return getString("BUILDUTILITY390", "SYSPROC.DSNTPSMP", out utility); }
		public static bool get390WLMEnv(out string wlmEnv) { return getString("WLMENV390", "WLMENV1", out wlmEnv); }
		// whether generated table adapters ask the user for a primary key
		public static bool getUserPrimaryKeyOption(out bool flag) { return getBool("USERPRIMARYKEY", false, out flag); }

		// the font the user chose for dialogs, null when none
		private static Font getDialogFont()
		{
			string name = getOption("FONTNAME");
			int size;
			getInt("FONTSIZE", 8, out size);
			return name == null || size <= 0 ? null : new Font(name, size);
		}

		public static void setFontForDialog(Form dialog)
		{
			setFontForControl(dialog);
		}

		public static void setFontForControl(Control control)
		{
			Font font = getDialogFont();
			if (control != null && font != null)
				control.Font = font;
		}
	}
}
