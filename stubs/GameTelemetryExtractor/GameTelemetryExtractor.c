/* Stand-in for the native game-telemetry extractor (dll\GameTelemetryExtractor.dll), written from
 * this project's callers (PCThreadGameTelemetry). Launch and stop detection are real: a thread polls
 * the running processes. Telemetry extraction is a plain stand-in: no game's data can be read without
 * the game, so GteDllExtractStart succeeds and sends nothing. */
#include <windows.h>
#include <tlhelp32.h>
#include <stdbool.h>
#include <stdlib.h>
#include <wchar.h>

typedef void (__cdecl *CallbackGameDetectorStringParam)(const wchar_t *GameExeName);
typedef void (__cdecl *CallbackGameTelemetryStringParam)(const wchar_t *TelemetryData, int ProcessInterval);

static HANDLE g_Thread;
static HANDLE g_EventExit;
static wchar_t **g_Names;
static int g_Count;
static bool g_WaitForStop;
static CallbackGameDetectorStringParam g_Callback;

/* The list's name for the first process in the snapshot whose exe is on the list, compared without
 * case; NULL if none. */
static const wchar_t *RunningNameGet(void)
{
    const wchar_t *Found = NULL;
    PROCESSENTRY32W Entry;
    HANDLE Snapshot = CreateToolhelp32Snapshot(TH32CS_SNAPPROCESS, 0);
    if (INVALID_HANDLE_VALUE == Snapshot)
        return NULL;
    Entry.dwSize = sizeof(Entry);
    for (BOOL More = Process32FirstW(Snapshot, &Entry); More && !Found; More = Process32NextW(Snapshot, &Entry))
        for (int i = 0; i < g_Count && !Found; i++)
            if (0 == _wcsicmp(Entry.szExeFile, g_Names[i]))
                Found = g_Names[i];
    CloseHandle(Snapshot);
    return Found;
}

/* Polls once a second until a listed exe runs (launch) or the watched exe is gone (stop), calls back
 * once with the list's name, and ends. */
static DWORD WINAPI DetectorRun(LPVOID Unused)
{
    while (WAIT_TIMEOUT == WaitForSingleObject(g_EventExit, 1000))
    {
        const wchar_t *Running = RunningNameGet();
        if (g_WaitForStop ? (NULL == Running) : (NULL != Running))
        {
            g_Callback(g_WaitForStop ? g_Names[0] : Running);
            break;
        }
    }
    return 0;
}

__declspec(dllexport) void __cdecl GteDllGameDetectorExit(void)
{
    if (NULL == g_Thread)
        return;
    SetEvent(g_EventExit);
    WaitForSingleObject(g_Thread, INFINITE);
    CloseHandle(g_Thread);
    g_Thread = NULL;
    for (int i = 0; i < g_Count; i++)
        free(g_Names[i]);
    free(g_Names);
    g_Names = NULL;
    g_Count = 0;
}

static void DetectorStart(const wchar_t *const *Names, int Count, bool WaitForStop, CallbackGameDetectorStringParam Callback)
{
    GteDllGameDetectorExit();
    ResetEvent(g_EventExit);
    g_Names = calloc(Count > 0 ? Count : 1, sizeof(wchar_t *));
    for (int i = 0; i < Count; i++)
        g_Names[i] = _wcsdup(Names[i]);
    g_Count = Count;
    g_WaitForStop = WaitForStop;
    g_Callback = Callback;
    g_Thread = CreateThread(NULL, 0, DetectorRun, NULL, 0, NULL);
}

__declspec(dllexport) void __cdecl GteDllGameLaunchDetectStart(const wchar_t *const *GameExeList, int Size, CallbackGameDetectorStringParam CbGameLaunchDetected)
{
    DetectorStart(GameExeList, Size, false, CbGameLaunchDetected);
}

__declspec(dllexport) void __cdecl GteDllGameStopDetectStart(const wchar_t *GameExeName, CallbackGameDetectorStringParam CbGameStopDetected)
{
    DetectorStart(&GameExeName, 1, true, CbGameStopDetected);
}

__declspec(dllexport) void __cdecl GteDllInitialize(void)
{
    g_EventExit = CreateEventW(NULL, TRUE, FALSE, NULL);
}

__declspec(dllexport) void __cdecl GteDllUninitialize(void)
{
    GteDllGameDetectorExit();
    CloseHandle(g_EventExit);
    g_EventExit = NULL;
}

__declspec(dllexport) bool __cdecl GteDllExtractStart(int MajorId, int MinorId, CallbackGameTelemetryStringParam CbTelemetryExtracted)
{
    return true;
}

__declspec(dllexport) void __cdecl GteDllExtractStop(void)
{
}
