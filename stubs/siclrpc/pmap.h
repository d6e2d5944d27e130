/* Port-mapper client (RFC 1833, program 100000 version 2, PMAPPROC_GETPORT) shared by the siclrpc, sicl32 and visa32
 * stand-ins. The port mapper that answers is the machine's own (Debian's rpcbind). */
#include <arpa/inet.h>
#include <errno.h>
#include <fcntl.h>
#include <netinet/in.h>
#include <poll.h>
#include <stdint.h>
#include <string.h>
#include <sys/socket.h>
#include <time.h>
#include <unistd.h>

/* poll() for one socket, carried on across the signals Mono's runtime sends: 1 ready, 0 timed out. */
static int ready(int fd, short events, int timeout)
{
	struct pollfd pfd = { fd, events, 0 };
	struct timespec now, end;
	clock_gettime(CLOCK_MONOTONIC, &end);
	end.tv_sec += timeout / 1000;
	end.tv_nsec += (timeout % 1000) * 1000000L;
	for (;;) {
		int left = -1, rc;
		if (timeout >= 0) {
			clock_gettime(CLOCK_MONOTONIC, &now);
			left = (int)((end.tv_sec - now.tv_sec) * 1000 + (end.tv_nsec - now.tv_nsec) / 1000000);
			left = left < 0 ? 0 : left;
		}
		if ((rc = poll(&pfd, 1, left)) >= 0 || errno != EINTR)
			return rc == 1;
	}
}

/* The GETPORT call; the TCP form starts with its record mark. */
static int pmap_request(unsigned char *out, int tcp, uint32_t xid, uint32_t prog, uint32_t vers, uint32_t prot)
{
	uint32_t words[] = { 0x80000000u | 56, xid, 0, 2, 100000, 2, 3, 0, 0, 0, 0, prog, vers, prot, 0 };
	for (int i = 0; i < 15; i++)
		words[i] = htonl(words[i]);
	memcpy(out, tcp ? words : words + 1, tcp ? 60 : 56);
	return tcp ? 60 : 56;
}

/* The port of an accepted reply to xid (0 when the program is not registered), or -1. */
static int pmap_reply(const unsigned char *in, int len, uint32_t xid)
{
	uint32_t w[16];
	int n = len / 4 < 16 ? len / 4 : 16, at;
	memcpy(w, in, n * 4);
	for (int i = 0; i < n; i++)
		w[i] = ntohl(w[i]);
	if (n < 7 || w[0] != xid || w[1] != 1 || w[2] != 0)
		return -1;
	at = 5 + (int)((w[4] + 3) / 4);
	return at + 1 < n && w[at] == 0 ? (int)(w[at + 1] & 0xFFFF) : -1;
}

/* Asks the port mapper of host (network order) for the port of prog/vers/prot over TCP or UDP. */
static unsigned short pmap_port(uint32_t host, uint32_t prog, uint32_t vers, uint32_t prot, int tcp, int timeout)
{
	struct sockaddr_in to = { 0 };
	unsigned char buf[256];
	uint32_t xid = (uint32_t)getpid() ^ prog ^ host;
	int fd = socket(AF_INET, tcp ? SOCK_STREAM : SOCK_DGRAM, 0), len, got = 0, port = -1;
	to.sin_family = AF_INET;
	to.sin_port = htons(111);
	to.sin_addr.s_addr = host;
	fcntl(fd, F_SETFL, O_NONBLOCK);
	if ((connect(fd, (struct sockaddr *)&to, sizeof(to)) == 0 || (errno == EINPROGRESS && ready(fd, POLLOUT, timeout))) &&
	    send(fd, buf, pmap_request(buf, tcp, xid, prog, vers, prot), MSG_NOSIGNAL) > 0) {
		while (port < 0 && ready(fd, POLLIN, timeout) && (len = recv(fd, buf + got, sizeof(buf) - got, 0)) > 0) {
			got += len;
			port = tcp ? (got > 4 ? pmap_reply(buf + 4, got - 4, xid) : -1) : pmap_reply(buf, got, xid);
			got = tcp ? got : 0;
		}
	}
	close(fd);
	return port > 0 ? (unsigned short)port : 0;
}
