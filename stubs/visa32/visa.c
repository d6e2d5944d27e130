/* Stand-in for the VISA libraries (visa32.dll, visa64.dll, agvisa32.dll): the entry points the parts call.
 * It does real work on the one kind of resource this machine can reach, an instrument on the LAN:
 * TCPIP<n>::<host>::<port>::SOCKET on that socket, TCPIP<n>::<host>[::<name>]::INSTR at the port that the host's
 * port mapper gives for the VXI-11 core program (pmap.h), both spoken as plain SCPI: open, write, read to the
 * terminator, clear, read the status byte through *STB?. A VISA alias (CurrentVersion\VisaDevices) opens its
 * resource. viFindRsrc lists the TCPIP instruments configured in the registry (Mono's file registry,
 * CurrentVersion\INTFn\VISADev\<device>\<address>) and those the setting VISA_RESOURCES names (an environment
 * variable, addresses separated by ';'); each configured one's resource information is what its section holds.
 * It answers as the installation's own VISA (its manufacturer id). GPIB, USB, VXI, serial and the other resources
 * answer as on a machine with no such hardware. */
#define _GNU_SOURCE
#include <dirent.h>
#include <netdb.h>
#include <pthread.h>
#include <regex.h>
#include <stdarg.h>
#include <stdio.h>
#include <stdlib.h>
#include <strings.h>
#include "../siclrpc/pmap.h"

#define VI_SUCCESS 0
#define VI_SUCCESS_TERM_CHAR 0x3FFF0005
#define VI_SUCCESS_MAX_CNT 0x3FFF0006
#define VI_WARN_UNKNOWN_STATUS 0x3FFF0085
#define VI_ERROR_INV_OBJECT ((int)0xBFFF000E)
#define VI_ERROR_RSRC_NFOUND ((int)0xBFFF0011)
#define VI_ERROR_INV_RSRC_NAME ((int)0xBFFF0012)
#define VI_ERROR_TMO ((int)0xBFFF0015)
#define VI_ERROR_NSUP_ATTR ((int)0xBFFF001D)
#define VI_ERROR_ALLOC ((int)0xBFFF003C)
#define VI_ERROR_IO ((int)0xBFFF003E)
#define VI_ERROR_NSUP_OPER ((int)0xBFFF0067)
#define VI_ERROR_CONN_LOST ((int)0xBFFF00A6)

#define VI_ATTR_RSRC_CLASS 0xBFFF0001u
#define VI_ATTR_RSRC_NAME 0xBFFF0002u
#define VI_ATTR_TERMCHAR 0x3FFF0018u
#define VI_ATTR_TMO_VALUE 0x3FFF001Au
#define VI_ATTR_TERMCHAR_EN 0x3FFF0038u
#define VI_ATTR_INTF_TYPE 0x3FFF0171u
#define VI_ATTR_RSRC_MANF_ID 0x3FFF0175u
#define VI_ATTR_RSRC_IMPL_VERSION 0x3FFF0003u
#define VI_ATTR_RSRC_MANF_NAME 0xBFFF0174u
#define VI_ATTR_INTF_NUM 0x3FFF0176u
#define VI_ATTR_TCPIP_ADDR 0xBFFF0195u
#define VI_ATTR_TCPIP_HOSTNAME 0xBFFF0196u
#define VI_ATTR_TCPIP_PORT 0x3FFF0197u
/* Vendor attributes of the resource manager session; the resource name comes in through the buffer. */
#define AG_ATTR_RSRC_INFO 0x0FFF803Au  /* "DVLA:method:": defined, discoverable, LXI, auto-identify (VisaDiscovery) */
#define AG_ATTR_RSRC_CHECK 0x0FFF8033u /* the status of reaching the resource (TestDevice) */

enum { FREE, RM, FIND, SOCK };
typedef struct {
	int kind, rm, fd;
	short intf_num;
	unsigned tmo;
	unsigned char termchar;
	unsigned short termchar_en;
	char name[256], host[128], port[16], cls[16];
	char (*list)[256];
	int count, next;
	char buf[4096];
	int len;
} session;

static session s_sess[256];
static pthread_mutex_t s_lock = PTHREAD_MUTEX_INITIALIZER;

static session *get(int vi, int kind)
{
	if (vi < 1 || vi > 256 || s_sess[vi - 1].kind == FREE || (kind != FREE && s_sess[vi - 1].kind != kind))
		return NULL;
	return &s_sess[vi - 1];
}

static int alloc(int kind, int rm)
{
	int vi = 0;
	pthread_mutex_lock(&s_lock);
	for (int i = 0; i < 256 && !vi; i++)
		if (s_sess[i].kind == FREE) {
			memset(&s_sess[i], 0, sizeof(session));
			s_sess[i].kind = kind;
			s_sess[i].rm = rm;
			s_sess[i].fd = -1;
			s_sess[i].tmo = 2000;
			s_sess[i].termchar = '\n';
			vi = i + 1;
		}
	pthread_mutex_unlock(&s_lock);
	return vi;
}

/* Splits a resource name. Returns the interface type (1 GPIB, 2 VXI, 3 GPIB-VXI, 4 ASRL, 5 PXI, 6 TCPIP, 7 USB)
 * or VI_ERROR_INV_RSRC_NAME, and the canonical (expanded) name. */
static int parse(const char *name, short *num, char *cls, char *host, char *port, char *expanded)
{
	static const char *prefixes[] = { "GPIB-VXI", "GPIB", "VXI", "ASRL", "PXI", "TCPIP", "USB" };
	static const int types[] = { 3, 1, 2, 4, 5, 6, 7 };
	static const char *classes[] = { "INSTR", "SOCKET", "INTFC", "BACKPLANE", "SERVANT", "MEMACC", "RAW" };
	char tok[8][128];
	int n = 0, type = -1;
	const char *p = name;
	while (n < 8) {
		const char *e = strstr(p, "::");
		size_t len = e ? (size_t)(e - p) : strlen(p);
		if (len >= sizeof(tok[0]))
			return VI_ERROR_INV_RSRC_NAME;
		memcpy(tok[n], p, len);
		tok[n++][len] = 0;
		if (!e)
			break;
		p = e + 2;
	}
	for (int i = 0; i < 7 && type < 0; i++) {
		size_t len = strlen(prefixes[i]);
		char *end;
		if (strncasecmp(tok[0], prefixes[i], len) == 0) {
			*num = tok[0][len] ? (short)strtol(tok[0] + len, &end, 10) : 0;
			if (tok[0][len] && *end)
				return VI_ERROR_INV_RSRC_NAME;
			type = types[i];
			sprintf(expanded, "%s%d", prefixes[i], *num);
		}
	}
	if (type < 0)
		return VI_ERROR_INV_RSRC_NAME;
	strcpy(cls, "INSTR");
	for (int i = 0; i < 7; i++)
		if (n > 1 && strcasecmp(tok[n - 1], classes[i]) == 0) {
			strcpy(cls, classes[i]);
			n--;
		}
	host[0] = port[0] = 0;
	if (type == 6) {
		if (n < 2 || (strcmp(cls, "SOCKET") == 0 && n != 3))
			return VI_ERROR_INV_RSRC_NAME;
		strcpy(host, tok[1]);
		if (strcmp(cls, "SOCKET") == 0)
			strcpy(port, tok[2]);
	}
	for (int i = 1; i < n; i++)
		sprintf(expanded + strlen(expanded), "::%s", tok[i]);
	sprintf(expanded + strlen(expanded), "::%s", cls);
	return type;
}

/* A TCP connection to host:port, or -1 when nothing answers within timeout milliseconds. */
static int connect_to(const char *host, const char *port, int timeout)
{
	struct addrinfo hints = { 0 }, *ai;
	int fd = -1, err = 0;
	socklen_t len = sizeof(err);
	hints.ai_family = AF_INET;
	hints.ai_socktype = SOCK_STREAM;
	if (getaddrinfo(host, port, &hints, &ai) != 0)
		return -1;
	fd = socket(AF_INET, SOCK_STREAM, 0);
	fcntl(fd, F_SETFL, O_NONBLOCK);
	if (connect(fd, ai->ai_addr, ai->ai_addrlen) != 0) {
		if (errno != EINPROGRESS || !ready(fd, POLLOUT, timeout) ||
		    getsockopt(fd, SOL_SOCKET, SO_ERROR, &err, &len) != 0 || err != 0) {
			close(fd);
			fd = -1;
		}
	}
	freeaddrinfo(ai);
	if (fd >= 0)
		fcntl(fd, F_SETFL, 0);
	return fd;
}

/* A connection to a TCPIP resource: a SOCKET at its port, an INSTR at the port that the host's port mapper gives
 * for the VXI-11 core program (which port is put in port); -1 when nothing answers within timeout milliseconds. */
static int open_rsrc(const char *host, char *port, const char *cls, int timeout)
{
	struct addrinfo hints = { 0 }, *ai;
	unsigned short found = 0;
	hints.ai_family = AF_INET;
	if (strcmp(cls, "INSTR") == 0 && getaddrinfo(host, NULL, &hints, &ai) == 0) {
		found = pmap_port(((struct sockaddr_in *)ai->ai_addr)->sin_addr.s_addr, 0x0607AF, 1, 6, 1, timeout);
		freeaddrinfo(ai);
		sprintf(port, "%u", found);
	}
	if (strcmp(cls, "SOCKET") != 0 && !found)
		return -1;
	return connect_to(host, port, timeout);
}

static const char *resolve(const char *name, char *target);

int viOpenDefaultRM(int *vi)
{
	*vi = alloc(RM, 0);
	return *vi ? VI_SUCCESS : VI_ERROR_ALLOC;
}

int viGetDefaultRM(int *vi)
{
	return viOpenDefaultRM(vi);
}

int viParseRsrcEx(int rm, const char *name, short *type, short *num, char *cls, char *expanded, char *alias)
{
	char host[128], port[16], c[16], x[256], target[256];
	int t = parse(resolve(name, target), num, c, host, port, x);
	if (t < 0)
		return t;
	*type = (short)t;
	if (cls)
		strcpy(cls, c);
	if (expanded)
		strcpy(expanded, x);
	if (alias)
		strcpy(alias, strcmp(target, name) ? name : "");
	return t == 6 ? VI_SUCCESS : VI_ERROR_RSRC_NFOUND;
}

int viParseRsrc(int rm, const char *name, short *type, short *num)
{
	return viParseRsrcEx(rm, name, type, num, NULL, NULL, NULL);
}

int viOpen(int rm, const char *name, int mode, int timeout, int *vi)
{
	char host[128], port[16], cls[16], x[256], target[256];
	short num;
	int t = parse(resolve(name, target), &num, cls, host, port, x), fd;
	session *ss;
	*vi = 0;
	if (!get(rm, RM))
		return VI_ERROR_INV_OBJECT;
	if (t < 0)
		return t;
	if (t != 6 || (fd = open_rsrc(host, port, cls, timeout > 2000 ? timeout : 2000)) < 0)
		return VI_ERROR_RSRC_NFOUND;
	if (!(*vi = alloc(SOCK, rm))) {
		close(fd);
		return VI_ERROR_ALLOC;
	}
	ss = get(*vi, SOCK);
	ss->fd = fd;
	ss->intf_num = num;
	strcpy(ss->name, x);
	strcpy(ss->host, host);
	strcpy(ss->port, port);
	strcpy(ss->cls, cls);
	return VI_SUCCESS;
}

int viClose(int vi)
{
	session *ss = get(vi, FREE);
	if (!ss)
		return VI_ERROR_INV_OBJECT;
	if (ss->kind == RM)
		for (int i = 0; i < 256; i++)
			if (s_sess[i].kind != FREE && s_sess[i].rm == vi)
				viClose(i + 1);
	if (ss->fd >= 0)
		close(ss->fd);
	free(ss->list);
	pthread_mutex_lock(&s_lock);
	ss->kind = FREE;
	pthread_mutex_unlock(&s_lock);
	return VI_SUCCESS;
}

/* Waits for the socket to be ready: 1 ready, 0 timed out. */
static int wait_for(session *ss, short events)
{
	return ready(ss->fd, events, ss->tmo == 0xFFFFFFFFu ? -1 : (int)ss->tmo);
}

int viWrite(int vi, const unsigned char *buf, int cnt, int *ret)
{
	session *ss = get(vi, SOCK);
	int n = 0;
	if (ret)
		*ret = 0;
	if (!ss)
		return VI_ERROR_INV_OBJECT;
	while (n < cnt) {
		ssize_t k;
		if (!wait_for(ss, POLLOUT))
			return VI_ERROR_TMO;
		if ((k = send(ss->fd, buf + n, cnt - n, MSG_NOSIGNAL)) == 0 || (k < 0 && errno != EINTR))
			return VI_ERROR_CONN_LOST;
		k = k < 0 ? 0 : k;
		n += k;
		if (ret)
			*ret = n;
	}
	return VI_SUCCESS;
}

/* Reads up to cnt bytes. With the terminator enabled (or forced) the read ends after it; without it the
 * read ends when the instrument stops sending (what VISA calls END on a socket). */
static int read_bytes(session *ss, unsigned char *buf, int cnt, int *ret, int force_term)
{
	int n = 0;
	*ret = 0;
	for (;;) {
		if (ss->len > 0) {
			int k = ss->len < cnt - n ? ss->len : cnt - n, term = 0;
			unsigned char *t = (ss->termchar_en || force_term) ? memchr(ss->buf, ss->termchar, k) : NULL;
			if (t) {
				k = (int)(t - (unsigned char *)ss->buf) + 1;
				term = 1;
			}
			memcpy(buf + n, ss->buf, k);
			memmove(ss->buf, ss->buf + k, ss->len - k);
			ss->len -= k;
			*ret = n += k;
			if (term)
				return VI_SUCCESS_TERM_CHAR;
			if (n == cnt)
				return VI_SUCCESS_MAX_CNT;
			if (!ss->termchar_en && !force_term)
				return VI_SUCCESS;
		}
		if (!wait_for(ss, POLLIN))
			return VI_ERROR_TMO;
		ssize_t got = recv(ss->fd, ss->buf, sizeof(ss->buf), 0);
		if (got == 0 || (got < 0 && errno != EINTR))
			return VI_ERROR_CONN_LOST;
		ss->len = got < 0 ? 0 : (int)got;
	}
}

int viRead(int vi, unsigned char *buf, int cnt, int *ret)
{
	session *ss = get(vi, SOCK);
	int dummy;
	if (!ss)
		return VI_ERROR_INV_OBJECT;
	return read_bytes(ss, buf, cnt, ret ? ret : &dummy, 0);
}

int viPrintf(int vi, const char *fmt, ...)
{
	char text[4096];
	va_list args;
	va_start(args, fmt);
	int len = vsnprintf(text, sizeof(text), fmt, args);
	va_end(args);
	return viWrite(vi, (unsigned char *)text, len < (int)sizeof(text) ? len : (int)sizeof(text) - 1, NULL);
}

int viReadSTB(int vi, short *status)
{
	session *ss = get(vi, SOCK);
	unsigned char line[64];
	int n, rc;
	if (!ss)
		return VI_ERROR_INV_OBJECT;
	if ((rc = viWrite(vi, (const unsigned char *)"*STB?\n", 6, NULL)) < 0)
		return rc;
	if ((rc = read_bytes(ss, line, sizeof(line) - 1, &n, 1)) < 0)
		return rc;
	line[n] = 0;
	*status = (short)atoi((char *)line);
	return VI_SUCCESS;
}

int viClear(int vi)
{
	session *ss = get(vi, SOCK);
	char drain[4096];
	if (!ss)
		return VI_ERROR_INV_OBJECT;
	ss->len = 0;
	while (recv(ss->fd, drain, sizeof(drain), MSG_DONTWAIT) > 0)
		;
	return VI_SUCCESS;
}

int viFlush(int vi, short mask)
{
	session *ss = get(vi, SOCK);
	if (!ss)
		return VI_ERROR_INV_OBJECT;
	if (mask & (1 | 4)) /* VI_READ_BUF, VI_READ_BUF_DISCARD */
		ss->len = 0;
	return VI_SUCCESS;
}

int viSetAttribute(int vi, unsigned attr, unsigned value)
{
	session *ss = get(vi, SOCK);
	if (!get(vi, FREE))
		return VI_ERROR_INV_OBJECT;
	if (ss && attr == VI_ATTR_TMO_VALUE)
		ss->tmo = value;
	else if (ss && attr == VI_ATTR_TERMCHAR)
		ss->termchar = (unsigned char)value;
	else if (ss && attr == VI_ATTR_TERMCHAR_EN)
		ss->termchar_en = (unsigned short)(value & 0xFFFF) != 0;
	else
		return VI_ERROR_NSUP_ATTR;
	return VI_SUCCESS;
}

static int in_configuration(const char *expanded, char *dir);
static const char *reg_value(const char *dir, const char *name, char *out, size_t size, const char *def);

int viGetAttribute(int vi, unsigned attr, void *value)
{
	session *ss = get(vi, FREE);
	if (!ss)
		return VI_ERROR_INV_OBJECT;
	if (ss->kind == RM && (attr == AG_ATTR_RSRC_INFO || attr == AG_ATTR_RSRC_CHECK)) {
		char *text = value, host[128], port[16], cls[16], x[256];
		short num;
		int t = parse(text, &num, cls, host, port, x), fd;
		if (t < 0)
			return t;
		if (attr == AG_ATTR_RSRC_INFO) {
			/* what the resource's own section holds: StaticallyDefined, Discoverable, AutoIdentify,
			 * IdnIdentificationType */
			char dir[1024], v[4][64];
			if (!in_configuration(x, dir))
				sprintf(text, "0%d01:idn:", t == 6);
			else
				sprintf(text, "%.1s%.1s0%.1s:%s:", reg_value(dir, "StaticallyDefined", v[0], 64, "1"),
					reg_value(dir, "Discoverable", v[1], 64, "1"), reg_value(dir, "AutoIdentify", v[2], 64, "1"),
					reg_value(dir, "IdnIdentificationType", v[3], 64, "idn"));
			return VI_SUCCESS;
		}
		if (t != 6 || (fd = open_rsrc(host, port, cls, 2000)) < 0)
			return VI_ERROR_RSRC_NFOUND;
		close(fd);
		return VI_SUCCESS;
	}
	if (ss->kind == RM && attr == VI_ATTR_RSRC_IMPL_VERSION) {
		*(unsigned *)value = 0x00100000; /* this stand-in's version, 1.0 */
		return VI_SUCCESS;
	}
	if (ss->kind == RM && attr == VI_ATTR_RSRC_MANF_NAME) {
		strcpy(value, "VISA stand-in");
		return VI_SUCCESS;
	}
	if (ss->kind != SOCK && !(ss->kind == RM && attr == VI_ATTR_RSRC_MANF_ID))
		return VI_ERROR_NSUP_ATTR;
	switch (attr) {
	case VI_ATTR_RSRC_CLASS: strcpy(value, ss->cls); break;
	case VI_ATTR_RSRC_NAME: strcpy(value, ss->name); break;
	case VI_ATTR_TCPIP_ADDR:
	case VI_ATTR_TCPIP_HOSTNAME: strcpy(value, ss->host); break;
	case VI_ATTR_INTF_TYPE: *(unsigned short *)value = 6; break;
	case VI_ATTR_INTF_NUM: *(unsigned short *)value = ss->intf_num; break;
	case VI_ATTR_TCPIP_PORT: *(unsigned short *)value = (unsigned short)atoi(ss->port); break;
	case VI_ATTR_RSRC_MANF_ID: *(unsigned short *)value = 0x0FFF; break; /* the installation's own VISA's */
	case VI_ATTR_TMO_VALUE: *(unsigned *)value = ss->tmo; break;
	case VI_ATTR_TERMCHAR: *(unsigned char *)value = ss->termchar; break;
	case VI_ATTR_TERMCHAR_EN: *(unsigned short *)value = ss->termchar_en; break;
	default: return VI_ERROR_NSUP_ATTR;
	}
	return VI_SUCCESS;
}

/* The folder of CurrentVersion in Mono's file registry (which keeps key names in lower case). */
static char *reg_root(char *root, size_t size)
{
	const char *reg = getenv("MONO_REGISTRY_PATH");
	snprintf(root, size, "%s/LocalMachine/software/agilent/io libraries/currentversion",
		 reg ? reg : "/etc/mono/registry");
	return root;
}

/* A string value of the key in folder dir (its values.xml), or def. */
static const char *reg_value(const char *dir, const char *name, char *out, size_t size, const char *def)
{
	char path[1200], text[65536], want[300], *at, *end;
	FILE *f;
	size_t n = 0;
	snprintf(path, sizeof(path), "%s/values.xml", dir);
	snprintf(want, sizeof(want), "<value name=\"%s\"", name);
	snprintf(out, size, "%s", def);
	if ((f = fopen(path, "r")) == NULL)
		return out;
	n = fread(text, 1, sizeof(text) - 1, f);
	fclose(f);
	text[n] = 0;
	if ((at = strcasestr(text, want)) != NULL && (at = strstr(at, "type=\"string\">")) != NULL &&
	    (end = strstr(at, "</value>")) != NULL) {
		at += strlen("type=\"string\">");
		snprintf(out, size, "%.*s", (int)(end - at), at);
	}
	return out;
}

/* The resource a VISA alias stands for (CurrentVersion\VisaDevices), else name itself. */
static const char *resolve(const char *name, char *target)
{
	char dir[600];
	return reg_value(strcat(reg_root(dir, sizeof(dir) - 16), "/visadevices"), name, target, 256, name);
}

/* The TCPIP addresses of the registry configuration, each with its folder in dirs (when given), and those of
 * VISA_RESOURCES. */
static int known_resources(char (*list)[256], char (*dirs)[1024], int max)
{
	const char *setting = getenv("VISA_RESOURCES");
	char root[512], path[1024], x[256], cls[16], host[128], port[16], item[256];
	struct dirent *intf, *dev, *addr;
	DIR *d1, *d2, *d3;
	short num;
	int n = 0;
	if ((d1 = opendir(reg_root(root, sizeof(root)))) != NULL) {
		while ((intf = readdir(d1)) != NULL)
			if (strncasecmp(intf->d_name, "intf", 4) == 0) {
				snprintf(path, sizeof(path), "%s/%s/visadev", root, intf->d_name);
				if ((d2 = opendir(path)) == NULL)
					continue;
				while ((dev = readdir(d2)) != NULL) {
					char sub[1024];
					if (dev->d_name[0] == '.')
						continue;
					snprintf(sub, sizeof(sub), "%s/%s", path, dev->d_name);
					if ((d3 = opendir(sub)) == NULL)
						continue;
					while ((addr = readdir(d3)) != NULL && n < max)
						if (parse(addr->d_name, &num, cls, host, port, x) == 6) {
							if (dirs)
								snprintf(dirs[n], 1024, "%.500s/%.500s", sub, addr->d_name);
							strcpy(list[n++], x);
						}
					closedir(d3);
				}
				closedir(d2);
			}
		closedir(d1);
	}
	for (const char *p = setting; p && *p && n < max; p += strcspn(p, ";"), p += *p == ';') {
		size_t len = strcspn(p, ";");
		if (len == 0 || len >= sizeof(item))
			continue;
		memcpy(item, p, len);
		item[len] = 0;
		if (parse(item, &num, cls, host, port, x) == 6) {
			if (dirs)
				dirs[n][0] = 0;
			strcpy(list[n++], x);
		}
	}
	return n;
}

/* Whether the resource is configured; its folder in dir. */
static int in_configuration(const char *expanded, char *dir)
{
	char list[64][256], dirs[64][1024];
	int n = known_resources(list, dirs, 64);
	for (int i = 0; i < n; i++)
		if (strcasecmp(list[i], expanded) == 0 && dirs[i][0]) {
			strcpy(dir, dirs[i]);
			return 1;
		}
	return 0;
}

/* VISA expressions: ? one character, * and + repeat the one before, [..] lists, \ escapes. */
static int matches(const char *expr, const char *name)
{
	char re[1024];
	int j = 0, ok;
	regex_t r;
	re[j++] = '^';
	for (const char *p = expr; *p && j < 1000; p++) {
		if (*p == '?')
			re[j++] = '.';
		else if (*p == '\\' && p[1]) {
			re[j++] = '\\';
			re[j++] = *++p;
		} else {
			if (strchr(".^${}", *p))
				re[j++] = '\\';
			re[j++] = *p;
		}
	}
	re[j++] = '$';
	re[j] = 0;
	if (regcomp(&r, re, REG_EXTENDED | REG_ICASE | REG_NOSUB) != 0)
		return 0;
	ok = regexec(&r, name, 0, NULL, 0) == 0;
	regfree(&r);
	return ok;
}

int viFindRsrc(int rm, const char *expr, int *vi, int *count, char *desc)
{
	char all[64][256];
	int n = known_resources(all, NULL, 64), found = 0;
	session *ss;
	*vi = 0;
	*count = 0;
	if (!get(rm, RM))
		return VI_ERROR_INV_OBJECT;
	if (!(*vi = alloc(FIND, rm)))
		return VI_ERROR_ALLOC;
	ss = get(*vi, FIND);
	ss->list = calloc(n ? n : 1, 256);
	for (int i = 0; i < n; i++) {
		int seen = 0;
		for (int k = 0; k < found; k++)
			seen |= strcasecmp(ss->list[k], all[i]) == 0;
		if (!seen && matches(expr, all[i]))
			strcpy(ss->list[found++], all[i]);
	}
	ss->count = *count = found;
	if (found == 0) {
		viClose(*vi);
		*vi = 0;
		return VI_ERROR_RSRC_NFOUND;
	}
	strcpy(desc, ss->list[0]);
	ss->next = 1;
	return VI_SUCCESS;
}

int viFindNext(int vi, char *desc)
{
	session *ss = get(vi, FIND);
	if (!ss)
		return VI_ERROR_INV_OBJECT;
	if (ss->next >= ss->count)
		return VI_ERROR_RSRC_NFOUND;
	strcpy(desc, ss->list[ss->next++]);
	return VI_SUCCESS;
}

int viStatusDesc(int vi, int status, char *desc)
{
	static const struct { int code; const char *text; } table[] = {
		{ VI_SUCCESS, "VI_SUCCESS: Operation completed successfully." },
		{ VI_SUCCESS_TERM_CHAR, "VI_SUCCESS_TERM_CHAR: The specified termination character was read." },
		{ VI_SUCCESS_MAX_CNT, "VI_SUCCESS_MAX_CNT: The number of bytes read is equal to the input count." },
		{ VI_ERROR_INV_OBJECT, "VI_ERROR_INV_OBJECT: The given session or object reference is invalid." },
		{ VI_ERROR_RSRC_NFOUND, "VI_ERROR_RSRC_NFOUND: Insufficient location information or resource not present in the system." },
		{ VI_ERROR_INV_RSRC_NAME, "VI_ERROR_INV_RSRC_NAME: Invalid resource reference specified. Parsing error." },
		{ VI_ERROR_TMO, "VI_ERROR_TMO: Timeout expired before operation completed." },
		{ VI_ERROR_NSUP_ATTR, "VI_ERROR_NSUP_ATTR: The specified attribute is not defined by the referenced session." },
		{ VI_ERROR_ALLOC, "VI_ERROR_ALLOC: Insufficient system resources to perform necessary memory allocation." },
		{ VI_ERROR_IO, "VI_ERROR_IO: Could not perform operation because of I/O error." },
		{ VI_ERROR_NSUP_OPER, "VI_ERROR_NSUP_OPER: The given session does not support this operation." },
		{ VI_ERROR_CONN_LOST, "VI_ERROR_CONN_LOST: The connection for the given session has been lost." },
	};
	for (size_t i = 0; i < sizeof(table) / sizeof(table[0]); i++)
		if (table[i].code == status) {
			strcpy(desc, table[i].text);
			return VI_SUCCESS;
		}
	sprintf(desc, "Unknown status 0x%08X.", (unsigned)status);
	return VI_WARN_UNKNOWN_STATUS;
}
