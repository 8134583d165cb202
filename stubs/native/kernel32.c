/* Stand-in for kernel32.dll's GetPrivateProfileString, which Mono lacks: reads a key of an INI
   file's section for real (names compared without case), or hands back the default. */
#include <stdio.h>
#include <string.h>
#include <strings.h>
#include <ctype.h>

static char *Trim(char *text)
{
	char *end;
	while (isspace((unsigned char) *text))
		text++;
	end = text + strlen(text);
	while (end > text && isspace((unsigned char) end[-1]))
		*--end = '\0';
	return text;
}

int GetPrivateProfileString(const char *appName, const char *keyName, const char *defaultValue,
	char *returnedString, int size, const char *fileName)
{
	char line[1024];
	const char *value = defaultValue ? defaultValue : "";
	static char found[1024];
	int inSection = 0;
	FILE *file = fopen(fileName, "r");

	while (file && fgets(line, sizeof(line), file))
	{
		char *text = Trim(line);
		char *equals = strchr(text, '=');
		if (*text == '[')
		{
			char *close = strchr(text, ']');
			if (close)
				*close = '\0';
			inSection = strcasecmp(Trim(text + 1), appName) == 0;
		}
		else if (inSection && equals)
		{
			*equals = '\0';
			if (strcasecmp(Trim(text), keyName) == 0)
			{
				strncpy(found, Trim(equals + 1), sizeof(found) - 1);
				value = found;
				break;
			}
		}
	}
	if (file)
		fclose(file);

	if (size <= 0)
		return 0;
	strncpy(returnedString, value, size - 1);
	returnedString[size - 1] = '\0';
	return (int) strlen(returnedString);
}
