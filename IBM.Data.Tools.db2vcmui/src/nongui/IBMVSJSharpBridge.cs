/*
 * Adapts the C# bridge to J#. It reuses the C# class lookup but reports the J# language and writes
 * property access as get_ and set_ method calls.
 */
using System;
using System.CodeDom;
using Microsoft.CSharp;
using Microsoft.VisualBasic;
using IBM.Data.DB2;
using System.Xml;

using EnvDTE;
using System.ComponentModel.Design;

namespace IBM.Data.Tools.db2vcmui.nongui
{
    /* JSharp Bridge: Encapsulation for all the functionality needed to generate/update J# code */

	public class IBMVSJSharpBridge : IBMVSCSharpBridge	
	{
        public IBMVSJSharpBridge ( _DTE dteObject, Document doc, IDesignerHost host, Window currWin) : base(dteObject, doc, host, currWin) {
		}

        public override Enum Language { get { return LanguageID.JSHARP; } }

        public override void AddSetterStatement(string rhs, string member, string comment, 
            string[] exp, string rhsType)
        {
            // Create the param lists...
            int i = 0, j = 0;
            int ln = exp.Length;
            // exp holds alternating type and name entries: {"String","s","int","n"} gives two
            // parameter nodes.
            XmlNode[] paramList = new XmlNode [ln/2];
            while (i < ln)
            {
                string paramType = exp [i++];
                string nam       = exp [i++];
                paramList [j++]  = CreateASimpleParameterNode (paramType, nam, null);
            }
            XmlNode mthdCallNode = CreateAMethodCallXMLNode (rhs, SetterName(member), null, paramList);
            AddAssignmentStmnt(rhs, IBMVSAssignType.SETTER.ToString(), comment, null, mthdCallNode);
        }

		public override String GetterName (String name) 
		{
			// GetterName("Connection") gives "get_Connection()". SetterName gives "set_Connection"
			// with no parentheses, because AddSetterStatement supplies the arguments through the
			// method call node.
			return "get_" + name + "()";
		}

		public override String SetterName (String name) 
		{
			return "set_" + name;
		}
	}
}
