/*
 * Serves as the C# code bridge: it uses the C# CodeDom provider and looks up, in the file's code
 * model, the class named ClassContextName. That class is returned together with its constructor
 * and insertion routine when these exist.
 */
using System;
using System.CodeDom;
using Microsoft.CSharp;
using Microsoft.VisualBasic;
using IBM.Data.DB2;

using EnvDTE;
using System.ComponentModel.Design;

namespace IBM.Data.Tools.db2vcmui.nongui
{
    /* CSharp Bridge: Encapsulation for all the functionality needed to generate/update C# code */

	public class IBMVSCSharpBridge : IBMVSCodeBridge	
	{
		public IBMVSCSharpBridge ( _DTE dteObject, Document doc, IDesignerHost host, Window currWin) : base(dteObject, doc, host, currWin) {
			m_codeDomProvider = new CSharpCodeProvider ();
		}

        public override Enum Language { get { return LanguageID.CSHARP; } }

        protected override CodeClass GetTheFormsCodeInsertionContext(out CodeFunction funcContext, out CodeFunction classConstructor)
        {
            funcContext                       = null;
            classConstructor                  = null;
            foreach ( CodeElement elt in m_fileCodeModel.CodeElements)
            {
				// Only classes declared directly inside a top-level namespace are searched.
				if (elt.Kind == vsCMElement.vsCMElementNamespace)
				{
					EnvDTE.CodeNamespace ns = (EnvDTE.CodeNamespace) elt;
					foreach (CodeElement element in ns.Members)
					{
						if (element.Kind == vsCMElement.vsCMElementClass)
						{
                            CodeClass clss = (CodeClass)element;
							if (clss.Name == ClassContextName)
							{
								try
								{
									// A C# constructor has the class's name. If this lookup
									// throws, both outputs stay null; if only the insertion
									// routine is missing, the constructor is kept and funcContext
									// is null.
									classConstructor = (CodeFunction) clss.Members.Item (ClassContextName);
									funcContext      = (CodeFunction) clss.Members.Item (InsertionRoutineName);
								}
								catch (Exception) 
								{
                                    funcContext = null;
								}
                                return clss;
							}
						}
					}
				}
            }             
            // No matching class in any namespace.
            return null;
        }

	}
}
