#!/usr/bin/env bash
# Ends the processes that scripts/start.sh started, by the ids it kept.
run="${RUN_DIR:-$(cd "$(dirname "$0")/.." && pwd)/.run}"
for p in nginx fastcgi db weixin platform; do
  if [ -f "$run/$p.proc" ]; then
    pid=$(cat "$run/$p.proc")
    kill "$pid" 2>/dev/null && for i in $(seq 20); do kill -0 "$pid" 2>/dev/null || break; sleep 0.5; done
    rm -f "$run/$p.proc"
  fi
done
