/* Stand-in for the two Windows kernel32 ini file functions that IniAccess calls through
 * DllImport("kernel32"), which Linux lacks: GetPrivateProfileString and
 * WritePrivateProfileString. The build makes it libkernel32.so beside RSSSettings.exe, where
 * Mono loads it. Section and key names match without regard to case, blanks trimmed; the path
 * comes with Windows backslashes, taken here as folder separators. */
#include <ctype.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

static FILE *open_file(const char *path, const char *mode)
{
    char *unixPath = strdup(path), *c;
    FILE *f;

    for (c = unixPath; *c; c++) if (*c == '\\') *c = '/';
    f = fopen(unixPath, mode);
    free(unixPath);
    return f;
}

/* The whole file, or NULL when it cannot be read. */
static char *read_file(const char *path)
{
    FILE *f = open_file(path, "rb");
    char *data;
    long length;

    if (!f) return NULL;
    fseek(f, 0, SEEK_END);
    length = ftell(f);
    rewind(f);
    data = malloc(length + 1);
    data[fread(data, 1, length, f)] = 0;
    fclose(f);
    return data;
}

static void trim(const char **start, const char **end)
{
    while (*start < *end && isspace((unsigned char)**start)) (*start)++;
    while (*end > *start && isspace((unsigned char)(*end)[-1])) (*end)--;
}

static int same_name(const char *start, const char *end, const char *name)
{
    const char *nameEnd = name + strlen(name);
    trim(&name, &nameEnd);
    return end - start == nameEnd - name && strncasecmp(start, name, end - start) == 0;
}

/* Looks for key in [section]. Returns its line (*lineEnd: the end of its text) and its trimmed
 * value, or NULL. *sectionEnd is where a new key of the section goes, after its last non-blank line,
 * or NULL when the file has no such section. */
static const char *find_key(const char *data, const char *section, const char *key,
                            const char **lineEnd, const char **value, const char **valueEnd,
                            const char **sectionEnd)
{
    const char *line, *next, *start, *end, *mark;
    int inSection = 0;

    *sectionEnd = NULL;
    for (line = data; *line; line = next)
    {
        next = strchr(line, '\n');
        next = next ? next + 1 : line + strlen(line);
        start = line;
        end = next;
        trim(&start, &end);
        if (start == end) continue;

        if (*start == '[' && (mark = memchr(start, ']', end - start)))
        {
            start++;
            trim(&start, &mark);
            inSection = same_name(start, mark, section);
        }
        else if (inSection && (mark = memchr(start, '=', end - start)))
        {
            *value = mark + 1;
            *valueEnd = end;
            trim(&start, &mark);
            trim(value, valueEnd);
            if (same_name(start, mark, key))
            {
                *lineEnd = end;
                return line;
            }
        }
        if (inSection) *sectionEnd = end;
    }
    return NULL;
}

int GetPrivateProfileString(const char *section, const char *key, const char *def,
                            char *buffer, int size, const char *path)
{
    const char *lineEnd, *value, *valueEnd, *sectionEnd;
    char *data = read_file(path);
    int count;

    if (!data || !find_key(data, section, key, &lineEnd, &value, &valueEnd, &sectionEnd))
    {
        value = def ? def : "";
        valueEnd = value + strlen(value);
    }
    count = valueEnd - value < size - 1 ? valueEnd - value : size - 1;
    if (size > 0)
    {
        memcpy(buffer, value, count);
        buffer[count] = 0;
    }
    free(data);
    return size > 0 ? count : 0;
}

int WritePrivateProfileString(const char *section, const char *key, const char *value, const char *path)
{
    char *data = read_file(path), *end;
    const char *newLine, *line, *lineEnd, *oldValue, *oldValueEnd, *sectionEnd;
    FILE *f;

    if (!data) data = strdup("");
    newLine = strstr(data, "\r\n") ? "\r\n" : "\n";
    f = open_file(path, "wb");
    if (!f)
    {
        free(data);
        return 0;
    }

    line = find_key(data, section, key, &lineEnd, &oldValue, &oldValueEnd, &sectionEnd);
    if (line)
    {
        /* The key's line is replaced. */
        fwrite(data, 1, line - data, f);
        fprintf(f, "%s=%s%s", key, value, lineEnd);
    }
    else if (sectionEnd)
    {
        /* The key is added at the end of its section. */
        fwrite(data, 1, sectionEnd - data, f);
        fprintf(f, "%s%s=%s%s", newLine, key, value, sectionEnd);
    }
    else
    {
        /* The section is added at the end of the file. */
        end = data + strlen(data);
        fprintf(f, "%s%s[%s]%s%s=%s%s", data, end > data && end[-1] != '\n' ? newLine : "",
                section, newLine, key, value, newLine);
    }
    fclose(f);
    free(data);
    return 1;
}
