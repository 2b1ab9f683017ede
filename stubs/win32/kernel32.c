/* 替身：Windows 的 kernel32.dll（程序里也写作 Kernel32.dll，两个名字各编译一份）。
   GetLocalTime 给出本机当前时间；SetLocalTime 成功返回但不改本机时钟；
   LoadLibrary 把 "X.dll" 映射为本文件所在目录中的替身 libX.so 并 dlopen，
   GetProcAddress/FreeLibrary 即 dlsym/dlclose。 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <stdint.h>
#include <stdio.h>
#include <string.h>
#include <strings.h>
#include <sys/time.h>
#include <time.h>

typedef struct {
    uint16_t wYear, wMonth, wDayOfWeek, wDay, wHour, wMinute, wSecond, wMilliseconds;
} SYSTEMTIME;

void GetLocalTime(SYSTEMTIME *st)
{
    struct timeval tv;
    struct tm tm;
    gettimeofday(&tv, NULL);
    localtime_r(&tv.tv_sec, &tm);
    st->wYear = (uint16_t)(tm.tm_year + 1900);
    st->wMonth = (uint16_t)(tm.tm_mon + 1);
    st->wDayOfWeek = (uint16_t)tm.tm_wday;
    st->wDay = (uint16_t)tm.tm_mday;
    st->wHour = (uint16_t)tm.tm_hour;
    st->wMinute = (uint16_t)tm.tm_min;
    st->wSecond = (uint16_t)tm.tm_sec;
    st->wMilliseconds = (uint16_t)(tv.tv_usec / 1000);
}

int SetLocalTime(const SYSTEMTIME *st)
{
    return st != NULL;
}

void *LoadLibrary(const char *path)
{
    Dl_info self;
    char dir[4096] = ".", name[512], file[4700];
    const char *base = strrchr(path, '\\');
    size_t n;
    void *h;
    base = base ? base + 1 : (strrchr(path, '/') ? strrchr(path, '/') + 1 : path);
    snprintf(name, sizeof name, "%s", base);
    n = strlen(name);
    if (n > 4 && strcasecmp(name + n - 4, ".dll") == 0)
        name[n - 4] = 0;
    if (dladdr((void *)LoadLibrary, &self) && self.dli_fname && strrchr(self.dli_fname, '/')) {
        snprintf(dir, sizeof dir, "%s", self.dli_fname);
        *strrchr(dir, '/') = 0;
    }
    snprintf(file, sizeof file, "%s/lib%s.so", dir, name);
    h = dlopen(file, RTLD_NOW);
    return h ? h : dlopen(path, RTLD_NOW);
}

void *GetProcAddress(void *lib, const char *name)
{
    return lib ? dlsym(lib, name) : NULL;
}

int FreeLibrary(void *lib)
{
    return lib != NULL && dlclose(lib) == 0;
}
