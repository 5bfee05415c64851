#!/usr/bin/env bash
# Installs what the site needs on a new machine (Debian): Mono, its FastCGI server, nginx, MariaDB,
# python3 (the stand-in servers of stubs/) and curl.
set -euo pipefail
need=""
command -v mono >/dev/null || need="$need mono-complete"
command -v fastcgi-mono-server4 >/dev/null || need="$need mono-fastcgi-server4"
command -v nginx >/dev/null || need="$need nginx-light"
command -v mariadbd >/dev/null || need="$need mariadb-server"
command -v python3 >/dev/null || need="$need python3"
command -v curl >/dev/null || need="$need curl"
if [ -n "$need" ]; then
  apt-get update -qq
  DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $need >/dev/null
fi
