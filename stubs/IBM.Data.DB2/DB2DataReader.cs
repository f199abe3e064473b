// Part of the stand-in for the DB2 ADO.NET provider (IBM.Data.DB2): wraps Npgsql's reader so that result
// column names read as DB2 gives them (unquoted names in upper case) and server errors become DB2Exceptions.
using System;
using System.Collections;
using System.Data;
using System.Data.Common;
using Npgsql;

namespace IBM.Data.DB2
{
   internal sealed class DB2DataReader : DbDataReader
   {
      private readonly NpgsqlDataReader inner;
      private bool done;

      /// <summary>skipFirst: the first result (a CALL's output row) went into the parameters.</summary>
      internal DB2DataReader(NpgsqlDataReader inner, bool skipFirst)
      {
         this.inner = inner;
         if (skipFirst) done = !Guard(inner.NextResult);
      }

      private static T Guard<T>(Func<T> call)
      {
         try {
            return call();
         } catch (Exception e) when (!(e is DB2Exception)) {
            throw DB2Exception.From(e);
         }
      }

      public override bool Read() => !done && Guard(inner.Read);
      public override bool NextResult()
      {
         if (!done) done = !Guard(inner.NextResult);
         return !done;
      }
      public override int FieldCount => done ? 0 : inner.FieldCount;
      public override bool HasRows => !done && inner.HasRows;
      public override int Depth => 0;
      public override bool IsClosed => inner.IsClosed;
      public override int RecordsAffected => inner.RecordsAffected;
      public override void Close() { inner.Close(); }
      public override object this[int ordinal] => GetValue(ordinal);
      public override object this[string name] => GetValue(GetOrdinal(name));
      /// <summary>
      /// Names with no upper-case letter are reported in upper case. So a column that DB2 would
      /// report in lower case because it was created quoted, such as "abc", reads as ABC here,
      /// whereas DB2 keeps the case of a quoted name.
      /// </summary>
      public override string GetName(int ordinal) => Db2Sql.ToDb2Name(inner.GetName(ordinal));
      public override int GetOrdinal(string name)
      {
         for (int i = 0; i < FieldCount; i++)
            if (GetName(i) == name) return i;
         return inner.GetOrdinal(name);
      }
      /// <summary>DB2's name of a column's type, as sysibm.db2typename in catalog.sql gives it.</summary>
      public override string GetDataTypeName(int ordinal)
      {
         string pg = inner.GetPostgresType(ordinal).InternalName;
         switch (pg) {
            case "int2": return "SMALLINT"; case "int4": return "INTEGER"; case "int8": return "BIGINT";
            case "float4": return "REAL"; case "float8": return "DOUBLE"; case "numeric": return "DECIMAL";
            case "bpchar": return "CHARACTER"; case "varchar": return "VARCHAR"; case "text": return "CLOB";
            case "bytea": return "BLOB"; case "date": return "DATE"; case "time": return "TIME";
            case "timestamp": case "timestamptz": return "TIMESTAMP"; case "bool": return "BOOLEAN";
            default: return Db2Sql.ToDb2Name(pg);
         }
      }
      public override Type GetFieldType(int ordinal) => inner.GetFieldType(ordinal);
      public override object GetValue(int ordinal) => inner.GetValue(ordinal);
      public override int GetValues(object[] values) => inner.GetValues(values);
      public override bool IsDBNull(int ordinal) => inner.IsDBNull(ordinal);
      public override bool GetBoolean(int ordinal) => inner.GetBoolean(ordinal);
      public override byte GetByte(int ordinal) => inner.GetByte(ordinal);
      public override long GetBytes(int ordinal, long offset, byte[] buffer, int index, int length) => inner.GetBytes(ordinal, offset, buffer, index, length);
      public override char GetChar(int ordinal) => inner.GetChar(ordinal);
      public override long GetChars(int ordinal, long offset, char[] buffer, int index, int length) => inner.GetChars(ordinal, offset, buffer, index, length);
      public override DateTime GetDateTime(int ordinal) => inner.GetDateTime(ordinal);
      public override decimal GetDecimal(int ordinal) => inner.GetDecimal(ordinal);
      public override double GetDouble(int ordinal) => inner.GetDouble(ordinal);
      public override float GetFloat(int ordinal) => inner.GetFloat(ordinal);
      public override Guid GetGuid(int ordinal) => inner.GetGuid(ordinal);
      public override short GetInt16(int ordinal) => inner.GetInt16(ordinal);
      public override int GetInt32(int ordinal) => inner.GetInt32(ordinal);
      public override long GetInt64(int ordinal) => inner.GetInt64(ordinal);
      public override string GetString(int ordinal) => inner.GetString(ordinal);
      public override IEnumerator GetEnumerator() => new DbEnumerator(this);

      /// <summary>
      /// Names in the schema table read as DB2 gives them, for DB2CommandBuilder; DB2 names no catalog
      /// (database) in a table's name.
      /// </summary>
      public override DataTable GetSchemaTable()
      {
         DataTable table = inner.GetSchemaTable();
         if (table == null) return null;
         foreach (DataRow row in table.Rows) {
            if (table.Columns.Contains("BaseCatalogName")) row["BaseCatalogName"] = DBNull.Value;
            foreach (string column in new[] { "ColumnName", "BaseColumnName", "BaseTableName", "BaseSchemaName" })
               if (table.Columns.Contains(column) && row[column] is string name)
                  row[column] = Db2Sql.ToDb2Name(name);
         }
         return table;
      }

      protected override void Dispose(bool disposing)
      {
         if (disposing) inner.Dispose();
         base.Dispose(disposing);
      }
   }
}
