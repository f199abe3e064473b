#!/bin/sh
# Stand-in for the DB2 tools that the add-in's toolbar starts through their batch files (db2dc.bat,
# db2cc.bat, db2rc.bat, db2cmdctr.bat, db2tc.bat, db2hc.bat, db2journal.bat, db2ic.bat: links to this
# script). The tools are other programs: this only records that it was started, under which name and
# with which arguments, one line each, in $DB2TOOLS_LOG (default: db2tools.log in the temp folder).
echo "$(basename "$0") $*" >> "${DB2TOOLS_LOG:-${TMPDIR:-/tmp}/db2tools.log}"
