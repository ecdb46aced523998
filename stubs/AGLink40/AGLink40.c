/*
 * AGLink40.c - a stand-in of the AGLink40 library, written from its caller; not the real library.
 *
 * It answers the calls of class AGL_APIs in src/TagData/S7Project.cs from a "project": a plain
 * text file in this format of its own. One record per line; blank lines and lines whose first
 * non-blank character is '#' are skipped; fields are separated by '|' (no field can hold one)
 * and trimmed of blanks and tabs; record names are upper case; numbers are decimal.
 *
 *   PROGRAM|<name>
 *       Starts a program; the records below it belong to it until the next PROGRAM.
 *   SYMBOL|<address>|<symbol>|<data type>[|<comment>]
 *       An entry of the program's symbol table. <address> is STEP7 absolute notation: area
 *       letters (English or German mnemonics, not checked), optional blanks, a number
 *       (0-65535), and ".<bit>" (0-7) for bits: "I 0.1", "MW 10", "T 5", "Z 3", "DB 1".
 *   DB|<number>
 *       Starts data block <number> (0-65535) of the current program.
 *   DBSYMBOL|<symbol>|<data type>|<byte offset>|<bit>|<size in bytes>[|<comment>]
 *       A symbol of the data block of the last DB record of the current program.
 *
 *   Example:   PROGRAM|S7-Program(1)
 *              SYMBOL|MW 10|Speed|INT|motor speed
 *              SYMBOL|DB 1|Recipe|DB 1|
 *              DB|1
 *              DBSYMBOL|Flag|BOOL|0|3|1|
 *              DBSYMBOL|Name|STRING[20]|8|0|22|recipe name
 *
 *   Text longer than its field of DATA_DBSYM40 (127 characters for a program name) is cut.
 *   Any other irregular line makes AGLSym_OpenProject fail: an unknown record, a wrong number
 *   of fields, a bad address or number, a record before its PROGRAM or DB, an empty name, a
 *   program name or a block number (within a program) given twice, a line over 1000 characters.
 *
 * A data type gives Format in bits: BOOL 1; BYTE, CHAR 8; WORD, INT, S5TIME, DATE, TIMER,
 * COUNTER 16; DWORD, DINT, REAL, TIME, TIME_OF_DAY 32; STRING[n] (n+2)*8 (plain STRING is
 * STRING[254]); anything else (blocks, UDTs, ...) 0. Case does not matter.
 * A SYMBOL gives DBNo = n for "DB n", else 0; Offset = the number of its address (byte
 * address, timer/counter or block number), but 0 for "DB n"; BitNo = the bit after the dot,
 * else 0; Size = Format rounded up to whole bytes. A DBSYMBOL takes DBNo, Offset, BitNo and
 * Size from its block and line, and the address STEP7 writes: DBn.DBX o.b for a BOOL, DBn.DBB o
 * for a STRING, else by size DBn.DBW o (2), DBn.DBD o (4) or DBn.DBB o (any other).
 *
 * Status codes: 0 success; 1 no more entries (a walk past its last entry, or a First call on
 * an empty list); -1 error (unknown handle, no program selected, unknown program, block or
 * symbol, unreadable or irregular file, a Next without a First, a NULL argument).
 * The walk of a block's symbols (AGLSym_FindFirstDbSymbolEx, ...NextDbSymbolEx) gives only the
 * symbols whose name matches the caller's filter: '*' stands for any run of characters, case
 * does not matter, and an empty filter is taken as "*" (all).
 * On a status other than 0 the output arguments are left as they were, except an empty filter,
 * which AGLSym_FindFirstDbSymbolEx turns into "*" whenever the block exists. Not thread-safe.
 */
#include <ctype.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

enum { AGL_OK = 0, AGL_END = 1, AGL_ERROR = -1 }; /* status codes */

#define MAX_PROJECTS 16
#define MAX_LINE 1000
#define MAX_FIELDS 8
#define PROGRAM_LEN 128 /* the caller's program name buffer */
#define FILTER_LEN 256  /* the caller's DB symbol filter buffer */

#pragma pack(push, 2)
typedef struct {
	char Address[40];
	char Symbol[256];
	char Comment[84];
	char DataType[16];
	int Format;
	unsigned short DBNo, Offset, BitNo, Size;
} DATA_DBSYM40;
#pragma pack(pop)

/* Every record is an Entry: a program (name in d.Symbol), a symbol, a data block (number in
 * d.DBNo) or a block symbol. owner: the program of a symbol or block, the block of a block
 * symbol, -1 for a program. */
typedef struct {
	DATA_DBSYM40 d;
	int owner;
} Entry;

enum { PROGS, SYMS, DBS, DBSYMS, KINDS };

typedef struct {
	int used;
	Entry *e[KINDS];  /* the records of each kind, in file order */
	int n[KINDS];
	int it[KINDS];    /* next index of the walk over each kind, -1 while none is open */
	int sel;          /* selected program, -1 before a selection */
	int walk_db;      /* block of the DB symbol walk */
	char filter[FILTER_LEN]; /* filter of the DB symbol walk */
} Project;

static Project projects[MAX_PROJECTS];
static char activation_key[256];

/* Copies src into dst of size bytes: at most size-1 characters, always NUL-terminated. */
static void copy(char *dst, size_t size, const char *src) {
	size_t n = strlen(src);
	if (n >= size) n = size - 1;
	memcpy(dst, src, n);
	dst[n] = '\0';
}

static char *trim(char *s) {
	char *end = s + strlen(s);
	while (end > s && strchr(" \t\r\n", end[-1]))
		*--end = '\0';
	return s + strspn(s, " \t\r\n");
}

/* Reads a decimal number of at most max at *s and moves *s past it; -1 if there is none. */
static int parse_uint(const char **s, unsigned max, unsigned *out) {
	unsigned v = 0;
	if (!isdigit((unsigned char)**s)) return -1;
	while (isdigit((unsigned char)**s))
		if ((v = v * 10 + (unsigned)(*(*s)++ - '0')) > max) return -1;
	*out = v;
	return 0;
}

/* A whole field holding one decimal number of at most max. */
static int parse_field(const char *f, unsigned max, unsigned *out) {
	return (parse_uint(&f, max, out) == 0 && *f == '\0') ? 0 : -1;
}

/* Splits "area letters, blanks, number[.bit]"; the area comes out upper case. */
static int parse_address(const char *s, char *area, size_t size, unsigned *num, unsigned *bit) {
	size_t n = 0;
	for (; isalpha((unsigned char)*s); s++)
		if (n + 1 < size) area[n++] = (char)toupper((unsigned char)*s);
	area[n] = '\0';
	s += strspn(s, " \t");
	if (n == 0 || parse_uint(&s, 65535, num) != 0) return -1;
	*bit = 0;
	if (*s == '.' && (++s, parse_uint(&s, 7, bit) != 0)) return -1;
	return *s == '\0' ? 0 : -1;
}

/* If s starts with word (in any case), the rest of s after it, else NULL. */
static const char *skip_word(const char *s, const char *word) {
	for (; *word; s++, word++)
		if (toupper((unsigned char)*s) != *word) return NULL;
	return s;
}

/* Size in bits of a data type, 0 when it has none (blocks, UDTs, unknown types). */
static int type_bits(const char *type) {
	static const struct { const char *name; int bits; } types[] = {
		{ "BOOL", 1 }, { "BYTE", 8 }, { "CHAR", 8 },
		{ "WORD", 16 }, { "INT", 16 }, { "S5TIME", 16 }, { "DATE", 16 }, { "TIMER", 16 },
		{ "COUNTER", 16 }, { "DWORD", 32 }, { "DINT", 32 }, { "REAL", 32 }, { "TIME", 32 },
		{ "TIME_OF_DAY", 32 },
	};
	const char *s;
	unsigned n;
	size_t i;
	for (i = 0; i < sizeof types / sizeof types[0]; i++)
		if ((s = skip_word(type, types[i].name)) && *s == '\0') return types[i].bits;
	if (!(s = skip_word(type, "STRING"))) return 0;
	s += strspn(s, " ");
	if (*s == '\0') return (254 + 2) * 8;
	if (*s++ != '[' || parse_uint(&s, 254, &n) != 0 || strcmp(s, "]") != 0) return 0;
	return (int)(n + 2) * 8;
}

/* Appends a record of a kind owned by owner, with its symbol, data type, comment and Format. */
static Entry *add(Project *p, int kind, int owner, const char *symbol, const char *type,
		  const char *comment) {
	int n = p->n[kind];
	Entry *t = p->e[kind];
	/* the capacity is n rounded up to a power of two */
	if ((n & (n - 1)) == 0 && !(t = realloc(t, (n ? 2 * (size_t)n : 1) * sizeof *t)))
		return NULL;
	p->e[kind] = t;
	memset(&t[n], 0, sizeof *t);
	t[n].owner = owner;
	copy(t[n].d.Symbol, kind == PROGS ? PROGRAM_LEN : sizeof t[n].d.Symbol, symbol);
	copy(t[n].d.DataType, sizeof t[n].d.DataType, type);
	copy(t[n].d.Comment, sizeof t[n].d.Comment, comment);
	t[n].d.Format = type_bits(type);
	p->n[kind]++;
	return &t[n];
}

/* Index of the first record of a kind owned by owner with that symbol (or name), else -1. */
static int find(const Project *p, int kind, int owner, const char *symbol) {
	int i;
	for (i = 0; i < p->n[kind]; i++)
		if (p->e[kind][i].owner == owner && strcmp(p->e[kind][i].d.Symbol, symbol) == 0)
			return i;
	return -1;
}

/* Index of data block dbno of program prog, else -1. */
static int find_block(const Project *p, int prog, int dbno) {
	int i;
	for (i = 0; i < p->n[DBS]; i++)
		if (p->e[DBS][i].owner == prog && p->e[DBS][i].d.DBNo == dbno) return i;
	return -1;
}

/* SYMBOL|address|symbol|type[|comment] of program prog */
static int add_symbol(Project *p, int prog, char **f, int n) {
	Entry *e;
	char area[8];
	unsigned num, bit;
	if (*f[2] == '\0' || parse_address(f[1], area, sizeof area, &num, &bit) != 0
	    || !(e = add(p, SYMS, prog, f[2], f[3], n > 4 ? f[4] : "")))
		return -1;
	copy(e->d.Address, sizeof e->d.Address, f[1]);
	if (strcmp(area, "DB") == 0)
		e->d.DBNo = (unsigned short)num;
	else
		e->d.Offset = (unsigned short)num;
	e->d.BitNo = (unsigned short)bit;
	e->d.Size = (unsigned short)((e->d.Format + 7) / 8);
	return 0;
}

/* DBSYMBOL|symbol|type|offset|bit|size[|comment] of block db */
static int add_dbsymbol(Project *p, int db, char **f, int n) {
	Entry *e;
	unsigned off, bit, size, dbno = p->e[DBS][db].d.DBNo;
	const char *width = "DBB";
	if (*f[1] == '\0' || parse_field(f[3], 65535, &off) != 0 || parse_field(f[4], 7, &bit) != 0
	    || parse_field(f[5], 65535, &size) != 0
	    || !(e = add(p, DBSYMS, db, f[1], f[2], n > 6 ? f[6] : "")))
		return -1;
	e->d.DBNo = (unsigned short)dbno;
	e->d.Offset = (unsigned short)off;
	e->d.BitNo = (unsigned short)bit;
	e->d.Size = (unsigned short)size;
	if (!skip_word(f[2], "STRING") && (size == 2 || size == 4))
		width = size == 2 ? "DBW" : "DBD";
	if (e->d.Format == 1)
		snprintf(e->d.Address, sizeof e->d.Address, "DB%u.DBX %u.%u", dbno, off, bit);
	else
		snprintf(e->d.Address, sizeof e->d.Address, "DB%u.%s %u", dbno, width, off);
	return 0;
}

/* Splits line at '|' into at most max trimmed fields; -1 if there are more. */
static int split(char *line, char **f, int max) {
	int n = 0;
	for (;;) {
		char *bar = strchr(line, '|');
		if (bar) *bar = '\0';
		if (n == max) return -1;
		f[n++] = trim(line);
		if (!bar) return n;
		line = bar + 1;
	}
}

static int parse_file(Project *p, FILE *fp) {
	char buf[MAX_LINE + 2], *line, *f[MAX_FIELDS];
	int n, prog = -1, db = -1;
	unsigned no;
	Entry *e;
	while (fgets(buf, sizeof buf, fp)) {
		if (!strchr(buf, '\n') && !feof(fp)) return -1; /* line too long */
		line = trim(buf);
		if (*line == '\0' || *line == '#') continue;
		n = split(line, f, MAX_FIELDS);
		if (n == 2 && strcmp(f[0], "PROGRAM") == 0) {
			if (*f[1] == '\0' || find(p, PROGS, -1, f[1]) >= 0
			    || !add(p, PROGS, -1, f[1], "", ""))
				return -1;
			prog = p->n[PROGS] - 1;
			db = -1;
		} else if (n == 2 && strcmp(f[0], "DB") == 0 && prog >= 0) {
			if (parse_field(f[1], 65535, &no) != 0 || find_block(p, prog, (int)no) >= 0
			    || !(e = add(p, DBS, prog, "", "", "")))
				return -1;
			e->d.DBNo = (unsigned short)no;
			db = p->n[DBS] - 1;
		} else if ((n == 4 || n == 5) && strcmp(f[0], "SYMBOL") == 0 && prog >= 0) {
			if (add_symbol(p, prog, f, n) != 0) return -1;
		} else if ((n == 6 || n == 7) && strcmp(f[0], "DBSYMBOL") == 0 && db >= 0) {
			if (add_dbsymbol(p, db, f, n) != 0) return -1;
		} else {
			return -1;
		}
	}
	return ferror(fp) ? -1 : 0;
}

/* The open project of handle; NULL if there is none, or if need_sel and nothing is selected. */
static Project *project(int handle, int need_sel) {
	Project *p = handle >= 1 && handle <= MAX_PROJECTS ? &projects[handle - 1] : NULL;
	return p && p->used && (!need_sel || p->sel >= 0) ? p : NULL;
}

/* Writes the number of records of a kind owned by owner into *count. */
static int count_owned(const Project *p, int kind, int owner, int *count) {
	int i;
	if (!p || !count) return AGL_ERROR;
	for (*count = 0, i = 0; i < p->n[kind]; i++)
		*count += p->e[kind][i].owner == owner;
	return AGL_OK;
}

/* Opens the walk over one kind of record (it = 0) or ends it (it = -1). */
static int set_walk(Project *p, int kind, int it) {
	if (!p) return AGL_ERROR;
	p->it[kind] = it;
	return AGL_OK;
}

/* Whether name fits pattern, in which '*' stands for any run of characters; case-blind. */
static int matches(const char *pattern, const char *name) {
	if (*pattern == '*')
		return matches(pattern + 1, name) || (*name != '\0' && matches(pattern, name + 1));
	return toupper((unsigned char)*pattern) == toupper((unsigned char)*name)
		&& (*name == '\0' || matches(pattern + 1, name + 1));
}

/* Moves the walk over a kind on to its next record owned by owner: AGL_OK with *d set,
 * AGL_END past the last one, AGL_ERROR while no walk is open. */
static int step(Project *p, int kind, int owner, const DATA_DBSYM40 **d) {
	int i = p->it[kind];
	if (i < 0) return AGL_ERROR;
	while (i < p->n[kind] && p->e[kind][i].owner != owner)
		i++;
	p->it[kind] = i < p->n[kind] ? i + 1 : i;
	if (i >= p->n[kind]) return AGL_END;
	*d = &p->e[kind][i].d;
	return AGL_OK;
}

void AGL_Activate(const char *key) {
	copy(activation_key, sizeof activation_key, key ? key : "");
}

/* The serial number of this stand-in's licence is 0, whatever key was activated and whatever
 * the environment or build options: it is never the number ExternalDLL.SerialNo names. */
int AGL_GetSerialNumber(void) {
	return 0;
}

int AGLSym_CloseProject(int handle) {
	Project *p = project(handle, 0);
	int k;
	if (!p) return AGL_ERROR;
	for (k = 0; k < KINDS; k++)
		free(p->e[k]);
	memset(p, 0, sizeof *p);
	return AGL_OK;
}

int AGLSym_OpenProject(const char *path, int *handle) {
	Project *p = NULL;
	FILE *fp;
	int i, rc;
	for (i = 0; i < MAX_PROJECTS && !p; i++)
		if (!projects[i].used) p = &projects[i];
	if (!p || !path || !handle || !(fp = fopen(path, "r"))) return AGL_ERROR;
	p->used = 1;
	p->sel = p->it[PROGS] = p->it[SYMS] = p->it[DBSYMS] = -1;
	i = (int)(p - projects) + 1;
	rc = parse_file(p, fp);
	fclose(fp);
	if (rc != 0) {
		AGLSym_CloseProject(i);
		return AGL_ERROR;
	}
	*handle = i;
	return AGL_OK;
}

int AGLSym_GetProgramCount(int handle, int *count) {
	return count_owned(project(handle, 0), PROGS, -1, count);
}

/* program is the caller's PROGRAM_LEN-byte buffer. */
int AGLSym_FindNextProgram(int handle, char *program) {
	Project *p = project(handle, 0);
	const DATA_DBSYM40 *d;
	int rc;
	if (!p || !program) return AGL_ERROR;
	if ((rc = step(p, PROGS, -1, &d)) == AGL_OK)
		copy(program, PROGRAM_LEN, d->Symbol);
	return rc;
}

int AGLSym_FindFirstProgram(int handle, char *program) {
	set_walk(project(handle, 0), PROGS, 0);
	return AGLSym_FindNextProgram(handle, program);
}

int AGLSym_FindCloseProgram(int handle) {
	return set_walk(project(handle, 0), PROGS, -1);
}

/* Selects a program by its exact name and ends any open symbol or DB symbol walk. */
int AGLSym_SelectProgram(int handle, const char *program) {
	Project *p = project(handle, 0);
	int i;
	if (!p || !program || (i = find(p, PROGS, -1, program)) < 0) return AGL_ERROR;
	p->sel = i;
	p->it[SYMS] = p->it[DBSYMS] = -1;
	return AGL_OK;
}

int AGLSym_GetSymbolCount(int handle, int *count) {
	Project *p = project(handle, 1);
	return count_owned(p, SYMS, p ? p->sel : 0, count);
}

/* text is the caller's StringBuilder holding a symbol name: read, never written. */
int AGLSym_GetSymbolFromTextEx(int handle, const char *text, DATA_DBSYM40 *buff) {
	Project *p = project(handle, 1);
	int i;
	if (!p || !text || !buff || (i = find(p, SYMS, p->sel, text)) < 0) return AGL_ERROR;
	*buff = p->e[SYMS][i].d;
	return AGL_OK;
}

/* address, symbol and comment are the caller's 40-, 256- and 84-byte buffers. */
int AGLSym_FindNextSymbol(int handle, char *address, char *symbol, char *comment, int *format) {
	Project *p = project(handle, 1);
	const DATA_DBSYM40 *d;
	int rc;
	if (!p || !address || !symbol || !comment || !format) return AGL_ERROR;
	if ((rc = step(p, SYMS, p->sel, &d)) == AGL_OK) {
		copy(address, sizeof d->Address, d->Address);
		copy(symbol, sizeof d->Symbol, d->Symbol);
		copy(comment, sizeof d->Comment, d->Comment);
		*format = d->Format;
	}
	return rc;
}

int AGLSym_FindFirstSymbol(int handle, char *address, char *symbol, char *comment, int *format) {
	set_walk(project(handle, 1), SYMS, 0);
	return AGLSym_FindNextSymbol(handle, address, symbol, comment, format);
}

int AGLSym_FindCloseSymbol(int handle) {
	return set_walk(project(handle, 0), SYMS, -1);
}

int AGLSym_ReadPrjDBCount(int handle, int *count) {
	Project *p = project(handle, 1);
	return count_owned(p, DBS, p ? p->sel : 0, count);
}

/* Fills at most count block numbers, in file order. */
int AGLSym_ReadPrjDBList(int handle, unsigned short *list, int count) {
	Project *p = project(handle, 1);
	int i, n = 0;
	if (!p || count < 0 || (!list && count > 0)) return AGL_ERROR;
	for (i = 0; i < p->n[DBS] && n < count; i++)
		if (p->e[DBS][i].owner == p->sel) list[n++] = p->e[DBS][i].d.DBNo;
	return AGL_OK;
}

int AGLSym_GetDbSymbolCount(int handle, int dbno, int *count) {
	Project *p = project(handle, 1);
	int db = p ? find_block(p, p->sel, dbno) : -1;
	return count_owned(db >= 0 ? p : NULL, DBSYMS, db, count);
}

int AGLSym_FindNextDbSymbolEx(int handle, DATA_DBSYM40 *buff) {
	Project *p = project(handle, 1);
	const DATA_DBSYM40 *d;
	int rc;
	if (!p || !buff) return AGL_ERROR;
	while ((rc = step(p, DBSYMS, p->walk_db, &d)) == AGL_OK && !matches(p->filter, d->Symbol))
		;
	if (rc == AGL_OK)
		*buff = *d;
	return rc;
}

/* Walks the symbols of block dbno that match filter; an empty filter becomes "*" (all). */
int AGLSym_FindFirstDbSymbolEx(int handle, int dbno, DATA_DBSYM40 *buff, char *filter) {
	Project *p = project(handle, 1);
	int db;
	if (!p || !buff || !filter || (db = find_block(p, p->sel, dbno)) < 0) return AGL_ERROR;
	if (*filter == '\0') copy(filter, FILTER_LEN, "*");
	copy(p->filter, FILTER_LEN, filter);
	p->walk_db = db;
	p->it[DBSYMS] = 0;
	return AGLSym_FindNextDbSymbolEx(handle, buff);
}

int AGLSym_FindCloseDbSymbol(int handle) {
	return set_walk(project(handle, 0), DBSYMS, -1);
}
