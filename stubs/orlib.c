/*
 * Stand-in for the warehouse host's library (orlib.dll): the functions through which the module
 * opens the default warehouse and reads its programs (studies). The host program is not on these
 * machines; this library does the warehouse's work on a folder instead. The default warehouse is
 * the folder that the setting PMWAREHOUSE_DIR names, read when a warehouse is opened after start
 * or after OrlibExit. Each file ending in .txt is one study, read afresh at each listing, in the
 * order of the file names:
 *
 *   Name: <name>                   Kind: <number>              ID: <number>
 *   ReturnType: <number>           Date: <text>                Time: <text>
 *   Notes: <text>
 *   Flags: <any of Protected TokenOnly Verified Buy Sell Short Cover UsesOpenNextBar>
 *   Input: <name> | <type> | <default value>      (one line per input, in order)
 *   Calls: <name of a study that it calls>        (one line per study)
 *   Source:
 *   <the source code: every line to the end of the file>
 *
 * Text is UTF-8 in the files and crosses to the module as UTF-16. A program's record (its data)
 * holds ID, return type, the count of inputs and the count of calls; its tokens come in pages:
 * 0 date, time and notes; 1 the inputs, three strings each; 2 the names of the studies it calls.
 * Functions that succeed return non-zero.
 */
#define _GNU_SOURCE
#include <dirent.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

void *new(unsigned int size);
void delete(void *p, unsigned int size);

typedef struct Study {
	int record[4]; /* ID, return type, inputs, calls: the SIGNAL_RECORD */
	int kind;
	int flags;
	char *utf8_name;
	uint16_t *name, *source, *date, *time, *notes;
	uint16_t **inputs; /* three a input */
	uint16_t **calls;
} Study;

typedef struct CELPrograms {
	int count;
	Study **studies;
} CELPrograms;

typedef struct CELProgram {
	Study *study;       /* a single program */
	CELPrograms *list;  /* the listing that GetWHouseProgram opened, until handed on */
} CELProgram;

typedef struct CELWHouse {
	char *folder;
} CELWHouse;

typedef struct INFOREC {
	int count;
	uint16_t **symbols;
} INFOREC;

static char *default_folder;

static const char *flag_names[] = { "Protected", "TokenOnly", "Verified", "Buy", "Sell", "Short", "Cover", "UsesOpenNextBar" };

/* UTF-8 to UTF-16, malformed bytes becoming U+FFFD. */
static uint16_t *widen(const char *s, size_t n)
{
	uint16_t *out = malloc((n + 1) * sizeof(uint16_t));
	size_t o = 0;
	const unsigned char *p = (const unsigned char *)s, *end = p + n;
	while (p < end) {
		uint32_t c = *p++;
		int more = c >= 0xF0 && c < 0xF8 ? 3 : c >= 0xE0 ? 2 : c >= 0xC0 ? 1 : 0;
		if (more == 0 && c >= 0x80)
			c = 0xFFFD;
		else if (more > 0) {
			c &= 0x3F >> more;
			for (; more > 0 && p < end && (*p & 0xC0) == 0x80; more--)
				c = (c << 6) | (*p++ & 0x3F);
			if (more > 0 || c > 0x10FFFF)
				c = 0xFFFD;
		}
		if (c >= 0x10000) {
			c -= 0x10000;
			out[o++] = (uint16_t)(0xD800 + (c >> 10));
			c = 0xDC00 + (c & 0x3FF);
		}
		out[o++] = (uint16_t)c;
	}
	out[o] = 0;
	return out;
}

static char *trim(char *s)
{
	while (*s == ' ' || *s == '\t')
		s++;
	size_t n = strlen(s);
	while (n > 0 && (s[n - 1] == ' ' || s[n - 1] == '\t' || s[n - 1] == '\r' || s[n - 1] == '\n'))
		s[--n] = 0;
	return s;
}

static void add(uint16_t ***list, int count, uint16_t *item)
{
	*list = realloc(*list, (count + 1) * sizeof(uint16_t *));
	(*list)[count] = item;
}

static void free_study(Study *s)
{
	for (int i = 0; i < s->record[2] * 3; i++)
		free(s->inputs[i]);
	for (int i = 0; i < s->record[3]; i++)
		free(s->calls[i]);
	free(s->inputs);
	free(s->calls);
	free(s->utf8_name);
	free(s->name);
	free(s->source);
	free(s->date);
	free(s->time);
	free(s->notes);
	free(s);
}

static Study *read_study(const char *path)
{
	FILE *f = fopen(path, "rb");
	if (f == NULL)
		return NULL;
	Study *s = calloc(1, sizeof(Study));
	char *line = NULL, *source = NULL;
	size_t capacity = 0, source_length = 0;
	ssize_t length;
	while ((length = getline(&line, &capacity, f)) >= 0) {
		if (source != NULL) {
			source = realloc(source, source_length + length + 1);
			memcpy(source + source_length, line, length + 1);
			source_length += length;
			continue;
		}
		char *colon = strchr(line, ':');
		if (colon == NULL)
			continue;
		*colon = 0;
		char *key = trim(line), *value = trim(colon + 1);
		if (strcmp(key, "Name") == 0) {
			free(s->utf8_name);
			s->utf8_name = strdup(value);
		} else if (strcmp(key, "Kind") == 0)
			s->kind = atoi(value);
		else if (strcmp(key, "ID") == 0)
			s->record[0] = atoi(value);
		else if (strcmp(key, "ReturnType") == 0)
			s->record[1] = atoi(value);
		else if (strcmp(key, "Date") == 0 && s->date == NULL)
			s->date = widen(value, strlen(value));
		else if (strcmp(key, "Time") == 0 && s->time == NULL)
			s->time = widen(value, strlen(value));
		else if (strcmp(key, "Notes") == 0 && s->notes == NULL)
			s->notes = widen(value, strlen(value));
		else if (strcmp(key, "Flags") == 0) {
			for (char *word = strtok(value, " \t,"); word != NULL; word = strtok(NULL, " \t,"))
				for (int bit = 0; bit < 8; bit++)
					if (strcmp(word, flag_names[bit]) == 0)
						s->flags |= 1 << bit;
		} else if (strcmp(key, "Input") == 0) {
			char *part = value;
			for (int i = 0; i < 3; i++) {
				char *bar = i < 2 ? strchr(part, '|') : NULL;
				if (bar != NULL)
					*bar = 0;
				part = trim(part);
				add(&s->inputs, s->record[2] * 3 + i, widen(part, strlen(part)));
				part = bar != NULL ? bar + 1 : part + strlen(part);
			}
			s->record[2]++;
		} else if (strcmp(key, "Calls") == 0) {
			add(&s->calls, s->record[3], widen(value, strlen(value)));
			s->record[3]++;
		} else if (strcmp(key, "Source") == 0)
			source = calloc(1, 1);
	}
	free(line);
	fclose(f);
	if (s->utf8_name == NULL)
		s->utf8_name = strdup("");
	s->name = widen(s->utf8_name, strlen(s->utf8_name));
	s->source = widen(source != NULL ? source : "", source_length);
	free(source);
	if (s->date == NULL)
		s->date = widen("", 0);
	if (s->time == NULL)
		s->time = widen("", 0);
	if (s->notes == NULL)
		s->notes = widen("", 0);
	return s;
}

static int is_study_file(const struct dirent *entry)
{
	size_t n = strlen(entry->d_name);
	return entry->d_name[0] != '.' && n > 4 && strcmp(entry->d_name + n - 4, ".txt") == 0;
}

static int by_name(const struct dirent **a, const struct dirent **b)
{
	return strcmp((*a)->d_name, (*b)->d_name);
}

CELWHouse *GetWHouse(const uint16_t *whName)
{
	if (whName != NULL && whName[0] != 0)
		return NULL; /* only the default warehouse exists here */
	const char *folder = default_folder != NULL ? default_folder : getenv("PMWAREHOUSE_DIR");
	DIR *dir = folder != NULL && folder[0] != 0 ? opendir(folder) : NULL;
	if (dir == NULL)
		return NULL;
	closedir(dir);
	if (default_folder == NULL)
		default_folder = strdup(folder);
	CELWHouse *wh = new(sizeof(CELWHouse));
	wh->folder = strdup(default_folder);
	return wh;
}

int CloseWHouse(CELWHouse *wh)
{
	if (wh == NULL)
		return 0;
	free(wh->folder);
	delete(wh, sizeof(CELWHouse));
	return 1;
}

int OrlibExit(void)
{
	free(default_folder);
	default_folder = NULL;
	return 1;
}

int GetWHouseProgram(CELWHouse *wh, int type, const char *name, CELProgram **program)
{
	struct dirent **entries;
	if (wh == NULL)
		return 0;
	int n = scandir(wh->folder, &entries, is_study_file, by_name);
	if (n < 0)
		return 0;
	CELPrograms *list = calloc(1, sizeof(CELPrograms));
	list->studies = calloc(n + 1, sizeof(Study *));
	for (int i = 0; i < n; i++) {
		char *path;
		if (asprintf(&path, "%s/%s", wh->folder, entries[i]->d_name) >= 0) {
			Study *s = read_study(path);
			free(path);
			if (s != NULL && s->kind == type && (name == NULL || strcmp(name, s->utf8_name) == 0))
				list->studies[list->count++] = s;
			else if (s != NULL)
				free_study(s);
		}
		free(entries[i]);
	}
	free(entries);
	*program = calloc(1, sizeof(CELProgram));
	(*program)->list = list;
	return 1;
}

int GetProgramHandle(CELProgram *program, CELPrograms **programs)
{
	if (program == NULL || program->list == NULL)
		return 0;
	*programs = program->list;
	program->list = NULL;
	return 1;
}

int GetProgramCount(CELPrograms *programs)
{
	return programs != NULL ? programs->count : 0;
}

int GetProgramAt(CELPrograms *programs, int index, CELProgram **program)
{
	if (programs == NULL || index < 0 || index >= programs->count)
		return 0;
	*program = calloc(1, sizeof(CELProgram));
	(*program)->study = programs->studies[index];
	return 1;
}

void ReleaseProgramList(CELPrograms *programs)
{
	if (programs == NULL)
		return;
	for (int i = 0; i < programs->count; i++)
		free_study(programs->studies[i]);
	free(programs->studies);
	free(programs);
}

int CloseProgram(CELProgram *program)
{
	if (program == NULL)
		return 0;
	ReleaseProgramList(program->list);
	free(program);
	return 1;
}

uint16_t *GetProgramName(CELProgram *program)
{
	return program->study->name;
}

uint16_t *GetProgramText(CELProgram *program)
{
	return program->study->source;
}

int GetProgramFlags(CELProgram *program)
{
	return program->study->flags;
}

void *GetProgramData(CELProgram *program)
{
	return program->study->record;
}

INFOREC *ReadInputTokens(int page, int nToken, int *record)
{
	Study *s = (Study *)record;
	uint16_t *header[3] = { s->date, s->time, s->notes };
	uint16_t **symbols = page == 0 ? header : page == 1 ? s->inputs : s->calls;
	int available = page == 0 ? 3 : page == 1 ? s->record[2] * 3 : page == 2 ? s->record[3] : 0;
	INFOREC *tokens = calloc(1, sizeof(INFOREC));
	tokens->count = nToken < available ? nToken : available;
	tokens->symbols = calloc(tokens->count + 1, sizeof(uint16_t *));
	if (tokens->count > 0)
		memcpy(tokens->symbols, symbols, tokens->count * sizeof(uint16_t *));
	return tokens;
}

uint16_t *GetSymbolFromReferenceTable(INFOREC *tokens, int nSymbol)
{
	return nSymbol >= 0 && nSymbol < tokens->count ? tokens->symbols[nSymbol] : NULL;
}

int FreeTokens(INFOREC *tokens, int nCount)
{
	(void)nCount;
	if (tokens == NULL)
		return 0;
	free(tokens->symbols);
	free(tokens);
	return 1;
}
