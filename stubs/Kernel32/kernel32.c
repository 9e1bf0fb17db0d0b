/*
 * Stand-in for the Windows kernel32.dll on Linux: the one export the plug-in calls,
 * GetDriveType (Eldeza.Project NetStoragePathValidator).
 * It answers from the file system that holds the path: a network file system is a remote
 * drive, any other one a fixed drive, and a path that cannot be read has no root directory.
 */
#include <stdint.h>
#include <stdlib.h>
#include <sys/vfs.h>

#define DRIVE_NO_ROOT_DIR 1
#define DRIVE_FIXED 3
#define DRIVE_REMOTE 4

/* statfs f_type values of the network file systems (linux/magic.h and the file systems' sources). */
static const unsigned long network_file_systems[] = {
    0x6969UL,     /* NFS */
    0x517BUL,     /* SMB */
    0xFF534D42UL, /* CIFS */
    0xFE534D42UL, /* SMB2 */
    0x564CUL,     /* NCP */
    0x5346414FUL, /* AFS */
    0x6B414653UL, /* kAFS */
    0x73757245UL, /* CODA */
    0x01021997UL, /* 9P */
    0x47504653UL, /* GPFS */
    0x0BD00BD0UL, /* Lustre */
    0x00C36400UL, /* Ceph */
};

/* Writes the UTF-16 path as UTF-8 into a new buffer. */
static char *to_utf8(const uint16_t *path)
{
    size_t length = 0;
    while (path[length] != 0)
        length++;

    char *result = malloc(length * 3 + 1);
    if (result == NULL)
        return NULL;

    char *out = result;
    for (size_t i = 0; i < length; i++) {
        uint32_t c = path[i];
        if (c >= 0xD800 && c < 0xDC00 && path[i + 1] >= 0xDC00 && path[i + 1] < 0xE000) {
            c = 0x10000 + ((c - 0xD800) << 10) + (path[i + 1] - 0xDC00);
            i++;
        }
        if (c < 0x80) {
            *out++ = (char)c;
        } else if (c < 0x800) {
            *out++ = (char)(0xC0 | (c >> 6));
            *out++ = (char)(0x80 | (c & 0x3F));
        } else if (c < 0x10000) {
            *out++ = (char)(0xE0 | (c >> 12));
            *out++ = (char)(0x80 | ((c >> 6) & 0x3F));
            *out++ = (char)(0x80 | (c & 0x3F));
        } else {
            *out++ = (char)(0xF0 | (c >> 18));
            *out++ = (char)(0x80 | ((c >> 12) & 0x3F));
            *out++ = (char)(0x80 | ((c >> 6) & 0x3F));
            *out++ = (char)(0x80 | (c & 0x3F));
        }
    }
    *out = '\0';
    return result;
}

/* The P/Invoke names GetDriveType (CharSet.Unicode: the path comes as UTF-16); outside Windows
   the runtime looks for that name as it is. */
unsigned int GetDriveType(const uint16_t *root_path_name)
{
    if (root_path_name == NULL)
        return DRIVE_NO_ROOT_DIR;

    char *path = to_utf8(root_path_name);
    if (path == NULL)
        return DRIVE_NO_ROOT_DIR;

    struct statfs info;
    int failed = statfs(path, &info);
    free(path);
    if (failed != 0)
        return DRIVE_NO_ROOT_DIR;

    for (size_t i = 0; i < sizeof network_file_systems / sizeof network_file_systems[0]; i++) {
        if ((unsigned long)(uint32_t)info.f_type == network_file_systems[i])
            return DRIVE_REMOTE;
    }
    return DRIVE_FIXED;
}
