// Stand-in for IBM.Data.DB2.DB2Exception, DB2Error and DB2ErrorCollection (DB2 ADO.NET provider): they carry
// what the PostgreSQL server (through Npgsql) reported: message, SQLSTATE and a native code.
using System;
using System.Collections.Generic;
using System.Data.Common;
using Npgsql;

namespace IBM.Data.DB2
{
   public sealed class DB2Exception : DbException
   {
      public DB2ErrorCollection Errors { get; }

      private DB2Exception(string message, Exception inner, DB2ErrorCollection errors) : base(message, inner)
      {
         Errors = errors;
      }

      /// <summary>
      /// Wraps what Npgsql threw. PostgreSQL has no numeric error code beside the SQLSTATE, so a server
      /// error has native code -1 (DB2's errors are negative); an error without a server answer has 0 and
      /// SQLSTATE 08001 when no connection could be made.
      /// </summary>
      internal static DB2Exception From(Exception e)
      {
         var errors = new DB2ErrorCollection();
         if (e is PostgresException pg) {
            errors.Add(new DB2Error(pg.MessageText, pg.SqlState, -1));
         } else {
            errors.Add(new DB2Error(e.Message, e is NpgsqlException ? "08001" : "HY000", 0));
         }
         return new DB2Exception(errors[0].Message, e, errors);
      }
   }

   public sealed class DB2Error
   {
      internal DB2Error(string message, string sqlState, int nativeError)
      {
         Message = message;
         SQLState = sqlState;
         NativeError = nativeError;
      }

      public string Message { get; }
      public string SQLState { get; }
      public int NativeError { get; }
      public string Source => "IBM.Data.DB2";
   }

   public sealed class DB2ErrorCollection
   {
      private readonly List<DB2Error> errors = new List<DB2Error>();
      internal void Add(DB2Error error) { errors.Add(error); }
      public int Count => errors.Count;
      public DB2Error this[int index] => errors[index];
   }
}
