/* Stand-in for the port's modem lines, loaded with LD_PRELOAD: answers 0 to the TIOCM requests
   that a pty refuses. */
#define _GNU_SOURCE
#include <asm/ioctls.h>
#include <dlfcn.h>
#include <errno.h>

int ioctl(int fd, unsigned long request, void *arg)
{
    int result = ((int (*)(int, unsigned long, void *))dlsym(RTLD_NEXT, "ioctl"))(fd, request, arg);
    return result == -1 && errno == ENOTTY && request >= TIOCMGET && request <= TIOCMSET ? 0 : result;
}
