/*
 * Stand-in for the advapi32.dll call of the provider: LogonUser, which checks a Windows user name
 * and password. Here the account store is the file named by STUB_ACCOUNTS, one `user:password` a
 * line (user names match whatever their case, passwords exactly); the domain is not used. A match
 * hands back a non-zero token. Mono passes the strings as UTF-8 and reaches this through the dllmap
 * in QuavaBex.dll.config.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

int LogonUser(const char *user, const char *domain, const char *password, int type, int provider, void **token)
{
    char line[512];
    int found = 0;
    size_t length = strlen(user);
    FILE *store = getenv("STUB_ACCOUNTS") ? fopen(getenv("STUB_ACCOUNTS"), "r") : NULL;
    *token = NULL;
    if (store == NULL)
        return 0;
    while (!found && fgets(line, sizeof line, store)) {
        line[strcspn(line, "\r\n")] = '\0';
        found = strncasecmp(line, user, length) == 0 && line[length] == ':' && strcmp(line + length + 1, password) == 0;
    }
    fclose(store);
    if (found)
        *token = (void *)1;
    return found;
}
