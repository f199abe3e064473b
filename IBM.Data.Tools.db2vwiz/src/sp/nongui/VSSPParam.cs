/*
 * Defines a stored-procedure parameter that extends IBMDB2Param with a data-type promotion flag
 * and draws default names from one counter shared by every instance. Resetting that counter before
 * procedures are built makes numbering restart at 1.
 */
namespace IBM.Data.Tools.db2vwiz.sp.nongui 
{
    using System;
    using System.Xml;
    using IBM.Data.Tools.db2vwiz;
    using IBM.Data.DB2;
    using IBM.Data.Tools.db2vcmui.nongui;
    using System.Runtime.InteropServices;

    /// <summary>
	/// Parameter of a generated stored procedure.
	/// </summary>
    [Guid("F72A01A3-C95A-40d2-86C2-22AECE56F4F4")]
    public class VSSPParam : IBMDB2Param
	{
        private bool m_promoteDtypeToAll;
        #region Static Data

        /// <summary>
        /// Shared by all instances, this holds the suffix that the next GetAParamName call will
        /// use.
        /// </summary>
        static int m_ID = 1;
        #endregion

        #region Public constructors

        /// <summary>
        /// Must be called before the storedprocedures are created.
        /// </summary>
        public static void InitializeNameIDNumber()
        {
            m_ID = 1;    
        }
        /// <summary>
        ///  input/output
        /// </summary>
        public VSSPParam() : base()
        {
            internalInitialization();
        }

        /// <summary>
        /// Default Constructor that gives name
        /// </summary>
        /// <param name="name"></param>
        public VSSPParam(string name) : base(name)
        {
            internalInitialization();
        }

        public VSSPParam(string name, string origin) : base(name, origin)
        {
            internalInitialization();
        }

        public VSSPParam (XmlNode node) : base (node)
        {
            internalInitialization();
        }

        /// <summary>
        /// Every constructor calls this after its base constructor has run, so the flag is false
        /// once construction finishes.
        /// </summary>
        private void internalInitialization()
        {
            IsDtypePromotableToAll = false;
        }
        #endregion

        #region Public Properties 



        public bool IsDtypePromotableToAll
        {
            get { return m_promoteDtypeToAll; }
            set { m_promoteDtypeToAll = value; }
        }

        #endregion

        #region Public methods   

        /// <summary>
        /// If DefaultParameterName were "P" and the counter were 3, this would return "P3" and
        /// leave the counter at 4, so later names differ until the counter is reset.
        /// </summary>
        public override string GetAParamName()
        {

            string sParamName = DefaultParameterName + m_ID.ToString();
            m_ID = m_ID + 1;

            return sParamName;
            
        }
        #endregion
    }
}
