/* Stand-in for the I/O libraries' configuration utility DLL (intfcfg\cfutil32.dll): shared declarations.
   registry.c reads and writes the SICL configuration where Mono keeps Microsoft.Win32.Registry (files), so
   what this library writes is what IoRegistry reads and back; state.c keeps the locks, tables, events and the
   config event queue in a folder that every process sees (CFUTIL32_DIR, default /tmp/cfutil32). */
#ifndef CFUTIL32_H
#define CFUTIL32_H
#include <stddef.h>

/* Helpers shared by the files of this library; only the entry points are exported. */
#pragma GCC visibility push(hidden)

/* registry.c: keys are relative to ...\CurrentVersion ("INTF3", "Devices"); "" is CurrentVersion itself. */
int reg_key_path(const char *key, char *out, size_t size);
int reg_get(const char *key, const char *name, char *type, size_t typeSize, char *text, size_t textSize);
int reg_set(const char *key, const char *name, const char *type, const char *text);
int reg_delete_value(const char *key, const char *name);
int reg_enum_value(const char *key, int index, char *name, size_t nameSize, char *text, size_t textSize);
int reg_delete_key(const char *key);
int reg_enum_key(int index, char *name, size_t size);
int base64_decode(const char *in, unsigned char *out, size_t size);
void base64_encode(const unsigned char *in, size_t len, char *out);

/* state.c */
int state_path(const char *name, char *out, size_t size);
int lock_take(int which, int wait_ms);
int lock_release(int which);
int lock_is_held(int which);
int table_has(const char *kind, const char *value);
int table_add(const char *kind, const char *value);
int table_remove(const char *kind, const char *value);
void table_clear(void);
void event_set(const char *name, int on);
int event_wait(const char *name, int wait_ms);
int event_wait2(const char *first, const char *second, int wait_ms);
int queue_write(const char *message);
int queue_read(char *buffer, int size, int wait_ms);
int queue_count(void);
void queue_flush(void);
#pragma GCC visibility pop
#endif
