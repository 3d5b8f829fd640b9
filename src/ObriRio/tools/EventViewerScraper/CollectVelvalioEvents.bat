@echo off
rem Collects the Windows event-log entries for the logs into the log folder beside FLControl.log.
set "LOGDIR=%PUBLIC%\VelvaLio Logs"
wevtutil qe Application /c:500 /rd:true /f:text > "%LOGDIR%\EventsApplication.txt"
wevtutil qe System /c:500 /rd:true /f:text > "%LOGDIR%\EventsSystem.txt"
