#define _GNU_SOURCE
/* Stand-in for the SICL library (sicl32.dll): the entry points the parts call (Sicl in parts 010 and 021,
 * sicl_put_log in part 005). The one kind of session this machine can reach is on the LAN: "lan" opens the LAN
 * interface, "lan[host]:name" (with ";vxi11" or ";SICLLAN" after "lan" or after the name) opens a socket to the
 * host's server, at the port its port mapper gives for that protocol, or at "host:port" when the name holds one.
 * GPIB, VXI, USB and serial names answer as on a machine with no such hardware. Error numbers are the ones
 * the parts name (TestDevice). */
#include <netdb.h>
#include <pthread.h>
#include <stdio.h>
#include <stdlib.h>
#include <strings.h>
#include "../siclrpc/pmap.h"

#define ERR_BADADDR 3
#define ERR_BADID 4
#define ERR_NOCONN 6
#define ERR_NOTSUPP 8
#define ERR_UNKNOWNHOST 33
#define CMD_TIMEOUT 0x60008 /* LAN interface: connect timeout in ms */
#define CMD_FIND 0x6000A    /* SICL-LAN session: find the servers of the host's subnet */

typedef struct { int used, fd, device, timeout; uint32_t host; } session;

static session s_sess[64];
static int s_connect_timeout = 2000;
static __thread int t_errno;
static pthread_mutex_t s_lock = PTHREAD_MUTEX_INITIALIZER;

int sicl_put_log(const char *message)
{
	fprintf(stderr, "sicl_put_log: %s\n", message ? message : "");
	return 0;
}

static int fail(int err)
{
	t_errno = err;
	return err;
}

static session *get(int id)
{
	if (id < 1 || id > 64 || !s_sess[id - 1].used) {
		t_errno = ERR_BADID;
		return NULL;
	}
	return &s_sess[id - 1];
}

static int connect_port(uint32_t host, int port)
{
	struct sockaddr_in to = { 0 };
	int fd = socket(AF_INET, SOCK_STREAM, 0);
	int err = 0;
	socklen_t len = sizeof(err);
	to.sin_family = AF_INET;
	to.sin_port = htons(port);
	to.sin_addr.s_addr = host;
	fcntl(fd, F_SETFL, O_NONBLOCK);
	if (connect(fd, (struct sockaddr *)&to, sizeof(to)) != 0 &&
	    (errno != EINPROGRESS || !ready(fd, POLLOUT, s_connect_timeout) ||
	     getsockopt(fd, SOL_SOCKET, SO_ERROR, &err, &len) != 0 || err != 0)) {
		close(fd);
		return -1;
	}
	fcntl(fd, F_SETFL, 0);
	return fd;
}

int iopen(const char *addr)
{
	char intf[64] = "", host[128] = "", rest[128] = "", *colon;
	uint32_t ip = 0;
	int fd = -1, device = 0, port = 0, id = 0;
	if (sscanf(addr, "%63[^[:][%127[^]]]:%127s", intf, host, rest) >= 2) {
		struct addrinfo hints = { 0 }, *ai;
		hints.ai_family = AF_INET;
		if (strncasecmp(intf, "lan", 3) != 0)
			return fail(ERR_BADADDR), 0;
		if ((colon = strchr(host, ':')) != NULL) {
			*colon = 0;
			port = atoi(colon + 1);
		}
		if (getaddrinfo(host, NULL, &hints, &ai) != 0)
			return fail(ERR_UNKNOWNHOST), 0;
		ip = ((struct sockaddr_in *)ai->ai_addr)->sin_addr.s_addr;
		freeaddrinfo(ai);
		if (!port) /* SICL-LAN 0x0607AC, else VXI-11 core 0x0607AF */
			port = pmap_port(ip, strcasestr(addr, "sicllan") ? 0x0607AC : 0x0607AF, 1, 6, 1, s_connect_timeout);
		if (!port || (fd = connect_port(ip, port)) < 0)
			return fail(ERR_NOCONN), 0;
		device = 1;
	} else if (strncasecmp(addr, "lan", 3) != 0 || strchr(addr, ',')) {
		return fail(ERR_BADADDR), 0;
	}
	pthread_mutex_lock(&s_lock);
	for (int i = 0; i < 64 && !id; i++)
		if (!s_sess[i].used) {
			s_sess[i] = (session){ 1, fd, device, 0, ip };
			id = i + 1;
		}
	pthread_mutex_unlock(&s_lock);
	if (!id && fd >= 0)
		close(fd);
	t_errno = 0;
	return id;
}

int iclose(int id)
{
	session *ss = get(id);
	if (!ss)
		return ERR_BADID;
	if (ss->fd >= 0)
		close(ss->fd);
	ss->used = 0;
	return 0;
}

int itimeout(int id, int tval)
{
	session *ss = get(id);
	if (!ss)
		return ERR_BADID;
	ss->timeout = tval;
	return 0;
}

int ilock(int id)
{
	return get(id) ? 0 : ERR_BADID;
}

int iunlock(int id)
{
	return get(id) ? 0 : ERR_BADID;
}

/* CMD_FIND: data[0] host bits to ignore, data[1] find time in ms; answers with the (zero-terminated) addresses
 * whose port mapper has SICL-LAN registered. */
int icmd(int id, int cmd, int *data)
{
	session *ss = get(id);
	if (!ss)
		return ERR_BADID;
	if (cmd == CMD_TIMEOUT && !ss->device) {
		s_connect_timeout = data[0];
		return 0;
	}
	if (cmd == CMD_FIND && ss->device) {
		int bits = data[0] < 0 ? 0 : data[0] > 7 ? 7 : data[0], wait = data[1], count = 0;
		uint32_t first = ntohl(ss->host) & ~((1u << bits) - 1);
		for (uint32_t i = 0; i < (1u << bits); i++)
			if (pmap_port(htonl(first + i), 0x0607AC, 1, 6, 0, wait))
				data[count++] = (int)htonl(first + i);
		data[count] = 0;
		return 0;
	}
	return fail(ERR_NOTSUPP);
}

int igeterrno(void)
{
	return t_errno;
}

const char *igeterrstr(int errcode)
{
	switch (errcode) {
	case 0: return "No error";
	case ERR_BADADDR: return "Invalid address";
	case ERR_BADID: return "Invalid session identifier";
	case ERR_NOCONN: return "No connection";
	case ERR_NOTSUPP: return "Operation not supported";
	case ERR_UNKNOWNHOST: return "Unknown host";
	default: return "Unknown error";
	}
}

int igetintftype(int id, int *pdata)
{
	if (!get(id))
		return ERR_BADID;
	*pdata = 9; /* LAN */
	return 0;
}

int igetsesstype(int id, int *pdata)
{
	session *ss = get(id);
	if (!ss)
		return ERR_BADID;
	*pdata = ss->device ? 2 : 1;
	return 0;
}

/* The GPIB and VXI calls need a GPIB or VXI session, which no name opens here. */
int igpibbusstatus(int id, int request, int *result)
{
	return get(id) ? fail(ERR_NOTSUPP) : ERR_BADID;
}

int igpibatnctl(int id, int atnval)
{
	return get(id) ? fail(ERR_NOTSUPP) : ERR_BADID;
}

int igpibsendcmd(int id, unsigned char *buf, int length)
{
	return get(id) ? fail(ERR_NOTSUPP) : ERR_BADID;
}

int ivxirminfo(int id, int laddr, void *info)
{
	return get(id) ? fail(ERR_NOTSUPP) : ERR_BADID;
}

int ivxiwaitnormop(int id)
{
	return get(id) ? fail(ERR_NOTSUPP) : ERR_BADID;
}

/* Re-reads the hardware list: there is none. */
int sicl_read_hw_info(void)
{
	return 0;
}
