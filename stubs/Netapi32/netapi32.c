/*
 * Stand-in for the Windows network API (Netapi32.dll), built as libNetapi32.so: only NetShareAdd,
 * level 2. It shares nothing; it records each share (name and folder) in netshares.txt beside this
 * library and answers as Windows does: NERR_DuplicateShare for a name already shared (names compared
 * without case), NERR_UnknownDevDir for a folder that does not exist (backslashes in the folder are
 * read as slashes, as MONO_IOMAP does for the managed code).
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <stdint.h>
#include <stdio.h>
#include <string.h>
#include <strings.h>
#include <sys/stat.h>

#define NERR_Success 0
#define ERROR_INVALID_PARAMETER 87
#define ERROR_INVALID_LEVEL 124
#define NERR_UnknownDevDir 2116
#define NERR_DuplicateShare 2118

typedef uint16_t WCHAR;

typedef struct {
    WCHAR *shi2_netname;
    uint32_t shi2_type;
    WCHAR *shi2_remark;
    uint32_t shi2_permissions;
    uint32_t shi2_max_uses;
    uint32_t shi2_current_uses;
    WCHAR *shi2_path;
    WCHAR *shi2_passwd;
} SHARE_INFO_2;

/* UTF-16 to UTF-8 (characters of the basic plane). */
static void to_utf8(const WCHAR *in, char *out, size_t size)
{
    size_t n = 0;
    for (; in && *in && n + 4 < size; in++) {
        WCHAR c = *in;
        if (c < 0x80) out[n++] = (char)c;
        else if (c < 0x800) { out[n++] = (char)(0xC0 | c >> 6); out[n++] = (char)(0x80 | (c & 0x3F)); }
        else { out[n++] = (char)(0xE0 | c >> 12); out[n++] = (char)(0x80 | (c >> 6 & 0x3F)); out[n++] = (char)(0x80 | (c & 0x3F)); }
    }
    out[n] = 0;
}

/* The record file, beside this library. */
static void shares_file(char *path, size_t size)
{
    Dl_info info;
    const char *slash;
    dladdr((void *)shares_file, &info);
    slash = strrchr(info.dli_fname, '/');
    snprintf(path, size, "%.*snetshares.txt", slash ? (int)(slash - info.dli_fname + 1) : 0, info.dli_fname);
}

int NetShareAdd(const WCHAR *servername, uint32_t level, const uint8_t *buf, uint32_t *parm_err)
{
    const SHARE_INFO_2 *share = (const SHARE_INFO_2 *)buf;
    char name[512], folder[2048], file[4096], line[4096];
    struct stat st;
    FILE *records;
    (void)servername;

    if (parm_err) *parm_err = 0;
    if (level != 2) return ERROR_INVALID_LEVEL;
    if (!share || !share->shi2_netname || !share->shi2_path) return ERROR_INVALID_PARAMETER;

    to_utf8(share->shi2_netname, name, sizeof name);
    to_utf8(share->shi2_path, folder, sizeof folder);
    for (char *c = folder; *c; c++)
        if (*c == '\\') *c = '/';
    if (stat(folder, &st) != 0 || !S_ISDIR(st.st_mode)) return NERR_UnknownDevDir;

    shares_file(file, sizeof file);
    records = fopen(file, "a+");
    if (!records) return ERROR_INVALID_PARAMETER;
    rewind(records);
    while (fgets(line, sizeof line, records)) {
        char *tab = strchr(line, '\t');
        if (tab && (size_t)(tab - line) == strlen(name) && strncasecmp(line, name, tab - line) == 0) {
            fclose(records);
            return NERR_DuplicateShare;
        }
    }
    fprintf(records, "%s\t%s\n", name, folder);
    fclose(records);
    return NERR_Success;
}
