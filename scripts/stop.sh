#!/bin/bash
# Stops what scripts/start.sh started, by the PIDs it recorded.
RUN=${QUARIMEX_RUN:-/tmp/quarimex}
for p in nginx mono sqlserver; do
    if [ -f "$RUN/$p.pid" ]; then
        pid=$(cat "$RUN/$p.pid")
        kill "$pid" 2>/dev/null
        for i in $(seq 50); do kill -0 "$pid" 2>/dev/null || break; sleep 0.2; done
        rm -f "$RUN/$p.pid"
    fi
done
PGBIN=$(ls -d /usr/lib/postgresql/*/bin | sort -V | tail -1)
SUDO=""; [ "$(id -u)" = 0 ] && SUDO="runuser -u postgres --"
[ -f "$RUN/pg/postmaster.pid" ] && $SUDO "$PGBIN/pg_ctl" -D "$RUN/pg" -m fast -w stop
exit 0
