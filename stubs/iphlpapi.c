/*
 * Stand-in for the Windows IP Helper library (iphlpapi.dll) on this machine, built as
 * libiphlpapi.so into the program folder, where Mono finds it for "iphlpapi.dll".
 * It exports AddIPAddress and DeleteIPAddress with their Windows signatures and keeps the
 * added addresses in a table in memory; it touches no real network.
 * AddIPAddress refuses an interface index the system lacks and an address already added;
 * DeleteIPAddress refuses a context it did not hand out.
 */
#include <stdint.h>
#include <stdlib.h>
#include <pthread.h>
#include <net/if.h>

typedef uint32_t DWORD;
typedef uint32_t ULONG;
typedef uint32_t IPAddr;
typedef uint32_t IPMask;

#define NO_ERROR 0
#define ERROR_DEV_NOT_EXIST 55
#define ERROR_INVALID_PARAMETER 87
#define ERROR_DUP_DOMAINNAME 1221

struct entry {
	IPAddr address;
	IPMask mask;
	DWORD ifindex;
	ULONG context;
	struct entry *next;
};

static struct entry *table = NULL;
static ULONG lastcontext = 0;
static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;

DWORD AddIPAddress(IPAddr Address, IPMask IpMask, DWORD IfIndex, ULONG *NTEContext, ULONG *NTEInstance)
{
	char name[IF_NAMESIZE];
	struct entry *e;

	if (if_indextoname(IfIndex, name) == NULL)
		return ERROR_DEV_NOT_EXIST;
	pthread_mutex_lock(&lock);
	for (e = table; e != NULL; e = e->next) {
		if (e->address == Address) {
			pthread_mutex_unlock(&lock);
			return ERROR_DUP_DOMAINNAME;
		}
	}
	e = malloc(sizeof(struct entry));
	e->address = Address;
	e->mask = IpMask;
	e->ifindex = IfIndex;
	e->context = ++lastcontext;
	e->next = table;
	table = e;
	*NTEContext = e->context;
	*NTEInstance = e->context;
	pthread_mutex_unlock(&lock);
	return NO_ERROR;
}

DWORD DeleteIPAddress(ULONG NTEContext)
{
	struct entry **p, *e;

	pthread_mutex_lock(&lock);
	for (p = &table; *p != NULL; p = &(*p)->next) {
		if ((*p)->context == NTEContext) {
			e = *p;
			*p = e->next;
			free(e);
			pthread_mutex_unlock(&lock);
			return NO_ERROR;
		}
	}
	pthread_mutex_unlock(&lock);
	return ERROR_INVALID_PARAMETER;
}
