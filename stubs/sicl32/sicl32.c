/* Stand-in for the SICL library (sicl32.dll): the entry points the parts call. */
#include <stdio.h>
int sicl_put_log(const char *message) { fprintf(stderr, "sicl_put_log: %s\n", message ? message : ""); return 0; }
