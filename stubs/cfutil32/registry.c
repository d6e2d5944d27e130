/* Stand-in for intfcfg\cfutil32.dll, part 1: the SICL configuration store. On Windows it is the registry key
   HKLM\SOFTWARE\<mfgName>\<keyName>\CurrentVersion (mfgName/keyName under SOFTWARE\Agilent\IO Libraries); under
   Mono that registry is a tree of folders (lower-case key names) each holding a values.xml, below
   $MONO_REGISTRY_PATH or /etc/mono/registry. This file reads and writes those same files, in Mono's format. */
#define _DEFAULT_SOURCE
#define _XOPEN_SOURCE 700
#include "cfutil32.h"
#include <ctype.h>
#include <dirent.h>
#include <errno.h>
#include <ftw.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <sys/stat.h>
#include <unistd.h>

#define MAX_VALUES 512

typedef struct {
	char name[256];
	char type[32];
	const char *chunk, *inner;
	size_t chunkLen, innerLen;
} Entry;

static void lower_path(char *s)
{
	for (; *s; s++)
		*s = (*s == '\\') ? '/' : (char)tolower((unsigned char)*s);
}

static char *load(const char *path)
{
	FILE *f = fopen(path, "rb");
	if (!f)
		return NULL;
	fseek(f, 0, SEEK_END);
	long n = ftell(f);
	fseek(f, 0, SEEK_SET);
	char *buf = malloc(n + 1);
	buf[fread(buf, 1, n, f)] = 0;
	fclose(f);
	return buf;
}

static void unescape(const char *in, size_t len, char *out, size_t size)
{
	static const char *names[] = { "&lt;", "&gt;", "&quot;", "&apos;", "&amp;" };
	static const char chars[] = "<>\"'&";
	size_t o = 0;
	for (size_t i = 0; i < len && o + 1 < size; o++) {
		int k;
		for (k = 0; k < 5; k++)
			if (strncmp(in + i, names[k], strlen(names[k])) == 0)
				break;
		out[o] = k < 5 ? chars[k] : in[i];
		i += k < 5 ? strlen(names[k]) : 1;
	}
	if (size)
		out[o] = 0;
}

static void escape(const char *in, FILE *f)
{
	for (; *in; in++) {
		switch (*in) {
		case '<': fputs("&lt;", f); break;
		case '>': fputs("&gt;", f); break;
		case '"': fputs("&quot;", f); break;
		case '\'': fputs("&apos;", f); break;
		case '&': fputs("&amp;", f); break;
		default: fputc(*in, f);
		}
	}
}

static void attribute(const char *p, const char *end, const char *attr, char *out, size_t size)
{
	char pattern[32];
	snprintf(pattern, sizeof pattern, "%s=\"", attr);
	out[0] = 0;
	const char *a = strstr(p, pattern);
	if (!a || a > end)
		return;
	a += strlen(pattern);
	const char *q = strchr(a, '"');
	if (q && q < end)
		unescape(a, q - a, out, size);
}

/* Splits a values.xml into its <value> elements. */
static int parse(const char *buf, Entry *e, int max)
{
	int n = 0;
	const char *p = buf;
	while (buf && n < max && (p = strstr(p, "<value")) != NULL) {
		if (p[6] == 's') { p += 6; continue; } /* <values> */
		const char *gt = strchr(p, '>'), *end;
		if (!gt)
			break;
		attribute(p, gt, "name", e[n].name, sizeof e[n].name);
		attribute(p, gt, "type", e[n].type, sizeof e[n].type);
		if (gt[-1] == '/') {
			e[n].inner = gt;
			e[n].innerLen = 0;
			end = gt + 1;
		} else {
			const char *close = strstr(gt, "</value>");
			if (!close)
				break;
			e[n].inner = gt + 1;
			e[n].innerLen = close - gt - 1;
			end = close + 8;
		}
		e[n].chunk = p;
		e[n].chunkLen = end - p;
		n++;
		p = end;
	}
	return n;
}

static void registry_root(char *out, size_t size)
{
	const char *root = getenv("MONO_REGISTRY_PATH");
	snprintf(out, size, "%s/LocalMachine/software", root && *root ? root : "/etc/mono/registry");
}

int reg_key_path(const char *key, char *out, size_t size)
{
	char path[1024], mfg[256] = "", name[256] = "";
	registry_root(path, sizeof path);
	size_t len = strlen(path);
	snprintf(path + len, sizeof path - len, "/agilent/io libraries/values.xml");
	char *buf = load(path);
	Entry e[16];
	int n = parse(buf, e, 16);
	for (int i = 0; i < n; i++) {
		if (strcasecmp(e[i].name, "mfgName") == 0)
			unescape(e[i].inner, e[i].innerLen, mfg, sizeof mfg);
		if (strcasecmp(e[i].name, "keyName") == 0)
			unescape(e[i].inner, e[i].innerLen, name, sizeof name);
	}
	free(buf);
	if (!mfg[0] || !name[0])
		return 0;
	path[len] = 0;
	char rel[1024];
	snprintf(rel, sizeof rel, "/%s/%s/currentversion%s%s", mfg, name, *key ? "/" : "", key);
	lower_path(rel);
	snprintf(out, size, "%s%s", path, rel);
	return 1;
}

static int values_path(const char *key, char *out, size_t size)
{
	char dir[1024];
	if (!reg_key_path(key, dir, sizeof dir))
		return 0;
	snprintf(out, size, "%s/values.xml", dir);
	return 1;
}

int reg_get(const char *key, const char *name, char *type, size_t typeSize, char *text, size_t textSize)
{
	char path[1100];
	Entry e[MAX_VALUES];
	int found = 0;
	if (!values_path(key, path, sizeof path))
		return 0;
	char *buf = load(path);
	int n = parse(buf, e, MAX_VALUES);
	for (int i = 0; i < n && !found; i++) {
		if (strcasecmp(e[i].name, name) == 0) {
			snprintf(type, typeSize, "%s", e[i].type);
			unescape(e[i].inner, e[i].innerLen, text, textSize);
			found = 1;
		}
	}
	free(buf);
	return found;
}

int reg_enum_value(const char *key, int index, char *name, size_t nameSize, char *text, size_t textSize)
{
	char path[1100];
	Entry e[MAX_VALUES];
	int found = 0;
	if (!values_path(key, path, sizeof path))
		return 0;
	char *buf = load(path);
	if (index >= 0 && index < parse(buf, e, MAX_VALUES)) {
		snprintf(name, nameSize, "%s", e[index].name);
		unescape(e[index].inner, e[index].innerLen, text, textSize);
		found = 1;
	}
	free(buf);
	return found;
}

static void make_dirs(const char *dir)
{
	char tmp[1024];
	snprintf(tmp, sizeof tmp, "%s", dir);
	for (char *p = tmp + 1; *p; p++) {
		if (*p == '/') {
			*p = 0;
			mkdir(tmp, 0777);
			*p = '/';
		}
	}
	mkdir(tmp, 0777);
}

/* Rewrites values.xml without the named value, adding it back with the given type and text unless type is NULL. */
static int rewrite(const char *key, const char *name, const char *type, const char *text)
{
	char dir[1024], path[1100], tmp[1200];
	Entry e[MAX_VALUES];
	if (!reg_key_path(key, dir, sizeof dir))
		return 0;
	make_dirs(dir);
	snprintf(path, sizeof path, "%s/values.xml", dir);
	snprintf(tmp, sizeof tmp, "%s.%d", path, (int)getpid());
	char *buf = load(path);
	int n = parse(buf, e, MAX_VALUES), found = 0;
	FILE *f = fopen(tmp, "w");
	if (!f) {
		free(buf);
		return 0;
	}
	fputs("<values>\n", f);
	for (int i = 0; i < n; i++) {
		if (strcasecmp(e[i].name, name) == 0)
			found = 1;
		else
			fprintf(f, "%.*s\n", (int)e[i].chunkLen, e[i].chunk);
	}
	if (type) {
		fputs("<value name=\"", f);
		escape(name, f);
		fprintf(f, "\"\ntype=\"%s\">", type);
		escape(text, f);
		fputs("</value>\n", f);
	}
	fputs("</values>\n", f);
	fclose(f);
	free(buf);
	return rename(tmp, path) == 0 && (type || found);
}

int reg_set(const char *key, const char *name, const char *type, const char *text)
{
	return rewrite(key, name, type, text);
}

int reg_delete_value(const char *key, const char *name)
{
	return rewrite(key, name, NULL, NULL);
}

static int remove_entry(const char *path, const struct stat *sb, int flag, struct FTW *ftw)
{
	return remove(path);
}

int reg_delete_key(const char *key)
{
	char dir[1024];
	struct stat st;
	if (!*key || !reg_key_path(key, dir, sizeof dir) || stat(dir, &st) != 0)
		return 0;
	return nftw(dir, remove_entry, 16, FTW_DEPTH | FTW_PHYS) == 0;
}

int reg_enum_key(int index, char *name, size_t size)
{
	char dir[1024];
	int found = 0;
	if (!reg_key_path("", dir, sizeof dir))
		return 0;
	DIR *d = opendir(dir);
	struct dirent *de;
	while (d && !found && (de = readdir(d)) != NULL) {
		if (de->d_name[0] != '.' && de->d_type == DT_DIR && index-- == 0) {
			snprintf(name, size, "%s", de->d_name);
			found = 1;
		}
	}
	if (d)
		closedir(d);
	return found;
}

static const char b64[] = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789+/";

void base64_encode(const unsigned char *in, size_t len, char *out)
{
	for (size_t i = 0; i < len; i += 3) {
		unsigned v = in[i] << 16 | (i + 1 < len ? in[i + 1] << 8 : 0) | (i + 2 < len ? in[i + 2] : 0);
		*out++ = b64[v >> 18 & 63];
		*out++ = b64[v >> 12 & 63];
		*out++ = i + 1 < len ? b64[v >> 6 & 63] : '=';
		*out++ = i + 2 < len ? b64[v & 63] : '=';
	}
	*out = 0;
}

int base64_decode(const char *in, unsigned char *out, size_t size)
{
	unsigned v = 0;
	int bits = 0;
	size_t n = 0;
	for (; *in && *in != '='; in++) {
		const char *c = strchr(b64, *in);
		if (!c)
			continue;
		v = v << 6 | (unsigned)(c - b64);
		bits += 6;
		if (bits >= 8) {
			bits -= 8;
			if (n < size)
				out[n++] = (unsigned char)(v >> bits);
		}
	}
	return (int)n;
}
