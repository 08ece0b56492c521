#!/usr/bin/env bash
# Stand-in for the printer (a device) that the engine's printer output prints on: a CUPS print queue whose backend,
# cups-pdf (Debian printer-driver-cups-pdf), writes each print job as a PDF file (in $HOME/PDF of the user who
# prints). The engine prints through System.Drawing.Printing, which Mono hands to CUPS, so its own code runs whole:
# the printer lookup by name, the page settings, and the drawing of each page (under Mono the printed pages come
# out blank: its printer graphics ignore the page scale the engine draws in twips with).
# usage: bash stubs/Printer/start-printer.sh [queue-name]   (default ObterenPDF; needs root, as CI has)
set -euo pipefail
queue=${1:-ObterenPDF}
SUDO=""
[ "$(id -u)" = 0 ] || SUDO="sudo"
missing=""
for p in cups printer-driver-cups-pdf; do
  dpkg -s "$p" >/dev/null 2>&1 || missing="$missing $p"
done
if [ -n "$missing" ]; then
  $SUDO apt-get update
  DEBIAN_FRONTEND=noninteractive $SUDO apt-get install -y --no-install-recommends $missing
fi
# lpstat -r exits 0 whether or not the scheduler runs: its answer tells.
running() { LC_ALL=C lpstat -r 2>/dev/null | grep -q "scheduler is running"; }
running || $SUDO cupsd
for i in $(seq 30); do running && break; sleep 1; done
# CUPS stays on this machine: it takes no remote clients and shares (advertises) no printers; the scheduler
# restarts with these settings.
if cupsctl | grep -qE '^_(share_printers|remote_any|remote_admin)=1'; then
  $SUDO cupsctl --no-share-printers --no-remote-any --no-remote-admin
  sleep 1
  for i in $(seq 30); do running && break; sleep 1; done
fi
lpstat -p "$queue" >/dev/null 2>&1 ||
  $SUDO lpadmin -p "$queue" -v cups-pdf:/ -E -P /usr/share/ppd/cups-pdf/CUPS-PDF_noopt.ppd 2>/dev/null
lpstat -p "$queue"
