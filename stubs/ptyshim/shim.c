/*
 * LD_PRELOAD shim (not part of the program) that lets Mono's SerialPort open a pseudo-terminal.
 * SerialPort.Open sets the DTR/RTS modem lines, and a pty has none: ioctl answers ENOTTY/EINVAL and
 * Mono throws "Inappropriate ioctl". This wraps ioctl and reports success for the modem-line
 * requests (TIOCMGET, TIOCMSET, TIOCMBIS, TIOCMBIC) when they fail that way; TIOCMGET then reads
 * as no line set. Every other request goes through unchanged.
 * Build: gcc -shared -fPIC -o shim.so shim.c -ldl
 * Use:   LD_PRELOAD=/path/to/shim.so mono Program.exe   (or dotnet test ...)
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>

typedef int (*ioctl_fn)(int, unsigned long, ...);

int ioctl(int fd, unsigned long request, ...)
{
    static ioctl_fn real_ioctl;
    va_list ap;
    void *arg;
    int rc;

    if (!real_ioctl)
        real_ioctl = (ioctl_fn)dlsym(RTLD_NEXT, "ioctl");

    va_start(ap, request);
    arg = va_arg(ap, void *);
    va_end(ap);

    rc = real_ioctl(fd, request, arg);
    if (rc == -1 && (errno == ENOTTY || errno == EINVAL) &&
        (request == TIOCMGET || request == TIOCMSET || request == TIOCMBIS || request == TIOCMBIC))
    {
        if (request == TIOCMGET && arg)
            *(int *)arg = 0;
        errno = 0;
        return 0;
    }
    return rc;
}
