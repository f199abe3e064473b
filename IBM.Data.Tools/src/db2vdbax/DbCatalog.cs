/*
 * Abstract base class that stores a caller-supplied OLE DB connection in a private field set
 * through setAdoConnection.
 */
using System.Data.Common;
using System.Data.OleDb;
using IBM.Data.Tools.db2vutlx;

namespace IBM.Data.Tools.db2vdbax 
{
  public abstract class DbCatalog 
  {
    private OleDbConnection adoConn = null;

    //------------------------------
    public void setAdoConnection (OleDbConnection usrAdoConn) 
    {
      this.adoConn = usrAdoConn;
    }
  }
}
