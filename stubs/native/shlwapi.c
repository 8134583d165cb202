/* Stand-in for shlwapi.dll's PathCompactPathEx, which Mono lacks: shortens a path to fit a buffer
   of the given size, replacing the middle with "..." and keeping the file name. */
#include <string.h>

int PathCompactPathEx(char *out, const char *path, unsigned int max, unsigned long flags)
{
	size_t room, nameLength;
	const char *name = strrchr(path, '/');
	const char *backslash = strrchr(path, '\\');

	if (max == 0)
		return 0;
	room = max - 1;
	if (strlen(path) <= room)
	{
		strcpy(out, path);
		return 1;
	}
	if (backslash > name)
		name = backslash;
	if (name == NULL)
		name = path;
	nameLength = strlen(name);

	if (room < 3)
	{
		/* too small even for the dots */
		strncpy(out, "...", room);
		out[room] = '\0';
	}
	else if (nameLength + 3 > room)
	{
		/* the file name alone is too long: its start and the dots */
		if (*name == '/' || *name == '\\')
			name++;
		memcpy(out, name, room - 3);
		strcpy(out + room - 3, "...");
	}
	else
	{
		size_t head = room - 3 - nameLength;
		memcpy(out, path, head);
		memcpy(out + head, "...", 3);
		strcpy(out + head + 3, name);
	}
	return 1;
}
