#!/usr/bin/env bash
# Builds the solution and runs its tests on a local MariaDB, installing and starting it when needed.
set -euo pipefail
cd "$(dirname "$0")"
if ! command -v mariadbd >/dev/null && ! [ -x /usr/sbin/mariadbd ]; then
    apt-get update -qq
    DEBIAN_FRONTEND=noninteractive apt-get install -y -qq mariadb-server >/dev/null
fi
mariadb-admin ping >/dev/null 2>&1 || service mariadb start
mariadb -e "CREATE USER IF NOT EXISTS 'inventory'@'localhost' IDENTIFIED BY 'inventory';
            GRANT ALL ON *.* TO 'inventory'@'localhost';"
dotnet test Backend.slnx
