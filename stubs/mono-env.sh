# Sourced by run.sh and test.sh: sets the registry value HKLM\SOFTWARE\IXVELIA\url (Mono keeps
# HKLM under /etc/mono/registry) to $1 when given, MONO_IOMAP for the code's backslash paths, and a
# MONO_CONFIG that keeps WinForms off GTK2, which clashes with OpenCV's GTK3 windows.
if [ -n "$1" ]; then
  mkdir -p /etc/mono/registry/LocalMachine/software/ixvelia
  echo "<values><value name=\"url\" type=\"string\">$1</value></values>" > /etc/mono/registry/LocalMachine/software/ixvelia/values.xml
fi
sed 's|</configuration>|<dllmap dll="libgtk-x11-2.0" target="/nonexistent/disabled-gtk2.so"/><dllmap dll="libgtk-x11-2.0.so.0" target="/nonexistent/disabled-gtk2.so"/><dllmap dll="libgdk-x11-2.0" target="/nonexistent/disabled-gtk2.so"/></configuration>|' /etc/mono/config > "$(dirname "${BASH_SOURCE[0]}")/../out/mono-config"
export MONO_IOMAP=all MONO_CONFIG="$(cd "$(dirname "${BASH_SOURCE[0]}")/../out" && pwd)/mono-config"
