/* 替身：CSP 厂商的 SKF_CMD.dll（程序经 LoadLibrary/GetProcAddress 调用）。
   HD_Open 在插锁（UKEY_DIR 不为空）时返回非 0 句柄，否则返回 0；
   HD_StoreCert 与 HD_Close 成功返回 0。 */
#include <stdint.h>
#include "ukey.h"

int HD_Open(int nUsbPort)
{
    return ukey_dir() != NULL ? nUsbPort + 1 : 0;
}

int HD_StoreCert(const char *sn, intptr_t handle, const char *container, const unsigned char *cert, int len)
{
    (void)sn; (void)container; (void)cert; (void)len;
    return handle != 0 ? 0 : -1;
}

int HD_Close(intptr_t handle)
{
    return handle != 0 ? 0 : -1;
}
