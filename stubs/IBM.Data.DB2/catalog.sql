-- Stand-in for the DB2 catalog (SYSCAT.* and SYSIBM.SYSDUMMY1/SYSDEPENDENCIES views): views over PostgreSQL's
-- own catalog with the columns the add-in reads, as DB2 shows them: unquoted-style names in upper case (a
-- name PostgreSQL holds in lower case shows in upper case, any other keeps its case; the IBM.Data.DB2
-- stand-in folds the other way), DB2 type names and codes. Loaded into database sample by stubs/db-setup.sh.
BEGIN;
SET LOCAL check_function_bodies = off;
DROP SCHEMA IF EXISTS syscat, sysibm CASCADE;
CREATE SCHEMA sysibm;
CREATE SCHEMA syscat;

CREATE FUNCTION sysibm.db2name(n text) RETURNS varchar LANGUAGE sql IMMUTABLE
AS $$ SELECT CASE WHEN n = lower(n) THEN upper(n) ELSE n END $$;

-- Schema, name, length and scale of a PostgreSQL type as DB2 would name it (built-in types are SYSIBM's).
CREATE FUNCTION sysibm.db2typeschema(t oid) RETURNS varchar LANGUAGE sql STABLE
AS $$ SELECT CASE WHEN n.nspname = 'pg_catalog' THEN 'SYSIBM' ELSE sysibm.db2name(n.nspname) END
      FROM pg_type y JOIN pg_namespace n ON n.oid = y.typnamespace WHERE y.oid = t $$;

CREATE FUNCTION sysibm.db2typename(t oid) RETURNS varchar LANGUAGE sql STABLE
AS $$ SELECT CASE y.typname WHEN 'int2' THEN 'SMALLINT' WHEN 'int4' THEN 'INTEGER' WHEN 'int8' THEN 'BIGINT'
        WHEN 'float4' THEN 'REAL' WHEN 'float8' THEN 'DOUBLE' WHEN 'numeric' THEN 'DECIMAL'
        WHEN 'bpchar' THEN 'CHARACTER' WHEN 'varchar' THEN 'VARCHAR' WHEN 'text' THEN 'CLOB'
        WHEN 'bytea' THEN 'BLOB' WHEN 'date' THEN 'DATE' WHEN 'time' THEN 'TIME'
        WHEN 'timestamp' THEN 'TIMESTAMP' WHEN 'timestamptz' THEN 'TIMESTAMP' WHEN 'bool' THEN 'BOOLEAN'
        ELSE sysibm.db2name(y.typname) END
      FROM pg_type y WHERE y.oid = t $$;

-- A type modifier of -1 (no length given, as for every routine argument) gives DB2's largest length; a
-- domain (distinct type) has its base type's length and scale.
CREATE FUNCTION sysibm.db2length(t oid, m int) RETURNS int LANGUAGE sql STABLE
AS $$ SELECT CASE WHEN y.typtype = 'd' THEN sysibm.db2length(y.typbasetype, y.typtypmod)
        WHEN y.typname IN ('varchar', 'bpchar') THEN CASE WHEN m >= 4 THEN m - 4 ELSE 32672 END
        WHEN y.typname = 'numeric' THEN CASE WHEN m >= 4 THEN ((m - 4) >> 16) & 65535 ELSE 31 END
        WHEN y.typname IN ('text', 'bytea') THEN 2147483647
        WHEN y.typlen > 0 THEN y.typlen ELSE 0 END
      FROM pg_type y WHERE y.oid = t $$;

CREATE FUNCTION sysibm.db2scale(t oid, m int) RETURNS smallint LANGUAGE sql STABLE
AS $$ SELECT CAST(CASE WHEN y.typtype = 'd' THEN sysibm.db2scale(y.typbasetype, y.typtypmod)
        WHEN y.typname = 'numeric' AND m >= 4 THEN (m - 4) & 65535
        WHEN y.typname IN ('timestamp', 'timestamptz') THEN CASE WHEN m >= 0 THEN m ELSE 6 END
        ELSE 0 END AS smallint)
      FROM pg_type y WHERE y.oid = t $$;

-- Schemas that hold PostgreSQL's own objects are left out; SYSCAT and SYSIBM show, as on DB2.
CREATE FUNCTION sysibm.usernsp(n name) RETURNS boolean LANGUAGE sql IMMUTABLE
AS $$ SELECT n NOT IN ('pg_catalog', 'information_schema') AND n NOT LIKE 'pg\_toast%' AND n NOT LIKE 'pg\_temp%' $$;

CREATE VIEW sysibm.sysdummy1 AS SELECT CAST('Y' AS char(1)) AS ibmreqd;

-- TYPE: T table, V view, S materialized query table, N nickname (foreign table).
CREATE VIEW syscat.tables AS
SELECT sysibm.db2name(n.nspname) AS tabschema, sysibm.db2name(c.relname) AS tabname,
       CAST(CASE c.relkind WHEN 'v' THEN 'V' WHEN 'm' THEN 'S' WHEN 'f' THEN 'N' ELSE 'T' END AS char(1)) AS type,
       CASE WHEN c.relkind IN ('r', 'p', 'm') THEN sysibm.db2name(coalesce(ts.spcname,
          (SELECT d.spcname FROM pg_tablespace d JOIN pg_database db ON db.dattablespace = d.oid
            WHERE db.datname = current_database()))) END AS tbspace,
       CAST((SELECT count(*) FROM pg_attribute a WHERE a.attrelid = c.oid AND a.attnum > 0 AND NOT a.attisdropped) AS smallint) AS colcount,
       CAST(obj_description(c.oid, 'pg_class') AS varchar) AS remarks
FROM pg_class c JOIN pg_namespace n ON n.oid = c.relnamespace LEFT JOIN pg_tablespace ts ON ts.oid = c.reltablespace
WHERE c.relkind IN ('r', 'p', 'v', 'm', 'f') AND sysibm.usernsp(n.nspname);

-- VIEWCHECK: N none, L local, C cascaded; TEXT is the whole CREATE VIEW statement.
CREATE VIEW syscat.views AS
SELECT sysibm.db2name(n.nspname) AS viewschema, sysibm.db2name(c.relname) AS viewname,
       CAST(CASE WHEN 'check_option=local' = ANY (c.reloptions) THEN 'L'
                 WHEN 'check_option=cascaded' = ANY (c.reloptions) THEN 'C' ELSE 'N' END AS char(1)) AS viewcheck,
       sysibm.db2name(n.nspname) AS qualifier,
       CAST('CREATE VIEW ' || quote_ident(sysibm.db2name(n.nspname)) || '.' || quote_ident(sysibm.db2name(c.relname)) ||
            ' AS ' || pg_get_viewdef(c.oid, true) AS text) AS text
FROM pg_class c JOIN pg_namespace n ON n.oid = c.relnamespace
WHERE c.relkind IN ('v', 'm') AND sysibm.usernsp(n.nspname);

-- COLNO counts from 0; KEYSEQ is the place in the primary key.
CREATE VIEW syscat.columns AS
SELECT sysibm.db2name(n.nspname) AS tabschema, sysibm.db2name(c.relname) AS tabname,
       sysibm.db2name(a.attname) AS colname,
       CAST(row_number() OVER (PARTITION BY c.oid ORDER BY a.attnum) - 1 AS smallint) AS colno,
       sysibm.db2typeschema(a.atttypid) AS typeschema, sysibm.db2typename(a.atttypid) AS typename,
       sysibm.db2length(a.atttypid, a.atttypmod) AS length, sysibm.db2scale(a.atttypid, a.atttypmod) AS scale,
       CAST(CASE WHEN a.attnotnull THEN 'N' ELSE 'Y' END AS char(1)) AS nulls,
       CAST(array_position(pk.conkey, a.attnum) AS smallint) AS keyseq,
       CAST(CASE WHEN a.attidentity <> '' OR pg_get_serial_sequence(quote_ident(n.nspname) || '.' || quote_ident(c.relname), a.attname) IS NOT NULL
                 THEN 'Y' ELSE 'N' END AS char(1)) AS identity,
       CAST(col_description(c.oid, a.attnum) AS varchar) AS remarks
FROM pg_attribute a JOIN pg_class c ON c.oid = a.attrelid JOIN pg_namespace n ON n.oid = c.relnamespace
     LEFT JOIN pg_constraint pk ON pk.conrelid = c.oid AND pk.contype = 'p'
WHERE a.attnum > 0 AND NOT a.attisdropped AND c.relkind IN ('r', 'p', 'v', 'm', 'f') AND sysibm.usernsp(n.nspname);

-- User-defined (distinct) types are PostgreSQL's domains, sourced from their base type.
CREATE VIEW syscat.datatypes AS
SELECT sysibm.db2name(n.nspname) AS typeschema, sysibm.db2name(y.typname) AS typename,
       sysibm.db2typename(y.typbasetype) AS sourcename
FROM pg_type y JOIN pg_namespace n ON n.oid = y.typnamespace
WHERE y.typtype = 'd' AND sysibm.usernsp(n.nspname);

-- Every argument of a routine, in order; a function also has its result (ORDINAL 0, or one row per
-- column of a table function).
CREATE VIEW sysibm.routineargs AS
SELECT p.oid AS routine, a.ord AS ordinal, a.typ, coalesce(p.proargmodes[a.ord], 'i') AS mode,
       CASE WHEN p.proargnames[a.ord] <> '' THEN sysibm.db2name(p.proargnames[a.ord]) END AS parmname
FROM pg_proc p, unnest(coalesce(p.proallargtypes, CAST(p.proargtypes AS oid[]))) WITH ORDINALITY AS a(typ, ord);

-- Routines: a function (or aggregate) is a UDF, a procedure a stored procedure. PostgreSQL has no
-- specific names, so each routine's is SQL followed by its object id.
CREATE VIEW syscat.routines AS
SELECT sysibm.db2name(n.nspname) AS routineschema, sysibm.db2name(p.proname) AS routinename,
       CAST('SQL' || p.oid AS varchar) AS specificname,
       CAST(CASE p.prokind WHEN 'p' THEN 'P' ELSE 'F' END AS char(1)) AS routinetype,
       sysibm.db2name(pg_get_userbyid(p.proowner)) AS definer,
       CASE l.lanname WHEN 'plpgsql' THEN 'SQL' ELSE upper(l.lanname) END AS language,
       CAST(CASE WHEN p.prokind IN ('f', 'p') THEN pg_get_functiondef(p.oid) END AS text) AS text,
       CAST(CASE WHEN p.prokind = 'a' THEN 'C' WHEN p.proretset THEN 'T' ELSE 'S' END AS char(1)) AS functiontype,
       CAST(CASE WHEN l.lanname = 'c' THEN 'E' WHEN l.lanname = 'internal' THEN 'S' ELSE 'Q' END AS char(1)) AS origin,
       CAST(CASE WHEN l.lanname = 'c' THEN 'Y' ELSE 'N' END AS char(1)) AS fenced,
       CAST(CASE WHEN p.proisstrict THEN 'N' ELSE 'Y' END AS char(1)) AS nullcall,
       CAST(CASE p.provolatile WHEN 'v' THEN 'M' WHEN 's' THEN 'R' ELSE 'C' END AS char(1)) AS contains_sql,
       CAST((SELECT count(*) FROM sysibm.routineargs a WHERE a.routine = p.oid AND a.mode <> 't') AS smallint) AS parm_count,
       CAST((SELECT count(*) FROM unnest(p.proallargtypes) t WHERE t = 'refcursor'::regtype) AS smallint) AS result_sets,
       CAST((SELECT count(*) FROM unnest(p.proargmodes) m WHERE m IN ('o', 't', 'b')) AS smallint) AS out_count,
       CAST(obj_description(p.oid, 'pg_proc') AS varchar) AS remarks
FROM pg_proc p JOIN pg_namespace n ON n.oid = p.pronamespace JOIN pg_language l ON l.oid = p.prolang
WHERE p.prokind IN ('f', 'a', 'p') AND n.nspname NOT IN ('syscat', 'sysibm') AND sysibm.usernsp(n.nspname)
  AND p.prorettype NOT IN ('trigger'::regtype, 'event_trigger'::regtype);

CREATE VIEW syscat.functions AS
SELECT routineschema AS funcschema, routinename AS funcname, specificname, definer, origin, functiontype AS type,
       CAST('N' AS char(1)) AS method, fenced, nullcall, contains_sql, language,
       CAST(NULL AS varchar) AS class, CAST(NULL AS varchar) AS jar_id,
       CAST(CASE language WHEN 'C' THEN 'DB2SQL' ELSE 'SQL' END AS varchar) AS parm_style,
       CAST(CASE WHEN functiontype = 'T' THEN greatest(out_count, 1) ELSE 1 END AS smallint) AS result_cols, remarks
FROM syscat.routines WHERE routinetype = 'F';

CREATE VIEW syscat.procedures AS
SELECT routineschema AS procschema, routinename AS procname, specificname, definer, parm_count, fenced, language,
       CAST(NULL AS varchar) AS class, CAST(NULL AS varchar) AS jar_id,
       CAST(CASE language WHEN 'C' THEN 'DB2SQL' ELSE 'SQL' END AS varchar) AS parm_style, contains_sql,
       CAST('S' AS char(1)) AS program_type, result_sets, remarks
FROM syscat.routines WHERE routinetype = 'P';

CREATE VIEW syscat.procparms AS
SELECT r.routineschema AS procschema, r.routinename AS procname, r.specificname, a.parmname,
       CAST(a.ordinal AS smallint) AS ordinal,
       sysibm.db2typeschema(a.typ) AS typeschema, sysibm.db2typename(a.typ) AS typename,
       sysibm.db2length(a.typ, -1) AS length, sysibm.db2scale(a.typ, -1) AS scale, CAST('Y' AS char(1)) AS nulls,
       CAST(CASE a.mode WHEN 'o' THEN 'OUT' WHEN 'b' THEN 'INOUT' ELSE 'IN' END AS varchar) AS parm_mode,
       CAST('N' AS char(1)) AS as_locator
FROM syscat.routines r JOIN sysibm.routineargs a ON 'SQL' || a.routine = r.specificname
WHERE r.routinetype = 'P';

-- ROWTYPE: P parameter, C the result of a scalar function, R a column of a table function's result.
CREATE VIEW syscat.funcparms AS
SELECT r.routineschema AS funcschema, r.routinename AS funcname, r.specificname, a.parmname,
       CAST(CASE WHEN a.mode IN ('t', 'o') THEN 'R' ELSE 'P' END AS char(1)) AS rowtype,
       CAST(a.ordinal AS smallint) AS ordinal,
       sysibm.db2typeschema(a.typ) AS typeschema, sysibm.db2typename(a.typ) AS typename,
       sysibm.db2length(a.typ, -1) AS length, sysibm.db2scale(a.typ, -1) AS scale, CAST('N' AS char(1)) AS as_locator
FROM syscat.routines r JOIN sysibm.routineargs a ON 'SQL' || a.routine = r.specificname
WHERE r.routinetype = 'F'
UNION ALL
SELECT r.routineschema, r.routinename, r.specificname, NULL, 'C', 0,
       sysibm.db2typeschema(p.prorettype), sysibm.db2typename(p.prorettype),
       sysibm.db2length(p.prorettype, -1), sysibm.db2scale(p.prorettype, -1), 'N'
FROM syscat.routines r JOIN pg_proc p ON 'SQL' || p.oid = r.specificname
WHERE r.routinetype = 'F' AND r.functiontype <> 'T';

-- TRIGTIME: B before, A after, I instead of; TRIGEVENT: I insert, U update, D delete; GRANULARITY: R row, S statement.
CREATE VIEW syscat.triggers AS
SELECT sysibm.db2name(n.nspname) AS trigschema, sysibm.db2name(t.tgname) AS trigname,
       sysibm.db2name(pg_get_userbyid(c.relowner)) AS definer,
       sysibm.db2name(n.nspname) AS tabschema, sysibm.db2name(c.relname) AS tabname,
       CAST(CASE WHEN t.tgtype & 64 <> 0 THEN 'I' WHEN t.tgtype & 2 <> 0 THEN 'B' ELSE 'A' END AS char(1)) AS trigtime,
       CAST(CASE WHEN t.tgtype & 4 <> 0 THEN 'I' WHEN t.tgtype & 8 <> 0 THEN 'D' ELSE 'U' END AS char(1)) AS trigevent,
       CAST(CASE WHEN t.tgtype & 1 <> 0 THEN 'R' ELSE 'S' END AS char(1)) AS granularity,
       CAST(pg_get_triggerdef(t.oid, true) AS text) AS text,
       CAST(obj_description(t.oid, 'pg_trigger') AS varchar) AS remarks
FROM pg_trigger t JOIN pg_class c ON c.oid = t.tgrelid JOIN pg_namespace n ON n.oid = c.relnamespace
WHERE NOT t.tgisinternal AND sysibm.usernsp(n.nspname);

-- What a view depends on (BTYPE T table, V view). PostgreSQL has no packages, so no BTYPE K rows.
CREATE VIEW sysibm.sysdependencies AS
SELECT DISTINCT sysibm.db2name(dn.nspname) AS dschema, sysibm.db2name(dc.relname) AS dname,
       sysibm.db2name(bc.relname) AS bname,
       CAST(CASE bc.relkind WHEN 'v' THEN 'V' ELSE 'T' END AS char(1)) AS btype
FROM pg_rewrite w JOIN pg_depend d ON d.classid = 'pg_rewrite'::regclass AND d.objid = w.oid
     JOIN pg_class dc ON dc.oid = w.ev_class JOIN pg_namespace dn ON dn.oid = dc.relnamespace
     JOIN pg_class bc ON bc.oid = d.refobjid AND d.refclassid = 'pg_class'::regclass AND bc.oid <> dc.oid
WHERE dc.relkind = 'v' AND sysibm.usernsp(dn.nspname);

GRANT USAGE ON SCHEMA syscat, sysibm TO PUBLIC;
GRANT SELECT ON ALL TABLES IN SCHEMA syscat, sysibm TO PUBLIC;
COMMIT;
