-- Stand-in for two routines of the DB2 server, db2psmdr!psmd_GetCompilerVariables and
-- db2psmdr!psmd_SetCompilerVariables: the stored procedure build options (precompile options, compiler
-- path, compiler command, keep-files text and an integer), kept in the one row of db2psmdr.compilervariables.
-- The IBM.Data.DB2 stand-in calls a library!entry name as library.entry. Loaded into database sample by
-- stubs/db-setup.sh, beside catalog.sql; loading it again keeps the stored values.
CREATE SCHEMA IF NOT EXISTS db2psmdr;
CREATE EXTENSION IF NOT EXISTS dblink SCHEMA sysibm;
CREATE TABLE IF NOT EXISTS db2psmdr.compilervariables (precompileoptions varchar(1024), compilerpath varchar(1024),
  compilercommand varchar(1024), keepfiles varchar(1024), intvalue integer);
INSERT INTO db2psmdr.compilervariables SELECT '', '', '', '', 0 WHERE NOT EXISTS (SELECT FROM db2psmdr.compilervariables);

CREATE OR REPLACE PROCEDURE db2psmdr.psmd_getcompilervariables(OUT precompileoptions varchar, OUT compilerpath varchar,
  OUT compilercommand varchar, OUT keepfiles varchar, OUT intvalue integer) LANGUAGE sql
AS $$ SELECT precompileoptions, compilerpath, compilercommand, keepfiles, intvalue FROM db2psmdr.compilervariables $$;

-- The add-in rolls back the transaction it calls a routine in, so the row is written on a connection of its
-- own (dblink, as the owner, a superuser): the values outlast the caller's rollback. dblink lives in sysibm,
-- whose routines the catalog views leave out; catalog.sql drops it with sysibm, this file makes it anew.
CREATE OR REPLACE PROCEDURE db2psmdr.psmd_setcompilervariables(precompileoptions varchar, compilerpath varchar,
  compilercommand varchar, keepfiles varchar, intvalue integer) LANGUAGE sql SECURITY DEFINER
AS $$ SELECT sysibm.dblink_exec('dbname=' || current_database() || ' port=' || current_setting('port'),
  format('UPDATE db2psmdr.compilervariables SET precompileoptions = %L, compilerpath = %L, compilercommand = %L,'
    || ' keepfiles = %L, intvalue = %L', $1, $2, $3, $4, $5)) $$;

GRANT USAGE ON SCHEMA db2psmdr TO PUBLIC;
GRANT SELECT ON db2psmdr.compilervariables TO PUBLIC;
