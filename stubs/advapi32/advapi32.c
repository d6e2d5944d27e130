/* Stand-in for the advapi32.dll security-descriptor calls of 009's FullAccessSecurityDescriptor
   (InitializeSecurityDescriptor, SetSecurityDescriptorDacl): they fill in the descriptor as Windows lays it out.
   The kernel32 stand-in's objects are open to every user of the machine, so nothing reads it. */
#include <stdint.h>
#include <string.h>

#define SE_DACL_PRESENT 0x0004
#define SE_DACL_DEFAULTED 0x0008

struct security_descriptor {
	uint8_t revision, sbz1;
	uint16_t control;
	void *owner, *group, *sacl, *dacl;
};

int InitializeSecurityDescriptor(struct security_descriptor *sd, int revision)
{
	if (!sd || revision != 1)
		return 0;
	memset(sd, 0, sizeof *sd);
	sd->revision = (uint8_t)revision;
	return 1;
}

int SetSecurityDescriptorDacl(struct security_descriptor *sd, int present, void *dacl, int defaulted)
{
	if (!sd)
		return 0;
	sd->control &= ~(SE_DACL_PRESENT | SE_DACL_DEFAULTED);
	if (present)
		sd->control |= SE_DACL_PRESENT | (defaulted ? SE_DACL_DEFAULTED : 0);
	sd->dacl = present ? dacl : NULL;
	return 1;
}
