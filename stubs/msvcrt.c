/* Stand-in for the MSVC runtime calls that the GameCLR module makes (new, delete, pointer encoding,
   the security cookie, _cexit), linked into libGameCLR.so on Linux. Not Microsoft's runtime. */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <sys/random.h>

static uintptr_t security_cookie;

void __security_init_cookie(void) {
	while (security_cookie == 0) {
		getrandom(&security_cookie, sizeof security_cookie, 0);
	}
}

void* _encode_pointer(void* ptr) {
	return (void*)((uintptr_t)ptr ^ security_cookie);
}

void* _decode_pointer(void* ptr) {
	return (void*)((uintptr_t)ptr ^ security_cookie);
}

void* new(unsigned int size) {
	return malloc(size);
}

void delete(void* ptr) {
	free(ptr);
}

/* Ends the C runtime's part without ending the process: flushes its streams. */
void _cexit(void) {
	fflush(NULL);
}
