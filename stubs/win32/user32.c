/* 替身：Windows 的 user32.dll 中程序调用的窗口函数。Mono 的 WinForms 不用 Win32 窗口，
   这些调用只需成功返回：拖动窗口用的 ReleaseCapture/SendMessage，激活已运行实例用的
   ShowWindowAsync/SetForegroundWindow；IsIconic 答“未最小化”。 */
#include <stdint.h>

int ReleaseCapture(void) { return 1; }
int SendMessage(intptr_t hwnd, int msg, int wParam, int lParam) { (void)hwnd; (void)msg; (void)wParam; (void)lParam; return 1; }
int ShowWindowAsync(intptr_t hwnd, int nCmdShow) { (void)hwnd; (void)nCmdShow; return 1; }
intptr_t SetForegroundWindow(intptr_t hwnd) { (void)hwnd; return 1; }
int IsIconic(intptr_t hwnd) { (void)hwnd; return 0; }
