/* Stand-in for Windows' KERNEL32.DLL: GetPrivateProfileInt, which reads an integer from an INI
   file. Section and key match case-insensitively; the value's leading decimal digits are read
   (a negative value gives 0); a missing file, section or key gives the default. */
#include <ctype.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

static char *trim(char *s)
{
	char *end;
	while (isspace((unsigned char)*s))
		s++;
	end = s + strlen(s);
	while (end > s && isspace((unsigned char)end[-1]))
		*--end = '\0';
	return s;
}

unsigned int GetPrivateProfileInt(const char *section, const char *key, int def, const char *file)
{
	char line[1024];
	int in_section = 0;
	FILE *f = fopen(file, "r");
	if (f == NULL)
		return (unsigned int)def;
	while (fgets(line, sizeof line, f) != NULL) {
		char *s = trim(line), *eq;
		if (*s == '[') {
			char *close = strchr(s, ']');
			if (close != NULL)
				*close = '\0';
			in_section = strcasecmp(trim(s + 1), section) == 0;
		} else if (in_section && (eq = strchr(s, '=')) != NULL) {
			*eq = '\0';
			if (strcasecmp(trim(s), key) == 0) {
				long value = strtol(eq + 1, NULL, 10);
				fclose(f);
				return value < 0 ? 0 : (unsigned int)value;
			}
		}
	}
	fclose(f);
	return (unsigned int)def;
}
