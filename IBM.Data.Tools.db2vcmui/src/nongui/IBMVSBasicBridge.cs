using System;
using System.IO;
using System.CodeDom;
using System.CodeDom.Compiler;
using Microsoft.CSharp;
using IBM.Data.DB2;
using Microsoft.VisualBasic;

using EnvDTE;
using System.ComponentModel.Design;

namespace IBM.Data.Tools.db2vcmui.nongui
{
	/* VB Bridge: Encapsulation for all the functionality needed to generate/update VB code */

	public class IBMVSBasicBridge : IBMVSCodeBridge
	{
		public IBMVSBasicBridge ( _DTE dteObject, Document doc, IDesignerHost host, Window currWin) : base(dteObject, doc, host, currWin) {
			m_codeDomProvider = new VBCodeProvider ();
		}

        public override Enum Language { get { return LanguageID.VB; } }
        public override string LocalVarPrefix { get { return "Me."; } }

        protected override void AddCommentsToTheVariableDecl(CodeVariable var, string varComment)
        {
            // Comments not supported yet in VB CodeDom and so nothing to do
        }
    
        public override string GetNullLiteral() 
        {
            return "Nothing";
        }

        private string InsertionFunctionDefinition
        {
            get
            {
                string insertionRoutine = " Private Sub " + InsertionRoutineName + "()\r\n End Sub \r\n";
                return insertionRoutine;
            }
        }

        /// <summary>
        /// Order matters: both comment strings are generated first, then the call is put into the
        /// constructor, then the routine itself is added after the components field.
        /// </summary>
        protected override CodeFunction CreateAFunction()
        {
            CNLS.loadString("CODEGEN_IBM_ADO_GENCODE"); // initialize CNLS for NLS support

            /* Geneate the insertion routine (VB specific since needs to be inserted in a diff place than C#) */
            TextPoint startPoint;
            EditPoint insPnt, funcPnt;
            // Each CodeDom fragment is written to its own memory stream and read back as text,
            // because the edit points accept only strings.
            MemoryStream memstrm              = new MemoryStream ();                            // holds the generated code...
            StreamWriter writer               = new StreamWriter (memstrm);                     
            ICodeGenerator gen                = m_codeDomProvider.CreateGenerator(writer);      // to generate the code...
            CodeGeneratorOptions opts         = new CodeGeneratorOptions();                     // some options...
            string comment;
            CodeCommentStatement cmtStmnt;

            /* Create the call to this method and then add to the constructor at proper location */
            comment                           =   CNLS.loadString("CODEGEN_IBM_GEN_COMMENT_1") + "\r\n"  /* '// comment for constructor... 1 line */
                                                + CNLS.loadString("CODEGEN_IBM_GEN_COMMENT_2") + "\r\n"   /* // line 2 ...                               */
                                                + CNLS.loadString("CODEGEN_IBM_GEN_COMMENT_3");                 /* line 3...                               */
            cmtStmnt                          = GenerateCommentStmnt (comment);
            gen.GenerateCodeFromStatement (cmtStmnt, writer, opts);                     // the  routine call...
            writer.Flush ();
            // The writer must be flushed and the stream rewound before reading, or ReadToEnd
            // returns an empty string.
            memstrm.Seek (0, SeekOrigin.Begin);                                         // get to the beginning of stream from which to read...
            StreamReader reader               = new StreamReader (memstrm);             // the stream reader to read the stream...
            string commentstr                 = reader.ReadToEnd();                     // just generated string in which we are interested...
            // The first stream is closed before a second one is made so the two comments are not
            // concatenated in a single buffer.
            memstrm.Close();                                                            // close this and reuse to generate another piece of code...
            memstrm                           = new MemoryStream ();                    
            writer                            = new StreamWriter (memstrm);             
            comment                           = CNLS.loadString("CODEGEN_IBM_GEN_COMMENT_0");
            cmtStmnt                          = GenerateCommentStmnt (comment);         
            gen.GenerateCodeFromStatement (cmtStmnt, writer, opts);                     // the  routine call...
            writer.Flush ();
            memstrm.Seek (0, SeekOrigin.Begin);                                         // get to the beginning of stream from which to read...
            StreamReader reader2              = new StreamReader (memstrm);             // the stream reader to read the stream...
            string insertRoutineComment       = reader2.ReadToEnd();                    // just generated string in which we are interested...

            /* Insert the call to this method in the constructor - before the components initialization calls */
            startPoint                        = m_classContext.GetStartPoint (vsCMPart.vsCMPartBody);
            insPnt                            = (EditPoint) startPoint.CreateEditPoint ();
            insPnt.StartOfDocument ();
            // The call goes right after the base constructor call, so it runs before the component
            // initialization that follows.
            string          toLookFor         = "MyBase.New()";                         // insert just after ...
            TextRanges      matches           = null;                        
            // 1024 is passed as the find options flag; the second pattern relies on it to match
            // the asterisks as wildcards.
            int             flags             = 1024;
            insPnt.FindPattern ( toLookFor, flags, ref insPnt, ref matches);            // find the pattern to check insertion or replacement...
            // If the pattern is not found, the insertion lands at whatever point FindPattern left
            // insPnt at, the start of the document.
            insPnt.Insert ("\r\n\r\n\r\n" + insertRoutineComment + InsertionRoutineName + "()\r\n"); // add to the constructor...
            
			/* Insert the VB specific insertion routine outside the class decl */
            startPoint                        = m_classContext.GetStartPoint (vsCMPart.vsCMPartBody);
            funcPnt                           = (EditPoint) startPoint.CreateEditPoint ();          
            funcPnt.StartOfDocument ();
            // VB places the routine after the components field, not in the constructor, which is
            // why this class overrides routine creation.
            toLookFor                         = "Private*components*As*System.ComponentModel.IContainer"; // insert just after the components declaration...
            matches                           = null;
            insPnt.FindPattern ( toLookFor, flags, ref funcPnt, ref matches);           // find the pattern to check insertion or replacement...

			/* Insert comments and the routine */
            funcPnt.Insert ("\r\n\r\n" + commentstr + InsertionFunctionDefinition + "\r\n"); // add to the class outside methods and constructors...
            // Formatting runs from the class body start to its end so that both inserted pieces
            // are indented.
            EditPoint  endPoint               = m_classContext.GetEndPoint(vsCMPart.vsCMPartBody).CreateEditPoint();  // the "class ending" point...
            funcPnt.MoveToPoint (startPoint);
            funcPnt.SmartFormat (endPoint);

            // Throws if the inserted text did not become a member called InsertionRoutineName.
            CodeFunction funcContext  = (CodeFunction) m_classContext.Members.Item(InsertionRoutineName);
            return funcContext;
        }

        /// <summary>
        /// VB classes are searched at file top level, not inside namespaces, unlike the C# version.
        /// </summary>
        protected override CodeClass GetTheFormsCodeInsertionContext(out CodeFunction funcContext, out CodeFunction classConstructor)
        {
            funcContext = null;
            classConstructor                  = null;
            foreach ( CodeElement element in m_fileCodeModel.CodeElements)
            {
				if (element.Kind == vsCMElement.vsCMElementClass)
				{
                    CodeClass clss = (CodeClass) element;
					if (clss.Name == ClassContextName)
					{
						try
						{
							funcContext = (CodeFunction) clss.Members.Item (InsertionRoutineName);
						}
						catch (Exception) 
						{
							funcContext = null;
						}
						return clss;
					}
				}
            }             
            return null;
        }

        /// <summary>
        /// Recurses through base classes; on a match in a base, fullName is set to the derived
        /// class, not to the base.
        /// </summary>
        public override bool LookForASpecificClass(CodeElements cmels, string typeName, out string fullName)
        {
            fullName = null;
            foreach (CodeElement elt in cmels)
            {
				if (elt.FullName.Equals (typeName))
				{
					fullName = elt.FullName;
					return true;
				}
                if (elt.Kind == vsCMElement.vsCMElementClass)
                {
                    CodeClass klass = (CodeClass) elt;
					if (klass.FullName.Equals (typeName))
					{
						fullName = klass.FullName;
						return true;
					}
                    // Reading Bases on an unresolved type can throw; such a class is skipped and
                    // the search goes on.
                    try
                    {
                        if (klass.Bases != null)
                            if (LookForASpecificClass(klass.Bases, typeName, out fullName))
                            {
                                fullName = klass.FullName;
                                return true;
                            }
                    } catch (Exception) 
                    {
                        
                    }
                }
            }
            return false;
        }

	}
}
