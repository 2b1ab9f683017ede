/* 替身 U 盾：环境变量 UKEY_DIR 指向的目录（布局见 README.md），各 DLL 替身共用。 */
#ifndef UKEY_H
#define UKEY_H
#include <dirent.h>
#include <stdlib.h>
#include <string.h>

/* 已插锁（目录存在且不为空）时返回目录，否则返回 NULL */
static const char *ukey_dir(void)
{
    const char *dir = getenv("UKEY_DIR");
    DIR *d;
    struct dirent *e;
    int found = 0;
    if (dir == NULL || *dir == 0 || (d = opendir(dir)) == NULL)
        return NULL;
    while (!found && (e = readdir(d)) != NULL)
        found = strcmp(e->d_name, ".") != 0 && strcmp(e->d_name, "..") != 0;
    closedir(d);
    return found ? dir : NULL;
}
#endif
