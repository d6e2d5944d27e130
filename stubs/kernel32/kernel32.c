/* Stand-in for the Win32 kernel32.dll entry points that the parts call and Mono lacks:
   GetPrivateProfileStringW (reads a key of an INI file, e.g. [CfgLan] of intfcfg\intfcfg.ini) and
   GetSystemWow64Directory (there is no WOW64 folder here, so it answers as 32-bit Windows does: 0, empty).
   Strings marshalled as CharSet.Unicode arrive under Mono as 2-byte UTF-16 units. */
#include <ctype.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

typedef unsigned short wchar16;

static void to_utf8(const wchar16 *in, char *out, size_t size)
{
	size_t o = 0;
	for (; in && *in && o + 4 < size; in++) {
		unsigned c = *in;
		if (c < 0x80)
			out[o++] = (char)c;
		else if (c < 0x800) {
			out[o++] = (char)(0xC0 | c >> 6);
			out[o++] = (char)(0x80 | (c & 0x3F));
		} else {
			out[o++] = (char)(0xE0 | c >> 12);
			out[o++] = (char)(0x80 | (c >> 6 & 0x3F));
			out[o++] = (char)(0x80 | (c & 0x3F));
		}
	}
	out[o] = 0;
}

/* Copies UTF-8 text into a UTF-16 buffer of size units, cut to fit; returns the units copied. */
static int to_utf16(const char *in, wchar16 *out, int size)
{
	int o = 0;
	const unsigned char *p = (const unsigned char *)in;
	while (*p && o < size - 1) {
		unsigned c = *p++;
		if (c >= 0xE0 && p[0] && p[1]) {
			c = (c & 0x0F) << 12 | (p[0] & 0x3F) << 6 | (p[1] & 0x3F);
			p += 2;
		} else if (c >= 0xC0 && p[0]) {
			c = (c & 0x1F) << 6 | (p[0] & 0x3F);
			p += 1;
		}
		out[o++] = (wchar16)c;
	}
	if (size > 0)
		out[o] = 0;
	return o;
}

static char *trim(char *s)
{
	while (isspace((unsigned char)*s))
		s++;
	char *end = s + strlen(s);
	while (end > s && isspace((unsigned char)end[-1]))
		*--end = 0;
	return s;
}

int GetPrivateProfileStringW(const wchar16 *lpAppName, const wchar16 *lpKeyName, const wchar16 *lpDefault,
	wchar16 *lpReturnedString, int nSize, const wchar16 *lpFileName)
{
	char app[512], key[512], path[1024], line[4096], value[4096];
	to_utf8(lpAppName, app, sizeof app);
	to_utf8(lpKeyName, key, sizeof key);
	to_utf8(lpFileName, path, sizeof path);
	to_utf8(lpDefault, value, sizeof value);
	char *d = trim(value);
	memmove(value, d, strlen(d) + 1);
	for (char *p = path; *p; p++)
		if (*p == '\\')
			*p = '/';
	FILE *f = fopen(path, "r");
	int inSection = 0;
	while (f && fgets(line, sizeof line, f)) {
		char *s = trim(line + (strncmp(line, "\xEF\xBB\xBF", 3) == 0 ? 3 : 0));
		char *eq = strchr(s, '=');
		if (*s == '[') {
			char *close = strchr(s, ']');
			if (close)
				*close = 0;
			inSection = strcasecmp(trim(s + 1), app) == 0;
		} else if (inSection && *s != ';' && eq) {
			*eq = 0;
			if (strcasecmp(trim(s), key) == 0) {
				char *v = trim(eq + 1);
				size_t n = strlen(v);
				if (n >= 2 && (v[0] == '"' || v[0] == '\'') && v[n - 1] == v[0]) {
					v[n - 1] = 0;
					v++;
				}
				snprintf(value, sizeof value, "%s", v);
				break;
			}
		}
	}
	if (f)
		fclose(f);
	return to_utf16(value, lpReturnedString, nSize);
}

int GetSystemWow64Directory(char *lpBuffer, unsigned size)
{
	if (lpBuffer && size > 0)
		lpBuffer[0] = 0;
	return 0;
}
