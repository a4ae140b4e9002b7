/*
 * Stand-in for the user32.dll calls the MFA dialog makes while it is open (WindowsTools): the
 * accessibility settings of SystemParametersInfo and the low-level keyboard hook. Linux has no
 * such settings or hooks; this keeps them in memory so the dialog's lock-down runs. Mono reaches it
 * through the dllmap in QuavaBex.dll.config.
 */
#include <string.h>

#define SETTINGS 128
#define SETTING_SIZE 64

static unsigned char settings[SETTINGS][SETTING_SIZE];
static void *keyboard_hook;

/* Each SPI_SETxxx is odd and its SPI_GETxxx the even number before it: a SET keeps the structure
 * it is given, the matching GET hands it back. */
int SystemParametersInfo(unsigned int action, unsigned int size, void *param, unsigned int ini)
{
    unsigned char *setting = settings[(action / 2) % SETTINGS];
    if (size > SETTING_SIZE)
        size = SETTING_SIZE;
    if (action % 2)
        memcpy(setting, param, size);
    else
        memcpy(param, setting, size);
    return 1;
}

void *SetWindowsHookEx(int id, void *callback, void *module, unsigned int thread)
{
    keyboard_hook = callback;
    return &keyboard_hook;
}

void *CallNextHookEx(void *hook, int code, void *wparam, void *lparam)
{
    return 0;
}
