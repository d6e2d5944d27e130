/* Stand-in for the VISA conflict manager (VisaConfMgr.dll) that part 009's VisaConflictMgr calls: the table of
 * VISA resources (interface type, number, session type), each with the handlers (VISA GUID, how it was chosen,
 * comments) that may serve it, kept in a text file beside this library (VisaConflictTable.txt), plus the
 * enabled and preferred VISA. The one VISA installed here is this stand-in. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <stdio.h>
#include <string.h>
#include <strings.h>
#include <sys/stat.h>

#define OK 0
#define NOT_FOUND ((int)0xBFFF0011)
#define BAD_INDEX ((int)0xBFFF000E)
#define VISA_GUID "{5D1F3C62-6A1E-4E41-9C11-0B5A3E2C7A10}"

typedef struct { char guid[40]; short type; char comments[256]; } handler;
typedef struct { short intf, num; char sess[32]; int count; handler h[8]; } resource;
typedef struct { resource rsrc[64]; int count; short conflicts_only, visa_enabled; char preferred[40]; } table;

static table s_table;
static int s_dirty;
static time_t s_loaded;

static const char *file_name(void)
{
	static char name[1024];
	Dl_info info;
	if (!name[0] && dladdr((void *)file_name, &info) && info.dli_fname) {
		snprintf(name, sizeof(name) - 24, "%s", info.dli_fname);
		strcpy(strrchr(name, '/') ? strrchr(name, '/') + 1 : name, "VisaConflictTable.txt");
	}
	return name;
}

static time_t file_time(void)
{
	struct stat st;
	return stat(file_name(), &st) == 0 ? st.st_mtime : 0;
}

static resource *find(short intf, short num, const char *sess, int create)
{
	for (int i = 0; i < s_table.count; i++)
		if (s_table.rsrc[i].intf == intf && s_table.rsrc[i].num == num && strcasecmp(s_table.rsrc[i].sess, sess) == 0)
			return &s_table.rsrc[i];
	if (!create || s_table.count == 64)
		return NULL;
	resource *r = &s_table.rsrc[s_table.count++];
	memset(r, 0, sizeof(*r));
	r->intf = intf;
	r->num = num;
	snprintf(r->sess, sizeof(r->sess), "%s", sess);
	return r;
}

int VISACM_ReloadFile(void)
{
	char line[512], guid[40], sess[32];
	int intf, num, type, n;
	FILE *f = fopen(file_name(), "r");
	memset(&s_table, 0, sizeof(s_table));
	s_table.visa_enabled = 1;
	s_dirty = 0;
	s_loaded = file_time();
	while (f && fgets(line, sizeof(line), f)) {
		line[strcspn(line, "\n")] = 0;
		if (sscanf(line, "StoreConflictsOnly %d", &type) == 1)
			s_table.conflicts_only = (short)type;
		else if (sscanf(line, "VisaEnabled %d", &type) == 1)
			s_table.visa_enabled = (short)type;
		else if (sscanf(line, "Preferred %39s", guid) == 1)
			strcpy(s_table.preferred, guid);
		else if (sscanf(line, "Handler %d %d %31s %39s %d %n", &intf, &num, sess, guid, &type, &n) == 5) {
			resource *r = find((short)intf, (short)num, sess, 1);
			if (r && r->count < 8) {
				handler *h = &r->h[r->count++];
				strcpy(h->guid, guid);
				h->type = (short)type;
				snprintf(h->comments, sizeof(h->comments), "%s", line + n);
			}
		}
	}
	if (f)
		fclose(f);
	return OK;
}

int VISACM_Initialize(void)
{
	return s_loaded && file_time() == s_loaded ? OK : VISACM_ReloadFile();
}

int VISACM_Close(void)
{
	return OK;
}

int VISACM_FlushConflictFile(short behavior, short *fileOnDiskWasNewer)
{
	*fileOnDiskWasNewer = file_time() > s_loaded;
	if (*fileOnDiskWasNewer && behavior == 2) /* VISACM_FLUSH_WRITE_OR_RELOAD */
		return VISACM_ReloadFile();
	if (*fileOnDiskWasNewer && behavior == 1) /* VISACM_FLUSH_WRITE_IF_UNCHANGED */
		return OK;
	FILE *f = fopen(file_name(), "w");
	if (!f)
		return NOT_FOUND;
	fprintf(f, "StoreConflictsOnly %d\nVisaEnabled %d\n", s_table.conflicts_only, s_table.visa_enabled);
	if (s_table.preferred[0])
		fprintf(f, "Preferred %s\n", s_table.preferred);
	for (int i = 0; i < s_table.count; i++)
		for (int k = 0; k < s_table.rsrc[i].count; k++) {
			resource *r = &s_table.rsrc[i];
			fprintf(f, "Handler %d %d %s %s %d %s\n", r->intf, r->num, r->sess, r->h[k].guid, r->h[k].type, r->h[k].comments);
		}
	fclose(f);
	s_loaded = file_time();
	s_dirty = 0;
	return OK;
}

int VISACM_GetIsDirty(short *isDirty)
{
	*isDirty = (short)s_dirty;
	return OK;
}

int VISACM_GetConflictTableFilename(char *filename)
{
	strcpy(filename, file_name());
	return OK;
}

int VISACM_SetStoreConflictsOnly(short storeConflicts)
{
	s_table.conflicts_only = storeConflicts;
	s_dirty = 1;
	return OK;
}

int VISACM_GetStoreConflictsOnly(short *conflictSetting)
{
	*conflictSetting = s_table.conflicts_only;
	return OK;
}

int VISACM_GetResourceCount(int *numberRsrcs)
{
	*numberRsrcs = s_table.count;
	return OK;
}

int VISACM_ClearResourceHandlersFromTable(void)
{
	s_table.count = 0;
	s_dirty = 1;
	return OK;
}

int VISACM_ClearEntireTable(void)
{
	memset(&s_table, 0, sizeof(s_table));
	s_table.visa_enabled = 1;
	s_dirty = 1;
	return OK;
}

int VISACM_CreateHandler(short interfaceType, short interfaceNumber, const char *sessionType, const char *guid_SRM,
			 short conflictHandlerType, const char *comments)
{
	resource *r = find(interfaceType, interfaceNumber, sessionType, 1);
	handler *h = NULL;
	if (!r)
		return BAD_INDEX;
	for (int k = 0; k < r->count && !h; k++)
		if (strcasecmp(r->h[k].guid, guid_SRM) == 0)
			h = &r->h[k];
	if (!h && r->count == 8)
		return BAD_INDEX;
	h = h ? h : &r->h[r->count++];
	snprintf(h->guid, sizeof(h->guid), "%s", guid_SRM);
	h->type = conflictHandlerType;
	snprintf(h->comments, sizeof(h->comments), "%s", comments ? comments : "");
	h->comments[strcspn(h->comments, "\n")] = 0;
	s_dirty = 1;
	return OK;
}

/* Removes the handlers of guid from resource r (all resources when r is NULL); a resource left empty goes too. */
static int remove_handlers(resource *only, const char *guid)
{
	int removed = 0;
	for (int i = s_table.count - 1; i >= 0; i--) {
		resource *r = &s_table.rsrc[i];
		if (only && r != only)
			continue;
		for (int k = r->count - 1; k >= 0; k--)
			if (strcasecmp(r->h[k].guid, guid) == 0) {
				memmove(&r->h[k], &r->h[k + 1], (r->count - k - 1) * sizeof(handler));
				r->count--;
				removed = 1;
			}
		if (r->count == 0) {
			memmove(r, r + 1, (s_table.count - i - 1) * sizeof(resource));
			s_table.count--;
		}
	}
	s_dirty |= removed;
	return removed ? OK : NOT_FOUND;
}

int VISACM_DeleteHandler(short interfaceType, short interfaceNumber, const char *sessionType, const char *guid_SRM)
{
	resource *r = find(interfaceType, interfaceNumber, sessionType, 0);
	return r ? remove_handlers(r, guid_SRM) : NOT_FOUND;
}

int VISACM_DeleteHandlerByGUID(const char *guid_SRM)
{
	return remove_handlers(NULL, guid_SRM);
}

int VISACM_DeleteResourceByIndex(int resourceIndex)
{
	if (resourceIndex < 0 || resourceIndex >= s_table.count)
		return BAD_INDEX;
	memmove(&s_table.rsrc[resourceIndex], &s_table.rsrc[resourceIndex + 1],
		(s_table.count - resourceIndex - 1) * sizeof(resource));
	s_table.count--;
	s_dirty = 1;
	return OK;
}

int VISACM_FindChosenHandler(short interfaceType, short interfaceNumber, const char *sessionType, char *guid_SRM,
			     short *conflictHandlerType)
{
	resource *r = find(interfaceType, interfaceNumber, sessionType, 0);
	*conflictHandlerType = 0; /* VISACM_HANDLER_NOT_CHOSEN */
	for (int k = 0; r && k < r->count; k++)
		if (r->h[k].type != 0) {
			strcpy(guid_SRM, r->h[k].guid);
			*conflictHandlerType = r->h[k].type;
			return OK;
		}
	return NOT_FOUND;
}

int VISACM_QueryResource(int resourceIndex, short *interfaceType, short *interfaceNumber, char *sessionType,
			 short *numHandlers)
{
	if (resourceIndex < 0 || resourceIndex >= s_table.count)
		return BAD_INDEX;
	resource *r = &s_table.rsrc[resourceIndex];
	*interfaceType = r->intf;
	*interfaceNumber = r->num;
	strcpy(sessionType, r->sess);
	*numHandlers = (short)r->count;
	return OK;
}

int VISACM_QueryResourceHandler(int resourceIndex, int handlerIndex, char *guid_SRM, short *conflictHandlerType,
				char *comments)
{
	if (resourceIndex < 0 || resourceIndex >= s_table.count || handlerIndex < 0 ||
	    handlerIndex >= s_table.rsrc[resourceIndex].count)
		return BAD_INDEX;
	handler *h = &s_table.rsrc[resourceIndex].h[handlerIndex];
	strcpy(guid_SRM, h->guid);
	*conflictHandlerType = h->type;
	strcpy(comments, h->comments);
	return OK;
}

int VISACM_GetVisaPreferred(char *guid_SRM)
{
	strcpy(guid_SRM, s_table.preferred[0] ? s_table.preferred : VISA_GUID);
	return OK;
}

int VISACM_SetVisaPreferred(const char *guid_SRM)
{
	if (strcasecmp(guid_SRM, VISA_GUID) != 0)
		return NOT_FOUND;
	strcpy(s_table.preferred, VISA_GUID);
	s_dirty = 1;
	return OK;
}

int VISACM_GetInstalledVisaCount(int *numberOfVisas)
{
	*numberOfVisas = 1;
	return OK;
}

int VISACM_GetInstalledVisa(int index, short *vendorID, char *guid_SRM, char *visaPathLocation,
			    char *visaFriendlyName, char *comments)
{
	Dl_info info;
	if (index != 0)
		return BAD_INDEX;
	*vendorID = 0;
	strcpy(guid_SRM, VISA_GUID);
	snprintf(visaPathLocation, 256, "%s", dladdr((void *)file_name, &info) && info.dli_fname ? info.dli_fname : "");
	strcpy(visaFriendlyName, "VISA stand-in");
	strcpy(comments, "TCPIP SOCKET resources only");
	return OK;
}

int VISACM_GetVisaEnabled(const char *guid_SRM, short *enabled)
{
	if (strcasecmp(guid_SRM, VISA_GUID) != 0)
		return NOT_FOUND;
	*enabled = s_table.visa_enabled;
	return OK;
}

int VISACM_SetVisaEnabled(const char *guid_SRM, short enabled)
{
	if (strcasecmp(guid_SRM, VISA_GUID) != 0)
		return NOT_FOUND;
	s_table.visa_enabled = enabled != 0;
	s_dirty = 1;
	return OK;
}
