/*
 * Stand-in for the advapi32.dll call of the provider: LogonUser, which checks a Windows user name
 * and password. Here the account store is the file named by STUB_ACCOUNTS, one `user:password` a
 * line (user names match whatever their case, passwords exactly); the domain is not used. A match
 * hands back a non-zero token. The strings come as UTF-16 (CharSet.Unicode) and are turned into
 * UTF-8 (Utf8, shared with netapi32.c); characters outside the Basic Multilingual Plane (surrogate
 * pairs) are not handled. Mono reaches it through the dllmap in QuavaBex.dll.config.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

void Utf8(const unsigned short *text, char *out, size_t size)
{
    size_t n = 0;
    for (; *text && n + 4 < size; text++) {
        unsigned c = *text;
        if (c < 0x80) {
            out[n++] = c;
        } else if (c < 0x800) {
            out[n++] = 0xC0 | c >> 6;
            out[n++] = 0x80 | (c & 0x3F);
        } else {
            out[n++] = 0xE0 | c >> 12;
            out[n++] = 0x80 | (c >> 6 & 0x3F);
            out[n++] = 0x80 | (c & 0x3F);
        }
    }
    out[n] = '\0';
}

/* Whether the account store holds the user (UTF-8) with that password. */
int CheckAccount(const char *user, const char *password)
{
    char line[512];
    int found = 0;
    size_t length = strlen(user);
    FILE *store = getenv("STUB_ACCOUNTS") ? fopen(getenv("STUB_ACCOUNTS"), "r") : NULL;
    if (store == NULL)
        return 0;
    while (!found && fgets(line, sizeof line, store)) {
        line[strcspn(line, "\r\n")] = '\0';
        found = strncasecmp(line, user, length) == 0 && line[length] == ':' && strcmp(line + length + 1, password) == 0;
    }
    fclose(store);
    return found;
}

int LogonUser(const unsigned short *user_name, const unsigned short *domain, const unsigned short *password, int type, int provider, void **token)
{
    char user[256], secret[256];
    Utf8(user_name, user, sizeof user);
    Utf8(password, secret, sizeof secret);
    *token = CheckAccount(user, secret) ? (void *)1 : NULL;
    return *token != NULL;
}
