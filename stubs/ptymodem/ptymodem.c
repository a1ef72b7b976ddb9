/*
 * Part of the receipt printer stand-in: an LD_PRELOAD library that lets Mono open a
 * pseudo-terminal as a serial port. A pty has no modem signals, so Linux answers ioctl
 * TIOCMGET/TIOCMSET on it with ENOTTY and SerialPort.Open fails; on such a line this answers
 * "no lines set" instead. Every other call passes through.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>
#include <unistd.h>

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, ...);
    va_list args;
    void *arg;
    int result;

    va_start(args, request);
    arg = va_arg(args, void *);
    va_end(args);
    if (!real_ioctl)
        real_ioctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
    result = real_ioctl(fd, request, arg);
    if (result == -1 && errno == ENOTTY && (request == TIOCMGET || request == TIOCMSET) && isatty(fd)) {
        if (request == TIOCMGET)
            *(int *)arg = 0;
        return 0;
    }
    return result;
}
