/* 替身：Windows 的 advapi32.dll 中 CSP 的几个函数，作用在替身 U 盾（UKEY_DIR）上。
   CryptAcquireContext(A/W/不带后缀)：只为 U 盾 csp 文件中列出的 CSP 打开上下文；
   CRYPT_NEWKEYSET 新建容器目录，CRYPT_DELETEKEYSET 删除容器目录；
   CryptGetProvParam(PP_ENUMCONTAINERS)：依次给出容器名（子目录名，按名称排序）；
   失败时 errno 为 Windows 错误码（Mono 的 SetLastError 取 errno）。 */
#define _GNU_SOURCE
#include <errno.h>
#include <ftw.h>
#include <stdint.h>
#include <stdio.h>
#include <sys/stat.h>
#include "ukey.h"

#define PP_ENUMCONTAINERS 2
#define CRYPT_FIRST 1
#define CRYPT_NEWKEYSET 0x8
#define CRYPT_DELETEKEYSET 0x10
#define CRYPT_VERIFYCONTEXT 0xF0000000u
#define ERROR_MORE_DATA 234
#define ERROR_NO_MORE_ITEMS 259
#define ERROR_INVALID_PARAMETER 87
#define NTE_BAD_KEYSET 0x80090016u
#define NTE_EXISTS 0x8009000Fu
#define NTE_KEYSET_NOT_DEF 0x80090019u

typedef struct {
    char dir[4096];
    int next; /* 下一个要枚举的容器序号 */
} prov_t;

/* csp 文件是否列出该 CSP（NULL 表示默认 CSP，即本锁自己的） */
static int answers_to(const char *dir, const char *provider)
{
    char path[4200], line[512];
    int ok = 0;
    FILE *f;
    snprintf(path, sizeof path, "%s/csp", dir);
    if ((f = fopen(path, "r")) == NULL)
        return 0;
    while (!ok && fgets(line, sizeof line, f) != NULL) {
        line[strcspn(line, "\r\n")] = 0;
        ok = line[0] != 0 && (provider == NULL || strcmp(line, provider) == 0);
    }
    fclose(f);
    return ok;
}

static int by_name(const struct dirent **a, const struct dirent **b)
{
    return strcmp((*a)->d_name, (*b)->d_name);
}

static int is_container(const struct dirent *e)
{
    return e->d_type == DT_DIR && strcmp(e->d_name, ".") != 0 && strcmp(e->d_name, "..") != 0;
}

static int remove_entry(const char *path, const struct stat *st, int flag, struct FTW *ftw)
{
    (void)st; (void)flag; (void)ftw;
    return remove(path);
}

static int fail(unsigned int code)
{
    errno = (int)code;
    return 0;
}

int CryptAcquireContextA(intptr_t *phProv, const char *container, const char *provider, uint32_t provType, uint32_t flags)
{
    const char *dir = ukey_dir();
    char path[4200];
    struct stat st;
    prov_t *p;
    (void)provType;
    *phProv = 0;
    if (dir == NULL || !answers_to(dir, provider))
        return fail(NTE_KEYSET_NOT_DEF);
    if (container != NULL && *container != 0 && !(flags & CRYPT_VERIFYCONTEXT)) {
        if (strchr(container, '/') != NULL || strcmp(container, ".") == 0 || strcmp(container, "..") == 0)
            return fail(ERROR_INVALID_PARAMETER);
        snprintf(path, sizeof path, "%s/%s", dir, container);
        int exists = stat(path, &st) == 0 && S_ISDIR(st.st_mode);
        if (flags & CRYPT_DELETEKEYSET) {
            if (!exists)
                return fail(NTE_BAD_KEYSET);
            return nftw(path, remove_entry, 16, FTW_DEPTH | FTW_PHYS) == 0 ? 1 : fail(NTE_BAD_KEYSET);
        }
        if (flags & CRYPT_NEWKEYSET) {
            if (exists)
                return fail(NTE_EXISTS);
            if (mkdir(path, 0755) != 0)
                return fail(NTE_BAD_KEYSET);
        } else if (!exists) {
            return fail(NTE_BAD_KEYSET);
        }
    }
    p = calloc(1, sizeof *p);
    snprintf(p->dir, sizeof p->dir, "%s", dir);
    *phProv = (intptr_t)p;
    return 1;
}

/* Win32.CryptAcquireContext（CharSet.Auto，Mono 先找不带后缀的名字，字符串为 UTF-8） */
int CryptAcquireContext(intptr_t *phProv, const char *container, const char *provider, uint32_t provType, uint32_t flags)
{
    return CryptAcquireContextA(phProv, container, provider, provType, flags);
}

/* UTF-16 转 UTF-8，NULL 保持 NULL */
static char *utf8(const uint16_t *s, char *out, size_t size)
{
    size_t n = 0;
    if (s == NULL)
        return NULL;
    for (; *s != 0 && n + 4 < size; s++) {
        uint32_t c = *s;
        if (c >= 0xD800 && c < 0xDC00 && s[1] >= 0xDC00 && s[1] < 0xE000)
            c = 0x10000 + ((c - 0xD800) << 10) + (*++s - 0xDC00);
        if (c < 0x80) {
            out[n++] = (char)c;
        } else if (c < 0x800) {
            out[n++] = (char)(0xC0 | c >> 6);
            out[n++] = (char)(0x80 | (c & 0x3F));
        } else if (c < 0x10000) {
            out[n++] = (char)(0xE0 | c >> 12);
            out[n++] = (char)(0x80 | (c >> 6 & 0x3F));
            out[n++] = (char)(0x80 | (c & 0x3F));
        } else {
            out[n++] = (char)(0xF0 | c >> 18);
            out[n++] = (char)(0x80 | (c >> 12 & 0x3F));
            out[n++] = (char)(0x80 | (c >> 6 & 0x3F));
            out[n++] = (char)(0x80 | (c & 0x3F));
        }
    }
    out[n] = 0;
    return out;
}

/* CertHelper.CryptAcquireContext（CryptAcquireContextW，CharSet.Unicode，字符串为 UTF-16） */
int CryptAcquireContextW(intptr_t *phProv, const uint16_t *container, const uint16_t *provider, uint32_t provType, uint32_t flags)
{
    char c[1024], p[1024];
    return CryptAcquireContextA(phProv, utf8(container, c, sizeof c), utf8(provider, p, sizeof p), provType, flags);
}

int CryptGetProvParam(intptr_t hProv, uint32_t param, unsigned char *data, uint32_t *len, uint32_t flags)
{
    prov_t *p = (prov_t *)hProv;
    struct dirent **names;
    int count, i, ok = 1;
    size_t need;
    if (p == NULL || param != PP_ENUMCONTAINERS || len == NULL)
        return fail(ERROR_INVALID_PARAMETER);
    if (flags & CRYPT_FIRST)
        p->next = 0;
    count = scandir(p->dir, &names, is_container, by_name);
    if (count < 0)
        return fail(NTE_BAD_KEYSET);
    if (p->next >= count) {
        ok = fail(ERROR_NO_MORE_ITEMS);
    } else {
        need = strlen(names[p->next]->d_name) + 1;
        if (data == NULL) {
            *len = (uint32_t)need;
        } else if (*len < need) {
            *len = (uint32_t)need;
            ok = fail(ERROR_MORE_DATA);
        } else {
            memcpy(data, names[p->next]->d_name, need);
            *len = (uint32_t)need;
            p->next++;
        }
    }
    for (i = 0; i < count; i++)
        free(names[i]);
    free(names);
    return ok;
}

int CryptReleaseContext(intptr_t hProv, uint32_t flags)
{
    (void)flags;
    if (hProv == 0)
        return fail(ERROR_INVALID_PARAMETER);
    free((prov_t *)hProv);
    return 1;
}
