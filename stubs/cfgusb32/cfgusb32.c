/* Stand-in for the USB configuration DLL cfgusb32.dll that agent 022 (IocAgentUsb) calls: the entry points it
   uses, answering as a computer with no USB instrument driver or device does. Nothing is offered to add or
   auto-configure; a section of this driver (Interface=agusb488) that an earlier configuration left is read,
   rewritten and deleted in the SICL configuration through the configuration utility stand-in beside this
   library (libcfutil32.so). */
#define _GNU_SOURCE
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

#define DRIVER "agusb488"

/* Must match IocAgentUsb.IntfEntryStruct. */
typedef struct {
	char name[32];
	char visa_name[32];
	char visa_intf_type[5];
	int lu;
	int popupOnPlugEvent;
} IntfEntry;

#include "../cfutil32/driver_config.h"

/* Nonzero on success: 009's IocAgent disables an agent whose InitializeDll returns 0. */
int initialize_dll(void) { return load_cfutil32(); }
void uninitialize_dll(void) {}
int get_version(void) { return 0x01000000; }

/* The driver-reload request of the host; there is no driver here to reload. */
void set_dword_data(int data) {}

/* No USB instrument driver or device here: nothing to add, nothing to auto-configure. */
int get_unconfigured_interface_count(void) { return 0; }
int get_unconfigured_interface(int whichIndex, IntfEntry *info) { return 0; }
int auto_config(void) { return 1; }

int add_interface_entry(IntfEntry *info, void **cfgStatus)
{
	*cfgStatus = NULL;
	return 0;
}

int valid_existing_interface_entry(const char *section) { return own_section(section); }

int get_interface_count(void)
{
	char section[32];
	int count = 0;
	if (!load_cfutil32())
		return 0;
	for (int n = 0; n < cfg.max_intfs(); n++) {
		snprintf(section, sizeof section, "INTF%d", n);
		count += own_section(section);
	}
	return count;
}

/* No device answers on a section of this driver. */
int validate_interface_status(const char *section)
{
	return own_section(section) ? -1 : 0;
}

int read_interface_entry(const char *section, IntfEntry *info)
{
	if (!own_section(section))
		return 0;
	cfg.read(section, "Name", "", info->name, sizeof info->name);
	cfg.read(section, "VISAName", "", info->visa_name, sizeof info->visa_name);
	cfg.read(section, "VISAIntfType", "USB", info->visa_intf_type, sizeof info->visa_intf_type);
	info->lu = get_int(section, "LU", 0);
	info->popupOnPlugEvent = get_int(section, "PopupOnPlugEvent", 2);
	return 1;
}

int update_interface_entry(const char *section, IntfEntry *info)
{
	if (!own_section(section))
		return 0;
	cfg.update(section, "Name", info->name);
	cfg.update(section, "VISAName", info->visa_name);
	cfg.update(section, "VISAIntfType", info->visa_intf_type);
	set_int(section, "LU", info->lu);
	set_int(section, "PopupOnPlugEvent", info->popupOnPlugEvent);
	return 1;
}

/* valid_entry 1: section is an interface section name; 0: it is a VISA alias (none are kept here). */
int delete_interface_entry(const char *section, int valid_entry)
{
	if (valid_entry != 1 || !own_section(section))
		return 0;
	cfg.remove(section);
	return 1;
}
