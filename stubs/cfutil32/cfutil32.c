/* Stand-in for the I/O libraries' configuration utility DLL intfcfg\cfutil32.dll: the 72 entry points that
   IocUtility (part 009) declares. Real bookkeeping where the code relies on it (the start and config locks, the
   tables of assigned names, logical units, board numbers, IRQs and sections, the SICL configuration in the
   registry, device aliases, the config event queue, the LAN-server and IO-control events), plain answers where a
   driver or the hardware would act (kernel drivers, other vendors' GPIB boards, VISA set-up, the tray balloon). */
#include "cfutil32.h"
#include <ctype.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <sys/stat.h>

#define MAX_CFG_INTFS 100
enum { ACE_LOCK, IOCONFIG_LOCK };

static void copy_out(char *out, int size, const char *text)
{
	if (out && size > 0)
		snprintf(out, size, "%s", text ? text : "");
}

static void number(char *out, int value)
{
	sprintf(out, "%d", value);
}

/* ---- locks ---- */
static int lock_set(int which, int lockValue, int waitMs)
{
	return lockValue ? lock_take(which, waitMs) : lock_release(which);
}

int ace_lock(int lockValue) { return lock_set(ACE_LOCK, lockValue, 0); }
int ace_lock_wait(int lockValue, int waitMs) { return lock_set(ACE_LOCK, lockValue, waitMs); }
int is_ace_locked(void) { return lock_is_held(ACE_LOCK); }
int io_config_lock(int lockValue) { return lock_set(IOCONFIG_LOCK, lockValue, 0); }
int io_config_lock_wait(int lockValue, int waitMs) { return lock_set(IOCONFIG_LOCK, lockValue, waitMs); }

/* ---- events ---- */
int configChangeWait(int waitMs) { return event_wait("configChange", waitMs); }
void setConfigChangeEvent(void) { event_set("configChange", 1); }
void resetConfigChangeEvent(void) { event_set("configChange", 0); }
int lanServerStartupWait(int waitMs) { return event_wait("lanServerStartup", waitMs); }
int lanServerShutdownWait(int waitMs) { return event_wait("lanServerShutdown", waitMs); }
int lanServerRunningWait(int waitMs) { return event_wait("lanServerRunning", waitMs); }
int ioControlRunningWait(int waitMs) { return event_wait("ioControlRunning", waitMs); }
int lanServerStartupShutdownWait(int waitMs) { return event_wait2("lanServerStartup", "lanServerShutdown", waitMs); }
void resetLanServerStartupEvent(void) { event_set("lanServerStartup", 0); }
void resetLanServerShutdownEvent(void) { event_set("lanServerShutdown", 0); }

/* A server that starts is running until it says it shuts down. */
void setLanServerStartupEvent(void)
{
	event_set("lanServerStartup", 1);
	event_set("lanServerRunning", 1);
}

void setLanServerShutdownEvent(void)
{
	event_set("lanServerShutdown", 1);
	event_set("lanServerRunning", 0);
}

int hw_resource_changed(void) { return event_wait("hwResourceChanged", 0); }
void mark_hw_resource_changed(void) { event_set("hwResourceChanged", 1); }

int synch_config(void)
{
	event_set("hwResourceChanged", 0);
	return 1;
}

/* ---- tables ---- */
static int available(const char *kind, int value)
{
	char text[16];
	number(text, value);
	return !table_has(kind, text);
}

static int assign(const char *kind, int value)
{
	char text[16];
	number(text, value);
	return table_add(kind, text);
}

static int unassign(const char *kind, int value)
{
	char text[16];
	number(text, value);
	return table_remove(kind, text);
}

int irq_available(int irq) { return available("irq", irq); }
int assign_irq(int irq) { return assign("irq", irq); }
void unassign_irq(int irq) { unassign("irq", irq); }
int lu_available(int lu) { return available("lu", lu); }
int assign_lu(int lu) { return assign("lu", lu); }
int unassign_lu(int lu) { return unassign("lu", lu); }
int boardNumber_available(int boardNumber) { return available("board", boardNumber); }
int assign_boardNumber(int boardNumber) { return assign("board", boardNumber); }
int unassign_boardNumber(int boardNumber) { return unassign("board", boardNumber); }
int interface_name_available(const char *name) { return !table_has("sicl", name); }
int assign_interface_name(const char *name) { return table_add("sicl", name); }
int unassign_interface_name(const char *name) { return table_remove("sicl", name); }
int visa_interface_name_available(const char *name) { return !table_has("visa", name); }
int assign_visa_interface_name(const char *name) { return table_add("visa", name); }
int unassign_visa_interface_name(const char *name) { return table_remove("visa", name); }

void initialize_resource_info(void) { table_clear(); }
void uninitialize_resource_info(void) { table_clear(); }

/* Takes into the tables what the configured interface sections already use. */
void get_reg_rsrc_info(void)
{
	char section[256], type[32], text[512];
	for (int i = 0; reg_enum_key(i, section, sizeof section); i++) {
		if (strncasecmp(section, "intf", 4) != 0)
			continue;
		for (char *p = section; *p; p++)
			*p = (char)toupper((unsigned char)*p);
		table_add("section", section);
		if (reg_get(section, "Name", type, sizeof type, text, sizeof text) && *text)
			table_add("sicl", text);
		if (reg_get(section, "VISAName", type, sizeof type, text, sizeof text) && *text)
			table_add("visa", text);
		if (reg_get(section, "LU", type, sizeof type, text, sizeof text) && *text)
			table_add("lu", text);
		if (reg_get(section, "Agilent488BoardNumber", type, sizeof type, text, sizeof text) && atoi(text) >= 0)
			table_add("board", text);
	}
}

/* The first INTFn that no registry key uses and nobody has been given yet; it is reserved for the caller. */
int get_available_intf_section(char *buffer)
{
	char section[32], dir[1024];
	struct stat st;
	for (int n = 0; n < MAX_CFG_INTFS; n++) {
		sprintf(section, "INTF%d", n);
		if (reg_key_path(section, dir, sizeof dir) && stat(dir, &st) == 0)
			continue;
		if (table_add("section", section)) {
			strcpy(buffer, section);
			return 1;
		}
	}
	buffer[0] = 0;
	return 0;
}

/* Deletes the section's registry key and frees what it held. */
int generic_delete_interface_entry(const char *sectionName)
{
	static const char *held[][2] = { { "Name", "sicl" }, { "VISAName", "visa" }, { "LU", "lu" }, { "Agilent488BoardNumber", "board" } };
	char type[32], text[512];
	for (int i = 0; i < 4; i++)
		if (reg_get(sectionName, held[i][0], type, sizeof type, text, sizeof text))
			table_remove(held[i][1], text);
	int removed = table_remove("section", sectionName);
	return reg_delete_key(sectionName) | removed;
}

int get_max_cfg_intfs(void) { return MAX_CFG_INTFS; }
int get_version(void) { return 1; }

/* ---- SICL configuration (registry values of a section) ---- */
int read_sicl_config(const char *szKey, const char *szValue, const char *nDefault, char *buffer, unsigned size)
{
	char type[32], text[4096];
	if (!reg_get(szKey, szValue, type, sizeof type, text, sizeof text)) {
		copy_out(buffer, (int)size, nDefault);
		return (int)strlen(nDefault ? nDefault : "") + 1;
	}
	if (strcmp(type, "bytearray") == 0) {
		int n = base64_decode(text, (unsigned char *)buffer, size);
		if (n < (int)size)
			buffer[n] = 0;
		return n;
	}
	copy_out(buffer, (int)size, text);
	return (int)strlen(text) + 1;
}

int read_sicl_config_int(const char *szKey, const char *szValue, int nDefault)
{
	char type[32], text[4096];
	if (!reg_get(szKey, szValue, type, sizeof type, text, sizeof text))
		return nDefault;
	if (strcmp(type, "bytearray") == 0) {
		unsigned char bytes[4] = { 0 };
		int n = base64_decode(text, bytes, 4);
		return n ? bytes[0] | bytes[1] << 8 | bytes[2] << 16 | bytes[3] << 24 : nDefault;
	}
	return (int)strtoll(text, NULL, 0);
}

int update_sicl_config(const char *szKey, const char *szValue, const char *szData)
{
	return reg_set(szKey, szValue, "string", szData ? szData : "");
}

/* type is the registry kind: 1 string, 2 expandable string, 4 DWORD, 11 QWORD, anything else binary. */
int update_sicl_config2(const char *szKey, const char *szValue, int type, const unsigned char *data, int size)
{
	char text[4096];
	if ((type == 1 || type == 2) && size < (int)sizeof text) {
		snprintf(text, sizeof text, "%.*s", size, (const char *)data);
		return reg_set(szKey, szValue, type == 1 ? "string" : "expand", text);
	}
	if ((type == 4 || type == 11) && size >= 4) {
		long long value = 0;
		for (int i = size > 8 ? 7 : size - 1; i >= 0; i--)
			value = value << 8 | data[i];
		snprintf(text, sizeof text, "%lld", type == 4 ? (long long)(int)value : value);
		return reg_set(szKey, szValue, type == 4 ? "int" : "qword", text);
	}
	if (size < 0 || size > (int)sizeof text / 2)
		return 0;
	base64_encode(data, size, text);
	return reg_set(szKey, szValue, "bytearray", text);
}

/* ---- names and aliases (Devices: SICL aliases, VisaDevices: VISA aliases) ---- */
int valid_sicl_name(const char *name)
{
	if (!name || !isalpha((unsigned char)*name))
		return 0;
	for (; *name; name++)
		if (!isalnum((unsigned char)*name) && *name != '_')
			return 0;
	return 1;
}

static int unalias(const char *key, const char *aliasName, char *openString, int maxLength)
{
	char type[32], text[2048];
	if (!reg_get(key, aliasName, type, sizeof type, text, sizeof text))
		return 0;
	copy_out(openString, maxLength, text);
	return 1;
}

int unalias_sicl_name(const char *aliasName, char *openString, int maxLength) { return unalias("Devices", aliasName, openString, maxLength); }
int unalias_visa_name(const char *aliasName, char *openString, int maxLength) { return unalias("VisaDevices", aliasName, openString, maxLength); }

static int get_alias(const char *key, int index, char *aliasName, int *aliasLength, char *unaliased, int *unaliasedLength)
{
	char name[256], text[2048];
	if (!reg_enum_value(key, index, name, sizeof name, text, sizeof text))
		return 0;
	copy_out(aliasName, *aliasLength, name);
	copy_out(unaliased, *unaliasedLength, text);
	*aliasLength = (int)strlen(name);
	*unaliasedLength = (int)strlen(text);
	return 1;
}

int get_sicl_alias(int index, char *aliasName, int *aliasLength, char *unaliased, int *unaliasedLength)
{
	return get_alias("Devices", index, aliasName, aliasLength, unaliased, unaliasedLength);
}

int get_visa_alias(int index, char *aliasName, int *aliasLength, char *unaliased, int *unaliasedLength)
{
	return get_alias("VisaDevices", index, aliasName, aliasLength, unaliased, unaliasedLength);
}

/* An empty SICL or VISA name removes that side of the alias. */
int update_alias_name(const char *aliasName, const char *siclName, const char *visaName)
{
	int ok = 1;
	if (siclName && *siclName)
		ok &= reg_set("Devices", aliasName, "string", siclName);
	else
		reg_delete_value("Devices", aliasName);
	if (visaName && *visaName)
		ok &= reg_set("VisaDevices", aliasName, "string", visaName);
	else
		reg_delete_value("VisaDevices", aliasName);
	return ok;
}

/* ---- the config event queue ---- */
int ConfigEventQueue_initialize(void)
{
	char path[1024];
	return state_path("", path, sizeof path);
}

void ConfigEventQueue_uninitialize(void) {}
void ConfigEventQueue_flush(void) { queue_flush(); }
int ConfigEventQueue_getCount(void) { return queue_count(); }
int ConfigEventQueue_writeMessage(const char *message) { return queue_write(message ? message : ""); }
int ConfigEventQueue_readMessage(char *buffer, int bufferSize) { return queue_read(buffer, bufferSize, 0); }
int ConfigEventQueue_readMessageBlock(char *buffer, int bufferSize, int timeoutMilliseconds)
{
	return queue_read(buffer, bufferSize, timeoutMilliseconds);
}

/* ---- status entries, logs and the tray balloon ---- */
typedef struct StatusEntry {
	char section[64], driver[64];
	int valid;
	struct StatusEntry *next;
} StatusEntry;
static StatusEntry *status_entries;

void *add_config_status_entry(const char *sectionName, const char *driverName, int valid)
{
	StatusEntry *entry = calloc(1, sizeof *entry);
	copy_out(entry->section, sizeof entry->section, sectionName);
	copy_out(entry->driver, sizeof entry->driver, driverName);
	entry->valid = valid;
	entry->next = status_entries;
	status_entries = entry;
	return entry;
}

void showBalloonTip(const char *message, const char *caption, int warnLevel)
{
	fprintf(stderr, "[balloon %d] %s: %s\n", warnLevel, caption ? caption : "", message ? message : "");
}

void siclLog(const char *message) { fprintf(stderr, "siclLog: %s\n", message ? message : ""); }

/* ---- set-up, drivers and other vendors' boards: nothing to do here ---- */
int initialize_dll(void) { return ConfigEventQueue_initialize(); }

void uninitialize_dll(void)
{
	lock_release(ACE_LOCK);
	lock_release(IOCONFIG_LOCK);
}

void do_visa_start_stuff(const char *cmdLine) {}
void do_visa_end_stuff(void *hWnd) {}
void setup_visa_intf(int dummyWindowHandle, const char *intfSection) {}
int installKernelDriver(const char *infFile, const char *hwId) { return 1; }
int doesNonAgilent488BoardExist(int boardNumber) { return 0; }
char *getNonAgilent488LibraryCopyrightString(void) { return strdup(""); }
void loadNonAgilent488Library(void) {}
void unloadNonAgilent488Library(void) {}
