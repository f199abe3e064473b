// Stand-in for IBM.Data.DB2.DB2DataAdapter and DB2CommandBuilder (DB2 ADO.NET provider): filling goes through
// DB2Command; the builder derives INSERT/UPDATE/DELETE from the server's description of the SELECT.
using System.Data;
using System.Data.Common;

namespace IBM.Data.DB2
{
   // the add-in's designer gives an adapter on a designed form its verbs (configure, generate data set)
   [System.ComponentModel.Designer("IBM.Data.Tools.db2vcmui.gui.DB2DataAdapterDesigner, IBM.Data.Tools.db2vcmui")]
   public sealed class DB2DataAdapter : DbDataAdapter
   {
      public new DB2Command SelectCommand { get => (DB2Command)base.SelectCommand; set => base.SelectCommand = value; }
      public new DB2Command InsertCommand { get => (DB2Command)base.InsertCommand; set => base.InsertCommand = value; }
      public new DB2Command UpdateCommand { get => (DB2Command)base.UpdateCommand; set => base.UpdateCommand = value; }
      public new DB2Command DeleteCommand { get => (DB2Command)base.DeleteCommand; set => base.DeleteCommand = value; }
   }

   public sealed class DB2CommandBuilder : DbCommandBuilder
   {
      public DB2CommandBuilder(DB2DataAdapter adapter)
      {
         QuotePrefix = "\"";
         QuoteSuffix = "\"";
         DataAdapter = adapter;
      }

      public new DB2Command GetInsertCommand() => (DB2Command)base.GetInsertCommand();
      public new DB2Command GetUpdateCommand() => (DB2Command)base.GetUpdateCommand();
      public new DB2Command GetDeleteCommand() => (DB2Command)base.GetDeleteCommand();

      protected override void ApplyParameterInfo(DbParameter parameter, DataRow row, StatementType statementType, bool whereClause)
      {
         ((DB2Parameter)parameter).DB2Type = Db2Sql.TypeOf((System.Type)row[SchemaTableColumn.DataType]);
      }

      protected override string GetParameterName(int parameterOrdinal) => "p" + parameterOrdinal;
      protected override string GetParameterName(string parameterName) => parameterName;
      protected override string GetParameterPlaceholder(int parameterOrdinal) => "?";

      /// <summary>Update is not driven through the builder's row events here.</summary>
      protected override void SetRowUpdatingHandler(DbDataAdapter adapter) { }
   }
}
