/* Stand-in for user32.dll's mouse hook calls, which Mono lacks. It keeps the hook procedure that
   SetWindowsHookEx installs; the device stand-in hands it the mouse messages of a device's mouse
   buttons through StandInMouseMessage, as Windows hands them to a WH_MOUSE hook. */
#include <stddef.h>

typedef int (*HookProc)(int code, void *wParam, void *lParam);

static HookProc _HookProc;

int SetWindowsHookEx(int idHook, HookProc proc, void *instance, int threadId)
{
	_HookProc = proc;
	return 1;
}

int UnhookWindowsHookEx(int hook)
{
	_HookProc = NULL;
	return 1;
}

int CallNextHookEx(int hook, int code, void *wParam, void *lParam)
{
	return 0;
}

int StandInMouseMessage(int message)
{
	return _HookProc ? _HookProc(0, (void *) (size_t) message, NULL) : 0;
}
