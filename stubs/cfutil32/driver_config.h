/* For the driver configuration stand-ins (cfg23232, cfgusb32, cfg49132): reaching the SICL configuration of the
   configuration utility stand-in (libcfutil32.so) that sits in the same folder. Define DRIVER, the driver name a
   section's Interface value holds, before including this. */
#ifndef DRIVER_CONFIG_H
#define DRIVER_CONFIG_H
#include <dlfcn.h>
#include <libgen.h>
#include <stdio.h>
#include <stdlib.h>
#include <strings.h>

static struct {
	int (*read)(const char *key, const char *value, const char *def, char *buffer, unsigned size);
	int (*update)(const char *key, const char *value, const char *data);
	int (*remove)(const char *section);
	int (*max_intfs)(void);
} cfg;

/* The configuration utility library sits in the same folder as this one. */
static int load_cfutil32(void)
{
	Dl_info self;
	char path[4096], lib[4096];
	if (cfg.read)
		return 1;
	if (!dladdr((void *)load_cfutil32, &self) || !self.dli_fname)
		return 0;
	snprintf(path, sizeof path, "%s", self.dli_fname);
	snprintf(lib, sizeof lib, "%s/libcfutil32.so", dirname(path));
	void *handle = dlopen(lib, RTLD_NOW);
	if (!handle)
		return 0;
	cfg.update = (int (*)(const char *, const char *, const char *))dlsym(handle, "update_sicl_config");
	cfg.remove = (int (*)(const char *))dlsym(handle, "generic_delete_interface_entry");
	cfg.max_intfs = (int (*)(void))dlsym(handle, "get_max_cfg_intfs");
	cfg.read = (int (*)(const char *, const char *, const char *, char *, unsigned))dlsym(handle, "read_sicl_config");
	return cfg.read && cfg.update && cfg.remove && cfg.max_intfs;
}

static void get(const char *section, const char *value, char *out, unsigned size)
{
	cfg.read(section, value, "", out, size);
}

static int get_int(const char *section, const char *value, int def)
{
	char text[64];
	get(section, value, text, sizeof text);
	return *text ? atoi(text) : def;
}

static void set_int(const char *section, const char *value, int number)
{
	char text[32];
	snprintf(text, sizeof text, "%d", number);
	cfg.update(section, value, text);
}

/* Whether a section belongs to this driver. A stand-in calls this, not its exported valid_existing_interface_entry,
   which the other configuration stand-ins export too (a call through the exported name may reach theirs). */
static int own_section(const char *section)
{
	char driver[64];
	if (!load_cfutil32() || !section)
		return 0;
	get(section, "Interface", driver, sizeof driver);
	return strcasecmp(driver, DRIVER) == 0;
}
#endif
