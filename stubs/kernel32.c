/* Stand-in for the two Kernel32.dll calls that pTimer imports, built as libkernel32.so on Linux:
   the monotonic clock, counted in nanoseconds. Not Microsoft's kernel32. */
#include <stdint.h>
#include <time.h>

int QueryPerformanceCounter(int64_t* count) {
	struct timespec now;
	clock_gettime(CLOCK_MONOTONIC, &now);
	*count = (int64_t)now.tv_sec * 1000000000 + now.tv_nsec;
	return 1;
}

int QueryPerformanceFrequency(int64_t* frequency) {
	*frequency = 1000000000;
	return 1;
}
