// Stand-in for IBM.Data.DB2.DB2Parameter, DB2ParameterCollection and DB2Type (DB2 ADO.NET provider):
// parameters are bound to the `?` markers of a statement, or to a procedure's arguments, in order.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using NpgsqlTypes;

namespace IBM.Data.DB2
{
   /// <summary>The DB2 data types; member names are read back as SQL type names.</summary>
   public enum DB2Type
   {
      /// <summary>
      /// The provider's own DB2Type has members that this enum lacks, Xml among them, and its own
      /// numeric values. Here the members are numbered from 0 in this order, and DB2Parameter
      /// indexes its Types table by (int)DB2Type. A member that is added or moved therefore needs
      /// its row in Types at the same position.
      /// </summary>
      SmallInt, Integer, BigInt, Real, Double, Float, Decimal, Numeric, Date, Time, Timestamp,
      Char, VarChar, LongVarChar, Binary, VarBinary, LongVarBinary, Graphic, VarGraphic, LongVarGraphic,
      Clob, Blob, DbClob
   }

   public sealed class DB2Parameter : DbParameter
   {
      public DB2Parameter() { }

      public DB2Parameter(string parameterName, DB2Type db2Type) : this(parameterName, db2Type, 0) { }

      public DB2Parameter(string parameterName, DB2Type db2Type, int size)
      {
         ParameterName = parameterName;
         DB2Type = db2Type;
         Size = size;
      }

      public DB2Parameter(string parameterName, DB2Type db2Type, int size, ParameterDirection direction, bool isNullable,
                          byte precision, byte scale, string sourceColumn, DataRowVersion sourceVersion, object value)
         : this(parameterName, db2Type, size)
      {
         Direction = direction;
         IsNullable = isNullable;
         Precision = precision;
         Scale = scale;
         SourceColumn = sourceColumn;
         SourceVersion = sourceVersion;
         Value = value;
      }

      public DB2Type DB2Type { get; set; } = DB2Type.VarChar;

      public override DbType DbType {
         get { return Types[(int)DB2Type].Db; }
         set { DB2Type = FromDbType(value); }
      }

      public override ParameterDirection Direction { get; set; } = ParameterDirection.Input;
      public override bool IsNullable { get; set; }
      public override string ParameterName { get; set; } = "";
      public override byte Precision { get; set; }
      public override byte Scale { get; set; }
      public override int Size { get; set; }
      public override string SourceColumn { get; set; } = "";
      public override bool SourceColumnNullMapping { get; set; }
      public override DataRowVersion SourceVersion { get; set; } = DataRowVersion.Current;

      public override object Value { get; set; }

      public override void ResetDbType() { DB2Type = DB2Type.VarChar; }

      public override string ToString() => ParameterName;

      // Each DB2 type, in the enum's order, with the PostgreSQL type it is sent as and its DbType.
      private static readonly (DB2Type Db2, NpgsqlDbType Pg, DbType Db)[] Types = {
         (DB2Type.SmallInt, NpgsqlDbType.Smallint, DbType.Int16), (DB2Type.Integer, NpgsqlDbType.Integer, DbType.Int32),
         (DB2Type.BigInt, NpgsqlDbType.Bigint, DbType.Int64), (DB2Type.Real, NpgsqlDbType.Real, DbType.Single),
         (DB2Type.Double, NpgsqlDbType.Double, DbType.Double), (DB2Type.Float, NpgsqlDbType.Double, DbType.Double),
         (DB2Type.Decimal, NpgsqlDbType.Numeric, DbType.Decimal), (DB2Type.Numeric, NpgsqlDbType.Numeric, DbType.Decimal),
         (DB2Type.Date, NpgsqlDbType.Date, DbType.Date), (DB2Type.Time, NpgsqlDbType.Time, DbType.Time),
         (DB2Type.Timestamp, NpgsqlDbType.Timestamp, DbType.DateTime), (DB2Type.Char, NpgsqlDbType.Char, DbType.StringFixedLength),
         (DB2Type.VarChar, NpgsqlDbType.Varchar, DbType.String), (DB2Type.LongVarChar, NpgsqlDbType.Text, DbType.String),
         (DB2Type.Binary, NpgsqlDbType.Bytea, DbType.Binary), (DB2Type.VarBinary, NpgsqlDbType.Bytea, DbType.Binary),
         (DB2Type.LongVarBinary, NpgsqlDbType.Bytea, DbType.Binary), (DB2Type.Graphic, NpgsqlDbType.Char, DbType.StringFixedLength),
         (DB2Type.VarGraphic, NpgsqlDbType.Varchar, DbType.String), (DB2Type.LongVarGraphic, NpgsqlDbType.Text, DbType.String),
         (DB2Type.Clob, NpgsqlDbType.Text, DbType.String), (DB2Type.Blob, NpgsqlDbType.Bytea, DbType.Binary),
         (DB2Type.DbClob, NpgsqlDbType.Text, DbType.String),
      };

      internal NpgsqlDbType ToNpgsqlDbType() => Types[(int)DB2Type].Pg;

      /// <summary>The first DB2 type of that DbType; VarChar for one with none.</summary>
      private static DB2Type FromDbType(DbType t)
      {
         int i = Array.FindIndex(Types, row => row.Db == t);
         return i < 0 ? DB2Type.VarChar : Types[i].Db2;
      }
   }

   public sealed class DB2ParameterCollection : DbParameterCollection
   {
      private readonly List<DB2Parameter> items = new List<DB2Parameter>();

      public new DB2Parameter this[int index] => items[index];

      public override int Count => items.Count;
      public override object SyncRoot => ((ICollection)items).SyncRoot;
      public override int Add(object value) { items.Add((DB2Parameter)value); return items.Count - 1; }
      public override void AddRange(Array values) { foreach (DB2Parameter p in values) items.Add(p); }
      public override void Clear() { items.Clear(); }
      public override bool Contains(object value) => items.Contains(value as DB2Parameter);
      public override bool Contains(string value) => IndexOf(value) >= 0;
      public override void CopyTo(Array array, int index) { ((ICollection)items).CopyTo(array, index); }
      public override IEnumerator GetEnumerator() => items.GetEnumerator();
      public override int IndexOf(object value) => items.IndexOf(value as DB2Parameter);
      public override int IndexOf(string parameterName) => items.FindIndex(p => p.ParameterName == parameterName);
      public override void Insert(int index, object value) { items.Insert(index, (DB2Parameter)value); }
      public override void Remove(object value) { items.Remove(value as DB2Parameter); }
      public override void RemoveAt(int index) { items.RemoveAt(index); }
      public override void RemoveAt(string parameterName) { items.RemoveAt(IndexOf(parameterName)); }
      protected override DbParameter GetParameter(int index) => items[index];
      protected override DbParameter GetParameter(string parameterName) => items[IndexOf(parameterName)];
      protected override void SetParameter(int index, DbParameter value) { items[index] = (DB2Parameter)value; }
      protected override void SetParameter(string parameterName, DbParameter value) { items[IndexOf(parameterName)] = (DB2Parameter)value; }
   }
}
