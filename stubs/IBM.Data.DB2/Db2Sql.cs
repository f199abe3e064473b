// Part of the stand-in for the DB2 ADO.NET provider (IBM.Data.DB2): rewrites the DB2 idioms that PostgreSQL
// lacks before a statement is handed on, and maps names between the two servers' cases.
using System;
using System.Text;
using System.Text.RegularExpressions;

namespace IBM.Data.DB2
{
   internal static class Db2Sql
   {
      /// <summary>
      /// DB2 folds unquoted names to upper case, PostgreSQL to lower case: a name with no lower-case letter
      /// stands for PostgreSQL's lower-case one, any other keeps its case (the catalog views do the reverse).
      /// </summary>
      internal static string ToPgName(string db2Name) =>
         db2Name == db2Name.ToUpperInvariant() ? db2Name.ToLowerInvariant() : db2Name;

      internal static string ToDb2Name(string pgName) =>
         pgName == pgName.ToLowerInvariant() ? pgName.ToUpperInvariant() : pgName;

      private static readonly Regex SetSchema = new Regex(
         @"^\s*set\s+current\s+(?:schema|sqlid)\s+'((?:[^']|'')*)'\s*;",
         RegexOptions.IgnoreCase);

      // A DB2 cast written as a function of a literal, e.g. INTEGER(5) or VARCHAR('x'), becomes CAST(.. AS ..).
      // DECIMAL(5) and the like are casts only where an expression starts; elsewhere they name a type.
      private static readonly Regex FunctionCast = new Regex(
         @"\b(?<t>SMALLINT|INTEGER|INT|BIGINT|REAL|DOUBLE)\s*\(\s*(?<v>[-+]?\d*\.?\d+(?:E[-+]?\d+)?)\s*\)" +
         @"|(?<=(?:[(,=<>+*/-]|\bvalues|\bselect)\s*)\b(?<t>DECIMAL|DEC|NUMERIC|FLOAT)\s*\(\s*(?<v>[-+]?\d*\.?\d+(?:E[-+]?\d+)?)\s*\)" +
         @"|\b(?<t>CHARACTER|CHAR|VARCHAR|GRAPHIC|VARGRAPHIC|CLOB|DBCLOB|BLOB|DATE|TIME|TIMESTAMP|SMALLINT|INTEGER|INT|BIGINT|REAL|DOUBLE|DECIMAL|DEC|NUMERIC|FLOAT)\s*\(\s*(?<v>'(?:[^']|'')*')\s*\)",
         RegexOptions.IgnoreCase);

      private static string CastType(string db2Type)
      {
         switch (db2Type.ToUpperInvariant()) {
            case "CHARACTER": case "CHAR": case "GRAPHIC": return "bpchar";
            case "VARGRAPHIC": return "varchar";
            case "CLOB": case "DBCLOB": return "text";
            case "BLOB": return "bytea";
            default: return db2Type;
         }
      }

      private static readonly (Regex, string)[] Idioms = {
         (new Regex(@"\boptimize\s+for\s+\d+\s+rows?\b", RegexOptions.IgnoreCase), ""),
         (new Regex(@"\b(?:var)?char(?:acter)?\s*(?:\(\s*\d+\s*\))?\s+for\s+bit\s+data\b", RegexOptions.IgnoreCase), "bytea"),
         (new Regex(@"\blong\s+varchar\b", RegexOptions.IgnoreCase), "text"),
         (new Regex(@"\b(?:db)?clob\b(?:\s*\(\s*\d+\s*[KMG]?\s*\))?", RegexOptions.IgnoreCase), "text"),
         (new Regex(@"\bblob\b(?:\s*\(\s*\d+\s*[KMG]?\s*\))?", RegexOptions.IgnoreCase), "bytea"),
         (new Regex(@"\bvargraphic\b", RegexOptions.IgnoreCase), "varchar"),
         (new Regex(@"\bgraphic\b", RegexOptions.IgnoreCase), "char"),
         (new Regex(@"\bdouble\b(?!\s+precision)", RegexOptions.IgnoreCase), "double precision"),
         (new Regex(@"\bfrom\s*table\s*\(", RegexOptions.IgnoreCase), "FROM ROWS FROM ("),
      };

      private static readonly Regex ValuesWithoutParens = new Regex(@"^\s*values\s+(?!\()", RegexOptions.IgnoreCase);

      // DROP SPECIFIC PROCEDURE|FUNCTION names a routine by its specific name, which the catalog views give as SQL<oid>.
      private static readonly Regex DropSpecific = new Regex(
         @"^\s*drop\s+specific\s+(?:procedure|function)\s+""[^""]*""\.""SQL(\d+)""\s*;?\s*$", RegexOptions.IgnoreCase);

      /// <summary>
      /// Returns the statement as PostgreSQL takes it. A leading SET CURRENT SCHEMA|SQLID '&lt;x&gt;'; is
      /// taken off and its value returned in schema; `?` markers become @p1, @p2, ... (their count in
      /// markers); quoted upper-case names are folded; DB2 type names, casts, VALUES without parentheses,
      /// TABLE(f(..)) and OPTIMIZE FOR n ROWS are rewritten. FETCH FIRST n ROWS ONLY is PostgreSQL's too.
      /// </summary>
      internal static string Rewrite(string sql, out string schema, out int markers)
      {
         schema = null;
         markers = 0;
         sql = sql ?? "";
         Match set = SetSchema.Match(sql);
         if (set.Success) {
            schema = set.Groups[1].Value.Replace("''", "'");
            sql = sql.Substring(set.Length);
         }
         sql = DropSpecific.Replace(sql, "DO 'BEGIN EXECUTE ''DROP ROUTINE '' || CAST($1 AS regprocedure); END'");
         sql = FunctionCast.Replace(sql, m => "CAST(" + m.Groups["v"].Value + " AS " + CastType(m.Groups["t"].Value) + ")");
         Match values = ValuesWithoutParens.Match(sql);
         if (values.Success)
            sql = sql.Substring(0, values.Length) + "(" + sql.Substring(values.Length).TrimEnd().TrimEnd(';') + ")";

         // Walk the text: literals and comments are copied, quoted names folded, the rest rewritten.
         var result = new StringBuilder();
         var code = new StringBuilder();
         for (int i = 0; i < sql.Length; i++) {
            char c = sql[i];
            if (c == '\'' || c == '"' || (c == '-' && i + 1 < sql.Length && sql[i + 1] == '-')) {
               result.Append(RewriteCode(code.ToString()));
               code.Clear();
               int end = c == '-' ? sql.IndexOf('\n', i) : Closing(sql, i, c);
               if (end < 0) end = sql.Length - 1;
               string piece = sql.Substring(i, end - i + 1);
               result.Append(c == '"' ? "\"" + ToPgName(piece.Substring(1, piece.Length - 2).Replace("\"\"", "\"")).Replace("\"", "\"\"") + "\"" : piece);
               i = end;
            } else if (c == '?') {
               code.Append("@p" + (++markers));
            } else {
               code.Append(c);
            }
         }
         result.Append(RewriteCode(code.ToString()));
         return result.ToString();
      }

      private static int Closing(string sql, int start, char quote)
      {
         for (int i = start + 1; i < sql.Length; i++) {
            if (sql[i] != quote) continue;
            if (i + 1 < sql.Length && sql[i + 1] == quote) { i++; continue; }
            return i;
         }
         return -1;
      }

      private static string RewriteCode(string code)
      {
         foreach (var (pattern, replacement) in Idioms)
            code = pattern.Replace(code, replacement);
         return code;
      }

      /// <summary>The DB2 type a column of this .NET type is sent as.</summary>
      internal static DB2Type TypeOf(Type type)
      {
         switch (Type.GetTypeCode(type)) {
            case TypeCode.Int16: return DB2Type.SmallInt;
            case TypeCode.Int32: return DB2Type.Integer;
            case TypeCode.Int64: return DB2Type.BigInt;
            case TypeCode.Single: return DB2Type.Real;
            case TypeCode.Double: return DB2Type.Double;
            case TypeCode.Decimal: return DB2Type.Decimal;
            case TypeCode.DateTime: return DB2Type.Timestamp;
            default: return type == typeof(byte[]) ? DB2Type.Blob : type == typeof(TimeSpan) ? DB2Type.Time : DB2Type.VarChar;
         }
      }
   }
}
