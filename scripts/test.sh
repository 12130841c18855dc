#!/usr/bin/env bash
# Runs the NUnit tests (PostgreSQL, the SMTP sink and the web application must be running) and
# prints "N passed, N failed" last; exits non-zero when a test fails.
set -u
cd "$(dirname "$0")/../006_RentetiaPortalTests/bin/Debug"
export MONO_IOMAP=all
mono Rentetia.Portal.TestRunner.exe Rentetia.Portal.Tests.exe -nologo -domain=None -xml=TestResult.xml
python3 - <<'PY'
import sys, xml.etree.ElementTree as ET
r = ET.parse('TestResult.xml').getroot()
total, failed, errors = (int(r.get(k)) for k in ('total', 'failures', 'errors'))
bad = failed + errors
print(f"{total - bad} passed, {bad} failed")
sys.exit(1 if bad or total == 0 else 0)
PY
