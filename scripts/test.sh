#!/usr/bin/env bash
# Builds every part, starts PostgreSQL (with a fresh database), the SMTP sink and the web
# application, runs the NUnit tests and prints "N passed, N failed" last; exits non-zero when a
# test fails.
set -u
root=$(cd "$(dirname "$0")/.." && pwd)
export MONO_IOMAP=all
bash "$root/scripts/stop-web.sh"
dotnet build "$root/Rentetia.slnx" -nologo -v q || exit 1
bash "$root/db/start-db.sh" --reset && bash "$root/scripts/start-smtp.sh" && bash "$root/scripts/start-web.sh" || exit 1
cd "$root/Rentetia.Portal.Tests/bin/Debug"
mono Rentetia.Portal.TestRunner.exe Rentetia.Portal.Tests.exe -nologo -domain=None -xml=TestResult.xml
python3 - <<'PY'
import sys, xml.etree.ElementTree as ET
r = ET.parse('TestResult.xml').getroot()
total, failed, errors = (int(r.get(k)) for k in ('total', 'failures', 'errors'))
bad = failed + errors
print(f"{total - bad} passed, {bad} failed")
sys.exit(1 if bad or total == 0 else 0)
PY
