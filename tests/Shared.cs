using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace BackEnd.Tests
{
	/// <summary>
	/// A folder of the test's own under the temp folder, deleted at the end; as the application-data
	/// folder, XDG_CONFIG_HOME points at it meanwhile.
	/// </summary>
	public sealed class TempFolder : IDisposable
	{
		public readonly string Path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "backend-" + Guid.NewGuid().ToString("N"));
		readonly bool appData;
		readonly string configHome = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");

		public TempFolder(bool appData = false)
		{
			this.appData = appData;
			Directory.CreateDirectory(Path);
			if (appData)
				Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path);
		}

		public void Dispose()
		{
			if (appData)
				Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", configHome);
			Directory.Delete(Path, true);
		}

		public static implicit operator string(TempFolder folder) { return folder.Path; }
	}

	static class Shared
	{
		internal static T Get<T>(object o, string field)
		{
			return (T)o.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
		}

		internal static object Call(object o, string method, params object[] args)
		{
			return o.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(o, args);
		}

		/// <summary>Runs answer on the first shown form of that type (MessageBoxForm: a message box) once it is up, from a timer on this thread.</summary>
		internal static Timer WhenShown(string typeName, Action<Form> answer)
		{
			Timer timer = new Timer { Interval = 100 };
			timer.Tick += delegate
			{
				Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == typeName && f.Visible);
				if (form == null)
					return;
				timer.Dispose();
				answer(form);
			};
			timer.Start();
			return timer;
		}

		// the message box's text and caption (Mono's message box keeps its text in this field)
		internal static string MessageOf(Form box) { return Get<object>(box, "msgbox_text") + "|" + box.Text; }

		internal static void Set(Form form, string control, string text) { form.Controls.Find(control, true)[0].Text = text; }
		internal static void Click(Form form, string button) { ((Button)form.Controls.Find(button, true)[0]).PerformClick(); }
		// a button of the wizard stand-in (m_back, m_next), pressed as a click does, with the wizard not shown
		internal static void Press(Control wizard, string button) { Call(Get<Button>(wizard, button), "OnClick", EventArgs.Empty); }
	}
}
