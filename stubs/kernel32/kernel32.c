/*
 * Stand-in for Windows' kernel32.dll: GetPrivateProfileStringW only, which ConfigReader.VerifyFile
 * and Bootloader.VerifyHexFile call. Mono reaches it through the program's .exe.config
 * (<dllmap dll="KERNEL32.DLL"/"kernel32" target="libkernel32.so"/>).
 * Strings are 16-bit wide (UTF-16) as on Windows; wchar_t is 32-bit on Linux, so uint16_t is used.
 * Build: gcc -shared -fPIC -o libkernel32.so kernel32.c
 */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>

static int lower(int c)
{
	return (c >= 'A' && c <= 'Z') ? c + 32 : c;
}

static int blank(int c)
{
	return c == ' ' || c == '\t' || c == '\r';
}

/* Compares the n chars at a with the 0-terminated b, ignoring ASCII case. */
static int same(const uint16_t *a, long n, const uint16_t *b)
{
	long i;
	for (i = 0; i < n; i++)
		if (b[i] == 0 || lower(a[i]) != lower(b[i]))
			return 0;
	return b[n] == 0;
}

/* Reads the INI file (UTF-16LE with a BOM, else UTF-8/ANSI bytes) into 16-bit chars. */
static uint16_t *load(const uint16_t *path, long *count)
{
	char name[4096];
	unsigned char *raw;
	uint16_t *text;
	FILE *f;
	long len, i, n = 0, skip = 0;

	/* UTF-16 path to UTF-8; the program joins paths with '\\', which Linux needs as '/'. */
	for (i = 0; path[i] != 0 && n < (long)sizeof(name) - 4; i++) {
		unsigned c = path[i];
		if (c == '\\')
			c = '/';
		if (c < 0x80) {
			name[n++] = (char)c;
		} else if (c < 0x800) {
			name[n++] = (char)(0xC0 | (c >> 6));
			name[n++] = (char)(0x80 | (c & 0x3F));
		} else {
			name[n++] = (char)(0xE0 | (c >> 12));
			name[n++] = (char)(0x80 | ((c >> 6) & 0x3F));
			name[n++] = (char)(0x80 | (c & 0x3F));
		}
	}
	name[n] = 0;

	f = fopen(name, "rb");
	if (f == NULL)
		return NULL;
	fseek(f, 0, SEEK_END);
	len = ftell(f);
	fseek(f, 0, SEEK_SET);
	raw = malloc(len + 1);
	text = malloc((len + 1) * sizeof(uint16_t));
	len = (long)fread(raw, 1, len, f);
	fclose(f);

	n = 0;
	if (len >= 2 && raw[0] == 0xFF && raw[1] == 0xFE) {
		for (i = 2; i + 1 < len; i += 2)
			text[n++] = (uint16_t)(raw[i] | (raw[i + 1] << 8));
	} else {
		if (len >= 3 && raw[0] == 0xEF && raw[1] == 0xBB && raw[2] == 0xBF)
			skip = 3;
		for (i = skip; i < len; i++)
			text[n++] = raw[i];
	}
	free(raw);
	*count = n;
	return text;
}

int32_t GetPrivateProfileStringW(const uint16_t *section, const uint16_t *key, const uint16_t *def,
                                 uint16_t *buffer, int32_t size, const uint16_t *path)
{
	static const uint16_t empty[1] = { 0 };
	const uint16_t *value = def ? def : empty;
	long vlen = 0, n = 0, pos = 0, s, e, i;
	int in_section = 0;
	uint16_t *text = load(path, &n);

	while (value[vlen] != 0)
		vlen++;

	while (text != NULL && pos < n) {
		/* One line, s..e, trimmed of blanks at both ends. */
		s = pos;
		for (e = s; e < n && text[e] != '\n'; e++)
			;
		pos = e + 1;
		while (s < e && blank(text[s]))
			s++;
		while (e > s && blank(text[e - 1]))
			e--;

		if (s < e && text[s] == '[') {
			for (i = s + 1; i < e && text[i] != ']'; i++)
				;
			in_section = same(text + s + 1, i - s - 1, section);
		} else if (in_section) {
			for (i = s; i < e && text[i] != '='; i++)
				;
			if (i < e) {
				long k = i;
				while (k > s && blank(text[k - 1]))
					k--;
				if (same(text + s, k - s, key)) {
					for (i++; i < e && blank(text[i]); i++)
						;
					value = text + i;
					vlen = e - i;
					break;
				}
			}
		}
	}

	if (size <= 0) {
		free(text);
		return 0;
	}
	if (vlen > size - 1)
		vlen = size - 1;
	for (i = 0; i < vlen; i++)
		buffer[i] = value[i];
	buffer[vlen] = 0;
	free(text);
	return (int32_t)vlen;
}
