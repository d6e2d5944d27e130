/* Stand-in for the IEEE-1394-to-VXI (FireWire VXI) configuration DLL cfg49132.dll that agent 019
   (IocAgentVxiFirewire) calls: the entry points it calls, answering as a computer with no FireWire VXI
   extender connected. No card is offered to add or auto-configure and none answers Locate; a section of this
   driver (Interface=ag491i) that an earlier configuration left is read, rewritten and deleted in the SICL
   configuration through the configuration utility stand-in beside this library (libcfutil32.so), and validates
   as "card missing". */
#define _GNU_SOURCE
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

#define DRIVER "ag491i"
#define VALIDATE_ERROR 0
#define VALIDATE_CARD_MISSING (-1)

/* Must match IocAgentVxiFirewire.IntfEntryStruct. */
typedef struct {
	char name[32];
	char visa_name[32];
	char visa_intf_type[5];
	int cage_id_lo;
	int cage_id_hi;
	int VmeBusReqLvl;
	int lu;
	int VmeBTO;
	double TrigLevel;
	int RsrcMngrDelay;
	int extClock;
	int haNum;
	char TrigState[4];
	char TrigOut[4];
	int UseAllExtendedMem;
	int rebootRequired;
} IntfEntry;

#include "../cfutil32/driver_config.h"

int initialize_dll(void) { return load_cfutil32(); }
void uninitialize_dll(void) {}
int get_version(void) { return 0x01000000; }

/* The reload flags the configuration daemon passes before a section is read; nothing here is cached. */
void set_dword_data(int data) {}

/* No extender here: nothing to add, nothing to auto-configure, no cage to blink, no resource manager to wait for. */
int get_unconfigured_interface_count(void) { return 0; }
int get_unconfigured_interface(int whichIndex, IntfEntry *info) { return 0; }
int auto_config(void) { return 0; }
void e8491_locate(int cageIdHi, int cageIdLo) {}
int refresh_and_wait(int timeoutMilliseconds) { return 0; }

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

/* The cage a section names is never connected to this computer. */
int validate_interface_status(const char *section)
{
	return own_section(section) ? VALIDATE_CARD_MISSING : VALIDATE_ERROR;
}

int read_interface_entry(const char *section, IntfEntry *info)
{
	char text[64];
	if (!own_section(section))
		return 0;
	get(section, "Name", info->name, sizeof info->name);
	get(section, "VISAName", info->visa_name, sizeof info->visa_name);
	get(section, "VISAIntfType", info->visa_intf_type, sizeof info->visa_intf_type);
	info->lu = get_int(section, "LU", 0);
	info->cage_id_hi = get_int(section, "CageIdHi", 0);
	info->cage_id_lo = get_int(section, "CageIdLo", 0);
	info->VmeBusReqLvl = get_int(section, "VmeBusReqLvl", 3);
	info->VmeBTO = get_int(section, "VmeBto", 0);
	get(section, "ExtTrigInLevel", text, sizeof text);
	info->TrigLevel = *text ? atof(text) : 0.0;
	info->RsrcMngrDelay = get_int(section, "RsrcMngrDelay", 0);
	info->extClock = get_int(section, "ExtClockEnable", 0);
	info->haNum = get_int(section, "HaNum", 0);
	get(section, "ExtTrigInPolarity", info->TrigState, sizeof info->TrigState);
	get(section, "ExtTrigOutPolarity", info->TrigOut, sizeof info->TrigOut);
	info->UseAllExtendedMem = get_int(section, "UseAllExtendedMem", 0);
	info->rebootRequired = 0;
	return 1;
}

int update_interface_entry(const char *section, IntfEntry *info)
{
	char text[64];
	if (!own_section(section))
		return -1;
	cfg.update(section, "Name", info->name);
	cfg.update(section, "VISAName", info->visa_name);
	cfg.update(section, "VISAIntfType", info->visa_intf_type);
	set_int(section, "LU", info->lu);
	set_int(section, "CageIdHi", info->cage_id_hi);
	set_int(section, "CageIdLo", info->cage_id_lo);
	set_int(section, "VmeBusReqLvl", info->VmeBusReqLvl);
	set_int(section, "VmeBto", info->VmeBTO);
	snprintf(text, sizeof text, "%g", info->TrigLevel);
	cfg.update(section, "ExtTrigInLevel", text);
	set_int(section, "RsrcMngrDelay", info->RsrcMngrDelay);
	set_int(section, "ExtClockEnable", info->extClock);
	set_int(section, "HaNum", info->haNum);
	cfg.update(section, "ExtTrigInPolarity", info->TrigState);
	cfg.update(section, "ExtTrigOutPolarity", info->TrigOut);
	set_int(section, "UseAllExtendedMem", info->UseAllExtendedMem);
	/* Nothing is loaded into a driver here, so a change never waits for a reboot. */
	info->rebootRequired = 0;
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
