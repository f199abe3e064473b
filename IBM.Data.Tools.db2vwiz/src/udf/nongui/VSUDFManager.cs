using System;
using System.Xml;
using System.Runtime.InteropServices;
using System.Collections;

using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.db2vwiz.sp.nongui ;
using IBM.Data.Tools.db2vcmui.nongui ;
using IBM.Data.Tools.db2vcmui.eventargs ;
using IBM.Data.Tools.db2vcmui.nongui.utilities ;
using IBM.Data.DB2;

namespace IBM.Data.Tools.db2vwiz.udf.nongui
{
    [GuidAttribute("E6725B84-D23B-47d4-8183-0DE088F3ECD6")]
    public class VSUDFManager : VSSPManager
    {
        public static String DEFAULT_UDF_NAME = "UDF";
        public static String AS400_DEFAULT_UDF_SPEC_NAME = "UDF_";
        
        //Contains the same things as the base ReturnResultsColumnList <String, SQLColumnData>
        //but would be better to have it as the VSSPParam so the
        //return list processing has the same informaton as the input collection
        private SortedList m_UDFReturnedColumnsList;

        private SortedList m_SQLReturnedResultSetList;

        /// <summary>
        /// Static, so generated names count up across all manager instances in the process;
        /// RestoreNameIDNumbers undoes the last GetAName.
        /// </summary>
        private static int m_udfNumber = 0;
        private int m_numberOfColumns ;
        private Enum m_outPutType = VSSPManager.UDFOutPutType.SCALAR;  
	    private VSUDFSQLStmnt m_currentSQL;
	    
        public VSUDFManager(String connXML, String xmlFileName, String codeFileName) :
            base(connXML, xmlFileName, codeFileName)
        {
            setupInitialization();
        }

        public VSUDFManager(String connXML, String platform, String xmlFileName, String codeFileName) :
            base(connXML, platform, xmlFileName, codeFileName)
        {
            setupInitialization();
        }
       public VSUDFManager(String connXML, String platform, String xmlFileName, String codeFileName, String dbVendor) :
            base(connXML, platform, xmlFileName, codeFileName, dbVendor)
        {
            setupInitialization();
        }

        public override void RestoreNameIDNumbers()
        {
            --m_udfNumber;
        }

        private void setupInitialization()
        {
            // Set while the output type is still SCALAR, so the setter forces 1 here.
            NumColumns = 1;
            //not good practice, but we just need this as a state entry
            //it is upto the wizard designer to see the possible types
            //SCALAR and TABLE for UDF OUT
            OutPutType = CNLS.loadString("WIS_UDF_OUT_SCALAR_TYPE") ;
            UDFReturnedColumsList = new SortedList();
            m_SQLReturnedResultSetList = new SortedList();
       }
        //Default unnamed parameter..
        public override VSSPParam CreateAParameter(String name, String origin)
        {
            return new VSUDFParam(name, origin);
        }

        //With the XMLNode parameter
        public override VSSPParam CreateAParameter(XmlNode XMLParam)
        {
            return new VSUDFParam(XMLParam);
        }

        //Default unnamed SQL Statement..
        public override VSSPSQLStmnt CreateASQLStatement(String name)
        {
            VSUDFSQLStmnt retVal =  new VSUDFSQLStmnt();
            if(name != null)
            {
                retVal.Name = name;
            }
            
            //required to validate the return type first!
            m_currentSQL = retVal;
            return retVal;
        }
        public override VSSPSQLStmnt CreateASQLStatement(XmlNode XMLSql)
        {
            m_currentSQL = new VSUDFSQLStmnt(XMLSql);
            return m_currentSQL;
        }
        public override System.Collections.SortedList UDFReturnedColumsList
        {
            get{
                    return m_UDFReturnedColumnsList;
               }
            set{
                    m_UDFReturnedColumnsList = value;
               }
        }

        /// <summary>
        /// A scalar function always has one result column, whatever value is assigned.
        /// </summary>
        public override int NumColumns
        {
            get {return m_numberOfColumns;}
            set
            {
                if (m_outPutType.Equals(VSSPManager.UDFOutPutType.SCALAR))
                {
                    value = 1 ;
                }
                m_numberOfColumns = value;
            }
        }

        public override System.Enum OutPutTypeXML
        {
            get {return m_outPutType;}
        }

        public override String OutPutType
        {
            get
            {
                if(m_outPutType.Equals(VSSPManager.UDFOutPutType.SCALAR))
                {
                    return CNLS.loadString("WIS_UDF_OUT_SCALAR_TYPE");
                }
                else
                {
                    return CNLS.loadString("WIS_UDF_OUT_TABLE_TYPE");
                }
            }

            // Any string other than the localized scalar label, including another language's
            // label, selects TABLE.
            set
            {
                 if(value.Equals(CNLS.loadString("WIS_UDF_OUT_SCALAR_TYPE")))
                 {
                     m_outPutType = VSSPManager.UDFOutPutType.SCALAR;
                 }
                 else
                 {
                     m_outPutType = VSSPManager.UDFOutPutType.TABLE;
                 }
            }
        }

        /// <summary>
        /// A scalar function whose statement is an expression has no result-set metadata, so a
        /// special user-defined type is returned instead of raising the error event.
        /// </summary>
        protected override IBMDB2DataType ResultSetTypeValidator(object sender, IBMVSNetEventArgs arg)
        {
            if(OutPutTypeXML.Equals(VSSPManager.UDFOutPutType.SCALAR) &&
               m_currentSQL.SQLCommandType.Equals(VSSPSQLStmnt.SQLCommandTypes.EXPRESSION))
            {
                    return IBMDB2DataType.ClassFactory(IBMDB2DataType.SQL_TYPE_SPECIAL_USER_DEFINED);
            }
            //for other cases just use the standard error handling..
            HandleOnErrorEvent(sender, arg);
            return null;
        }

        //Handles the the single/multiple return type analysis
        public override SortedList GetTheSQLStatementsResultSetDataTypes()
        {
            SortedList results = null;
            
            //check to see if the SQL text is dirty
            
            if(!(m_currentSQL.SQLTextDirty))
            {
                return m_SQLReturnedResultSetList; //already anayzed..
            }

            results = null;
            // Cleared before analysis, so a null result leaves an empty list rather than the
            // previous columns.
            m_SQLReturnedResultSetList.Clear();
            bool promoteToAll;

            results = m_currentSQL.AnalyzeTheResultSetDataType(OutPutTypeXML.Equals(VSSPManager.UDFOutPutType.SCALAR), 
                                                               m_dbParser, out promoteToAll);
            if(results == null)
                return m_SQLReturnedResultSetList;

            //ok Quite unlike the earlier AnalyzeResultSetMetadata..
            //I can pass the type among other items in the collection
            //directly to the Parameter creator.. not needed to do
            //intranal type mapping for UDF..
            for(int i=0; i<results.Count; i++)
            {
                // Each row holds the column name at index 0 and the type text at index 1.
                SortedList colDetails = (SortedList)results[i];
                VSSPParam someParam = CreateAParameter((string)colDetails[0], null);
                ((IBMDB2TypeWrapper)someParam).Type = (String)colDetails[1];

                // promoteToAll holds the analysis's status, false when the database gave no types
                // and the generic list came back; such a column may then take any type.
                if(!promoteToAll)
                {
                    someParam.IsDtypePromotableToAll = true;
                }

                //Though in this context it is just the position
                //It can be used in the toXML sections and the param
                //creator when it is initialized from the XML file to 
                //regenerate the objects.
                someParam.paramOrderPosition = i;

                //The SortedList will ensure the order is auto maintained..
                m_SQLReturnedResultSetList.Add(i, someParam);
            }
            return m_SQLReturnedResultSetList;
        }

        public override string GetAName()
        {
            string retStr = null;
            String baseName = DEFAULT_UDF_NAME ;
            if(AS400)
            {
                baseName = AS400_DEFAULT_UDF_SPEC_NAME ;
            }
            // Increment before use, so the first name is UDF1 (UDF_1 on AS400).
            m_udfNumber++;
            retStr = baseName + m_udfNumber;
            return retStr;
        }
        protected override void WriteOutManagerXMLMetaData(XmlTextWriter writer)
        {
            writer.WriteStartElement("UDF");
            writer.WriteElementString("FUNCSCHEMA", SchemaName);
            writer.WriteElementString("FUNCNAME", SPName);
            writer.WriteElementString("RESULT_COLS", NumColumns.ToString()); 
            writer.WriteElementString("COMMENT", Comment);
            writer.WriteElementString("SPECIFICNAME", SpecificName);
            
            //DEFINER
            writer.WriteElementString("DEFINER", "DB2ADMIN");
            writer.WriteElementString("ORIGIN", "DB2ADMIN");
            
            //Need  to get the data for TABLE | SCALAR..
            writer.WriteElementString("TYPE", OutPutTypeXML.ToString());
            
            //Need the order here for COL_TYPE_ELEMENT
            XMLizeTheReturnDataTypes(writer);

            writer.WriteElementString("FENCED", "");
            writer.WriteElementString("NULLCALL", "");
            //currently set to default (Reads SQL)
            writer.WriteElementString("CONTAINS_SQL", "R");
            writer.WriteElementString("LANGUAGE", "SQL" );
            writer.WriteElementString("PARM_STYLE", "");
            writer.WriteElementString("SOURCE", OutPutFileName);

            //Arguments...
            writer.WriteElementString("PARM_COUNT", XmlConvert.ToString(m_parameters.Count));

            writer.WriteElementString("HEADER_FRAG_FILE", HeaderFragFile);
            writer.WriteElementString("VAR_DEL_FRAG_FILE", VariableDeclFragFile);
            writer.WriteElementString("EXCEPTION_FRAG_FILE", ExceptionHandlerFile);
            writer.WriteElementString("PRE_RETURN_FRAG_FILE", PreReturnFragFile);
            writer.WriteElementString("SQL_DDL_SCRIPT_HEADER", DDLSCriptHeader); 
            writer.WriteElementString("SQL_DDL_SCRIPT_TRAILER", DDLSCriptTrailer); 

            //Besides filling in the readonly values to the code file..
            // Other DB Parameters that need to be in teh XML file follow
            // GenerateGrantPermissionStmnt and GenerateDropStmnt;
            writer.WriteElementString("GENERATE_GRANT", 
                                         XmlConvert.ToString(GenerateGrantPermissionStmnt));
            writer.WriteElementString("GENERATE_DROP", 
                                         XmlConvert.ToString(GenerateDropStmnt));
        }

        //This function reorgnizes the collection to have the right parameter order
        //for writting out the param list and the param declarations in the right order.
        public override SortedList ReorganizeTheColumnListBasedOnParamOrder()
        {
            SortedList sortedColsByOrder = new SortedList();
            IEnumerator idenum = UDFReturnedColumsList.Keys.GetEnumerator();
            
            while(idenum.MoveNext())
            {
                VSUDFParam entry;
                String pName = (String) idenum.Current;
                entry = (VSUDFParam)(UDFReturnedColumsList[pName]); 
                // Position 1 maps to key 0; two columns with the same position make SortedList.Add
                // throw.
                sortedColsByOrder.Add(entry.paramOrderPosition - 1, entry);
            }
                
            return sortedColsByOrder;
        }
        
        //Takes care of reorganizing the UDF columns based on the position

        private void XMLizeTheReturnDataTypes(XmlTextWriter writer)
        {
            writer.WriteStartElement("RETURN_DATATYPES");
            
            //Need to get the params back into the right order this could
            //be from a runtime of from the XML file..
            SortedList sortedByOrderParams = ReorganizeTheColumnListBasedOnParamOrder();

            //time to go through the column list ...
            VSUDFParam currentParam;
            for(int i=0; i<sortedByOrderParams.Count; i++)
            {
                currentParam = (VSUDFParam)(sortedByOrderParams[i]);
                currentParam.ToXML(writer);
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// The call order below fixes the script layout: separator, DDL header, optional drop,
        /// CREATE, RETURNS, specific name, comments, body, END, comment statement, grant, trailer.
        /// </summary>
        public override String GetCode(bool writeToTheFile)
        {
            // Prepares the ordered parameter and statement lists passed to Init below.
            preProcessData();

            VSUDFCodeGenManager codeGen = new VSUDFCodeGenManager();
            codeGen.ParameterInstanceFactory += new VSSPCodeGenManager.ParamClassFactory(CreateAParameter);

            codeGen.Init(SPName, SpecificName, SchemaName, m_parametersByOrder, m_SQLStatementsByOrder, 
                         Comment, ErrorsType, VariableDeclFragFile, ExceptionHandlerFile, 
                         HeaderFragFile, PreReturnFragFile, NumResultSets, OS390SetUpObject, DDLSCriptHeader, DDLSCriptTrailer); 

            //The separator
            codeGen.GenerateSeparatorStatement();
            //Header retlated to SQL DDL
            codeGen.GenerateSQLDDLHeader();

            //ordered before create proc command in wizard 
            if(GenerateDropStmnt)
            {
                codeGen.GenerateDropProcStatement();
            }

            //Create procudure statement: This puts in IN OUT etc.
            codeGen.GenerateProcHeader();
            //has to come after Params under normal conditions..
            codeGen.GenerateUDFReturnStatement(ReorganizeTheColumnListBasedOnParamOrder(), m_outPutType);

            //set the SpecifiName
            codeGen.GenerateTheSpecificNameSection();

            //Generate the Comment statement..
            codeGen.GenerateTheCommentSections();
            
            //Write out the begin section
            codeGen.GenerateTheBeginLabel();
            
            //Write out the declarations
            codeGen.GenerateTheVariableDecl();

            codeGen.GenerateTheProcBodyStatements();
 
            //generate the end label..
            codeGen.GenerateTheEndBeginLabel();

            //write the Comment for the SQL statement;
            codeGen.GenerateTheCommentStatement();

            // The grant is emitted only for z/OS or database version 8, and then only if
            // requested.
            if(OS390 || DBVersionNumber == 8)
            {
                if(GenerateGrantPermissionStmnt)
                {
                    codeGen.GenGrantPermissionStatement();
                }
            }
        
            //The separator & DDL SCript section
            codeGen.GenerateSQLDDLTrailer();
            //now write the code to the file.
            String genCode = codeGen.SPGeneratedCode;

            if(writeToTheFile)
            {
                return WriteToTheOutputFile(genCode);
            }
            return genCode;
        }

        protected override String FileIOErrorMessage
        {
            get {return CNLS.loadString("ERR_UDF_CODE_WRITE_FILE");}
        }

        /// <summary>
        /// z/OS and AS400 exclude each other; setting either also changes the default SQL statement
        /// for new entries.
        /// </summary>
        public override bool OS390
        {
            get {return m_os390;}
            set 
            {
                m_os390 = value;
                if(value)
                { 
                    m_as400 = false;
                    VSUDFSQLStmnt.SetTheDefaultUDFSQLStatement(DbPlatformName.OS390);
                }
            }
        }

        public override bool LUW
        {
            get {return m_luw;}
            set 
            {
                m_luw = value;
                if(value)
                { 
                    VSUDFSQLStmnt.SetTheDefaultUDFSQLStatement(DbPlatformName.LUW);
                }
            }
        }

        public override bool AS400
        {
            get {return m_as400;}
            set 
            {
                m_as400 = value;
                if(value)
                {
                    m_os390 = false;
                    VSUDFSQLStmnt.SetTheDefaultUDFSQLStatement(DbPlatformName.AS400);
                }
            }
        }
    }
}
