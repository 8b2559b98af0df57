@echo off
rem preboot.bat: run by the server before Multicam starts; XNet Monitor writes the uploaded version below.
set VERSION=version_tag
