/* Stand-in for intfcfg\cfutil32.dll, part 2: what the DLL shares between processes on Windows (named mutexes,
   named events, the config event queue and the tables of assigned names, logical units, board numbers, IRQs and
   interface sections), kept as files in one folder that every process sees: $CFUTIL32_DIR, else /tmp/cfutil32.
   A lock is an flock() on a file, so another process is refused it and it goes with the process that held it;
   an event is set while its file exists; the queue is one message a line; the tables are "kind value" lines. */
#define _DEFAULT_SOURCE
#include "cfutil32.h"
#include <fcntl.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <sys/file.h>
#include <sys/stat.h>
#include <time.h>
#include <unistd.h>

static const char *lock_names[] = { "ace.lock", "ioconfig.lock" };
static int lock_fds[] = { -1, -1 };

int state_path(const char *name, char *out, size_t size)
{
	const char *dir = getenv("CFUTIL32_DIR");
	if (!dir || !*dir)
		dir = "/tmp/cfutil32";
	mkdir(dir, 0777);
	snprintf(out, size, "%s/%s", dir, name);
	return 1;
}

static void pause_ms(int ms)
{
	struct timespec t = { ms / 1000, (ms % 1000) * 1000000L };
	nanosleep(&t, NULL);
}

/* Opens a state file and holds it locked until close; -1 if it can't be opened. */
static int open_locked(const char *name, int flags)
{
	char path[1024];
	state_path(name, path, sizeof path);
	int fd = open(path, O_RDWR | O_CREAT | O_CLOEXEC | flags, 0666);
	if (fd >= 0)
		flock(fd, LOCK_EX);
	return fd;
}

static char *read_all(int fd)
{
	off_t n = lseek(fd, 0, SEEK_END);
	char *buf = malloc(n + 1);
	n = pread(fd, buf, n, 0);
	buf[n > 0 ? n : 0] = 0;
	return buf;
}

static void write_all(int fd, const char *data, size_t len)
{
	if (ftruncate(fd, 0) == 0 && pwrite(fd, data, len, 0) < 0)
		perror("cfutil32");
}

int lock_take(int which, int wait_ms)
{
	if (lock_fds[which] >= 0)
		return 1;
	char path[1024];
	state_path(lock_names[which], path, sizeof path);
	int fd = open(path, O_RDWR | O_CREAT | O_CLOEXEC, 0666);
	for (int waited = 0; fd >= 0; waited += 10) {
		if (flock(fd, LOCK_EX | LOCK_NB) == 0) {
			lock_fds[which] = fd;
			return 1;
		}
		if (wait_ms >= 0 && waited >= wait_ms)
			break;
		pause_ms(10);
	}
	if (fd >= 0)
		close(fd);
	return 0;
}

int lock_release(int which)
{
	if (lock_fds[which] < 0)
		return 0;
	flock(lock_fds[which], LOCK_UN);
	close(lock_fds[which]);
	lock_fds[which] = -1;
	return 1;
}

int lock_is_held(int which)
{
	if (lock_fds[which] >= 0)
		return 1;
	if (!lock_take(which, 0))
		return 1;
	lock_release(which);
	return 0;
}

/* op 0: is it there; 1: add it (1 if it was free); 2: remove it (1 if it was there). */
static int table_op(const char *kind, const char *value, int op)
{
	int fd = open_locked("tables", 0);
	if (fd < 0)
		return 0;
	char *buf = read_all(fd), *next;
	char *out = malloc(strlen(buf) + strlen(kind) + strlen(value) + 3);
	size_t keep = 0;
	int found = 0;
	for (char *line = buf; *line; line = next) {
		next = strchr(line, '\n');
		next = next ? next + 1 : line + strlen(line);
		size_t k = strlen(kind);
		int match = strncmp(line, kind, k) == 0 && line[k] == ' ' && strncasecmp(line + k + 1, value, strlen(value)) == 0
			&& line + k + 1 + strlen(value) + 1 == next;
		found |= match;
		if (!(match && op == 2)) {
			memcpy(out + keep, line, next - line);
			keep += next - line;
		}
	}
	if (op == 1 && !found)
		keep += sprintf(out + keep, "%s %s\n", kind, value);
	if (op)
		write_all(fd, out, keep);
	close(fd);
	free(buf);
	free(out);
	return op == 1 ? !found : found;
}

int table_has(const char *kind, const char *value) { return table_op(kind, value, 0); }
int table_add(const char *kind, const char *value) { return table_op(kind, value, 1); }
int table_remove(const char *kind, const char *value) { return table_op(kind, value, 2); }

void table_clear(void)
{
	int fd = open_locked("tables", O_TRUNC);
	if (fd >= 0)
		close(fd);
}

static int event_is_set(const char *name)
{
	char file[256], path[1024];
	struct stat st;
	snprintf(file, sizeof file, "%s.event", name);
	state_path(file, path, sizeof path);
	return stat(path, &st) == 0;
}

void event_set(const char *name, int on)
{
	char file[256], path[1024];
	snprintf(file, sizeof file, "%s.event", name);
	state_path(file, path, sizeof path);
	if (on)
		close(open(path, O_CREAT | O_WRONLY | O_CLOEXEC, 0666));
	else
		unlink(path);
}

/* 1 when the first event is set, 2 when the second is, 0 when wait_ms passed (a negative wait has no end). */
int event_wait2(const char *first, const char *second, int wait_ms)
{
	for (int waited = 0;; waited += 10) {
		if (event_is_set(first))
			return 1;
		if (second && event_is_set(second))
			return 2;
		if (wait_ms >= 0 && waited >= wait_ms)
			return 0;
		pause_ms(10);
	}
}

int event_wait(const char *name, int wait_ms) { return event_wait2(name, NULL, wait_ms); }

int queue_write(const char *message)
{
	int fd = open_locked("configEvents.queue", O_APPEND);
	if (fd < 0)
		return 0;
	char *line = malloc(strlen(message) + 2);
	sprintf(line, "%s\n", message);
	for (char *p = line; p[1]; p++)
		if (*p == '\n' || *p == '\r')
			*p = ' ';
	int ok = write(fd, line, strlen(line)) > 0;
	free(line);
	close(fd);
	return ok;
}

/* Takes the oldest message into buffer; 0 when none came within wait_ms. */
int queue_read(char *buffer, int size, int wait_ms)
{
	for (int waited = 0;; waited += 10) {
		int fd = open_locked("configEvents.queue", 0);
		if (fd < 0)
			return 0;
		char *buf = read_all(fd), *end = strchr(buf, '\n');
		if (end) {
			int len = (int)(end - buf) < size - 1 ? (int)(end - buf) : size - 1;
			memcpy(buffer, buf, len);
			buffer[len] = 0;
			write_all(fd, end + 1, strlen(end + 1));
		}
		close(fd);
		free(buf);
		if (end)
			return 1;
		if (wait_ms >= 0 && waited >= wait_ms)
			return 0;
		pause_ms(10);
	}
}

int queue_count(void)
{
	int fd = open_locked("configEvents.queue", 0), count = 0;
	if (fd < 0)
		return 0;
	char *buf = read_all(fd);
	for (char *p = buf; (p = strchr(p, '\n')) != NULL; p++)
		count++;
	free(buf);
	close(fd);
	return count;
}

void queue_flush(void)
{
	int fd = open_locked("configEvents.queue", O_TRUNC);
	if (fd >= 0)
		close(fd);
}
