/* 替身：在后台一直运行的程序——锁驱动的服务程序（SKF_CLT.exe、GEUU30686.exe，由驱动安装程序替身
   放到 StartPath 对应的位置）和远程协助客户端（package/SunloginClient.exe）。
   启动后立即返回；另起的子进程带着原来的参数、关闭输入输出，一直运行到被结束。
   Mono 以文件名（去掉结尾的 .exe）作为 ProcessName，所以进程名就是文件名。 */
#include <fcntl.h>
#include <unistd.h>

int main(void)
{
    if (fork() != 0)
        return 0;
    setsid();
    int null = open("/dev/null", O_RDWR);
    dup2(null, 0);
    dup2(null, 1);
    dup2(null, 2);
    for (;;)
        pause();
}
