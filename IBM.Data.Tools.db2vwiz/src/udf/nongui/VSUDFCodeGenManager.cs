//----------------------------------------------------------------------- 
//  This class generates the UDF code. The TABLE udfs have different
//  keywords in the CREATE statement.
//----------------------------------------------------------------------- 
using System;
using System.Runtime.InteropServices;
using System.Collections;

using IBM.Data.Tools.db2vwiz.sp.nongui ;
using IBM.Data.Tools.db2vcmui.nongui ;
using IBM.Data.Tools.db2vcxml ;
using IBM.Data.Tools.db2vcmui.nongui.utilities ;
using IBM.Data.DB2 ;

namespace IBM.Data.Tools.db2vwiz.udf.nongui
{
    /// <summary>
    /// Generates the CREATE FUNCTION script; TABLE functions use a RETURNS TABLE (...) column list
    /// instead of a single return type.
    /// </summary>
    [GuidAttribute("09F442F8-DF23-4cb6-B7CE-D6A2AF505416")]
    public class VSUDFCodeGenManager :  VSSPCodeGenManager
    {
        /// <summary>
        /// Set once the header is written on z/OS and cleared after the END label, so writeCode
        /// drops "--" lines only while the function body is being written.
        /// </summary>
        private  bool m_ignoreComments = false;
        public VSUDFCodeGenManager () :base ()
        {
            m_ignoreComments = false;
        }

        //This is kind of default header comment
        //for any code gen error
        protected override String DefaultCodeGenHeaderComment
        {
            get {return CNLS.loadString("CODE_GEN_DEFAULT_UDF_COMMENT"); }
        }
        protected override String DropStatementComment
        {
            get {return CNLS.loadString("CODE_DROP_UDF_COMMENT");}
        }
        protected override String CodeGenCreateTokenID
        {
            get {return "FUNCTION" ;}
        }
        /// <summary>
        /// Writes the CREATE line and, on z/OS, starts suppressing comment lines until
        /// GenerateTheEndBeginLabel resets the flag.
        /// </summary>
        public override void GenerateProcHeader()
        {
            writeCode("--" + CreateProcHeaderComment);
            writeCode("CREATE " + m_procSignature);

            //There are issues if the code is generated with comments
            //for Z/OS db (at least for version 7, beyond that is not known yet.
            if(m_os390 != null)
            {
                m_ignoreComments = true;
            }
        }
        //Create function name (int, char etc) RETURNS Datatype 
        //or default RETURNS INTEGER if no cols
        //or RETURNS TABLE (tablecols) for Table functions
        //The parameter Collection param contains the columns and the
        //type of output
        public  void GenerateUDFReturnStatement(SortedList returnDataTypes, Enum outputType)
        {
            // A scalar with no columns gives "RETURNS INTEGER"; a table with columns A INTEGER and
            // B CHAR(10) gives "RETURNS TABLE (A INTEGER, B CHAR(10))".
            String returnFragment = "\r\n\tRETURNS ";
            
            //Strongly assumed that the received columns is null
            //if scalar is selected for the setoutput type
            //this sort of validation needs to be done in the Manager.
            bool isTableType = outputType.Equals(VSSPManager.UDFOutPutType.TABLE);
            
            if(isTableType)
            {
                returnFragment += "TABLE (";
            }
            else if(returnDataTypes.Count == 0)
            {
                //Can never have a funtion that returns nothing..
                // (Return void only for Java but no RETURNS keyword..)
                returnFragment += "INTEGER";
                writeCode(returnFragment);
                return;
            }
            
            // The list must be keyed 0..Count-1, because items are read by index; a scalar with
            // several entries would have its type texts joined with no separator.
            int last = returnDataTypes.Count - 1;
            for(int i=0; i<returnDataTypes.Count; i++)
            {
                VSSPParam p = (VSSPParam)returnDataTypes[i];
                if(isTableType)
                {
                    // Only table functions name their columns; a scalar RETURNS clause carries
                    // just the data type.
                    returnFragment = returnFragment  + p.paramName + " ";
                }
                returnFragment += p.GetDataTypeFormalDesc(true, false);
                if(i != last)
                {
                    if(isTableType)
                        returnFragment += ", ";
                }
            }
            if(isTableType)
                returnFragment += ")";
            writeCode(returnFragment);
        }

        /// <summary>
        /// On z/OS the body is written without the F1 label and BEGIN ATOMIC block.
        /// </summary>
        public override void GenerateTheBeginLabel()
        {
            if(m_os390 == null)
            {
                writeCode("F1: BEGIN ATOMIC");
            }
        }

        public override void GenerateTheVariableDecl()
        {
            if (m_varDeclFrag != null)
            {
                writeCode("\r\n");
                writeCode(m_varDeclFrag);
            }
            writeCode("\r\n");
        }
        //This function writes out the actual sql statements..
        public override void GenerateTheProcBodyStatements()
        {
            // prepStmnt stays null until a statement is added, which is how the RETURN fallback
            // below detects an empty body.
            int num;
            String prepStmnt = null;

            //write out the PreReturn section..
            if (m_preReturnFrag != null)
            {
                writeCode(m_preReturnFrag);
            }
            writeCode("--");
            for (num =0 ; num < m_SQLStatements.Count; num++)
            {
                VSSPSQLStmnt entry1 = (VSSPSQLStmnt)m_SQLStatements[num];

                if(entry1.SQLStmntBody != null)
                {
                    // Each statement marked for return gets the RETURN keyword ahead of its text.
                    if( entry1.SelectedStatementForReturn)
                        prepStmnt += "RETURN ";

                    // null concatenates as an empty string, so statements that already end in ";"
                    // get no extra separator.
                    String optionalSeparator = null;

                    //Check to see if the SQLStmntBody has a ; at the end add one if not
                    if(entry1.SQLStmntBody != null && entry1.SQLStmntBody.Trim().Length != 0 &&
                        !entry1.SQLStmntBody.Trim().EndsWith(";") )
                    {
                            optionalSeparator = ";";
                    }
                    prepStmnt += entry1.SQLStmntBody +  optionalSeparator + "\r\n\r\n";
                }
            }

            //You need some sort of return code! 
            if (prepStmnt == null)
            {
                // A function body cannot be empty, so with no statement text a bare RETURN is
                // written.
                prepStmnt = "RETURN ;";
            }

            //should work in any case.. because this cannot handle more than more
            //result set selected.. if 0 selected it takes default and if > 1 returns
            //failure on initial validate...
            writeCode(prepStmnt);
        }

        /// <summary>
        /// Exception fragment first, then END off z/OS; clearing the flag lets the trailing comment
        /// and grant sections keep their comments.
        /// </summary>
        public override void GenerateTheEndBeginLabel()
        {
            if(m_exceptionFrag != null)
            {
                writeCode(m_exceptionFrag);
            }
 
            if(m_os390 == null)
            {
                writeCode("\r\nEND");
            }
            m_ignoreComments = false;
        }

        //To derive from the base class
        protected override String  GetProcParamDeclaration(VSSPParam param)
        {
            return param.GetDB2ParamDecl(false);
        }

        protected override String GrantPermComment
        {
            get{return CNLS.loadString("CODE_CMNT_UDF_GRNT_ACCESS");}
        }
        protected override String CreateProcHeaderComment
        {
            get{return CNLS.loadString("DB2_WIZ_CREATE_UDF_CMNT");}
        }

        /// <summary>
        /// The ScriptOptions comment declares the statement separator to the script runner before
        /// the separator itself is written.
        /// </summary>
        public virtual void GenerateSeparatorStatement()
        {
            writeCode("-- <ScriptOptions statementSeparator=\"" + StatementSeparator + "\"/>");
            writeCode(StatementSeparator);
        }

        // Function:    GenerateDropProcStatement
        // Description: Generate procedure drop code.
        //              It is generated rather than a call to parent class method in order to
        //              generate both the function name and the specific name ao that
        //              deployment works as expected.
        public override void GenerateDropProcStatement()
        {
            // Errors are switched off so a DROP of a function that does not exist yet does not
            // stop deployment; they are switched back on at the end.
            writeCode("-- <ScriptOptions errors=\"off\"/>");

            writeCode(StatementSeparator + "\r\n-- " + DropStatementComment);

            // Dropping by specific name removes exactly this function even when other functions
            // share its name with different parameters.
            writeCode("DROP SPECIFIC " + CodeGenCreateTokenID + " " + SchemaTokenName +
                      Utilities.SpecialUppercaseHandling(m_specificName) + "\r\n" + StatementSeparator);

            // z/OS needs an explicit COMMIT after the DROP.
            if (m_os390 != null)
            {
                writeCode("COMMIT\r\n" + StatementSeparator);
            }
            writeCode("-- <ScriptOptions errors=\"on\"/>\r\n");
        }

        //This is the API that should be used to append the code fragments
        protected override void writeCode(String code)
        {
            //There are issues if the code is generated with comments
            //for Z/OS db (at least for version 7, beyond that is not known yet.
            if(m_os390 != null)
            {
                // Lines whose trimmed text starts with "--" are dropped only on z/OS and only
                // between header and END; all other code is appended after a CRLF.
                if(m_ignoreComments == true && code.Trim().StartsWith("--") )
                    return;
            }

            m_procCode += "\r\n";
            m_procCode += code;
        }

    }
}
