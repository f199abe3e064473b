using System;
using System.Collections;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.IO;
using System.Xml;
using IBM.Data.DB2;

using EnvDTE;

namespace IBM.Data.Tools.db2vcmui.nongui
{
	public enum LanguageID { VB, CSHARP, JSHARP }

	/// <summary>
	/// Bridge between the code generators and the form open in the host. In live mode it places
	/// components on the designer's component tray through the designer host. In code mode it
	/// collects the statements as XML (CodeTreeModel); CodeGenerator renders them in the project's
	/// language and inserts them, with the variables they use, into the form class through the
	/// host's code model: the statements go into the insertion routine, which the constructor calls.
	/// </summary>
	public abstract class IBMVSCodeBridge
	{
		public enum IBMVSAssignType { EXPRESSION, VAR_REFERENCE, SETTER }
		public enum IBMVStmntsInsertionPoint { AT_THE_BEGINNING, AT_THE_END }
		public delegate bool ComponentComparer(IComponent component);

		/// <summary>
		/// Kinds of a simple expression node. An expression assignment is a string literal and a
		/// variable reference is code as written, so the assignment types serve as kinds as well.
		/// </summary>
		public static readonly string EXP_STR_CODE_TYPE = IBMVSAssignType.EXPRESSION.ToString();
		public static readonly string EXP_VAR_REF_CODE_TYPE = IBMVSAssignType.VAR_REFERENCE.ToString();
		public static readonly string EXP_TYPE_REF_CODE_TYPE = "TYPE_REFERENCE";
		public static readonly string EXP_USER_CODE = "USER_CODE";
		public static readonly string EXP_INT_CODE_TYPE = "INT";
		public static readonly string EXP_BOOL_CODE_TYPE = "BOOL";

		protected CodeDomProvider m_codeDomProvider;
		protected CodeClass m_classContext;
		protected FileCodeModel m_fileCodeModel;
		private CodeFunction m_classConstructor;
		private Document m_document;
		private IDesignerHost m_designerHost;
		private bool m_codeWriteOut;
		private XmlTextWriter m_codeXmlWriter;
		private XmlDocument m_codeTree;
		private object m_varDeclPosition;
		private IBMVStmntsInsertionPoint m_insertionPoint;

		protected string InsertionRoutineName = "InitializeDB2Components";
		protected string ClassContextName;

		protected IBMVSCodeBridge(_DTE dteObject, Document doc, IDesignerHost host, Window currWin)
		{
			m_document = doc;
			m_designerHost = host;
			m_fileCodeModel = doc.ProjectItem.FileCodeModel;
			// The designed form's name is its class's name; without a designer the form's code
			// file is named after it.
			ClassContextName = host != null ? host.RootComponent.Site.Name : Path.GetFileNameWithoutExtension(doc.Name);
			Initialize();
		}

		/// <summary>
		/// The bridge for the active document of the host, in the language of its code, or null
		/// when no form or code file is open.
		/// </summary>
		public static IBMVSCodeBridge GetInstance(_DTE dte)
		{
			Window win;
			if (!IsAnyFormOrProjectOpene(dte, out win))
				return null;
			Document doc = dte.ActiveDocument;
			IDesignerHost host = win.Object as IDesignerHost;
			string language = doc.ProjectItem.FileCodeModel.Language;
			if (language == CodeModelLanguageConstants.vsCMLanguageVB)
				return new IBMVSBasicBridge(dte, doc, host, win);
			if (language == EnvDTE80.CodeModelLanguageConstants2.vsCMLanguageJSharp)
				return new IBMVSJSharpBridge(dte, doc, host, win);
			return new IBMVSCSharpBridge(dte, doc, host, win);
		}

		/// <summary>True when the host's active document is a file of a project that has a code model.</summary>
		public static bool IsAnyFormOrProjectOpene(_DTE dte, out Window win)
		{
			win = null;
			if (dte == null || dte.ActiveDocument == null || dte.ActiveDocument.ProjectItem == null)
				return false;
			win = dte.ActiveDocument.ActiveWindow;
			return win != null && dte.ActiveDocument.ProjectItem.FileCodeModel != null;
		}

		public abstract Enum Language { get; }
		public virtual string LocalVarPrefix { get { return "this."; } }
		public virtual string GetNullLiteral() { return "null"; }
		public virtual string GetterName(string name) { return name; }
		public virtual string SetterName(string name) { return name; }

		/// <summary>The designer of the form, or null when the form's code is open instead.</summary>
		public IDesignerHost DesignerHost { get { return m_designerHost; } }

		protected abstract CodeClass GetTheFormsCodeInsertionContext(out CodeFunction funcContext, out CodeFunction classConstructor);

		protected virtual void AddCommentsToTheVariableDecl(CodeVariable var, string varComment)
		{
			var.Comment = varComment;
		}

		/// <summary>
		/// Adds the empty insertion routine at the end of the form class and its call at the end of
		/// the constructor, after the components are initialized.
		/// </summary>
		protected virtual CodeFunction CreateAFunction()
		{
			CodeMemberMethod routine = new CodeMemberMethod();
			routine.Name = InsertionRoutineName;
			routine.Attributes = MemberAttributes.Private | MemberAttributes.Final;
			routine.Comments.Add(GenerateCommentStmnt(CNLS.loadString("CODEGEN_IBM_GEN_COMMENT_0")));
			StringWriter text = new StringWriter();
			m_codeDomProvider.GenerateCodeFromMember(routine, text, new CodeGeneratorOptions());
			m_classContext.GetEndPoint(vsCMPart.vsCMPartBody).CreateEditPoint().Insert(text.ToString());
			if (m_classConstructor != null)
			{
				CodeStatementCollection call = new CodeStatementCollection();
				call.Add(GenerateCommentStmnt(CNLS.loadString("CODEGEN_IBM_GEN_COMMENT_1") + "\r\n"
					+ CNLS.loadString("CODEGEN_IBM_GEN_COMMENT_2") + "\r\n" + CNLS.loadString("CODEGEN_IBM_GEN_COMMENT_3")));
				call.Add(new CodeMethodInvokeExpression(new CodeThisReferenceExpression(), InsertionRoutineName));
				m_classConstructor.GetEndPoint(vsCMPart.vsCMPartBody).CreateEditPoint().Insert(Render(call));
			}
			return (CodeFunction)m_classContext.Members.Item(InsertionRoutineName);
		}

		/// <summary>True when the class or one of its bases, searched through namespaces and classes, is typeName.</summary>
		public virtual bool LookForASpecificClass(CodeElements cmels, string typeName, out string fullName)
		{
			fullName = null;
			foreach (CodeElement elt in cmels)
			{
				if (elt.FullName == typeName)
				{
					fullName = elt.FullName;
					return true;
				}
				if (elt.Kind == vsCMElement.vsCMElementNamespace && LookForASpecificClass(((EnvDTE.CodeNamespace)elt).Members, typeName, out fullName))
					return true;
				if (elt.Kind == vsCMElement.vsCMElementClass && LookForASpecificClass(((CodeClass)elt).Bases, typeName, out fullName))
				{
					fullName = elt.FullName;
					return true;
				}
			}
			return false;
		}

		#region code mode: the statements as XML

		public bool CodeWriteOut { set { m_codeWriteOut = value; } }
		public XmlTextWriter CodeXmlWriter { set { m_codeXmlWriter = value; } }

		/// <summary>Null starts an empty collection of statements.</summary>
		public XmlDocument CodeTreeModel
		{
			set
			{
				m_codeTree = value;
				if (m_codeTree == null)
				{
					m_codeTree = new XmlDocument();
					m_codeTree.AppendChild(m_codeTree.CreateElement("CODE"));
				}
			}
		}

		/// <summary>Code goes into the form's code file unless it is only written out as XML.</summary>
		public bool DoInsertCode { get { return !m_codeWriteOut && m_fileCodeModel != null; } }
		public IBMVStmntsInsertionPoint StatementsInsertionPoint { set { m_insertionPoint = value; } }
		public void SetTheVarDeclStartingPoint(object position) { m_varDeclPosition = position; }

		/// <summary>Starts a new set of statements, appended at the end of the insertion routine.</summary>
		public void Initialize()
		{
			CodeTreeModel = null;
			m_insertionPoint = IBMVStmntsInsertionPoint.AT_THE_END;
			m_varDeclPosition = null;
		}

		private CodeClass ClassContext
		{
			get
			{
				CodeFunction funcContext;
				if (m_classContext == null && m_fileCodeModel != null)
					m_classContext = GetTheFormsCodeInsertionContext(out funcContext, out m_classConstructor);
				return m_classContext;
			}
		}

		public bool ContainsVariableDecl(string name)
		{
			if (ClassContext == null)
				return false;
			foreach (CodeElement elt in ClassContext.Members)
				if (elt.Kind == vsCMElement.vsCMElementVariable && elt.Name == name)
					return true;
			return false;
		}

		/// <summary>baseName followed by the first number from 1 that no variable or component of the form uses.</summary>
		public string CreateAUniqueID(string prefix, string baseName, out int number)
		{
			number = 1;
			while (ContainsVariableDecl(baseName + number) || (m_designerHost != null && m_designerHost.Container.Components[baseName + number] != null))
				number++;
			return baseName + number;
		}

		/// <summary>
		/// The connection variable of the form whose ConnectionString the code sets to connString, so
		/// one connection serves a database as on the tray; else a new unique name.
		/// </summary>
		public string ConnectionVariable(string baseName, string connString)
		{
			int number;
			string name = CreateAUniqueID("db2", baseName, out number);
			for (int i = 1; i < number; i++)
			{
				CodeStatementCollection set = new CodeStatementCollection();
				set.Add(new CodeAssignStatement(new CodeSnippetExpression(LocalVarPrefix + baseName + i + ".ConnectionString"), new CodePrimitiveExpression(connString)));
				EditPoint find = ClassContext.GetStartPoint(vsCMPart.vsCMPartWhole).CreateEditPoint(), end = null;
				TextRanges tags = null;
				if (find.FindPattern(Render(set).Trim(), (int)vsFindOptions.vsFindOptionsMatchCase, ref end, ref tags))
					return baseName + i;
			}
			return name;
		}

		private XmlElement Node(string name, params string[] attributes)
		{
			XmlElement node = m_codeTree.CreateElement(name);
			for (int i = 0; i + 1 < attributes.Length; i += 2)
				if (attributes[i + 1] != null)
					node.SetAttribute(attributes[i], attributes[i + 1]);
			return node;
		}

		private XmlElement Node(string name, XmlNode[] children, params string[] attributes)
		{
			XmlElement node = Node(name, attributes);
			foreach (XmlNode child in children)
				node.AppendChild(child.OwnerDocument != m_codeTree ? m_codeTree.ImportNode(child, true) : child.ParentNode != null ? child.CloneNode(true) : child);
			return node;
		}

		private void AddStatement(XmlElement statement)
		{
			m_codeTree.DocumentElement.AppendChild(statement);
		}

		public XmlNode CreateASimpleParameterNode(string value, string kind, string castType)
		{
			XmlElement node = Node("EXP", "KIND", kind, "CAST", castType);
			node.InnerText = value;
			return node;
		}

		protected XmlNode CreateAMethodCallXMLNode(string target, string method, string castType, XmlNode[] args)
		{
			return Node("CALL", args, "TARGET", target, "METHOD", method, "CAST", castType);
		}

		public XmlNode CreateAnInitilizerParamNode(string typeName, string castType, XmlNode[] args, string comment)
		{
			return CreateAnInitilizerParamNode(typeName, castType, args, comment, false);
		}

		/// <summary>A new object of the type, or with asArray a new array of it, from the argument nodes.</summary>
		public XmlNode CreateAnInitilizerParamNode(string typeName, string castType, XmlNode[] args, string comment, bool asArray)
		{
			return Node("NEW", args, "TYPE", typeName, "CAST", castType, "ARRAY", asArray ? "true" : null);
		}

		public void AddVariableDeclStmnt(string name, string typeName, string comment, string vsCMAccessName)
		{
			AddStatement(Node("DECL", "NAME", name, "TYPE", typeName, "COMMENT", comment, "ACCESS", vsCMAccessName));
		}

		public void AddInitializerStatement(string lhs, string typeName, string comment)
		{
			AddInitializerStatement(lhs, typeName, comment, null);
		}

		public void AddInitializerStatement(string lhs, string typeName, string comment, string castType)
		{
			AddAssignmentStmnt(lhs, IBMVSAssignType.EXPRESSION.ToString(), comment, castType, CreateAnInitilizerParamNode(typeName, null, new XmlNode[0], null));
		}

		/// <summary>A SETTER statement is the method call in rhs; any other assigns rhs to lhs.</summary>
		protected void AddAssignmentStmnt(string lhs, string assignType, string comment, string castType, XmlNode rhs)
		{
			AddStatement(Node("ASSIGN", new XmlNode[] { rhs }, "LHS", lhs, "TYPE", assignType, "COMMENT", comment, "CAST", castType));
		}

		/// <summary>exp holds the value and its kind; the member of target is assigned the value.</summary>
		public virtual void AddSetterStatement(string target, string member, string comment, string[] exp, string rhsType)
		{
			AddAssignmentStmnt(target + "." + SetterName(member), rhsType, comment, null, CreateASimpleParameterNode(exp[0], exp[1], null));
		}

		public void AddFuncCallStmnt(string target, string method, string comment, XmlNode[] args)
		{
			AddStatement(Node("INVOKE", new XmlNode[] { CreateAMethodCallXMLNode(target, method, null, args) }, "COMMENT", comment));
		}

		protected CodeCommentStatement GenerateCommentStmnt(string comment)
		{
			return new CodeCommentStatement(comment);
		}

		private CodeExpression Expression(XmlNode node)
		{
			CodeExpression exp;
			string kind = Attr(node, "KIND");
			CodeExpression[] args = new CodeExpression[node.ChildNodes.Count];
			for (int i = 0; node.Name != "EXP" && i < args.Length; i++)
				args[i] = Expression(node.ChildNodes[i]);
			if (node.Name == "CALL")
				exp = new CodeMethodInvokeExpression(new CodeSnippetExpression(Attr(node, "TARGET")), Attr(node, "METHOD"), args);
			else if (node.Name == "NEW")
				exp = Attr(node, "ARRAY") != null ? (CodeExpression)new CodeArrayCreateExpression(Attr(node, "TYPE"), args) : new CodeObjectCreateExpression(Attr(node, "TYPE"), args);
			else if (kind == EXP_STR_CODE_TYPE)
				exp = new CodePrimitiveExpression(node.InnerText);
			else if (kind == EXP_INT_CODE_TYPE)
				exp = new CodePrimitiveExpression(int.Parse(node.InnerText));
			else if (kind == EXP_BOOL_CODE_TYPE)
				exp = new CodePrimitiveExpression(bool.Parse(node.InnerText));
			else
				exp = new CodeSnippetExpression(node.InnerText);
			return Attr(node, "CAST") == null ? exp : new CodeCastExpression(Attr(node, "CAST"), exp);
		}

		private static string Attr(XmlNode node, string name)
		{
			XmlAttribute attr = node.Attributes[name];
			return attr == null ? null : attr.Value;
		}

		private string Render(CodeStatementCollection statements)
		{
			StringWriter text = new StringWriter();
			foreach (CodeStatement statement in statements)
				m_codeDomProvider.GenerateCodeFromStatement(statement, text, new CodeGeneratorOptions());
			return text.ToString();
		}

		/// <summary>
		/// Renders the statements collected since Initialize: writes them to the XML writer when
		/// code is written out, else declares their variables in the form class and inserts them
		/// into the insertion routine, creating it first if the class has none.
		/// </summary>
		public void CodeGenerator()
		{
			if (m_codeWriteOut && m_codeXmlWriter != null)
				m_codeTree.DocumentElement.WriteTo(m_codeXmlWriter);
			if (!DoInsertCode || ClassContext == null)
				return;
			CodeFunction funcContext;
			m_classContext = GetTheFormsCodeInsertionContext(out funcContext, out m_classConstructor);
			if (funcContext == null)
				funcContext = CreateAFunction();
			CodeStatementCollection statements = new CodeStatementCollection();
			foreach (XmlNode node in m_codeTree.DocumentElement.ChildNodes)
			{
				string comment = Attr(node, "COMMENT");
				if (node.Name == "DECL")
				{
					CodeVariable var = m_classContext.AddVariable(Attr(node, "NAME"), Attr(node, "TYPE"), m_varDeclPosition ?? -1,
						(vsCMAccess)Enum.Parse(typeof(vsCMAccess), Attr(node, "ACCESS")), Type.Missing);
					if (comment != null)
						AddCommentsToTheVariableDecl(var, comment);
					continue;
				}
				if (comment != null)
					statements.Add(GenerateCommentStmnt(comment));
				CodeExpression exp = Expression(node.FirstChild);
				if (node.Name == "INVOKE" || Attr(node, "TYPE") == IBMVSAssignType.SETTER.ToString())
					statements.Add(new CodeExpressionStatement(exp));
				else
					statements.Add(new CodeAssignStatement(new CodeSnippetExpression(Attr(node, "LHS")), Attr(node, "CAST") == null ? exp : new CodeCastExpression(Attr(node, "CAST"), exp)));
			}
			TextPoint where = m_insertionPoint == IBMVStmntsInsertionPoint.AT_THE_BEGINNING
				? funcContext.GetStartPoint(vsCMPart.vsCMPartBody) : funcContext.GetEndPoint(vsCMPart.vsCMPartBody);
			EditPoint insPnt = where.CreateEditPoint();
			insPnt.Insert(Render(statements));
			insPnt.SmartFormat(where);
		}

		#endregion

		#region live mode: the designer's component tray

		/// <summary>Sites the component on the form under name (or its type's name) followed by the first free number.</summary>
		public void AddToTheComponentTray(IComponent component)
		{
			AddToTheComponentTray(component, null);
		}

		public void AddToTheComponentTray(IComponent component, string name)
		{
			if (name == null)
				name = component.GetType().Name.Substring(0, 1).ToLower() + component.GetType().Name.Substring(1);
			int number = 1;
			while (m_designerHost.Container.Components[name + number] != null)
				number++;
			m_designerHost.Container.Add(component, name + number);
		}

		public IComponent ComponentExistsOnTheComponentTray(Type type, ComponentComparer comparer)
		{
			foreach (IComponent component in GetNumberOfAlikeComponents(type))
				if (comparer(component))
					return component;
			return null;
		}

		public bool SpecificCompExistsOnTheComponentTray(Type type, object component)
		{
			return GetNumberOfAlikeComponents(type).Contains(component);
		}

		/// <summary>Sites the component under exactly that name, taking the place of a component that has it.</summary>
		public bool ReplaceCompInComponentTray(IComponent component, string name)
		{
			IComponent old = m_designerHost.Container.Components[name];
			if (old != null)
				m_designerHost.Container.Remove(old);
			m_designerHost.Container.Add(component, name);
			return component.Site != null;
		}

		/// <summary>The components of the form of that type.</summary>
		public ArrayList GetNumberOfAlikeComponents(Type type)
		{
			ArrayList list = new ArrayList();
			if (m_designerHost != null)
				foreach (IComponent component in m_designerHost.Container.Components)
					if (type.IsInstanceOfType(component))
						list.Add(component);
			return list;
		}

		public void AddService(Type type, object service)
		{
			m_designerHost.AddService(type, service);
		}

		public void RemoveService(Type type)
		{
			m_designerHost.RemoveService(type);
		}

		#endregion

		#region the project

		public string GetCurrentProjectDirectory()
		{
			return Path.GetDirectoryName(m_document.ProjectItem.ContainingProject.FullName);
		}

		public ArrayList GetClassOfType(string baseType)
		{
			return GetClassOfType(baseType, null);
		}

		/// <summary>Full names of the project's classes (of that name, if given) that derive from baseType.</summary>
		public ArrayList GetClassOfType(string baseType, string name)
		{
			ArrayList list = new ArrayList();
			foreach (ProjectItem item in m_document.ProjectItem.ContainingProject.ProjectItems)
				if (item.FileCodeModel != null)
					CollectClasses(item.FileCodeModel.CodeElements, baseType, name, list);
			return list;
		}

		private void CollectClasses(CodeElements elements, string baseType, string name, ArrayList list)
		{
			string fullName;
			foreach (CodeElement elt in elements)
				if (elt.Kind == vsCMElement.vsCMElementNamespace)
					CollectClasses(((EnvDTE.CodeNamespace)elt).Members, baseType, name, list);
				else if (elt.Kind == vsCMElement.vsCMElementClass && (name == null || elt.Name == name)
					&& LookForASpecificClass(((CodeClass)elt).Bases, baseType, out fullName))
					list.Add(elt.FullName);
		}

		/// <summary>Adds the schema to the project with the typed data set generator as its custom tool.</summary>
		public void AutoGenerateXSDClass(string xsdPath)
		{
			ProjectItem item = m_document.ProjectItem.ContainingProject.ProjectItems.AddFromFile(xsdPath);
			item.Properties.Item("CustomTool").Value = "MSDataSetGenerator";
		}

		/// <summary>Runs the custom tool of the project's schema file again.</summary>
		public void AutoReGenerateXSDClass(string xsdPath, string dataSetName)
		{
			foreach (ProjectItem item in m_document.ProjectItem.ContainingProject.ProjectItems)
				if (string.Compare(item.Name, Path.GetFileName(xsdPath), true) == 0)
					item.Object.GetType().InvokeMember("RunCustomTool", System.Reflection.BindingFlags.InvokeMethod, null, item.Object, null);
		}

		#endregion
	}
}
