/* Stand-in (stubs/) para el PinPad simulado: envoltorio LD_PRELOAD de ioctl.
 * SerialPort de Mono 6.8 no abre un pty porque las ioctl de las lineas del modem
 * (TIOCMGET, TIOCMSET, TIOCMBIS, TIOCMBIC) responden ENOTTY; para esas cuatro
 * se informa exito (TIOCMGET: ninguna linea activa). Todo lo demas pasa intacto. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real)(int, unsigned long, ...) = 0;
    va_list ap;
    void *arg;
    int resultado;

    va_start(ap, request);
    arg = va_arg(ap, void *);
    va_end(ap);
    if (!real)
        real = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
    resultado = real(fd, request, arg);
    if (resultado == -1 && errno == ENOTTY &&
        (request == TIOCMGET || request == TIOCMSET || request == TIOCMBIS || request == TIOCMBIC)) {
        if (request == TIOCMGET && arg)
            *(int *)arg = 0;
        return 0;
    }
    return resultado;
}
