/* Stand-in for the serial (RS-232) configuration DLL cfg23232.dll that agent 006 (IocAgentAsrl) calls: the
   13 entry points it declares, answering as a computer with no COM port does. No port is offered to add or
   auto-configure; a section of this driver (Interface=ag232i) that an earlier configuration left is read,
   rewritten and deleted in the SICL configuration through the configuration utility stand-in beside this
   library (libcfutil32.so), and validates as "card missing". */
#define _GNU_SOURCE
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

#define DRIVER "ag232i"
#define VALIDATE_CARD_MISSING (-1)

/* Must match IocAgentAsrl.IntfEntryStruct. */
typedef struct {
	char name[32];
	char visa_name[32];
	char visa_intf_type[5];
	int com_port;
	int lu;
	int baud;
	char parity[32];
	int width;
	int stop;
	char flow[32];
	char srq[32];
	int visaAutoConfig;
} IntfEntry;

#include "../cfutil32/driver_config.h"

/* Nonzero on success: 009's IocAgent disables an agent whose InitializeDll returns 0. */
int initialize_dll(void) { return load_cfutil32(); }
void uninitialize_dll(void) {}
int get_version(void) { return 0x01000000; }

/* No COM port here: nothing to add, nothing to auto-configure. */
int get_unconfigured_interface_count(void) { return 0; }
int get_unconfigured_interface(int whichIndex, IntfEntry *info) { return 0; }
int auto_config(void) { return 1; }

int add_interface_entry(IntfEntry *info, void **cfgStatus)
{
	*cfgStatus = NULL;
	return VALIDATE_CARD_MISSING;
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

/* The port a section names is never present on this computer. */
int validate_interface_status(const char *section)
{
	return own_section(section) ? VALIDATE_CARD_MISSING : 0;
}

int read_interface_entry(const char *section, IntfEntry *info)
{
	if (!own_section(section))
		return 0;
	get(section, "Name", info->name, sizeof info->name);
	get(section, "VISAName", info->visa_name, sizeof info->visa_name);
	get(section, "VISAIntfType", info->visa_intf_type, sizeof info->visa_intf_type);
	info->lu = get_int(section, "LU", 0);
	info->com_port = get_int(section, "PortNumber", 0);
	info->baud = get_int(section, "Baud", 9600);
	get(section, "Parity", info->parity, sizeof info->parity);
	info->width = get_int(section, "DataBits", 8);
	info->stop = get_int(section, "StopBits", 1);
	get(section, "Flow", info->flow, sizeof info->flow);
	get(section, "SRQ", info->srq, sizeof info->srq);
	info->visaAutoConfig = get_int(section, "VisaAutoConfig", 0);
	return 1;
}

int update_interface_entry(const char *section, IntfEntry *info)
{
	if (!own_section(section))
		return -1;
	cfg.update(section, "Name", info->name);
	cfg.update(section, "VISAName", info->visa_name);
	cfg.update(section, "VISAIntfType", info->visa_intf_type);
	set_int(section, "LU", info->lu);
	set_int(section, "PortNumber", info->com_port);
	set_int(section, "Baud", info->baud);
	cfg.update(section, "Parity", info->parity);
	set_int(section, "DataBits", info->width);
	set_int(section, "StopBits", info->stop);
	cfg.update(section, "Flow", info->flow);
	cfg.update(section, "SRQ", info->srq);
	set_int(section, "VisaAutoConfig", info->visaAutoConfig);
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
