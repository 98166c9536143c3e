/* Stand-in for the Windows C runtime (msvcrt.dll) under Mono on Linux: only _controlfp,
   done through the C library's floating-point environment. SOSTools.dll.config maps msvcrt.dll here. */
#define _GNU_SOURCE
#include <fenv.h>

static const struct { unsigned int bit; int except; } masks[] = {
    { 0x10, FE_INVALID }, { 0x08, FE_DIVBYZERO }, { 0x04, FE_OVERFLOW },
    { 0x02, FE_UNDERFLOW }, { 0x01, FE_INEXACT }
};

unsigned int _controlfp(unsigned int controlword, unsigned int mask)
{
    unsigned int i, masked = 0;
    for (i = 0; i < sizeof masks / sizeof masks[0]; i++) {
        if (mask & masks[i].bit) {
            if (controlword & masks[i].bit)
                fedisableexcept(masks[i].except);
            else
                feenableexcept(masks[i].except);
        }
        if (!(fegetexcept() & masks[i].except))
            masked |= masks[i].bit;
    }
    return masked;
}
