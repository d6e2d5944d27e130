/* Stand-in for siclrpc.dll: the port-mapper calls of parts 010 and 021 (SiclRpc). The port mapper that answers
 * is the machine's own (Debian's rpcbind); pmap.h speaks its protocol. */
#include "pmap.h"

struct pmap { uint32_t pm_prog, pm_vers, pm_prot, pm_port; };

static int s_tcp = 1, s_timeout = 1000;

unsigned short setConnectProtocol(int tcpNonZero)
{
	s_tcp = tcpNonZero != 0;
	return 0;
}

unsigned short setConnectTimeout(int timeoutMilliSecs)
{
	s_timeout = timeoutMilliSecs;
	return 0;
}

/* The port of prog on the host in sockAddr, 0 when its port mapper does not answer or has no such program. */
unsigned short pmap_getport(struct sockaddr_in *sockAddr, uint32_t prog, uint32_t vers, uint32_t protocol)
{
	return pmap_port(sockAddr->sin_addr.s_addr, prog, vers, protocol, s_tcp, s_timeout);
}

/* Broadcasts the GETPORT call loops times and lists (zero-terminated) the hosts whose port mapper has the
 * program registered. Returns their number. */
int pmap_getlist(struct pmap map, int timeout, int loops, int maxCount, uint32_t *svrlist)
{
	unsigned char buf[256];
	struct sockaddr_in to = { 0 }, from;
	socklen_t fromlen = sizeof(from);
	uint32_t xid = (uint32_t)getpid() ^ map.pm_prog;
	int fd = socket(AF_INET, SOCK_DGRAM, 0), on = 1, count = 0, len;
	memset(svrlist, 0, maxCount * sizeof(uint32_t));
	setsockopt(fd, SOL_SOCKET, SO_BROADCAST, &on, sizeof(on));
	to.sin_family = AF_INET;
	to.sin_port = htons(111);
	to.sin_addr.s_addr = htonl(INADDR_BROADCAST);
	for (int loop = 0; loop < loops; loop++) {
		sendto(fd, buf, pmap_request(buf, 0, xid, map.pm_prog, map.pm_vers, map.pm_prot), 0, (struct sockaddr *)&to, sizeof(to));
		while (count < maxCount - 1 && ready(fd, POLLIN, timeout) &&
		       (len = recvfrom(fd, buf, sizeof(buf), 0, (struct sockaddr *)&from, &fromlen)) > 0) {
			int seen = 0;
			for (int i = 0; i < count; i++)
				seen |= svrlist[i] == from.sin_addr.s_addr;
			if (!seen && pmap_reply(buf, len, xid) > 0)
				svrlist[count++] = from.sin_addr.s_addr;
		}
	}
	close(fd);
	return count;
}
