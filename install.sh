#!/bin/bash
# Installs what the build and the run need on Debian (x86 or Arm), as root.
set -euo pipefail
apt-get update
DEBIAN_FRONTEND=noninteractive apt-get install -y --no-install-recommends \
    libfreeimage-dev ffmpeg libsdl2-2.0-0 libopenal-dev fonts-dejavu-core xvfb xauth
# SongProcessor looks for these two names on PATH.
ln -sf "$(command -v ffprobe)" /usr/local/bin/mgcb-ffprobe
ln -sf "$(command -v ffmpeg)" /usr/local/bin/mgcb-ffmpeg
