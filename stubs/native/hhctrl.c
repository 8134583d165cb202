/* Stand-in for hhctrl.ocx's HtmlHelp: the help viewer is a host program and is not rebuilt. It
   reports the file and command it was asked to show on standard error and answers whether the
   file exists. */
#include <stdio.h>
#include <unistd.h>

int HtmlHelp(void *window, const char *file, int command, int data)
{
	fprintf(stderr, "HtmlHelp: %s (command %d)\n", file, command);
	return access(file, R_OK) == 0;
}
