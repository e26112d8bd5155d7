#!/usr/bin/env bash
# Installs what the kiosk system needs on Debian: Mono, the web host, Xvfb and CUPS (see shared PLAN).
set -euo pipefail
packages="mono-complete mono-fastcgi-server4 nginx xvfb xauth fonts-dejavu-core imagemagick cups printer-driver-cups-pdf
  sqlite3 libmono-system-web-mvc3.0-cil libmono-system-web-webpages2.0-cil libmono-system-web-razor2.0-cil"
missing=$(for p in $packages; do dpkg -s "$p" >/dev/null 2>&1 || echo "$p"; done)
if [ -n "$missing" ]; then
  apt-get update -q
  DEBIAN_FRONTEND=noninteractive apt-get install -y -q $missing
fi
# The PDF printer queue the receipts print to (setting PrinterName = PDF).
pgrep -x cupsd >/dev/null || /usr/sbin/cupsd
lpstat -p PDF >/dev/null 2>&1 || lpadmin -p PDF -v cups-pdf:/ -P /usr/share/ppd/cups-pdf/CUPS-PDF_opt.ppd -E
