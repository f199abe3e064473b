// Stand-in for MSHelpServices, the help system's registration service (a COM host service that
// cannot be had here). Only the members that DB2VSHelpReg (part 004) calls. What is registered is
// kept in a plain XML record: the file named by the setting MSHELPSTUB_RECORD, else
// <application data>/MSHelpServices/HxRegistry.xml. A transaction works on a copy of the record,
// CommitTransaction writes it back and RevertTransaction drops it.
using System;
using System.IO;
using System.Xml;

namespace MSHelpServices
{
	public enum HxRegisterSession_InterfaceType { se_HxRegInt_Basic, se_HxRegInt_PlugIn, se_HxRegInt_Filter }

	public interface IHxRegisterSession
	{
		void CreateTransaction(string name);
		void CommitTransaction();
		void RevertTransaction();
		object GetRegistrationObject(HxRegisterSession_InterfaceType type);
	}

	public interface IHxRegister
	{
		bool IsNamespace(string name);
		void RegisterNamespace(string name, string collectionFile, string description);
		void RemoveNamespace(string name);
		void RegisterHelpFileSet(string nameSpace, string titleId, int langId, string titleFile, string indexFile,
			object queryFile, object attrFile, int titleLocation, int queryLocation, int attrLocation, int sampleLocation);
		void RemoveHelpFile(string nameSpace, string titleId, int langId);
	}

	public interface IHxPlugIn
	{
		void RegisterHelpPlugIn(string parentNamespace, string parentHxt, string childNamespace, string childHxt, string attrFile, int options);
		void RemoveHelpPlugIn(string parentNamespace, string parentHxt, string childNamespace, string childHxt, string attrFile);
	}

	public interface IHxFilters
	{
		void SetNamespace(string name);
		void RegisterFilter(string title, string query);
		void RemoveFilter(string title);
	}

	public class HxRegisterSessionClass : IHxRegisterSession
	{
		XmlDocument m_doc; // the open transaction's copy of the record

		public static string RecordFile
		{
			get
			{
				string file = Environment.GetEnvironmentVariable("MSHELPSTUB_RECORD");
				if (file != null && file.Length != 0) return file;
				return Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "MSHelpServices"), "HxRegistry.xml");
			}
		}

		public void CreateTransaction(string name)
		{
			m_doc = new XmlDocument();
			if (File.Exists(RecordFile)) m_doc.Load(RecordFile);
			else m_doc.AppendChild(m_doc.CreateElement("HxRegistry"));
		}

		public void CommitTransaction()
		{
			string dir = Path.GetDirectoryName(Path.GetFullPath(RecordFile));
			Directory.CreateDirectory(dir);
			Root.OwnerDocument.Save(RecordFile);
			m_doc = null;
		}

		public void RevertTransaction() { m_doc = null; }

		/// <summary>
		/// The type argument is ignored. Every call returns a new object that serves the basic,
		/// plug-in and filter interfaces together, whereas the help service hands back the object
		/// for the interface that was asked for.
		/// </summary>
		public object GetRegistrationObject(HxRegisterSession_InterfaceType type) { return new HxRegistration(this); }

		internal XmlElement Root
		{
			get
			{
				if (m_doc == null) throw new InvalidOperationException("No registration transaction is open.");
				return m_doc.DocumentElement;
			}
		}
	}

	// One object serves the basic, plug-in and filter registration interfaces, all on the session's record.
	class HxRegistration : IHxRegister, IHxPlugIn, IHxFilters
	{
		readonly HxRegisterSessionClass m_session;
		string m_filterNamespace;

		internal HxRegistration(HxRegisterSessionClass session) { m_session = session; }

		// The child element of parent with this name whose attributes have these values (pairs of name and value).
		static XmlElement Find(XmlElement parent, string name, params string[] attrs)
		{
			foreach (XmlNode node in parent.ChildNodes)
			{
				XmlElement e = node as XmlElement;
				if (e == null || e.Name != name) continue;
				int i = 0;
				while (i < attrs.Length && e.GetAttribute(attrs[i]) == attrs[i + 1]) i += 2;
				if (i >= attrs.Length) return e;
			}
			return null;
		}

		XmlElement Namespace(string name)
		{
			XmlElement ns = Find(m_session.Root, "Namespace", "Name", name);
			if (ns == null) throw new ArgumentException("The namespace " + name + " is not registered.");
			return ns;
		}

		static XmlElement Add(XmlElement parent, string name, params string[] attrs)
		{
			XmlElement e = parent.OwnerDocument.CreateElement(name);
			for (int i = 0; i < attrs.Length; i += 2) e.SetAttribute(attrs[i], attrs[i + 1]);
			parent.AppendChild(e);
			return e;
		}

		static void Remove(XmlElement e) { if (e != null) e.ParentNode.RemoveChild(e); }

		public bool IsNamespace(string name) { return Find(m_session.Root, "Namespace", "Name", name) != null; }

		public void RegisterNamespace(string name, string collectionFile, string description)
		{
			if (IsNamespace(name)) throw new ArgumentException("The namespace " + name + " is already registered.");
			Add(m_session.Root, "Namespace", "Name", name, "File", collectionFile, "Description", description);
		}

		public void RemoveNamespace(string name) { Remove(Namespace(name)); }

		/// <summary>
		/// Only the namespace, title id, language, title file and index file are recorded. The
		/// query and attribute files and the four location numbers, which the help service
		/// registers with the title, are dropped here.
		/// </summary>
		public void RegisterHelpFileSet(string nameSpace, string titleId, int langId, string titleFile, string indexFile,
			object queryFile, object attrFile, int titleLocation, int queryLocation, int attrLocation, int sampleLocation)
		{
			XmlElement ns = Namespace(nameSpace);
			Remove(Find(ns, "Title", "Id", titleId, "LangId", langId.ToString()));
			Add(ns, "Title", "Id", titleId, "LangId", langId.ToString(), "File", titleFile, "IndexFile", indexFile ?? "");
		}

		public void RemoveHelpFile(string nameSpace, string titleId, int langId)
		{
			XmlElement title = Find(Namespace(nameSpace), "Title", "Id", titleId, "LangId", langId.ToString());
			if (title == null) throw new ArgumentException("The title " + titleId + " is not registered in " + nameSpace + ".");
			Remove(title);
		}

		public void RegisterHelpPlugIn(string parentNamespace, string parentHxt, string childNamespace, string childHxt, string attrFile, int options)
		{
			Namespace(parentNamespace); Namespace(childNamespace);
			Remove(Find(m_session.Root, "PlugIn", "Parent", parentNamespace, "ParentHxt", parentHxt, "Child", childNamespace, "ChildHxt", childHxt, "AttrFile", attrFile));
			Add(m_session.Root, "PlugIn", "Parent", parentNamespace, "ParentHxt", parentHxt, "Child", childNamespace, "ChildHxt", childHxt, "AttrFile", attrFile);
		}

		public void RemoveHelpPlugIn(string parentNamespace, string parentHxt, string childNamespace, string childHxt, string attrFile)
		{
			XmlElement plugIn = Find(m_session.Root, "PlugIn", "Parent", parentNamespace, "ParentHxt", parentHxt, "Child", childNamespace, "ChildHxt", childHxt, "AttrFile", attrFile);
			if (plugIn == null) throw new ArgumentException("The plug-in " + childNamespace + " is not registered under " + parentNamespace + ".");
			Remove(plugIn);
		}

		public void SetNamespace(string name) { Namespace(name); m_filterNamespace = name; }

		public void RegisterFilter(string title, string query)
		{
			XmlElement ns = Namespace(m_filterNamespace);
			Remove(Find(ns, "Filter", "Title", title));
			Add(ns, "Filter", "Title", title, "Query", query);
		}

		public void RemoveFilter(string title)
		{
			XmlElement filter = Find(Namespace(m_filterNamespace), "Filter", "Title", title);
			if (filter == null) throw new ArgumentException("The filter " + title + " is not registered in " + m_filterNamespace + ".");
			Remove(filter);
		}
	}
}
