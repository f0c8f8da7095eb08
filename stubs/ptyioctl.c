/* Stand-in for a serial line's modem lines on a pseudo-terminal, loaded with LD_PRELOAD.
 * Mono's SerialPort sets DTR and RTS when it opens a port; a pseudo-terminal has no modem lines
 * and refuses those ioctls with ENOTTY. On a terminal that refuses them, this answers them as a
 * plain line would, keeping the lines' state per descriptor. Every other call is left alone.
 * Build: gcc -shared -fPIC -o ptyioctl.so ptyioctl.c -ldl */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>
#include <unistd.h>

static int lines[1024];

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, void *);
    va_list ap;
    void *arg;
    int rc, *bits;

    va_start(ap, request);
    arg = va_arg(ap, void *);
    va_end(ap);
    if (!real_ioctl)
        real_ioctl = (int (*)(int, unsigned long, void *))dlsym(RTLD_NEXT, "ioctl");
    rc = real_ioctl(fd, request, arg);
    if (rc == 0 || errno != ENOTTY || fd < 0 || fd >= 1024 || !isatty(fd))
        return rc;
    bits = arg;
    switch (request) {
    case TIOCMGET: *bits = lines[fd]; break;
    case TIOCMSET: lines[fd] = *bits; break;
    case TIOCMBIS: lines[fd] |= *bits; break;
    case TIOCMBIC: lines[fd] &= ~*bits; break;
    default: return rc;
    }
    errno = 0;
    return 0;
}
