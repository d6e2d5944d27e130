/* Stand-in for the kernel32 thread entry points that 013 ThreadAffinity calls (GetCurrentThread,
   SetThreadAffinityMask), on pthreads: the calling thread's pseudo-handle and its processor mask. */
#define _GNU_SOURCE
#include <pthread.h>
#include <sched.h>

#define CURRENT_THREAD_PSEUDO_HANDLE (-2)

int GetCurrentThread(void)
{
    return CURRENT_THREAD_PSEUDO_HANDLE;
}

/* Binds the thread to the processors set in mask; returns the previous mask, or 0 on failure. */
int SetThreadAffinityMask(int thread, int mask)
{
    cpu_set_t set;
    int old = 0, i;
    if (thread != CURRENT_THREAD_PSEUDO_HANDLE || mask == 0
        || pthread_getaffinity_np(pthread_self(), sizeof set, &set) != 0)
        return 0;
    for (i = 0; i < 31; i++)
        if (CPU_ISSET(i, &set))
            old |= 1 << i;
    CPU_ZERO(&set);
    for (i = 0; i < 31; i++)
        if (mask & (1 << i))
            CPU_SET(i, &set);
    return pthread_setaffinity_np(pthread_self(), sizeof set, &set) == 0 ? old : 0;
}
