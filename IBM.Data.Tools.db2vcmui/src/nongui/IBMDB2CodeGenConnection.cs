using System;
using System.Xml;
using System.ComponentModel.Design;
using System.Windows.Forms;
using IBM.Data.DB2;
using IBM.Data.Tools.db2vcmui.eventargs;
using IBM.Data.Tools.db2vcmui.nongui.utilities;

namespace IBM.Data.Tools.db2vcmui.nongui
{
    /// <summary>
    /// This class is used to do the Code Generation for objects depicting a Connection
    /// i.e, when a user decides to generate code for "Table1 Connection"
    /// it will then generate a DB2 compatible connection using the ConnectionString attributes
    /// contained in the ObjectDescription
    /// </summary>
    public class IBMDB2CodeGenConnection	: IBMDB2CodeGenCore	
    {		
        public IBMDB2CodeGenConnection()
            : base()
        {
            CodeGenClassType = IBMDB2CodeGenCore.CodeGenType.CONNECTION;
        }
        
        /// <summary>
        /// Extends the base class to do the specific task of "ADDING" a connection object
        /// to the component tray of the ide.
        /// Overridden from the base class
        /// </summary>
        public override void TakeCareOfTheComponentTray(IBMVSCodeBridge vsCodeBridge)
        {
            // In code mode the connection is written as source instead, so nothing is added to the
            // tray.
            if (LiveObjectCreation != true)
            {
                return;
            }
            this.AddTheConnectionToTheComponentTray(vsCodeBridge);
        }

        private string m_connString;
        private string m_dbConnName;	
        
        /// <summary>
        /// Empty handler.
        /// </summary>
        private void dbConnectionDisposer(object sender, EventArgs args)
        {}
        
        public override string DBConnectionName
        {
            get
            {
                return m_dbConnName;
            }
            set
            {
                if (value == null)
                {
                    // Null means fall back to the DBCONNNAME attribute of the DATACONN node
                    // in the current description. That description must be set before this runs.
                    value = Utilities.GetXmlAttribute(this.ObjectDescription, "DATACONN", 
                        "DBCONNNAME");
                }
                m_dbConnName = value;
            }
        }
        /// <summary>
        /// Overriden from the base class
        /// </summary>
        public override string DefaultFixedName
        {
            get
            {
                return DB2_DEFAULT_CONNECTION_NAME;
            }
        }

        /// <summary>
        /// The Connection string to be used for generating and identifying the current DB2Connection
        /// </summary>
        public override string ConnectionString
        {
            get
            {
                return m_connString;
            }
            set
            {
                if (value == null)
                {
                    // Null reads CONNECTIONSTRING from the description. Because this setter also
                    // resets DBConnectionName, both values come from the same node.
                    value = Utilities.GetXmlAttribute(this.ObjectDescription, "DATACONN", 
                        "CONNECTIONSTRING");
                }
                m_connString = value;
                // Setting ConnectionString always resets the name, so assign the name after the
                // connection string, or it will be overwritten.
                DBConnectionName = null; // reset so we can reinit it to a valid name
            }
        }

        public override bool ReGenerateCode(IBMVSCodeBridge vsCodeBridge, XmlNode objDesc)
        {
            if (this.LiveObjectCreation)
            {
                return true;
            }
            
            // A declaration that already exists under this name stops the code from being emitted
            // twice. When the bridge does not insert code, nothing is generated either.
            if ((vsCodeBridge.DoInsertCode != true) || 
                vsCodeBridge.ContainsVariableDecl(Name))
            {
                return false; // we are done - dont autogen stuff
            }		
            
            vsCodeBridge.CodeWriteOut = this.CodeWriteOut;
            vsCodeBridge.Initialize();
            this.ObjectDescription = objDesc;
            vsCodeBridge.SetTheVarDeclStartingPoint(null);
            // Connection statements go at the start of the method so that later statements using
            // the connection come after it is created.
            vsCodeBridge.StatementsInsertionPoint = IBMVSCodeBridge.IBMVStmntsInsertionPoint.AT_THE_BEGINNING;
            // Reloads the connection string, and with it the name, from the description passed in.
            this.ConnectionString = null;
            _doGenerateCode(vsCodeBridge, objDesc);
            return true;
        }

        public override string NodeBlockCodeGen
        {
            get
            {
                return IBMDB2CodeGenCore.CONNECTIONS_BLOCK;
            }
        }

        public override void DoGenerateCode(IBMVSCodeBridge vsCodeBridge, XmlNode objDesc)
        {
            this.Initialize(vsCodeBridge, objDesc);
            this._doGenerateCode(vsCodeBridge, objDesc);
            this.WriteEndElement();
        }

        private void _doGenerateCode(IBMVSCodeBridge vsCodeBridge, XmlNode objDesc)
        {
            if (!this.LiveObjectCreation)
            {
                vsCodeBridge.CodeXmlWriter = this.CodeXmlWriter;
                // Each connection gets its own element, which the WriteEndElement after
                // CodeGenerator closes. The outer block element is closed in DoGenerateCode.
                WriteStartElement(TopLevelNodeName);
                
                // Create the variable..
                string[] msgArgs = { this.Name, this.DBConnectionName };
                string varDesc = CNLS.loadString("CODEGEN_CONN_VAR_DECL", msgArgs);
                vsCodeBridge.AddVariableDeclStmnt(Name,"IBM.Data.DB2.DB2Connection",
                    varDesc,EnvDTE.vsCMAccess.vsCMAccessPrivate.ToString());
                
                vsCodeBridge.AddInitializerStatement(vsCodeBridge.LocalVarPrefix + this.Name, "IBM.Data.DB2.DB2Connection",
                    this.Name);
                
                //	set the connection string

                string[] msgArgs1 = { this.ConnectionString};

                // The connection string is passed both as the value and as an expression
                // assignment for the setter statement.
                string[] additionalInformation = {this.ConnectionString, IBMVSCodeBridge.IBMVSAssignType.EXPRESSION.ToString()};
                String tmpMsg = CNLS.loadString("GENCODE_SETTING_CONN_STRING", msgArgs1);
                vsCodeBridge.AddSetterStatement(vsCodeBridge.LocalVarPrefix + Name, "ConnectionString",
                    tmpMsg, additionalInformation, IBMVSCodeBridge.IBMVSAssignType.EXPRESSION.ToString() );
                
                vsCodeBridge.CodeGenerator();
                this.WriteEndElement();
            }

            // Runs in both modes; it only acts when live creation is on.
            this.TakeCareOfTheComponentTray(vsCodeBridge);
        }

        public override string TopLevelNodeName
        {
            get
            {
                return IBMDB2CodeGenCore.CONNECTION_TOP_LEVEL_NODE_NAME;
            }
        }
    }
}
