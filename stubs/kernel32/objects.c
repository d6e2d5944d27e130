/* Stand-in for the kernel32 named kernel objects and pipe client calls that 009's GlobalObjectsNative and 015's
   SharedMem/NamedPipeNative call: events, mutexes, semaphores, file mappings, WaitForSingleObject, CloseHandle,
   GetLastError/SetLastError, and CreateFile/WriteFile on \\.\pipe\NAME.
   The objects are shared by the processes of this machine. A named object is a file in $KERNEL32_OBJECTS_DIR
   (default /tmp/kernel32-objects) whose first page holds its state (a mapping's bytes follow it); every open
   handle holds a shared flock on that file, so the object lives while some process has a handle to it, as on
   Windows (the kernel drops the locks of a process that dies). Waits poll the state every 2 ms.
   A pipe \\.\pipe\NAME is the Unix socket that Mono's NamedPipeServerStream listens on: $TMPDIR/CoreFxPipe_NAME.
   Handles and view addresses are 32-bit as the callers declare them: views are mapped below 2 GB. */
#define _GNU_SOURCE
#include <errno.h>
#include <fcntl.h>
#include <pthread.h>
#include <sched.h>
#include <signal.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/file.h>
#include <sys/mman.h>
#include <sys/socket.h>
#include <sys/stat.h>
#include <sys/syscall.h>
#include <sys/un.h>
#include <time.h>
#include <unistd.h>

enum { T_EVENT = 1, T_MUTEX, T_SEMAPHORE, T_MAPPING, T_PIPE };

#define ERROR_FILE_NOT_FOUND 2
#define ERROR_INVALID_HANDLE 6
#define ERROR_NOT_ENOUGH_MEMORY 8
#define ERROR_INVALID_PARAMETER 87
#define ERROR_BROKEN_PIPE 109
#define ERROR_ALREADY_EXISTS 183
#define ERROR_NOT_OWNER 288
#define ERROR_INVALID_ADDRESS 487
#define WAIT_OBJECT_0 0
#define WAIT_ABANDONED 0x80
#define WAIT_TIMEOUT 0x102
#define WAIT_FAILED (-1)
#define INFINITE (-1)
#define FILE_MAP_WRITE 2

/* The first page of an object's file. */
struct object {
	int type;
	int lock;       /* pid of the process changing the state, 0 when free */
	int state;      /* event: signaled; semaphore: count; mutex: recursion count (0: free) */
	int limit;      /* event: manual reset; semaphore: maximum count */
	int owner_pid, owner_tid;
	long long size; /* mapping: bytes */
};

struct handle {
	int type, fd;
	struct object *obj;
	char *path;     /* named objects */
};

#define MAX_HANDLES 4096
#define MAX_VIEWS 1024
static struct handle handles[MAX_HANDLES];
static struct { void *addr; size_t len; } views[MAX_VIEWS];
static pthread_mutex_t table = PTHREAD_MUTEX_INITIALIZER;
static __thread int last_error;

int GetLastError(void) { return last_error; }
void SetLastError(int error) { last_error = error; }

static long page(void) { return sysconf(_SC_PAGESIZE); }

static int fail(int error, int result)
{
	last_error = error;
	return result;
}

static int new_handle(int type, int fd, struct object *obj, const char *path)
{
	pthread_mutex_lock(&table);
	for (int i = 0; i < MAX_HANDLES; i++)
		if (!handles[i].type) {
			handles[i] = (struct handle){ type, fd, obj, path ? strdup(path) : NULL };
			pthread_mutex_unlock(&table);
			return (i + 1) * 4;
		}
	pthread_mutex_unlock(&table);
	return fail(ERROR_NOT_ENOUGH_MEMORY, 0);
}

static struct handle *get(int h)
{
	if (h <= 0 || h % 4 || h / 4 > MAX_HANDLES || !handles[h / 4 - 1].type) {
		last_error = ERROR_INVALID_HANDLE;
		return NULL;
	}
	return &handles[h / 4 - 1];
}

static const char *objects_dir(void)
{
	const char *dir = getenv("KERNEL32_OBJECTS_DIR");
	return dir && *dir ? dir : "/tmp/kernel32-objects";
}

/* Takes the folder's lock, under which objects are created, opened and removed; returns its descriptor. */
static int lock_dir(void)
{
	char path[1024];
	mkdir(objects_dir(), 0777);
	snprintf(path, sizeof path, "%s/.lock", objects_dir());
	int fd = open(path, O_RDWR | O_CREAT, 0666);
	if (fd >= 0)
		flock(fd, LOCK_EX);
	return fd;
}

/* Creates or opens the object of that name (NULL: a new unnamed one); returns a handle, or 0. */
static int open_object(const char *name, int create, const struct object *init)
{
	char path[1024] = "";
	int fd, existed = 0, dirfd = -1;
	if (!name || !*name) {
		fd = memfd_create("kernel32", 0);
	} else {
		int n = snprintf(path, sizeof path, "%s/", objects_dir());
		for (const char *c = name; *c && n < (int)sizeof path - 1; c++, n++)
			path[n] = (*c == '/' || *c == '\\') ? '_' : *c;
		path[n] = 0;
		dirfd = lock_dir();
		fd = open(path, O_RDWR | (create ? O_CREAT : 0), 0666);
		/* Nobody holds a lock on a file whose object is gone. */
		existed = fd >= 0 && flock(fd, LOCK_EX | LOCK_NB) != 0;
		if (fd >= 0 && !existed && !create) {
			unlink(path);
			close(fd);
			fd = -1;
		}
	}
	if (fd < 0) {
		if (dirfd >= 0)
			close(dirfd);
		return fail(ERROR_FILE_NOT_FOUND, 0);
	}
	if (!existed && ((init->type == T_MAPPING && init->size <= 0)
		|| ftruncate(fd, 0) || ftruncate(fd, page() + (init->type == T_MAPPING ? init->size : 0)))) {
		close(fd);
		if (dirfd >= 0)
			close(dirfd);
		return fail(ERROR_INVALID_PARAMETER, 0);
	}
	struct object *obj = mmap(NULL, page(), PROT_READ | PROT_WRITE, MAP_SHARED, fd, 0);
	if (!existed)
		*obj = *init;
	if (dirfd >= 0) {
		flock(fd, LOCK_SH);
		close(dirfd);
	}
	if (existed && obj->type != init->type) {
		munmap(obj, page());
		close(fd);
		return fail(ERROR_INVALID_HANDLE, 0);
	}
	int h = new_handle(init->type, fd, obj, path[0] ? path : NULL);
	if (h)
		last_error = existed && create ? ERROR_ALREADY_EXISTS : 0;
	return h;
}

static int alive(int pid, int tid)
{
	return syscall(SYS_tgkill, pid, tid, 0) == 0 || errno == EPERM;
}

static void lock_object(struct object *obj)
{
	int me = getpid();
	for (;;) {
		int holder = 0;
		if (__atomic_compare_exchange_n(&obj->lock, &holder, me, 0, __ATOMIC_ACQUIRE, __ATOMIC_RELAXED))
			return;
		if (kill(holder, 0) != 0 && errno == ESRCH)
			__atomic_compare_exchange_n(&obj->lock, &holder, 0, 0, __ATOMIC_RELAXED, __ATOMIC_RELAXED);
		sched_yield();
	}
}

static void unlock_object(struct object *obj)
{
	__atomic_store_n(&obj->lock, 0, __ATOMIC_RELEASE);
}

/* One attempt to take the object: WAIT_OBJECT_0, WAIT_ABANDONED (its owner ended) or WAIT_TIMEOUT. */
static int try_wait(struct object *obj)
{
	int result = WAIT_TIMEOUT, pid = getpid(), tid = syscall(SYS_gettid);
	lock_object(obj);
	if (obj->type == T_EVENT && obj->state) {
		obj->state = obj->limit;
		result = WAIT_OBJECT_0;
	} else if (obj->type == T_SEMAPHORE && obj->state > 0) {
		obj->state--;
		result = WAIT_OBJECT_0;
	} else if (obj->type == T_MUTEX) {
		if (obj->state && obj->owner_pid == pid && obj->owner_tid == tid) {
			obj->state++;
			result = WAIT_OBJECT_0;
		} else if (!obj->state || !alive(obj->owner_pid, obj->owner_tid)) {
			result = obj->state ? WAIT_ABANDONED : WAIT_OBJECT_0;
			obj->state = 1;
			obj->owner_pid = pid;
			obj->owner_tid = tid;
		}
	}
	unlock_object(obj);
	return result;
}

int WaitForSingleObject(int h, int milliseconds)
{
	struct handle *handle = get(h);
	if (!handle || !handle->obj || handle->type == T_MAPPING)
		return fail(ERROR_INVALID_HANDLE, WAIT_FAILED);
	struct timespec start, now, pause = { 0, 2000000 };
	clock_gettime(CLOCK_MONOTONIC, &start);
	for (;;) {
		int result = try_wait(handle->obj);
		if (result != WAIT_TIMEOUT)
			return result;
		clock_gettime(CLOCK_MONOTONIC, &now);
		long long elapsed = (now.tv_sec - start.tv_sec) * 1000LL + (now.tv_nsec - start.tv_nsec) / 1000000;
		if (milliseconds != INFINITE && elapsed >= milliseconds)
			return WAIT_TIMEOUT;
		nanosleep(&pause, NULL);
	}
}

int CreateEvent(void *attributes, int manualReset, int initialState, const char *name)
{
	struct object init = { T_EVENT, 0, initialState != 0, manualReset != 0 };
	return open_object(name, 1, &init);
}

int OpenEvent(int access, int inherit, const char *name)
{
	struct object init = { T_EVENT };
	return open_object(name, 0, &init);
}

static int set_event(int h, int state)
{
	struct handle *handle = get(h);
	if (!handle || handle->type != T_EVENT)
		return fail(ERROR_INVALID_HANDLE, 0);
	lock_object(handle->obj);
	handle->obj->state = state;
	unlock_object(handle->obj);
	return 1;
}

int SetEvent(int h) { return set_event(h, 1); }
int ResetEvent(int h) { return set_event(h, 0); }

int CreateMutex(void *attributes, int initialOwner, const char *name)
{
	struct object init = { T_MUTEX };
	if (initialOwner) {
		init.state = 1;
		init.owner_pid = getpid();
		init.owner_tid = syscall(SYS_gettid);
	}
	return open_object(name, 1, &init);
}

int OpenMutex(int access, int inherit, const char *name)
{
	struct object init = { T_MUTEX };
	return open_object(name, 0, &init);
}

int ReleaseMutex(int h)
{
	struct handle *handle = get(h);
	if (!handle || handle->type != T_MUTEX)
		return fail(ERROR_INVALID_HANDLE, 0);
	struct object *obj = handle->obj;
	int owned;
	lock_object(obj);
	owned = obj->state && obj->owner_pid == getpid() && obj->owner_tid == syscall(SYS_gettid);
	if (owned && --obj->state == 0)
		obj->owner_pid = obj->owner_tid = 0;
	unlock_object(obj);
	return owned ? 1 : fail(ERROR_NOT_OWNER, 0);
}

int CreateSemaphore(void *attributes, int initialCount, int maximumCount, const char *name)
{
	if (maximumCount <= 0 || initialCount < 0 || initialCount > maximumCount)
		return fail(ERROR_INVALID_PARAMETER, 0);
	struct object init = { T_SEMAPHORE, 0, initialCount, maximumCount };
	return open_object(name, 1, &init);
}

/* Only paging-file mappings (hFile INVALID_HANDLE_VALUE) are asked for. */
int CreateFileMapping(int file, void *attributes, int protect, int sizeHigh, int sizeLow, const char *name)
{
	struct object init = { T_MAPPING };
	init.size = (long long)(unsigned)sizeHigh << 32 | (unsigned)sizeLow;
	return open_object(name, 1, &init);
}

int OpenFileMapping(int access, int inherit, const char *name)
{
	struct object init = { T_MAPPING };
	return open_object(name, 0, &init);
}

int MapViewOfFile(int h, int access, int offsetHigh, int offsetLow, int bytes)
{
	struct handle *handle = get(h);
	if (!handle || handle->type != T_MAPPING)
		return fail(ERROR_INVALID_HANDLE, 0);
	long long offset = (long long)(unsigned)offsetHigh << 32 | (unsigned)offsetLow;
	size_t len = bytes ? (size_t)bytes : (size_t)(handle->obj->size - offset);
	int prot = PROT_READ | (access & FILE_MAP_WRITE ? PROT_WRITE : 0);
	if (offset < 0 || offset % page() || offset + (long long)len > handle->obj->size)
		return fail(ERROR_INVALID_PARAMETER, 0);
	for (uintptr_t hint = 0x10000000; hint + len < 0x7FFF0000; hint += 0x1000000) {
		void *view = mmap((void *)hint, len, prot, MAP_SHARED | MAP_FIXED_NOREPLACE, handle->fd, page() + offset);
		if (view == MAP_FAILED)
			continue;
		if (view != (void *)hint) {
			munmap(view, len);
			continue;
		}
		pthread_mutex_lock(&table);
		for (int i = 0; i < MAX_VIEWS; i++)
			if (!views[i].addr) {
				views[i].addr = view;
				views[i].len = len;
				pthread_mutex_unlock(&table);
				last_error = 0;
				return (int)hint;
			}
		pthread_mutex_unlock(&table);
		munmap(view, len);
		break;
	}
	return fail(ERROR_NOT_ENOUGH_MEMORY, 0);
}

int UnmapViewOfFile(int address)
{
	int found = 0;
	pthread_mutex_lock(&table);
	for (int i = 0; i < MAX_VIEWS && !found; i++)
		if (address && views[i].addr == (void *)(uintptr_t)address) {
			munmap(views[i].addr, views[i].len);
			views[i].addr = NULL;
			found = 1;
		}
	pthread_mutex_unlock(&table);
	return found ? 1 : fail(ERROR_INVALID_ADDRESS, 0);
}

int CloseHandle(int h)
{
	struct handle *handle = get(h);
	if (!handle)
		return 0;
	pthread_mutex_lock(&table);
	struct handle closing = *handle;
	handle->type = 0;
	pthread_mutex_unlock(&table);
	if (closing.obj)
		munmap(closing.obj, page());
	if (closing.path) {
		/* The last handle anywhere removes the object's file. */
		int dirfd = lock_dir();
		if (flock(closing.fd, LOCK_EX | LOCK_NB) == 0)
			unlink(closing.path);
		close(dirfd);
		free(closing.path);
	}
	close(closing.fd);
	return 1;
}

/* Only the pipe client (\\.\pipe\NAME) is asked for. */
int CreateFile(const char *name, unsigned access, int share, void *attributes, int disposition, int flags,
	int templateFile)
{
	static const char prefix[] = "\\\\.\\pipe\\";
	const char *tmp = getenv("TMPDIR");
	struct sockaddr_un address = { AF_UNIX };
	if (!name || strncmp(name, prefix, sizeof prefix - 1) != 0)
		return fail(ERROR_FILE_NOT_FOUND, -1);
	snprintf(address.sun_path, sizeof address.sun_path, "%s/CoreFxPipe_%s", tmp && *tmp ? tmp : "/tmp",
		name + sizeof prefix - 1);
	int fd = socket(AF_UNIX, SOCK_STREAM, 0);
	if (fd < 0 || connect(fd, (struct sockaddr *)&address, sizeof address) != 0) {
		if (fd >= 0)
			close(fd);
		return fail(ERROR_FILE_NOT_FOUND, -1);
	}
	int h = new_handle(T_PIPE, fd, NULL, NULL);
	if (!h) {
		close(fd);
		return -1;
	}
	last_error = 0;
	return h;
}

int WriteFile(intptr_t h, const char *buffer, unsigned count, unsigned *written, void *overlapped)
{
	struct handle *handle = get((int)h);
	unsigned done = 0;
	if (!handle || handle->type != T_PIPE)
		return fail(ERROR_INVALID_HANDLE, 0);
	while (done < count) {
		ssize_t n = send(handle->fd, buffer + done, count - done, MSG_NOSIGNAL);
		if (n <= 0)
			break;
		done += n;
	}
	if (written)
		*written = done;
	return done == count ? 1 : fail(ERROR_BROKEN_PIPE, 0);
}
