# Shared by the CSPro application stand-ins beside it: logs the call's start and end, taking a
# moment between them as a run does, so that the order and overlap of a run show in the log.
printf '%s\n' "start $(basename "$0") $*" >> "${STUBS_LOG:-/tmp/stubs.log}"
sleep 0.3
printf '%s\n' "end $(basename "$0") $*" >> "${STUBS_LOG:-/tmp/stubs.log}"
