// Stand-in for IBM.Data.DB2.DB2Connection (DB2 ADO.NET provider): a DB2 connection string is mapped onto
// Npgsql's and the connection goes to a local PostgreSQL server that plays the DB2 server.
using System;
using System.Data;
using System.Data.Common;
using Npgsql;

namespace IBM.Data.DB2
{
   public sealed class DB2Connection : DbConnection
   {
      internal NpgsqlConnection Inner;

      // the add-in's connection editor edits the string from the Properties window's "..." button
      [System.ComponentModel.Editor("IBM.Data.Tools.db2vcmui.gui.DB2ConnPropEditor, IBM.Data.Tools.db2vcmui", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
      public override string ConnectionString { get; set; }

      /// <summary>Seconds to wait for the server; settable, unlike IDbConnection's.</summary>
      public new int ConnectionTimeout { get; set; } = 15;

      public override string Database => Inner == null ? null : Inner.Database;
      public override string DataSource => Inner == null ? null : Inner.DataSource;
      public override string ServerVersion => Inner == null ? null : Inner.ServerVersion;
      public override ConnectionState State => Inner == null ? ConnectionState.Closed : Inner.State;

      /// <summary>
      /// database, user id (user Id, user), password and persist security info come from the DB2
      /// string; database and user name are folded to lower case, as PostgreSQL keeps them. Host and port
      /// come from the settings DB2STUB_HOST and DB2STUB_PORT (localhost and 5432 when unset).
      /// </summary>
      internal static string ToNpgsql(string db2, int timeout)
      {
         var src = new DbConnectionStringBuilder { ConnectionString = db2 ?? "" };
         var dst = new NpgsqlConnectionStringBuilder {
            Host = Setting("DB2STUB_HOST", "localhost"),
            Port = int.Parse(Setting("DB2STUB_PORT", "5432")),
         };
         foreach (string key in src.Keys) {
            string value = Convert.ToString(src[key]);
            switch (key.Replace(" ", "").ToLowerInvariant()) {
               case "database": dst.Database = value.ToLowerInvariant(); break;
               case "userid": case "user": dst.Username = value.ToLowerInvariant(); break;
               case "password": dst.Password = value; break;
               case "persistsecurityinfo": dst.PersistSecurityInfo = bool.Parse(value); break;
            }
         }
         if (timeout > 0) dst.Timeout = timeout;
         return dst.ConnectionString;
      }

      internal static string Setting(string name, string fallback)
      {
         string value = Environment.GetEnvironmentVariable(name);
         return string.IsNullOrEmpty(value) ? fallback : value;
      }

      public override void Open()
      {
         if (State == ConnectionState.Open) return;
         try {
            if (Inner != null) Inner.Dispose();
            Inner = new NpgsqlConnection(ToNpgsql(ConnectionString, ConnectionTimeout));
            Inner.Open();
         } catch (Exception e) when (!(e is DB2Exception)) {
            throw DB2Exception.From(e);
         }
      }

      public override void Close() { if (Inner != null) Inner.Close(); }

      public override void ChangeDatabase(string databaseName) { Inner.ChangeDatabase(databaseName.ToLowerInvariant()); }

      public new DB2Transaction BeginTransaction() => (DB2Transaction)BeginDbTransaction(IsolationLevel.Unspecified);

      protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
      {
         try {
            return new DB2Transaction(this, Inner.BeginTransaction(isolationLevel));
         } catch (Exception e) when (!(e is DB2Exception)) {
            throw DB2Exception.From(e);
         }
      }

      protected override DbCommand CreateDbCommand() => new DB2Command { Connection = this };

      protected override void Dispose(bool disposing)
      {
         if (disposing && Inner != null) { Inner.Dispose(); Inner = null; }
         base.Dispose(disposing);
      }
   }

   /// <summary>Stand-in for IBM.Data.DB2.DB2Transaction: a PostgreSQL transaction.</summary>
   public sealed class DB2Transaction : DbTransaction
   {
      private readonly DB2Connection connection;
      internal readonly NpgsqlTransaction Inner;

      internal DB2Transaction(DB2Connection connection, NpgsqlTransaction inner)
      {
         this.connection = connection;
         Inner = inner;
      }

      protected override DbConnection DbConnection => connection;
      public override IsolationLevel IsolationLevel => Inner.IsolationLevel;
      public override void Commit() { Inner.Commit(); }
      public override void Rollback() { Inner.Rollback(); }
   }
}
