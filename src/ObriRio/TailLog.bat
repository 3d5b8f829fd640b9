@echo off
rem Shows the program log as it grows.
powershell -NoProfile -Command "Get-Content -Path \"%~dp0FLControl.log\" -Tail 50 -Wait"
