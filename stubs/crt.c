/*
 * Stand-in for the C runtime's operator new and delete, as the module imports them from
 * MSVCR120.dll under the names "new" and "delete". The module was compiled for a 32-bit process
 * and keeps pointers in 4-byte fields, so every block lies below 2 GB: each one is mapped with
 * MAP_FIXED_NOREPLACE at the next free address of a low range, moving upwards and starting over at
 * the bottom when the range is used up. The mapping's length sits in the 16 bytes before the block.
 */
#define _GNU_SOURCE
#include <pthread.h>
#include <stddef.h>
#include <stdint.h>
#include <sys/mman.h>
#include <unistd.h>

#ifndef MAP_FIXED_NOREPLACE
#define MAP_FIXED_NOREPLACE 0x100000
#endif

#define LOW_START 0x10000000UL
#define LOW_END 0x80000000UL

static uintptr_t next_address = LOW_START;
static pthread_mutex_t next_lock = PTHREAD_MUTEX_INITIALIZER;

void *new(unsigned int size)
{
	size_t page = (size_t)sysconf(_SC_PAGESIZE);
	size_t length = ((size_t)size + 16 + page - 1) / page * page;
	void *block = NULL;
	pthread_mutex_lock(&next_lock);
	for (size_t tries = (LOW_END - LOW_START) / page; block == NULL && tries > 0; tries--) {
		if (next_address + length > LOW_END)
			next_address = LOW_START;
		void *p = mmap((void *)next_address, length, PROT_READ | PROT_WRITE,
			MAP_PRIVATE | MAP_ANONYMOUS | MAP_FIXED_NOREPLACE, -1, 0);
		if (p == MAP_FAILED || (uintptr_t)p != next_address) {
			/* Taken, or a kernel without MAP_FIXED_NOREPLACE placed it elsewhere. */
			if (p != MAP_FAILED)
				munmap(p, length);
			next_address += page;
			continue;
		}
		block = p;
		next_address += length;
	}
	pthread_mutex_unlock(&next_lock);
	if (block == NULL)
		return NULL;
	*(size_t *)block = length;
	return (char *)block + 16;
}

void delete(void *p, unsigned int size)
{
	(void)size;
	if (p == NULL)
		return;
	char *block = (char *)p - 16;
	munmap(block, *(size_t *)block);
}
