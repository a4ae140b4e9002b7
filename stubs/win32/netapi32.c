/*
 * Stand-in for the netapi32.dll call of the provider: NetUserChangePassword, which changes a
 * user's password given the old one. It checks the old password with CheckAccount (advapi32.c)
 * against the account store named by STUB_ACCOUNTS, writes the new one into the user's line and
 * returns 0 (NERR_Success); else 86 (ERROR_INVALID_PASSWORD). The domain is not used. The strings
 * come as UTF-16 (CharSet.Unicode) and are turned into UTF-8 by Utf8 (advapi32.c). Mono reaches it
 * through the dllmap in QuavaBex.dll.config.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

void Utf8(const unsigned short *text, char *out, size_t size);
int CheckAccount(const char *user, const char *password);

int NetUserChangePassword(const unsigned short *domain, const unsigned short *user_name, const unsigned short *old_password, const unsigned short *new_password)
{
    char user[256], old[256], new[256], line[512], lines[64 * 1024] = "";
    size_t length;
    FILE *store;
    Utf8(user_name, user, sizeof user);
    Utf8(old_password, old, sizeof old);
    Utf8(new_password, new, sizeof new);
    if (!CheckAccount(user, old))
        return 86;

    length = strlen(user);
    store = fopen(getenv("STUB_ACCOUNTS"), "r");
    while (fgets(line, sizeof line, store)) {
        if (strncasecmp(line, user, length) == 0 && line[length] == ':')
            snprintf(line + length + 1, sizeof line - length - 1, "%s\n", new);
        strncat(lines, line, sizeof lines - strlen(lines) - 1);
    }
    fclose(store);
    store = fopen(getenv("STUB_ACCOUNTS"), "w");
    fputs(lines, store);
    fclose(store);
    return 0;
}
