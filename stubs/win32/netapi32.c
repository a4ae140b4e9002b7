/*
 * Stand-in for the netapi32.dll call of the provider: NetUserChangePassword, which changes a
 * user's password given the old one. It checks the old password with LogonUser (advapi32.c) against
 * the account store named by STUB_ACCOUNTS, writes the new one into the user's line and returns 0
 * (NERR_Success); else 86 (ERROR_INVALID_PASSWORD). The domain is not used. The strings come as
 * UTF-16 (CharSet.Unicode) and are turned into UTF-8 here; characters outside the Basic
 * Multilingual Plane (surrogate pairs) are not handled. Mono reaches it through the dllmap in
 * QuavaBex.dll.config.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

int LogonUser(const char *user, const char *domain, const char *password, int type, int provider, void **token);

static void utf8(const unsigned short *text, char *out, size_t size)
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

int NetUserChangePassword(const unsigned short *domain, const unsigned short *user_name, const unsigned short *old_password, const unsigned short *new_password)
{
    char user[256], old[256], new[256], line[512], lines[64 * 1024] = "";
    void *token;
    size_t length;
    FILE *store;
    utf8(user_name, user, sizeof user);
    utf8(old_password, old, sizeof old);
    utf8(new_password, new, sizeof new);
    if (!LogonUser(user, NULL, old, 2, 0, &token))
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
