/* Stand-in for the game's native iOS bridge (Facebook posting and the "more apps" link).
   Built into lib__Internal.so beside the program: each call prints what it was given and appends
   it to the file named by NATIVE_BRIDGE_LOG, or native-bridge.log in the current folder. */
#include <stdio.h>
#include <stdlib.h>

static void record(const char *call, const char *first, const char *second)
{
	const char *path = getenv("NATIVE_BRIDGE_LOG");
	FILE *log = fopen(path ? path : "native-bridge.log", "a");
	printf("%s %s %s\n", call, first ? first : "", second ? second : "");
	fflush(stdout);
	if (log) {
		fprintf(log, "%s\t%s\t%s\n", call, first ? first : "", second ? second : "");
		fclose(log);
	}
}

void _fbPost(const char *str, const char *path)
{
	record("_fbPost", str, path);
}

void _moreAppsOpenLink(const char *url)
{
	record("_moreAppsOpenLink", url, NULL);
}
