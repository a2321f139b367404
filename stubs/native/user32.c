/* Stand-in for the window-manager calls of User32.dll, which can't be had here. There are no
 * Win32 windows, so nothing is found and every call reports failure; the callers go on.
 * Built as libUser32.so beside Foot_cmd.exe. */
void *FindWindow(const char *className, const char *name) { return 0; }
int SetParent(void *child, void *parent) { return 0; }
int ShowWindow(void *window, int command) { return 0; }
int ShowWindowAsync(void *window, int command) { return 0; }
int SetForegroundWindow(void *window) { return 0; }
