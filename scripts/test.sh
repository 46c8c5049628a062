#!/usr/bin/env bash
# Builds everything, starts the service on loopback with the test suite's files in App_Data, runs
# WSEnumTestSuite against it and stops the service; exits non-zero when a test fails.
. "$(dirname "${BASH_SOURCE[0]}")/service.sh"
build || exit 1
# WSEnumMonitorClient is Silverlight code: its data and service classes are only checked to compile
# together.
(cd "$ROOT/WSEnumMonitorClient" && mcs -target:library -r:System.ServiceModel -r:System.Runtime.Serialization \
  -out:"$(mktemp -d)/WSEnumMonitorClient.dll" MonitorSvc/*.cs TransferState.cs MonitorEvent.cs TransferStateList.cs TransferStateComparer.cs) || exit 1
head -c 12722 /dev/urandom > "$SITE/App_Data/alfredPops.zip"
head -c 2458319 /dev/urandom > "$SITE/App_Data/alfredWithDescription.zip"
trap stop_service EXIT
start_service || exit 1
dotnet test "$ROOT/WSEnumTestSuite/WSEnumTestSuite.csproj" --no-build -nologo "$@"
