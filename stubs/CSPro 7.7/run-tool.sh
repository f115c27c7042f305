# Shared by the CSPro application stand-ins beside it: logs the call's start and end, taking a
# moment between them as a run does, so that the order and overlap of a run show in the log.
echo "start $(basename "$0") $*" >> "${STUBS_LOG:-/tmp/stubs.log}"
sleep 0.3
echo "end $(basename "$0") $*" >> "${STUBS_LOG:-/tmp/stubs.log}"
