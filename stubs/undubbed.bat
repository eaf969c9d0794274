#!/bin/sh
# Stand-in for the game's undubbed.bat, which starts DOSBox (not rebuilt here).
sleep 2
echo played > played.txt
