/* Part of the fiscal printer stand-in: an LD_PRELOAD shim that lets Mono's SerialPort open a pseudo-terminal made by socat.
   Mono sets DTR/RTS with TIOCMSET/TIOCMGET, which a pty refuses ("Inappropriate ioctl for device");
   the shim answers those ioctls as a real port would. Build: gcc -shared -fPIC -o ptyshim.so ptyshim.c -ldl
   Use: socat pty,raw,echo=0,link=A pty,raw,echo=0,link=B & ; LD_PRELOAD=$PWD/ptyshim.so mono App.exe (port name A) */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <stdarg.h>
#include <sys/ioctl.h>
#include <termios.h>
#include <errno.h>
int ioctl(int fd, unsigned long req, ...) {
  static int (*real)(int, unsigned long, ...);
  va_list ap; va_start(ap, req); void *arg = va_arg(ap, void *); va_end(ap);
  if (!real) real = dlsym(RTLD_NEXT, "ioctl");
  int r = real(fd, req, arg);
  if (r < 0 && (errno == ENOTTY || errno == EINVAL) &&
      (req == TIOCMGET || req == TIOCMSET || req == TIOCMBIS || req == TIOCMBIC)) {
    if (req == TIOCMGET && arg) *(int *)arg = TIOCM_DTR | TIOCM_RTS | TIOCM_CTS | TIOCM_DSR | TIOCM_CD;
    errno = 0; return 0;
  }
  return r;
}
