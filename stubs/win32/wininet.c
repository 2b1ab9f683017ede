/* 替身：Windows 的 wininet.dll 中的 InternetGetConnectedState。
   本机有一个除回环外处于 UP 状态的网络接口时为真。 */
#include <ifaddrs.h>
#include <net/if.h>
#include <stddef.h>

#define INTERNET_CONNECTION_LAN 0x02

int InternetGetConnectedState(int *flags, int reserved)
{
    struct ifaddrs *list, *i;
    int up = 0;
    (void)reserved;
    if (getifaddrs(&list) == 0) {
        for (i = list; i != NULL; i = i->ifa_next)
            if ((i->ifa_flags & IFF_UP) && !(i->ifa_flags & IFF_LOOPBACK))
                up = 1;
        freeifaddrs(list);
    }
    if (flags != NULL)
        *flags = up ? INTERNET_CONNECTION_LAN : 0;
    return up;
}
