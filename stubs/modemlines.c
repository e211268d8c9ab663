/*
 * Stand-in for the modem lines of a serial port (a shim, not part of the program).
 * A pseudo-terminal has no modem lines, so Mono's SerialPort.Open() fails on it with
 * "Inappropriate ioctl for device". Loaded with LD_PRELOAD, this wraps ioctl: where the real
 * call fails with ENOTTY for TIOCMGET, TIOCMSET, TIOCMBIS or TIOCMBIC, it reports success
 * (TIOCMGET with no lines set). Every other call goes through unchanged.
 * Build: gcc -shared -fPIC -o stubs/modemlines.so stubs/modemlines.c -ldl
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, ...);
    va_list ap;
    void *arg;
    int result;

    va_start(ap, request);
    arg = va_arg(ap, void *);
    va_end(ap);

    if (!real_ioctl)
        real_ioctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");

    result = real_ioctl(fd, request, arg);
    if (result == -1 && errno == ENOTTY &&
        (request == TIOCMGET || request == TIOCMSET || request == TIOCMBIS || request == TIOCMBIC))
    {
        if (request == TIOCMGET && arg)
            *(int *)arg = 0;
        errno = 0;
        return 0;
    }
    return result;
}
