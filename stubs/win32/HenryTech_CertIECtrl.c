/* 替身：CSP 厂商的 HenryTech_CertIECtrl.dll。
   HD_ClearEmptyContainer 删去替身 U 盾（UKEY_DIR）上的空容器目录；
   HD_RegisterAllCertToIE（把锁内证书登记到系统证书库）在这里无事可做，成功返回。 */
#include <stdio.h>
#include <unistd.h>
#include "ukey.h"

int HD_ClearEmptyContainer(void)
{
    const char *dir = ukey_dir();
    char path[4400];
    DIR *d;
    struct dirent *e;
    if (dir == NULL || (d = opendir(dir)) == NULL)
        return 0;
    while ((e = readdir(d)) != NULL) {
        snprintf(path, sizeof path, "%s/%s", dir, e->d_name);
        rmdir(path); /* 只有空目录会被删除，文件与有内容的容器不受影响 */
    }
    closedir(d);
    return 1;
}

int HD_RegisterAllCertToIE(void)
{
    return 1;
}
