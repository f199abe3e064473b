using System;
using System.Collections;
using System.Runtime.InteropServices;
using IBM.Data.DB2;
using IBM.Data.Tools.db2vcmui.nongui;
using IBM.Data.Tools.db2vcmui.nongui.utilities;
using IBM.Data.Tools.db2vcxml;



namespace IBM.Data.Tools.db2vwiz.sp.nongui
{
	/// <summary>
	///	Main class for SP code generation
	/// </summary>
	[GuidAttribute("8D322C57-6093-4054-A12A-08501B5C8870")]
	public class VSSPCodeGenManager
	{
		/// <summary>
		/// Keywords of the procedure DDL; the list holds "PROCEDURE" twice, so any user of it must
		/// tolerate duplicates.
		/// </summary>
		public static string[] SPUDFKeyWords=
		{
			"ACCESS",
			"ATOMIC",
			"BEGIN",
			"CALLER",
			"CLOSE",
			"COLLID",
			"COMMENT",
			"CURSOR",
			"DATA",
			"DECLARE",
			"DYNAMIC",
			"END",
			"ENVIRONMENT",
			"EXECUTE",
			"EXIT",
			"FUNCTION",
			"HANDLER",
			"INOUT",
			"LANGUAGE",
			"NOTES",
			"OPEN",
			"OPTIONS",
			"OUT",
			"PRIVILAGES",
			"PROCEDURE",
			"PUBLIC",
			"RESIDENT",
			"RESULT",
			"RETURN",
			"RETURNS",
			"RUN",
			"SETS",
			"SPECIFIC",
			"SQL",
			"SQLEXCEPTION",
			"STAY",
			"PROCEDURE",
			"WLM" };

		public static String[] GrayedOutCode =
		{  
			"-- <ScriptOptions"
		};

		private static string SQL_ERROR_STATE_OUT_NAME = "SQLSTATE_OUT";
		private static string SQL_ERROR_CODE_OUT_NAME = "SQLCODE_OUT";

		public delegate VSSPParam ParamClassFactory(string name, string origin);
		public ParamClassFactory ParameterInstanceFactory = null;

		protected string m_procCode = "";	

		protected string m_procSignature;

		protected string m_specificName, m_procComment;

		protected string m_varDeclFrag,m_exceptionFrag, m_headerFrag, m_preReturnFrag;
		protected string m_sqlDDLHeader,m_sqlDDLTrailer;

		protected string	m_headerFragFileName,
							m_preReturnFileName,
							m_sqlDDLHeaderFileName,m_sqlDDLTrailerFileName,
							m_exceptionFragFileName,
							m_varDeclFileName;

		protected string m_paramComments = null;
		private int m_numReturnCursors = 0;


		protected string m_schemaName,m_spName;

		/* The special error handling statements are collected into these strings.
		 */
		private string m_SQLErrorBody = null, m_SQLErrorVarDeclStmnt= null, m_SQLErrorParameters= null;
		private string m_SQLErrorVarAssignment=null;


		protected OS390Settings m_os390 = null;

		protected SortedList m_parameters = null;

		/* 
		 *
		 * The items in this collection are all of type:
		 * VSSPSQLStmnt.
		 */
		protected SortedList m_SQLStatements = null;

		public VSSPCodeGenManager()
		{
		}


		/* Create the ERROR_OUT parameters if needed. Collect this into the
		 * sig, var decls, and error handling sections.
		 */
		private void handleSQLStateError()
		{
			if (ParameterInstanceFactory == null)
				return;

			VSSPParam stateParam = ParameterInstanceFactory(SQL_ERROR_STATE_OUT_NAME, null);

			stateParam.Type = IBMDB2DataType.SQL_TYPE_CHARACTER;

			stateParam.paramLength	= 5;
			// Must be a quoted SQL literal, since it is emitted into the DDL as is.
			stateParam.DefaultValue = "'00000'";
			stateParam.paramMode	= IBMDB2Param.PARAM_MODE_OUT;

			m_SQLErrorParameters += "\r\n\t\t" +  stateParam.GetDB2ParamDecl() + ",";
			m_SQLErrorVarDeclStmnt += "\r\nDECLARE SQLSTATE " 
				+ stateParam.GetDataTypeFormalDesc(true, true) + ";";

			// Assigned rather than appended, so a later handler setup replaces this body.
			m_SQLErrorBody = "\r\nDECLARE EXIT HANDLER FOR SQLEXCEPTION" +
				"\r\n\t\tSET " + SQL_ERROR_STATE_OUT_NAME + " = SQLSTATE;";

			m_SQLErrorVarAssignment +=  "\r\nSET " + SQL_ERROR_STATE_OUT_NAME + " = SQLSTATE;";
		}


		private void handleSQLCodeError()
		{
			if (ParameterInstanceFactory == null)
				return;
			VSSPParam codeParam = ParameterInstanceFactory(SQL_ERROR_CODE_OUT_NAME, null);

			codeParam.Type		= IBMDB2DataType.SQL_TYPE_INTEGER;
			codeParam.paramMode	= IBMDB2Param.PARAM_MODE_OUT;

			m_SQLErrorParameters	+= "\r\n\t\t" +  codeParam.GetDB2ParamDecl() + ",";
			m_SQLErrorVarDeclStmnt += "\r\nDECLARE SQLCODE " 
				+ codeParam.GetDataTypeFormalDesc(true, true) + ";";

			m_SQLErrorBody = "\r\nDECLARE EXIT HANDLER FOR SQLEXCEPTION" +
				"\r\n\tSET " + SQL_ERROR_CODE_OUT_NAME + " = SQLCODE;";

			m_SQLErrorVarAssignment += "\r\nSET " + SQL_ERROR_CODE_OUT_NAME + " = SQLCODE;";

		}


		private void handleSQLStateAndCodeError()
		{
			handleSQLStateError();
			handleSQLCodeError();


			 // Overwrites the handler bodies written by the two calls above, so only one EXIT
			 // HANDLER is declared; the parameters, declarations and assignments from both calls
			 // remain accumulated.
			 m_SQLErrorBody = " DECLARE EXIT HANDLER FOR SQLEXCEPTION" 
							+ "\r\n\tSELECT SQLSTATE, SQLCODE INTO " + SQL_ERROR_STATE_OUT_NAME
							+ ", " + SQL_ERROR_CODE_OUT_NAME 
							+ "\r\n\t\tFROM SYSIBM.SYSDUMMY1;"; 	

		}


		/* Generates the error handler for SQLSTATE, SQLCODE, or both.
		* the errorType argument determines this.
		*/
		private void handleSPError(String errorType)
		{
			// Checked first, because the combined type needs both parameters and a single merged
			// handler.
			if (errorType.Equals(VSSPManager.SP_SQL_STATE_CODE_ERROR))
			{
				handleSQLStateAndCodeError();
              	return;
			}
			if (errorType.Equals(VSSPManager.SP_SQL_STATE_ERROR))
			{
				handleSQLStateError();
				return;	
			}
			if (errorType.Equals(VSSPManager.SP_SQL_CODE_ERROR))
				handleSQLCodeError();

		}


		/// <summary>
		/// Call this to begin the code generation associated with
		/// the Stored Procedure. NOTE: This "public" interface is used
		/// for DB2 UDB LUW and also used by the non-LUW Wizard Applications. 
		/// Parameters are:
		///	
		/// spName - Name of the proc
		/// specificName - Specific name of the proc
		/// schemaName - Schema name of the proc. If the schema name is null or empty
		/// then there will be no schema name in the DDL
		/// paramList - The list of parameters. Items in this list are of 
		/// type: VSSPParam
		/// SQLList - The list of embeded sql statements and options. Items in this
		/// list are of type VSSPSqlStatement.
		/// comment - Comment for the SP
		/// errorsType - The error handling the SP should provide. Constants 
		/// are defined in VSSPManager.
		/// varDeclFile - Variable declaration file. This is a file that is to be 
		/// copied into the body of the procedure at the given location.
		/// exceptionFile - Exception block file. This is a file that is to be 
		/// copied at the end of the body the procedure at the given location.
		/// headerFile - Header Block file. This is a file that is to be 
		/// copied at the beginning  of the body the procedure at the given location.
		/// preReturnFile - File to copy to the proc body right before the BEGIN,END block starts.
		/// numOpenCursors - The number of opened cursors to the calling application that
		/// this SP generates as result sets. Default is 0.
		/// os390 a structure of os390 settings if any, may be null.
		/// headerDDL Text that goes before the actual DDL statement (CREATE SPECIFIC PROCUDURE...)
		/// trailerDDL Text that follows the DDL statement  (CREATE SPECIFIC PROCUDURE...)
		/// </summary>
		virtual public void Init(string spName, string specificName, string schemaName, 
			SortedList paramList, SortedList SQLList,		
			string comment, string errorsType,
			string varDeclFile, string exceptionFile, string headerFile,						   
			string preReturnFile,int numOpenCursors, OS390Settings os390,
			string headerDDL, string trailerDDL
		)
		{

			m_os390 = os390;
			m_parameters = paramList;
			m_SQLStatements = SQLList;
			m_numReturnCursors = numOpenCursors;
			m_schemaName = schemaName;
			m_spName = spName;
			m_specificName = specificName;

			// The plain SQLEXCEPTION choice generates no error parameters, handler or assignments,
			// so every m_SQLError field stays null.
			if (!errorsType.Equals(VSSPManager.SP_SQL_EXCEPTION_ERROR))
				handleSPError(errorsType);

			/* We need to iterate through the SQlStatement collection and generate any
		  	 * special code needed. Examples include FETCH cursors, DECLARE cursors, return
		   	 * result set clauses, etc.
		   	 */
			for (int i=0;i<SQLList.Count;i++)
			{
				VSSPSQLStmnt stmnt = (VSSPSQLStmnt)SQLList[i];

		
				// Runs before procSignature and before any Generate call, because the Generate
				// methods read the per-statement fragments that these calls set up.
				stmnt.InitSQLStmntCodeGenVars();

				String s = stmnt.SQLStatement;
				// Blank statements get no cursor or body setup, so their body, cursor and handler
				// fragments stay as InitSQLStmntCodeGenVars left them.
				if ((s != null) && !s.Trim().Equals(""))
					stmnt.SetUpCursorsAndSQLStmntBody();

			}



			// Must come after handleSPError, because the signature appends m_SQLErrorParameters.
			m_procSignature = procSignature();

			m_procComment = comment;


			m_headerFragFileName	= headerFile;
			m_preReturnFileName		= preReturnFile;
			m_sqlDDLHeaderFileName	= headerDDL;
			m_sqlDDLTrailerFileName	= trailerDDL;
			m_exceptionFragFileName = exceptionFile;
			m_varDeclFileName		= varDeclFile;



			// Each fragment null check below depends on what ReadFromTheFile returns when it has
			// no file or no content.
			m_varDeclFrag		= Utilities.ReadFromTheFile(varDeclFile);
			m_exceptionFrag		= Utilities.ReadFromTheFile(exceptionFile);
			m_headerFrag		= Utilities.ReadFromTheFile(headerFile);
			m_preReturnFrag		= Utilities.ReadFromTheFile(preReturnFile);

			m_sqlDDLHeader		= Utilities.ReadFromTheFile(headerDDL);
			m_sqlDDLTrailer		= Utilities.ReadFromTheFile(trailerDDL);
		}
 


		/* The default comment for the procedure if a comment is not generated.
		 */
		virtual protected string DefaultCodeGenHeaderComment
		{
			get
			{
				return CNLS.loadString("CODE_GEN_DEFAULT_SPPROC_COMMENT");
			}
		}

		virtual protected string SchemaTokenName
		{
			get
			{
				if((m_schemaName == null) || (m_schemaName.Trim().Length == 0))
					return null;
				return Utilities.SpecialUppercaseHandling(m_schemaName) +"." ;
			}
		}

		virtual protected string GetProcParamDeclaration(VSSPParam param)
		{
			return param.GetDB2ParamDecl();
		}


		private String procSignature()
		{
			int i;


			String ret="";
			String paramComments = "";

			for (i=0;i<m_parameters.Count;i++)
			{
				VSSPParam param = (VSSPParam)m_parameters[i];
				ret += "\r\n\t\t" + GetProcParamDeclaration(param);
				// Whenever the comment is nonblank, m_paramComments starts from null and so
				// becomes non-null, which later makes GenerateTheCommentSections print the
				// parameter comment header.
				if ((param.paramComment != null) && !param.paramComment.Trim().Equals(""))
					paramComments += "\r\n" + handleComments(param.paramComment,1);
				ret += ",";

				if((param.paramComment != null) && !param.paramComment.Trim().Equals(""))
					m_paramComments += param.paramName + ": \r\n" + param.paramComment + "\r\n\r\n";
			}
			// Error OUT parameters are always placed after the user parameters in the signature.
			ret += m_SQLErrorParameters;	
			// Removes the comma left after the last parameter or error parameter; ret begins with
			// "\r\n\t\t", so when there are no parameters at all it holds no comma and this guard
			// is false.
			if (ret.Length>1)
				ret = ret.Substring(0,ret.Length-1);

			string sig = "";
			sig += CodeGenCreateTokenID + " ";
			// SchemaTokenName is null when there is no schema; concatenating a null string gives
			// an empty one, so the name stands unqualified.
			sig += SchemaTokenName + Utilities.SpecialUppercaseHandling(m_spName)+ "(" + ret + ")" ;	

			return sig;
		}


		virtual protected string CodeGenCreateTokenID
		{
			get
			{
				return "PROCEDURE";
			}
		}

		virtual protected string GrantPermComment
		{
			get
			{
				return CNLS.loadString("CODE_CMNT_SP_GRNT_ACCESS");
			}
		}

		/// <summary>
		///	Returns what the user has set as the statement separator. If the
		/// value cannot be established, then '@' is used.
		/// </summary>
		public string StatementSeparator
		{
			get
			{
				string ret;

				// '@' is the fallback whenever the user setting cannot be read.
				if (!UserSettingsUtil.getStatementSeparator(out ret))
				{
					ret = "@";
				}
				return ret;
			}
		}

		virtual public void GenerateTheCommentStatement()
		{

			if ((m_procComment != null) && !m_procComment.Trim().Equals(""))
			{ 
				// On LUW the statement targets the specific name; the mainframe form instead uses
				// the procedure name without SPECIFIC. Single quotes are doubled so the comment
				// stays a valid SQL string literal.
				if (m_os390 == null)
					writeCode(StatementSeparator + "\r\nCOMMENT ON SPECIFIC "  + CodeGenCreateTokenID + " " + SchemaTokenName
						+ Utilities.SpecialUppercaseHandling(m_specificName) + " IS '" + m_procComment.Replace("'", "''") + "'\r\n" + StatementSeparator +  "\r\n" );
				else
					writeCode(StatementSeparator+ "\r\nCOMMENT ON " + CodeGenCreateTokenID + " " + SchemaTokenName
						+ Utilities.SpecialUppercaseHandling(m_spName) + " IS '" + m_procComment.Replace("'", "''") + "'\r\n" + StatementSeparator +  "\r\n" );


			}
		}

		virtual public void GenGrantPermissionStatement()
		{
			writeCode("\r\n" + StatementSeparator + "\r\n-- " + GrantPermComment);

			if (m_os390 == null)
				writeCode("GRANT EXECUTE ON SPECIFIC "  + CodeGenCreateTokenID + " " + SchemaTokenName
					+ Utilities.SpecialUppercaseHandling(m_specificName) + " TO PUBLIC\r\n" + StatementSeparator +  "\r\n\r\n" );
			else
				writeCode("GRANT EXECUTE ON "  + CodeGenCreateTokenID + " " + SchemaTokenName
					+ Utilities.SpecialUppercaseHandling(m_spName) + " TO PUBLIC\r\n" + StatementSeparator +  "\r\n\r\n" );


		}
		

		virtual protected string DropStatementComment
		{
			get
			{
				return CNLS.loadString("CODE_DROP_PROC_COMMENT");
			}
		}

		virtual public void GenerateSeparatorStatement()
		{
			writeCode("-- <ScriptOptions statementSeparator=\"" + StatementSeparator + "\"/>");
			writeCode(StatementSeparator);
		}

		virtual public void GenerateDropProcStatement()
		{
			// The drop is wrapped in errors off and on so the script continues when no earlier
			// version exists.
			writeCode("-- <ScriptOptions errors=\"off\"/>");

			writeCode(StatementSeparator + "\r\n-- " + DropStatementComment);																				
			if (m_os390 == null)
				writeCode("DROP SPECIFIC "  + CodeGenCreateTokenID + " " + SchemaTokenName
					+ Utilities.SpecialUppercaseHandling(m_specificName) + "\r\n" + StatementSeparator );
			else
			{	
				writeCode("DROP  " + CodeGenCreateTokenID + " " + SchemaTokenName
					+ Utilities.SpecialUppercaseHandling(m_spName) + "\r\n" + StatementSeparator );
				// The mainframe path commits right after the drop.
				writeCode("COMMIT\r\n" + StatementSeparator );
			}
			writeCode("-- <ScriptOptions errors=\"on\"/>\r\n");
		}
		private void generateTheOS390SpecificHeaderCode()
		{
			if (m_numReturnCursors != 0)
				writeCode("\tRESULT SETS " + m_numReturnCursors);
			writeCode("\tLANGUAGE SQL");
			writeCode("\tCOLLID " + m_os390.OS390ColID);
			// A null or blank WLM environment yields NO WLM ENVIRONMENT.
			if ((m_os390.OS390WLMEnv == null) || (m_os390.OS390WLMEnv.Trim().Length == 0))
				writeCode("\tNO WLM ENVIRONMENT ");	
			else
				writeCode("\tWLM ENVIRONMENT " + m_os390.OS390WLMEnv);
			if (m_os390.OS390StayResident)
				writeCode("\tSTAY RESIDENT YES");
			// SECURITY is emitted only when the chosen utility differs from the DB2 default.
			if (!m_os390.OS390ExternalUtility.Equals(OS390Settings.CTL_UTIL_DB2))
				writeCode("\tSECURITY " + m_os390.OS390ExternalUtility);
			writeCode("\tRUN OPTIONS '" + m_os390.OS390RunTimeOptions + "'");
		}


		virtual protected string CreateProcHeaderComment
		{
			get
			{
				return CNLS.loadString("DB2_WIZ_CREATE_SP_CMNT");
			}
		}

		/* Generate the DDL used for calling the SP. That is:
		 * CREATE PROCEDURE ..... stuff */
		virtual public void GenerateProcHeader()
		{
			writeCode("-- " + CreateProcHeaderComment);
			writeCode("CREATE " + m_procSignature);
			// The mainframe header has no SPECIFIC clause, which is why the drop, comment and
			// grant statements use the plain procedure name there.
			if (m_os390 != null)
				generateTheOS390SpecificHeaderCode();
			else
			{
				GenerateTheSpecificNameSection();
				if (m_numReturnCursors != 0)
					writeCode("\tDYNAMIC RESULT SETS " + m_numReturnCursors);
			}
			GenerateTheCommentSections();

		}

		public void GenerateTheSpecificNameSection()
		{
			writeCode("\r\n\tSPECIFIC "+ SchemaTokenName + Utilities.SpecialUppercaseHandling(m_specificName));

		}


		public void GenerateTheCommentSections()
		{
			string tmp = m_procComment;

			/* Insert a default comment. This is really a place holder for 
			 * future use.
			 * 
			 */
			if ((tmp == null) || (tmp.Trim().Length == 0))
				tmp = DefaultCodeGenHeaderComment;

			writeCode("--" + CNLS.loadString("CODE_GEN_BREAKER_LINE")); 
			writeCode(handleComments(tmp,0));

			// Non-null only when at least one parameter had a nonblank comment.
			if (m_paramComments != null)
			{
				writeCode("--" + CNLS.loadString("CODE_GEN_PARAM_COMMENT_HDR") + "\r\n");
				writeCode(handleComments(m_paramComments,1));
			}
			writeCode("--" + CNLS.loadString("CODE_GEN_BREAKER_LINE") + "\r\n");  

			if (m_headerFrag != null)
			{
				writeTheFrag(m_headerFrag,m_headerFragFileName);

			}
		}


		virtual public void GenerateTheBeginLabel()
		{
			writeCode("P1: BEGIN\r\n");
		}



		virtual public void GenerateTheEndBeginLabel()
		{
			if (m_exceptionFrag != null)
			{
				writeTheFrag(m_exceptionFrag,m_exceptionFragFileName);						   
			}
			// Any exception fragment is placed just before END P1, inside the block.
			writeCode("\r\nEND P1\r\n" + StatementSeparator);
		}



		virtual public void GenerateTheVariableDecl()
		{
			int i;
			String tmp=null;
			String outTmp=null;

			for (i=0;i<m_SQLStatements.Count;i++)
			{
				VSSPSQLStmnt stmnt = (VSSPSQLStmnt)m_SQLStatements[i];
				if (stmnt.SQLSpecialVariableDecls != null)
					tmp += stmnt.SQLSpecialVariableDecls + "\r\n";
			}

			for (i  = 0; i<m_parameters.Count;i++)
			{
				VSSPParam param = (VSSPParam)m_parameters[i];
				// Each OUT parameter gets a _TMP local variable; GenerateTheParamOutAssignments
				// later copies it back, so the names must match in both places.
				if (param.ParamXMLMode.Equals(IBMDB2Param.PARAM_MODE_OUT))
					outTmp += "DECLARE\t" + param.paramName + "_TMP\t" + 
						param.GetDataTypeFormalDesc(true, true) + ";\r\n";

			}

			// Adding a null string leaves outTmp unchanged, so it stays null only when there are
			// no OUT parameters, statement declarations or error declarations; only then is the
			// heading skipped.
			outTmp += tmp ;

			outTmp += m_SQLErrorVarDeclStmnt;


			if (outTmp != null)
			{
				writeCode("-- " + CNLS.loadString("CODE_GEN_VARIABLE_DECLARATIONS"));
				writeCode(outTmp);
			}
			if (m_varDeclFrag != null)
			{
				writeTheFrag(m_varDeclFrag, m_varDeclFileName);
			}
			writeCode("\r\n");
		}


		private void writeTheFrag(string frag, string fileName)
		{
			writeCode("-- " + CNLS.loadString("CODEGEN_IMPORTED_FILE_NAME") + " " + fileName);

			writeCode(frag);
		}



		public void GenerateTheParamOutAssignments()
		{
			int i;
			String tmp=null;						

			writeCode("--");

			// The error assignments are written before the early return, so they appear even when
			// there are no parameters.
			if (m_SQLErrorVarAssignment != null)
				writeCode(m_SQLErrorVarAssignment);

			if ((m_parameters == null) || (m_parameters.Count == 0))				
				return;

			for (i=0;i<m_parameters.Count;i++)
			{
				VSSPParam param = (VSSPParam)m_parameters[i];
				if (param.ParamXMLMode.Equals(IBMDB2Param.PARAM_MODE_OUT))
					tmp += "SET " + param.paramName + " =  " + param.paramName + "_TMP;\r\n";
			}


			// When there is no OUT parameter tmp is null, and the concatenation in writeCode then
			// adds only a line break.
			writeCode(tmp);

		}



		public void GenerateTheCursorDecl()
		{
			int i;
			SortedList SQLStatements = m_SQLStatements;
			string tmp = null;

			for (i=0;i<SQLStatements.Count;i++)
			{
				VSSPSQLStmnt stmnt = (VSSPSQLStmnt)SQLStatements[i];
				if (stmnt.SQLCursorDecl !=  null)
					tmp += stmnt.SQLCursorDecl + "\r\n";

			}
			if (tmp == null) 
				return;

			writeCode("\r\n-- " + CNLS.loadString("CODE_GEN_DECLARE_CURSORS"));
			writeCode(tmp);
		}




		public void GenerateTheErrorHandlerDecl()
		{
			if (m_SQLErrorBody == null)
				return;
			writeCode("\r\n-- " + CNLS.loadString("CODE_GEN_ERROR_HANDLER_CMNT"));
			writeCode(m_SQLErrorBody);
		}


		virtual public void GenerateSQLDDLHeader()
		{
			if (m_sqlDDLHeader != null)
				writeTheFrag(m_sqlDDLHeader, m_sqlDDLHeaderFileName);
		}


		virtual public void GenerateSQLDDLTrailer()
		{
			if (m_sqlDDLTrailer != null)
				writeTheFrag(m_sqlDDLTrailer, m_sqlDDLTrailerFileName);
		}


		virtual public void GenerateTheProcBodyStatements()
		{

			int i;
			String tmp=null;

			if (m_preReturnFrag != null)
				writeTheFrag(m_preReturnFrag,m_preReturnFileName);
			writeCode("--");
			for (i=0;i<m_SQLStatements.Count;i++)
			{
				VSSPSQLStmnt stmnt = (VSSPSQLStmnt)m_SQLStatements[i];
				if (stmnt.SQLStmntBody != null)
					tmp += stmnt.SQLStmntBody + "\r\n\r\n";
			}
			// The pre-return fragment and "--" line are already written before this check.
			if (tmp == null)
				return;

			writeCode(tmp);

		}


		public void GenerateTheSQLOtherHandlers()
		{
			int i;
			String tmp=null;

			for (i=0;i<m_SQLStatements.Count;i++)
			{
				VSSPSQLStmnt stmnt = (VSSPSQLStmnt)m_SQLStatements[i];
				if (stmnt.SQLSpecialHandlers != null)
					tmp += stmnt.SQLSpecialHandlers + "\r\n";
			}
			if (tmp == null)
				return;

			writeCode(tmp);
		}


		public String SPGeneratedCode
		{
			get
			{
				return m_procCode;
			}
		}






		private string handleComments(string comnt, int tabs)
		{
			int i;
			int end;
			string tmp;
			string retStr = null;

			// Null or blank comments still produce an empty "-- " line, so callers always get a
			// valid SQL comment line.
			if (comnt == null)
				return ("-- " + genTabString(tabs));

			tmp = comnt.Trim();
			if (tmp.Equals(""))
				return("-- " + genTabString(tabs));
			// Text of 80 characters or less is emitted as one comment block, with each CRLF turned
			// into a new "-- " line; the tab indent goes only before the first line.
			if (tmp.Length <= 80)
			{
				tmp = tmp.Replace("\r\n", "\r\n-- ");
				return ("-- " + genTabString(tabs) + tmp);
			}

			// Longer text is split on CRLF into pieces keyed 0..n-1 so the SortedList keeps them
			// in input order, then each piece is wrapped at 80 columns.
			i = 0;
			int start = 0;
			SortedList comnts = new SortedList();
			end = tmp.IndexOf("\r\n");
			while (end != -1)
			{
				comnts.Add(i++, tmp.Substring(start,end-start));
				// Advances by one only, so each later piece keeps the '\n' of the CRLF at its
				// front; the caller turns that '\n' into a space.
				start = end + 1;
				end = tmp.IndexOf("\r\n", start);
			}
			comnts.Add(i++, tmp.Substring(start, tmp.Length - start));
			for (i = 0; i < comnts.Count; i++)
			{
				tmp = (string)comnts[i];
				tmp = tmp.Replace("\n", " ");
				retStr += _handleComments(tmp,tabs);
			}
			return retStr;
		
		}

		private string _handleComments(string cmnt, int tabs)
		{
			int i,len;
			int cur, start;
			string sub;
			string retStr = "";

			string tmp = cmnt.TrimEnd();
			len = tmp.Length;

			cur = 80;

			start = 0;
			while (cur < len)
			{
				// Walks back from the 80th column to the last space after start; if none is found,
				// i stops at start and the chunk holds a single character. Example: an
				// 85-character line with its last space before column 80 at index 70 yields chunk
				// 0..70, then the rest starting at 71.
				for (i = cur - 1; ((i > start) && (tmp[i] != ' ')); i--);
				sub = tmp.Substring(start,(i - start + 1)).TrimEnd();
				retStr += "-- " + genTabString(tabs) + sub + "\r\n";
				start += (i - start + 1);
				cur = start + 80;
			}
			// After the loop cur is start+80, so this recovers the unconsumed tail; when the loop
			// never ran it is 0 and the whole line is emitted.
			start = cur - 80;
			sub = tmp.Substring(start,(len - start)).TrimEnd();
			retStr += "-- " + genTabString(tabs) + sub + "\r\n";
	
			return retStr;
		}
 

		protected string genTabString(int numTabs)
		{
			string retStr= "";
			for (int i = 0; i < numTabs; i++)
				retStr += '\t';
			return retStr;
		}

		virtual protected void writeCode(string code)
		{
			// Every write begins with a CRLF, so the generated code starts with an empty line and
			// callers need not end their text with a break.
			m_procCode += "\r\n";
			m_procCode += code;
		}
	}
} 
