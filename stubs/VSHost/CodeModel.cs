// Stand-in for Visual Studio's code model (EnvDTE FileCodeModel, CodeElements, CodeNamespace, CodeClass,
// CodeFunction, CodeVariable, TextPoint, EditPoint) over the plain text of one C# or Basic code file:
// namespaces, classes, their functions and fields are read from the text each time they are asked for,
// and edits are written back to the file. Only the members the add-in calls are answered.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using EnvDTE;

namespace VSHost
{
	/// <summary>The file and its code model (FileCodeModel).</summary>
	public class CodeFile
	{
		public readonly string Path;
		public readonly bool Basic;
		public string Text;
		/// <summary>Raised when an edit has been written to the file.</summary>
		public event Action Changed;

		public CodeFile(string path)
		{
			Path = path;
			Basic = path.EndsWith(".vb", StringComparison.OrdinalIgnoreCase);
			Text = File.ReadAllText(path);
		}

		public string Language { get { return Basic ? CodeModelLanguageConstants.vsCMLanguageVB : CodeModelLanguageConstants.vsCMLanguageCSharp; } }
		public Elements CodeElements { get { return new Elements(Parse()); } }

		public void Insert(int offset, string text)
		{
			Text = Text.Insert(offset, text);
			File.WriteAllText(Path, Text);
			if (Changed != null) Changed();
		}

		/// <summary>The element of that kind and full name as the text stands now.</summary>
		public Element Find(vsCMElement kind, string fullName)
		{
			Stack<Element> open = new Stack<Element>(Parse());
			while (open.Count > 0)
			{
				Element e = open.Pop();
				if (e.Kind == kind && e.FullName == fullName) return e;
				foreach (Element c in e.Children) open.Push(c);
			}
			return null;
		}

		List<Element> Parse()
		{
			string masked = Mask();
			return Basic ? ParseBasic(masked) : ParseCSharp(masked, 0, masked.Length, null);
		}

		/// <summary>The text with comments, string contents and preprocessor lines blanked, newlines kept.</summary>
		string Mask()
		{
			StringBuilder buffer = new StringBuilder(Text);
			for (int i = 0; i < buffer.Length; i++)
			{
				char c = buffer[i];
				string two = Text.Substring(i, Math.Min(2, Text.Length - i));
				int end = -1;
				bool comment = c == '\'' && Basic || two == "//" || two == "/*" || c == '#' && (i == 0 || Text.Substring(0, i).TrimEnd(' ', '\t').EndsWith("\n"));
				if (c == '"')
					end = Basic ? Text.IndexOf('"', i + 1) : i + Regex.Match(Text.Substring(i + 1), "^(\\\\.|[^\"\\\\\\n])*\"").Length;
				else if (c == '\'' && !Basic)
					end = Text.IndexOf('\'', i + 2);
				else if (two == "/*")
					end = Text.IndexOf("*/", i + 2) + 2;
				else if (comment)
					end = Text.IndexOf('\n', i) < 0 ? Text.Length : Text.IndexOf('\n', i);
				if (end <= i) continue;
				for (int j = comment ? i : i + 1; j < end; j++) if (buffer[j] != '\n' && buffer[j] != '\r') buffer[j] = ' ';
				i = comment ? end - 1 : end;
			}
			return buffer.ToString();
		}

		static readonly Regex CsNamespace = new Regex(@"\bnamespace\s+([\w.]+)\s*$");
		static readonly Regex CsClass = new Regex(@"\b(?:class|struct|interface)\s+(\w+)\s*(?:<[^>]*>)?\s*(?::\s*([^{]+?))?\s*$");
		static readonly Regex CsFunction = new Regex(@"(\w+)\s*\([^)]*\)\s*(?::\s*(?:base|this)\s*\([^)]*\))?\s*$");
		static readonly Regex CsField = new Regex(@"^(?:\[[^\]]*\]\s*)*(?:(?:public|private|protected|internal|static|readonly|volatile|new)\s+)*[\w.]+(?:<[^;]*>)?(?:\[\])?\s+(\w+)\s*(?:=[^;]*)?$");
		static readonly string[] CsKeywords = { "if", "for", "foreach", "while", "switch", "catch", "using", "lock", "return", "new" };

		List<Element> ParseCSharp(string masked, int from, int to, Element parent)
		{
			List<Element> list = new List<Element>();
			int pos = from;
			while (true)
			{
				int i = masked.IndexOfAny(new[] { '{', ';', '}' }, pos, to - pos);
				if (i < 0) break;
				string raw = masked.Substring(pos, i - pos), header = raw.Trim();
				int start = i - raw.TrimStart().Length;
				pos = i + 1;
				if (masked[i] == ';')
				{
					Match field = CsField.Match(header);
					if (parent != null && parent.Kind == vsCMElement.vsCMElementClass && field.Success)
						list.Add(new Element(this, vsCMElement.vsCMElementVariable, field.Groups[1].Value, parent, start, start, i + 1));
					continue;
				}
				if (masked[i] == '}') continue;
				int close = i, depth = 0;
				for (; close < to; close++)
				{
					if (masked[close] == '{') depth++;
					else if (masked[close] == '}' && --depth == 0) break;
				}
				pos = close + 1;
				Match ns = CsNamespace.Match(header), cls = CsClass.Match(header), fn = CsFunction.Match(header);
				Element e = null;
				if (ns.Success && (parent == null || parent.Kind == vsCMElement.vsCMElementNamespace))
					e = new Element(this, vsCMElement.vsCMElementNamespace, ns.Groups[1].Value, parent, start, i + 1, close);
				else if (cls.Success)
				{
					e = new Element(this, vsCMElement.vsCMElementClass, cls.Groups[1].Value, parent, start, i + 1, close);
					if (cls.Groups[2].Success) e.BaseNames.AddRange(cls.Groups[2].Value.Split(',').Select(s => s.Trim()));
				}
				else if (fn.Success && parent != null && parent.Kind == vsCMElement.vsCMElementClass && !CsKeywords.Contains(fn.Groups[1].Value))
					e = new Element(this, vsCMElement.vsCMElementFunction, fn.Groups[1].Value, parent, start, i + 1, close);
				if (e == null) continue;
				list.Add(e);
				if (e.Kind != vsCMElement.vsCMElementFunction) e.Children.AddRange(ParseCSharp(masked, i + 1, close, e));
			}
			return list;
		}

		const string VbMods = @"^(?:<[^>]*>\s*)?(?:(?:Public|Private|Friend|Protected|Partial|Shared|Shadows|Overrides|Overloads|Overridable|MustInherit|NotInheritable|NotOverridable|ReadOnly|WithEvents|Dim)\s+)*";
		static readonly Regex VbBlock = new Regex(VbMods + @"(Namespace|Class|Module|Structure|Interface|Sub|Function|Property)\s+([\w.]+)", RegexOptions.IgnoreCase);
		static readonly Regex VbEnd = new Regex(@"^End\s+(Namespace|Class|Module|Structure|Interface|Sub|Function|Property)\b", RegexOptions.IgnoreCase);
		static readonly Regex VbField = new Regex(VbMods + @"(\w+)(?:\(\))?\s+As\s+(?:New\s+)?[\w.]+", RegexOptions.IgnoreCase);
		static readonly Regex VbInherits = new Regex(@"^Inherits\s+([\w.]+)", RegexOptions.IgnoreCase);

		List<Element> ParseBasic(string masked)
		{
			List<Element> top = new List<Element>();
			Stack<Element> open = new Stack<Element>();
			for (int lineStart = 0, lineEnd; lineStart < masked.Length; lineStart = lineEnd + 1)
			{
				lineEnd = masked.IndexOf('\n', lineStart);
				if (lineEnd < 0) lineEnd = masked.Length;
				string line = masked.Substring(lineStart, lineEnd - lineStart).Trim();
				Element parent = open.Count > 0 ? open.Peek() : null;
				Match block = VbBlock.Match(line), end = VbEnd.Match(line), field = VbField.Match(line), inh = VbInherits.Match(line);
				if (end.Success && parent != null)
				{
					open.Pop();
					parent.BodyEnd = lineStart;
				}
				else if (block.Success && !line.StartsWith("Declare", StringComparison.OrdinalIgnoreCase) && line.IndexOf("MustOverride", StringComparison.OrdinalIgnoreCase) < 0)
				{
					string kind = block.Groups[1].Value.ToLowerInvariant();
					vsCMElement elementKind = kind == "namespace" ? vsCMElement.vsCMElementNamespace : kind == "sub" || kind == "function" ? vsCMElement.vsCMElementFunction
						: kind == "property" ? vsCMElement.vsCMElementProperty : vsCMElement.vsCMElementClass;
					Element e = new Element(this, elementKind, block.Groups[2].Value, parent, lineStart, Math.Min(lineEnd + 1, masked.Length), lineEnd);
					(parent == null ? top : parent.Children).Add(e);
					open.Push(e);
				}
				else if (inh.Success && parent != null && parent.Kind == vsCMElement.vsCMElementClass)
					parent.BaseNames.Add(inh.Groups[1].Value);
				else if (field.Success && parent != null && parent.Kind == vsCMElement.vsCMElementClass)
					parent.Children.Add(new Element(this, vsCMElement.vsCMElementVariable, field.Groups[1].Value, parent, lineStart, lineStart, lineEnd));
			}
			return top;
		}
	}

	/// <summary>A namespace, class, function or variable of the code model (CodeElement and its kinds).</summary>
	public class Element
	{
		readonly CodeFile m_file;
		public vsCMElement Kind { get; }
		public string Name { get; }
		public string FullName { get; }
		public readonly List<Element> Children = new List<Element>();
		public readonly List<string> BaseNames = new List<string>();
		public int Start, BodyStart, BodyEnd;

		public Element(CodeFile file, vsCMElement kind, string name, Element parent, int start, int bodyStart, int bodyEnd)
		{
			m_file = file; Kind = kind; Name = name;
			FullName = parent == null ? name : parent.FullName + "." + name;
			Start = start; BodyStart = bodyStart; BodyEnd = bodyEnd;
		}

		/// <summary>This element as the text stands now (the text may have changed since it was read).</summary>
		Element Now { get { return m_file == null ? this : m_file.Find(Kind, FullName) ?? this; } }

		public Elements Members { get { return new Elements(Now.Children); } }
		public Elements Bases { get { return new Elements(Now.BaseNames.Select(n => new Element(null, vsCMElement.vsCMElementClass, n, null, 0, 0, 0))); } }

		public Point GetStartPoint(vsCMPart part)
		{
			Element e = Now;
			return new Point(m_file, part == vsCMPart.vsCMPartBody ? LineAfter(e.BodyStart) : e.Start);
		}

		/// <summary>The end of the body, the only part the add-in asks the end of.</summary>
		public Point GetEndPoint(vsCMPart part)
		{
			Element e = Now;
			int lineStart = m_file.Text.LastIndexOf('\n', Math.Max(e.BodyEnd - 1, 0)) + 1;
			return new Point(m_file, m_file.Text.Substring(lineStart, e.BodyEnd - lineStart).Trim().Length == 0 ? lineStart : e.BodyEnd);
		}

		/// <summary>A body starting on the header's line begins at the next line.</summary>
		int LineAfter(int offset)
		{
			int nl = m_file.Text.IndexOf('\n', offset);
			return nl >= 0 && m_file.Text.Substring(offset, nl - offset).Trim().Length == 0 ? nl + 1 : offset;
		}

		/// <summary>Position 0 declares the variable first in the class, anything else last.</summary>
		public Element AddVariable(string name, object type, object position, vsCMAccess access, object location)
		{
			string acc = access.ToString().Substring("vsCMAccess".Length);
			string decl = m_file.Basic ? acc + " " + name + " As " + type : acc.ToLowerInvariant() + " " + type + " " + name + ";";
			Point at = position is int && (int)position == 0 ? GetStartPoint(vsCMPart.vsCMPartBody) : GetEndPoint(vsCMPart.vsCMPartBody);
			m_file.Insert(at.Offset, decl + "\r\n");
			return m_file.Find(vsCMElement.vsCMElementVariable, FullName + "." + name);
		}

		/// <summary>Setting a comment writes it as comment lines just before the element.</summary>
		public string Comment
		{
			set
			{
				string mark = m_file.Basic ? "' " : "// ";
				int lineStart = m_file.Text.LastIndexOf('\n', Math.Max(Now.Start - 1, 0)) + 1;
				m_file.Insert(lineStart, string.Concat(value.Replace("\r\n", "\n").Split('\n').Select(l => mark + l + "\r\n")));
			}
		}
	}

	/// <summary>A list of elements (CodeElements): enumerated, or an item by name.</summary>
	public class Elements : IEnumerable
	{
		readonly List<Element> m_list;
		public Elements(IEnumerable<Element> list) { m_list = list.ToList(); }
		public IEnumerator GetEnumerator() { return m_list.Select(e => Automation.Wrap<CodeElement>(e)).GetEnumerator(); }

		public Element Item(object index)
		{
			Element e = m_list.FirstOrDefault(x => x.Name == (string)index);
			if (e == null) throw new ArgumentException("No code element " + index);
			return e;
		}
	}

	/// <summary>A place in the file (TextPoint, EditPoint); an edit point inserts and searches text.</summary>
	public class Point
	{
		readonly CodeFile m_file;
		public int Offset;
		public Point(CodeFile file, int offset) { m_file = file; Offset = offset; }

		public Point CreateEditPoint() { return new Point(m_file, Offset); }
		public void StartOfDocument() { Offset = 0; }
		public void MoveToPoint(object point) { Offset = ((Point)Automation.Unwrap(point)).Offset; }

		public void Insert(string text)
		{
			m_file.Insert(Offset, text);
			Offset += text.Length;
		}

		/// <summary>Leaves the text as it stands: the host's formatter is not rebuilt.</summary>
		public void SmartFormat(object point) { }

		/// <summary>
		/// Finds the pattern from here on: this point moves to the match, endPoint to its end. With
		/// vsFindOptionsWildcards a * matches any run of characters within a line.
		/// </summary>
		public bool FindPattern(string pattern, int options, ref EditPoint endPoint, ref TextRanges tags)
		{
			string regex = (options & (int)vsFindOptions.vsFindOptionsWildcards) != 0 ? Regex.Escape(pattern).Replace(@"\*", @"[^\n]*?") : Regex.Escape(pattern);
			Match m = new Regex(regex, (options & (int)vsFindOptions.vsFindOptionsMatchCase) != 0 ? RegexOptions.None : RegexOptions.IgnoreCase).Match(m_file.Text, Offset);
			if (!m.Success) return false;
			Offset = m.Index;
			if (endPoint != null) ((Point)Automation.Unwrap(endPoint)).Offset = m.Index + m.Length;
			return true;
		}
	}
}
