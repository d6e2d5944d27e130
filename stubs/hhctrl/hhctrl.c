/* Stand-in for the HTML Help control (hhctrl.ocx, HtmlHelpW) that part 005's HelpWrapper calls to show the
   CHM help files. There is no help viewer here: a request to show help is written to standard error as
   "HtmlHelp <command> <file>", and HH_CLOSE_ALL has no window to close. It returns no window handle, as
   HtmlHelp does when it shows no window. */
#include <stdio.h>

#define HH_CLOSE_ALL 0x0012

void *HtmlHelpW(int hwndCaller, const unsigned short *file, int command, void *data)
{
	if (command != HH_CLOSE_ALL) {
		fprintf(stderr, "HtmlHelp %d ", command);
		for (; file != NULL && *file != 0; file++)
			fputc(*file < 128 ? *file : '?', stderr);
		fputc('\n', stderr);
	}
	return NULL;
}
