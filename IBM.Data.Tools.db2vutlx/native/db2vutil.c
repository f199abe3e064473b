/* db2vutil: the native utility library that CUtilAPIs calls (trace and install path).
 * Tracing is on while DB2VUTIL_TRACE is "1"; each call appends one line to the file named by
 * DB2VUTIL_TRACEFILE (default db2vutil.trc in the temp folder). DB2PATH is the install folder. */
#include <stdarg.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

static int lastRoutineId = 0;

static int traceOn(void)
{
	const char *v = getenv("DB2VUTIL_TRACE");
	return v != NULL && strcmp(v, "1") == 0;
}

/* One line per call: newlines inside the traced text are written as spaces. */
static void traceLine(const char *kind, int id, int mark, const char *text, const char *fmt, ...)
{
	char path[4096];
	const char *file = getenv("DB2VUTIL_TRACEFILE");
	const char *tmp = getenv("TMPDIR");
	FILE *f;
	va_list args;
	if (!traceOn()) return;
	if (file == NULL || *file == '\0')
	{
		snprintf(path, sizeof path, "%s/db2vutil.trc", tmp != NULL && *tmp != '\0' ? tmp : "/tmp");
		file = path;
	}
	if ((f = fopen(file, "a")) == NULL) return;
	fprintf(f, "%s %d %d", kind, id, mark);
	va_start(args, fmt);
	vfprintf(f, fmt, args);
	va_end(args);
	fputc(' ', f);
	for (; text != NULL && *text; text++) fputc(*text == '\n' || *text == '\r' ? ' ' : *text, f);
	fputc('\n', f);
	fclose(f);
}

int traceGetTraceOn(void)
{
	return traceOn();
}

int traceEntryAPI(int traceRoutineId, const char *routineName, int component, int level, const char *fileName, int fileLine)
{
	int id;
	if (!traceOn()) return 0;
	id = __sync_add_and_fetch(&lastRoutineId, 1);
	traceLine("ENTRY", id, fileLine, routineName, " component=%d level=%d file=%s", component, level,
		fileName != NULL ? fileName : "");
	return id;
}

void traceExitAPI(int traceRoutineId, int rc, int fileLine)
{
	traceLine("EXIT", traceRoutineId, fileLine, NULL, " rc=%d", rc);
}

void traceErrorAPI(int traceRoutineId, int entryId, const char *text, int rc, int fileLine)
{
	traceLine("ERROR", traceRoutineId, entryId, text, " rc=%d", rc);
}

void traceAssertAPI(int traceRoutineId, int entryId, const char *text, int fileLine)
{
	traceLine("ASSERT", traceRoutineId, entryId, text, "");
}

void traceSQLAPI(int traceRoutineId, int entryId, const char *sql, int fileLine)
{
	traceLine("SQL", traceRoutineId, entryId, sql, "");
}

void traceXMLAPI(int traceRoutineId, int entryId, const char *xml, int fileLine)
{
	traceLine("XML", traceRoutineId, entryId, xml, "");
}

void traceTextAPI(int traceRoutineId, int entryId, const char *text, int fileLine)
{
	traceLine("TEXT", traceRoutineId, entryId, text, "");
}

/* Copies DB2PATH (empty when unset) into the caller's buffer; returns its length. */
int64_t vsnGetDB2Path(char *buffer, int bufferSz)
{
	const char *path = getenv("DB2PATH");
	if (buffer == NULL || bufferSz <= 0) return 0;
	snprintf(buffer, (size_t) bufferSz, "%s", path != NULL ? path : "");
	return (int64_t) strlen(buffer);
}
