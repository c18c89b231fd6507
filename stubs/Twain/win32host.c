/*
 * Stand-in for the few Windows host calls (user32, kernel32) that the scan engine's TWAIN flow makes
 * around the source manager, so that the flow runs where there is no Windows (mapped for Mono by
 * 030_CyraNiaScanEngine/CyraNia.ScanEngine.dll.config). There is no Win32 window here: Mono's
 * WinForms loop delivers the hook window's messages itself, so PostMessage has no queue to post to.
 */
#include <dlfcn.h>
#include <stdint.h>
#include <time.h>

/* GetMessagePos: the cursor position of the last message; no pointer is tracked here. */
int32_t GetMessagePos(void) { return 0; }

/* GetMessageTime: milliseconds since the system started, as Windows counts it. */
int32_t GetMessageTime(void)
{
    struct timespec ts;
    clock_gettime(CLOCK_MONOTONIC, &ts);
    return (int32_t)(ts.tv_sec * 1000 + ts.tv_nsec / 1000000);
}

/* PostMessage: no Win32 window exists with that handle, so nothing is posted (FALSE). */
int32_t PostMessage(void *hwnd, int32_t msg, intptr_t wparam, intptr_t lparam)
{
    (void)hwnd; (void)msg; (void)wparam; (void)lparam;
    return 0;
}

/* LoadLibrary/FreeLibrary: the platform's loader; only handles it gave out are released. */
#define MAX_MODULES 16
static void *modules[MAX_MODULES];

void *LoadLibrary(const char *path)
{
    void *handle = dlopen(path, RTLD_NOW);
    for (int i = 0; handle && i < MAX_MODULES; i++)
        if (!modules[i]) { modules[i] = handle; break; }
    return handle;
}

int32_t FreeLibrary(void *handle)
{
    for (int i = 0; handle && i < MAX_MODULES; i++)
        if (modules[i] == handle) { modules[i] = 0; return dlclose(handle) == 0; }
    return 0;
}
