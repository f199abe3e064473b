// Stand-in for IBM.Data.DB2.DB2Command (DB2 ADO.NET provider): the statement is rewritten where PostgreSQL
// lacks a DB2 idiom (see Db2Sql) and handed on to Npgsql; a stored procedure runs as CALL with its
// OUT/INOUT values read back into the parameters.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Npgsql;

namespace IBM.Data.DB2
{
   public sealed class DB2Command : DbCommand
   {
      private readonly DB2ParameterCollection parameters = new DB2ParameterCollection();

      public DB2Command() { }

      public DB2Command(string commandText, DB2Connection connection)
      {
         CommandText = commandText;
         Connection = connection;
      }

      private string text;
      public override string CommandText { get => text ?? ""; set => text = value; }
      public override int CommandTimeout { get; set; } = 30;
      public override CommandType CommandType { get; set; } = CommandType.Text;
      public override bool DesignTimeVisible { get; set; } = true;
      public override UpdateRowSource UpdatedRowSource { get; set; } = UpdateRowSource.Both;
      public new DB2Connection Connection { get; set; }
      public new DB2Transaction Transaction { get; set; }
      public new DB2ParameterCollection Parameters => parameters;

      protected override DbConnection DbConnection {
         get { return Connection; }
         set { Connection = (DB2Connection)value; }
      }

      protected override DbTransaction DbTransaction {
         get { return Transaction; }
         set { Transaction = (DB2Transaction)value; }
      }

      protected override DbParameterCollection DbParameterCollection => parameters;

      protected override DbParameter CreateDbParameter() => new DB2Parameter();

      public override void Prepare() { }

      public override void Cancel() { }

      public override int ExecuteNonQuery()
      {
         using (DbDataReader reader = ExecuteDbDataReader(CommandBehavior.Default)) {
            while (reader.NextResult()) { }
            return reader.RecordsAffected;
         }
      }

      public override object ExecuteScalar()
      {
         using (DbDataReader reader = ExecuteDbDataReader(CommandBehavior.Default)) {
            return reader.Read() ? reader.GetValue(0) : null;
         }
      }

      protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
      {
         // As on DB2, a failing statement undoes its own work only, not the transaction it runs in.
         NpgsqlTransaction transaction = Transaction == null ? null : Transaction.Inner;
         bool saved = false;
         try {
            if (transaction != null) { transaction.Save("db2statement"); saved = true; }
            NpgsqlCommand command = Build(transaction);
            NpgsqlDataReader reader = command.ExecuteReader(behavior);
            bool callWithOutput = CommandType == CommandType.StoredProcedure && ReadOutput(reader);
            return new DB2DataReader(reader, callWithOutput);
         } catch (Exception e) when (!(e is DB2Exception)) {
            if (saved) transaction.Rollback("db2statement");
            throw DB2Exception.From(e);
         }
      }

      /// <summary>
      /// Makes the Npgsql command: a leading SET CURRENT SCHEMA/SQLID sets PostgreSQL's search path first on
      /// the connection (it lasts for the session, as on DB2); the `?` markers are bound to the parameters in
      /// order.
      /// </summary>
      private NpgsqlCommand Build(NpgsqlTransaction transaction)
      {
         NpgsqlConnection connection = Connection == null ? null : Connection.Inner;
         if (connection == null || connection.State != ConnectionState.Open)
            throw new InvalidOperationException("The connection is not open.");
         var command = new NpgsqlCommand { Connection = connection, CommandTimeout = CommandTimeout,
                                           Transaction = transaction };
         string sql;
         int markers;
         if (CommandType == CommandType.StoredProcedure) {
            sql = CallText();
            markers = parameters.Count;
         } else {
            string schema;
            sql = Db2Sql.Rewrite(CommandText, out schema, out markers);
            if (schema != null) {
               const string setPath = "SELECT FROM set_config('search_path', @schema, false)";
               var path = new NpgsqlParameter("schema", "\"" + Db2Sql.ToPgName(schema).Replace("\"", "\"\"") + "\", public");
               if (sql.Trim().Length == 0) {
                  sql = setPath;
                  command.Parameters.Add(path);
               } else {
                  using (var set = new NpgsqlCommand(setPath, connection, transaction)) {
                     set.Parameters.Add(path);
                     set.ExecuteNonQuery();
                  }
               }
            }
         }
         command.CommandText = sql;
         for (int i = 0; i < markers && i < parameters.Count; i++) {
            DB2Parameter p = parameters[i];
            if (CommandType == CommandType.StoredProcedure &&
                (p.Direction == ParameterDirection.Output || p.Direction == ParameterDirection.ReturnValue)) continue;
            var np = new NpgsqlParameter("p" + (i + 1), p.ToNpgsqlDbType()) { Value = p.Value ?? DBNull.Value };
            command.Parameters.Add(np);
         }
         return command;
      }

      /// <summary>
      /// CALL name(@p1, ...): an OUT argument is passed as NULL, as PostgreSQL asks; a procedure there
      /// has no return value, so a ReturnValue parameter is left as it is. A library!entry name calls
      /// routine entry of schema library.
      /// </summary>
      private string CallText()
      {
         var args = new List<string>();
         for (int i = 0; i < parameters.Count; i++) {
            ParameterDirection direction = parameters[i].Direction;
            if (direction != ParameterDirection.ReturnValue)
               args.Add(direction == ParameterDirection.Output ? "NULL" : "@p" + (i + 1));
         }
         return "CALL " + Db2Sql.Rewrite(CommandText.Replace('!', '.'), out _, out _) + "(" + string.Join(", ", args) + ")";
      }

      /// <summary>The row a CALL returns holds the OUT and INOUT values in argument order.</summary>
      private bool ReadOutput(NpgsqlDataReader reader)
      {
         if (reader.FieldCount == 0 || !reader.Read()) return false;
         int column = 0;
         foreach (DB2Parameter p in parameters) {
            if ((p.Direction == ParameterDirection.Output || p.Direction == ParameterDirection.InputOutput)
                && column < reader.FieldCount)
               p.Value = reader.GetValue(column++);
         }
         return true;
      }
   }
}
