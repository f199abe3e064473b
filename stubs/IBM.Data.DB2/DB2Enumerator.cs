// Stand-in for IBM.Data.DB2.DB2Enumerator (DB2 ADO.NET provider): lists the databases the PostgreSQL server
// holds (templates left out), in upper case, as the catalogued database aliases a DB2 client shows.
// It signs on as DB2STUB_USER / DB2STUB_PASSWORD (db2inst1 / db2inst1 when unset).
using System;
using Npgsql;

namespace IBM.Data.DB2
{
   public static class DB2Enumerator
   {
      public sealed class DB2EnumResult
      {
         public string szDatabase;
         public DB2EnumResult pNext;
      }

      public sealed class DB2EnumResults
      {
         public DB2EnumResult pFirst;
      }

      public static DB2EnumResults Enumerate()
      {
         var results = new DB2EnumResults();
         string db2 = "database=postgres;user id=" + DB2Connection.Setting("DB2STUB_USER", "db2inst1") +
                      ";password=" + DB2Connection.Setting("DB2STUB_PASSWORD", "db2inst1");
         try {
            using (var connection = new NpgsqlConnection(DB2Connection.ToNpgsql(db2, 0))) {
               connection.Open();
               using (var command = new NpgsqlCommand(
                  "SELECT datname FROM pg_database WHERE NOT datistemplate AND datallowconn ORDER BY datname DESC",
                  connection))
               using (NpgsqlDataReader reader = command.ExecuteReader()) {
                  while (reader.Read())
                     results.pFirst = new DB2EnumResult { szDatabase = Db2Sql.ToDb2Name(reader.GetString(0)), pNext = results.pFirst };
               }
            }
         } catch (Exception e) {
            throw DB2Exception.From(e);
         }
         return results;
      }

      public static void CloseEnum(DB2EnumResults results)
      {
         if (results != null) results.pFirst = null;
      }
   }
}
