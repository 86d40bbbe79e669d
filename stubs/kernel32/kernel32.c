/*
 * Stand-in for kernel32.dll's GetLongPathName, which EmailSafe.exe calls through DllImport.
 * Built into libkernel32.so beside EmailSafe.exe and mapped in EmailSafe.exe.config. A Linux path
 * has no short form, so the long path is the path itself. Like Windows, it fails (returns 0) for a
 * path that does not exist, and returns the needed size when the buffer is too small.
 */
#include <string.h>
#include <sys/stat.h>

int GetLongPathName(const char *path, char *longPath, int longPathLength)
{
	char native[4096];
	struct stat st;
	size_t i, n = strlen(path);

	if (n >= sizeof(native)) return 0;
	for (i = 0; i <= n; i++) native[i] = path[i] == '\\' ? '/' : path[i];
	if (stat(native, &st) != 0) return 0;
	if ((int)n + 1 > longPathLength) return (int)n + 1;
	memcpy(longPath, path, n + 1);
	return (int)n;
}
