// Stand-in for Visual Studio, the host program of the add-in: not rebuilt. It gives what the add-in
// reaches through the host: a Windows Forms designer (System.ComponentModel.Design.DesignSurface)
// for the form of a code file, and the automation objects (EnvDTE _DTE, Document, Window, ProjectItem,
// Project) with only the members the add-in calls. EnvDTE's interfaces are answered by name through
// a RealProxy (Automation below); the code model over the file's text is in CodeModel.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Windows.Forms;
using EnvDTE;

namespace VSHost
{
	/// <summary>Opens one code file of a project folder, with or without its form designer.</summary>
	public class Host
	{
		public readonly DesignSurface Surface;
		public readonly IDesignerHost DesignerHost;
		public readonly _DTE Dte;

		public Host(string codeFile, bool designer)
		{
			string className = Path.GetFileNameWithoutExtension(codeFile);
			if (designer)
			{
				Surface = new DesignSurface();
				Surface.BeginLoad(new FormLoader(className));
				DesignerHost = (IDesignerHost)Surface.GetService(typeof(IDesignerHost));
			}
			Dte = Automation.Wrap<_DTE>(new DteObject(new ProjectObject(Path.GetDirectoryName(Path.GetFullPath(codeFile))), codeFile, DesignerHost));
		}

		/// <summary>Loads an empty form named after the class of the code file as the root component.</summary>
		class FormLoader : DesignerLoader
		{
			readonly string m_name;
			public FormLoader(string name) { m_name = name; }
			public override void BeginLoad(IDesignerLoaderHost host)
			{
				host.CreateComponent(typeof(Form), m_name);
				host.EndLoad(m_name, true, null);
			}
			public override void Dispose() { }
		}
	}

	/// <summary>
	/// Answers an EnvDTE interface by name from a plain object: a property or method of the object
	/// with the member's name and parameter count answers it; a plain result is wrapped in turn as
	/// the interface the member returns. Other members throw NotSupportedException.
	/// </summary>
	public class Automation : RealProxy, IRemotingTypeInfo
	{
		public readonly object Target;
		Automation(Type type, object target) : base(type) { Target = target; }

		public static T Wrap<T>(object target) { return (T)new Automation(typeof(T), target).GetTransparentProxy(); }
		public static object Unwrap(object proxy) { return proxy == null ? null : ((Automation)RemotingServices.GetRealProxy(proxy)).Target; }

		public string TypeName { get; set; }
		public bool CanCastTo(Type fromType, object o) { return true; }

		public override IMessage Invoke(IMessage msg)
		{
			IMethodCallMessage call = (IMethodCallMessage)msg;
			object[] args = call.Args;
			MethodInfo method = Target.GetType().GetMethods().FirstOrDefault(m => m.Name == call.MethodName && m.GetParameters().Length == args.Length);
			if (method == null)
				return new ReturnMessage(new NotSupportedException(call.MethodName), call);
			for (int i = 0; i < args.Length; i++)
				if (args[i] is Missing) args[i] = null;
			object ret;
			try { ret = method.Invoke(Target, args); }
			catch (TargetInvocationException e) { return new ReturnMessage(e.InnerException, call); }
			Type type = ((MethodInfo)call.MethodBase).ReturnType;
			if (ret != null && type.IsInterface && !type.IsInstanceOfType(ret))
				ret = new Automation(type, ret).GetTransparentProxy();
			return new ReturnMessage(ret, args, args.Length, call.LogicalCallContext, call);
		}
	}

	class DteObject
	{
		public DocumentObject ActiveDocument { get; }
		public DteObject(ProjectObject project, string file, IDesignerHost host)
		{
			ActiveDocument = new DocumentObject(project.AddFromFile(file), host);
		}
	}

	class DocumentObject
	{
		public ProjectItemObject ProjectItem { get; }
		/// <summary>The designer window, or the code window while the code view's tab is active (AddinHost).</summary>
		public ObjectHolder ActiveWindow { get; set; }
		public DocumentObject(ProjectItemObject item, IDesignerHost host) { ProjectItem = item; ActiveWindow = new ObjectHolder { Object = host }; }
		public string Name { get { return ProjectItem.Name; } }
	}

	/// <summary>
	/// An automation object known by its Object: a designer window answers its designer host, a code
	/// window nothing, and an add-in (AddinHost.cs) the object the add-in sets.
	/// </summary>
	class ObjectHolder
	{
		public object Object { get; set; }
	}

	/// <summary>A project is its folder; its items are the files added to it.</summary>
	class ProjectObject
	{
		readonly string m_dir;
		readonly List<ProjectItemObject> m_items = new List<ProjectItemObject>();
		public ProjectObject(string dir) { m_dir = dir; }
		public string FullName { get { return Path.Combine(m_dir, Path.GetFileName(m_dir) + ".proj"); } }
		public ProjectObject ProjectItems { get { return this; } }
		public IEnumerator GetEnumerator() { return m_items.Select(i => Automation.Wrap<ProjectItem>(i)).GetEnumerator(); }
		public ProjectItemObject AddFromFile(string file)
		{
			ProjectItemObject item = new ProjectItemObject(this, Path.GetFullPath(file));
			m_items.Add(item);
			return item;
		}
	}

	class ProjectItemObject
	{
		public ProjectObject ContainingProject { get; }
		public readonly CodeFile File;
		public ProjectItemObject(ProjectObject project, string path) { ContainingProject = project; File = new CodeFile(path); }
		public string Name { get { return Path.GetFileName(File.Path); } }
		public CodeFile FileCodeModel { get { return File.Basic || File.Path.EndsWith(".cs") ? File : null; } }
		/// <summary>The item's properties (such as its CustomTool), kept by name.</summary>
		public readonly Hashtable Values = new Hashtable();
		public ProjectItemObject Properties { get { return this; } }
		public PropertyObject Item(object name) { return new PropertyObject { Values = Values, Name = (string)name }; }
		/// <summary>The item's own object (a VSProjectItem), which runs its custom tool.</summary>
		public ProjectItemObject Object { get { return this; } }
		/// <summary>Visual Studio's typed data set generator is not rebuilt: the schema file is left as it is.</summary>
		public void RunCustomTool() { }
	}

	class PropertyObject
	{
		public Hashtable Values;
		public string Name;
		public object Value { get { return Values[Name]; } set { Values[Name] = value; } }
	}
}
