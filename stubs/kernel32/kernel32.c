/* Stand-in for the Windows profile (INI file) API of kernel32.dll, which Mono on Linux lacks.
   Holds the three functions ProfilesOPClass imports; mapped by a <dllmap> in ZenviNo.exe.config. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define MAX_LINES 4096
#define LINE_LEN 1024

static int read_lines(const char *file, char lines[][LINE_LEN])
{
    FILE *f = fopen(file, "r");
    int n = 0;
    if (!f) return 0;
    while (n < MAX_LINES && fgets(lines[n], LINE_LEN, f)) {
        lines[n][strcspn(lines[n], "\r\n")] = 0;
        n++;
    }
    fclose(f);
    return n;
}

/* Section name of a "[name]" line, or NULL. */
static const char *section_of(char *line, char *out)
{
    char *end;
    if (line[0] != '[' || !(end = strchr(line, ']'))) return NULL;
    memcpy(out, line + 1, end - line - 1);
    out[end - line - 1] = 0;
    return out;
}

/* Index of "key=..." inside section, or -1; *section_end gets the line after the section. */
static int find_key(char lines[][LINE_LEN], int n, const char *section, const char *key, int *section_end)
{
    char name[LINE_LEN];
    int in = 0, i;
    *section_end = -1;
    for (i = 0; i < n; i++) {
        if (section_of(lines[i], name)) {
            if (in) break;
            in = strcmp(name, section) == 0;
            continue;
        }
        if (in && strncmp(lines[i], key, strlen(key)) == 0 && lines[i][strlen(key)] == '=') return i;
    }
    if (in) *section_end = i;
    return -1;
}

int WritePrivateProfileStringA(const char *section, const char *key, const char *value, const char *file)
{
    static char lines[MAX_LINES][LINE_LEN];
    int n = read_lines(file, lines), end, i, at;
    FILE *f;
    at = find_key(lines, n, section, key, &end);
    if (at < 0) {
        if (n + 2 > MAX_LINES) return 0;
        if (end < 0) {
            snprintf(lines[n++], LINE_LEN, "[%s]", section);
            end = n;
        }
        memmove(lines[end + 1], lines[end], (size_t)(n - end) * LINE_LEN);
        n++;
        at = end;
    }
    snprintf(lines[at], LINE_LEN, "%s=%s", key, value);
    if (!(f = fopen(file, "w"))) return 0;
    for (i = 0; i < n; i++) fprintf(f, "%s\n", lines[i]);
    fclose(f);
    return 1;
}

long GetPrivateProfileString(const char *section, const char *key, const char *def, char *ret, int size, const char *file)
{
    static char lines[MAX_LINES][LINE_LEN];
    int n = read_lines(file, lines), end;
    int at = find_key(lines, n, section, key, &end);
    const char *value = at < 0 ? def : lines[at] + strlen(key) + 1;
    if (size <= 0) return 0;
    strncpy(ret, value, (size_t)size - 1);
    ret[size - 1] = 0;
    return (long)strlen(ret);
}

int GetPrivateProfileSectionNames(char *buffer, int size, const char *file)
{
    static char lines[MAX_LINES][LINE_LEN];
    char name[LINE_LEN];
    int n = read_lines(file, lines), i, used = 0;
    for (i = 0; i < n; i++) {
        int len;
        if (!section_of(lines[i], name)) continue;
        len = (int)strlen(name) + 1;
        if (used + len + 1 > size) break;
        memcpy(buffer + used, name, (size_t)len);
        used += len;
    }
    if (size > used) buffer[used] = 0;
    return used;
}
