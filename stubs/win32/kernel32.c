/*
 * Stand-in for the kernel32.dll calls of the provider and the MFA dialog: GetComputerNameEx,
 * GetModuleHandle and CloseHandle (the tokens of advapi32.c hold nothing to release). The DNS
 * domain comes from STUB_DNS_DOMAIN (unset: the machine is not domain-joined); the other name
 * types give the host name. Mono reaches it through the dllmap in QuavaBex.dll.config.
 */
#include <dlfcn.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>

#define COMPUTER_NAME_DNS_DOMAIN 2
#define COMPUTER_NAME_PHYSICAL_DNS_DOMAIN 6

int GetComputerNameEx(int type, char *buffer, unsigned int *size)
{
    char host[256] = "";
    const char *name = host;
    if (type == COMPUTER_NAME_DNS_DOMAIN || type == COMPUTER_NAME_PHYSICAL_DNS_DOMAIN)
        name = getenv("STUB_DNS_DOMAIN") ? getenv("STUB_DNS_DOMAIN") : "";
    else
        gethostname(host, sizeof host - 1);
    if (strlen(name) >= *size)
        return 0;
    strcpy(buffer, name);
    *size = strlen(name);
    return 1;
}

void *GetModuleHandle(const char *name)
{
    return dlopen(NULL, RTLD_LAZY);
}

int CloseHandle(void *handle)
{
    return handle != NULL;
}
