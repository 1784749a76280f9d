/*
 * Stand-in for the Windows print spooler (winspool.drv) and the kernel32 GetLastError that the
 * PrinterApis library calls; PrinterApis.dll.config maps those DLL names to this library on Mono.
 * The printers and their DEVMODE live in memory, read at first use from the environment variable
 * SPOOLER_PRINTERS: "Name|Port|feature,feature;Name2|Port2|..." with the features orientation,
 * papersize, copies, nup, duplex, color (the DEVMODE members the printer has and honours).
 */
#include <stddef.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

#define ERROR_INVALID_HANDLE 6
#define ERROR_NOT_SUPPORTED 50
#define ERROR_INVALID_PARAMETER 87
#define ERROR_INSUFFICIENT_BUFFER 122
#define ERROR_INVALID_LEVEL 124
#define ERROR_INVALID_PRINTER_NAME 1801
#define DM_OUT_BUFFER 2
#define DM_IN_BUFFER 8
#define DC_DUPLEX 7
#define DC_COLORDEVICE 32

typedef struct {
    char dmDeviceName[32];
    uint16_t dmSpecVersion, dmDriverVersion, dmSize, dmDriverExtra;
    uint32_t dmFields;
    int16_t dmOrientation, dmPaperSize, dmPaperLength, dmPaperWidth, dmScale, dmCopies, dmDefaultSource, dmPrintQuality;
    int16_t dmColor, dmDuplex, dmYResolution, dmTTOption, dmCollate;
    char dmFormName[32];
    uint16_t dmLogPixels;
    uint32_t dmBitsPerPel, dmPelsWidth, dmPelsHeight, dmNup, dmDisplayFrequency, dmICMMethod, dmICMIntent,
        dmMediaType, dmDitherType, dmReserved1, dmReserved2, dmPanningWidth, dmPanningHeight;
} DEVMODEA;
_Static_assert(sizeof(DEVMODEA) == 156, "DEVMODEA is 156 bytes");

typedef struct { uint16_t *pPrinterName, *pPortName; uint32_t Attributes, DeviceNotSelectedTimeout, TransmissionRetryTimeout; } PRINTER_INFO_5W;

/* The DEVMODE members a printer may have: flag, offset, size and the value a new printer starts with. */
static const struct { const char *name; uint32_t flag; size_t off, size; int value; } fields[] = {
    { "orientation", 0x1, offsetof(DEVMODEA, dmOrientation), 2, 1 },  /* DMORIENT_PORTRAIT */
    { "papersize", 0x2, offsetof(DEVMODEA, dmPaperSize), 2, 9 },      /* DMPAPER_A4 */
    { "nup", 0x40, offsetof(DEVMODEA, dmNup), 4, 1 },                 /* DMNUP_SYSTEM */
    { "copies", 0x100, offsetof(DEVMODEA, dmCopies), 2, 1 },
    { "color", 0x800, offsetof(DEVMODEA, dmColor), 2, 2 },            /* DMCOLOR_COLOR */
    { "duplex", 0x1000, offsetof(DEVMODEA, dmDuplex), 2, 1 },         /* DMDUP_SIMPLEX */
};
#define NFIELDS (sizeof fields / sizeof fields[0])

typedef struct { char name[256], port[64]; DEVMODEA dm; } Printer;
static Printer *printers;
static int nprinters, loaded;
static int *handles, nhandles; /* handle h (from 1) -> printer index, or -1 once closed */
static __thread uint32_t last_error;

static void put_field(DEVMODEA *dm, int i, int value)
{
    if (fields[i].size == 2) { int16_t v = (int16_t)value; memcpy((char *)dm + fields[i].off, &v, 2); }
    else { uint32_t v = (uint32_t)value; memcpy((char *)dm + fields[i].off, &v, 4); }
}

static void load(void)
{
    char *list, *save, *entry;
    if (loaded) return;
    loaded = 1;
    if (!getenv("SPOOLER_PRINTERS")) return;
    list = strdup(getenv("SPOOLER_PRINTERS"));
    for (entry = strtok_r(list, ";", &save); entry; entry = strtok_r(NULL, ";", &save)) {
        char *port = strchr(entry, '|'), *features = NULL, *f, *fsave;
        Printer *p;
        if (port) { *port++ = 0; if ((features = strchr(port, '|'))) *features++ = 0; }
        printers = realloc(printers, (nprinters + 1) * sizeof *printers);
        p = &printers[nprinters++];
        memset(p, 0, sizeof *p);
        snprintf(p->name, sizeof p->name, "%s", entry);
        snprintf(p->port, sizeof p->port, "%s", port ? port : "");
        snprintf(p->dm.dmDeviceName, sizeof p->dm.dmDeviceName, "%s", entry);
        p->dm.dmSpecVersion = 0x401;
        p->dm.dmSize = sizeof(DEVMODEA);
        for (f = features ? strtok_r(features, ",", &fsave) : NULL; f; f = strtok_r(NULL, ",", &fsave))
            for (size_t i = 0; i < NFIELDS; i++)
                if (!strcasecmp(f, fields[i].name)) { p->dm.dmFields |= fields[i].flag; put_field(&p->dm, i, fields[i].value); }
    }
    free(list);
}

static Printer *find(const char *name)
{
    load();
    for (int i = 0; name && i < nprinters; i++)
        if (!strcasecmp(printers[i].name, name)) return &printers[i];
    last_error = ERROR_INVALID_PRINTER_NAME;
    return NULL;
}

static Printer *printer_of(void *h)
{
    intptr_t i = (intptr_t)h - 1;
    if (i < 0 || i >= nhandles || handles[i] < 0) { last_error = ERROR_INVALID_HANDLE; return NULL; }
    return &printers[handles[i]];
}

/* Copies into dst each member that src sets and the printer honours, as a driver merges a DEVMODE. */
static void merge(DEVMODEA *dst, const DEVMODEA *src)
{
    for (size_t i = 0; i < NFIELDS; i++)
        if (dst->dmFields & src->dmFields & fields[i].flag && fields[i].off + fields[i].size <= src->dmSize)
            memcpy((char *)dst + fields[i].off, (const char *)src + fields[i].off, fields[i].size);
}

uint32_t GetLastError(void) { return last_error; }

int32_t OpenPrinterA(const char *name, void **phPrinter, void *pDefault)
{
    Printer *p = find(name);
    *phPrinter = NULL;
    if (!p) return 0;
    handles = realloc(handles, (nhandles + 1) * sizeof *handles);
    handles[nhandles++] = (int)(p - printers);
    *phPrinter = (void *)(intptr_t)nhandles;
    return 1;
}

int32_t ClosePrinter(void *hPrinter)
{
    if (!printer_of(hPrinter)) return 0;
    handles[(intptr_t)hPrinter - 1] = -1;
    return 1;
}

int32_t DocumentPropertiesA(void *hwnd, void *hPrinter, const char *pDeviceName, DEVMODEA *pDevModeOutput,
                            const DEVMODEA *pDevModeInput, uint32_t fMode)
{
    Printer *p = printer_of(hPrinter);
    DEVMODEA dm;
    if (!p) return -1;
    if (fMode == 0) return p->dm.dmSize + p->dm.dmDriverExtra;
    dm = p->dm;
    if ((fMode & DM_IN_BUFFER) && pDevModeInput) merge(&dm, pDevModeInput);
    if (fMode & DM_OUT_BUFFER) {
        if (!pDevModeOutput) { last_error = ERROR_INVALID_PARAMETER; return -1; }
        *pDevModeOutput = dm;
    }
    return 1; /* IDOK */
}

/* Level 9: the user's default DEVMODE, placed in the buffer after the PRINTER_INFO_9 pointer. */
int32_t GetPrinterA(void *hPrinter, uint32_t Level, uint8_t *pPrinter, uint32_t cbBuf, uint32_t *pcbNeeded)
{
    Printer *p = printer_of(hPrinter);
    if (!p) return 0;
    if (Level != 9) { last_error = ERROR_INVALID_LEVEL; return 0; }
    *pcbNeeded = sizeof(DEVMODEA *) + sizeof(DEVMODEA);
    if (!pPrinter || cbBuf < *pcbNeeded) { last_error = ERROR_INSUFFICIENT_BUFFER; return 0; }
    memcpy(pPrinter + sizeof(DEVMODEA *), &p->dm, sizeof(DEVMODEA));
    *(DEVMODEA **)pPrinter = (DEVMODEA *)(pPrinter + sizeof(DEVMODEA *));
    return 1;
}

int32_t SetPrinterA(void *hPrinter, uint32_t Level, uint8_t *pPrinter, uint32_t Command)
{
    Printer *p = printer_of(hPrinter);
    if (!p) return 0;
    if (Level != 9) { last_error = ERROR_INVALID_LEVEL; return 0; }
    if (!pPrinter || !*(DEVMODEA **)pPrinter) { last_error = ERROR_INVALID_PARAMETER; return 0; }
    merge(&p->dm, *(DEVMODEA **)pPrinter);
    return 1;
}

int32_t DeviceCapabilitiesA(const char *pDevice, const char *pPort, uint16_t fwCapability, void *pOutput, const DEVMODEA *pDevMode)
{
    Printer *p = find(pDevice);
    if (!p) return -1;
    if (fwCapability == DC_DUPLEX) return (p->dm.dmFields & 0x1000) != 0;
    if (fwCapability == DC_COLORDEVICE) return (p->dm.dmFields & 0x800) != 0;
    last_error = ERROR_NOT_SUPPORTED;
    return -1;
}

static uint16_t *put_utf16(uint16_t *out, const char *s)
{
    const unsigned char *u = (const unsigned char *)s;
    while (*u) {
        if (*u < 0x80) *out++ = *u++;
        else if (*u < 0xE0 && u[1]) { *out++ = ((u[0] & 0x1F) << 6) | (u[1] & 0x3F); u += 2; }
        else if (u[1] && u[2]) { *out++ = ((u[0] & 0x0F) << 12) | ((u[1] & 0x3F) << 6) | (u[2] & 0x3F); u += 3; }
        else break;
    }
    *out++ = 0;
    return out;
}

/* Level 5 over every printer: the entries first, their UTF-16 strings after them. */
int32_t EnumPrintersW(uint32_t Flags, const void *Name, uint32_t Level, uint8_t *pPrinterEnum, uint32_t cbBuf,
                      uint32_t *pcbNeeded, uint32_t *pcReturned)
{
    uint32_t need;
    uint16_t *text;
    load();
    *pcReturned = 0;
    if (Level != 5) { last_error = ERROR_INVALID_LEVEL; return 0; }
    need = nprinters * sizeof(PRINTER_INFO_5W);
    for (int i = 0; i < nprinters; i++) need += 2 * (strlen(printers[i].name) + strlen(printers[i].port) + 2);
    *pcbNeeded = need;
    if (!pPrinterEnum || cbBuf < need) { last_error = ERROR_INSUFFICIENT_BUFFER; return 0; }
    text = (uint16_t *)(pPrinterEnum + nprinters * sizeof(PRINTER_INFO_5W));
    for (int i = 0; i < nprinters; i++) {
        PRINTER_INFO_5W *e = (PRINTER_INFO_5W *)pPrinterEnum + i;
        memset(e, 0, sizeof *e);
        e->pPrinterName = text;
        text = put_utf16(text, printers[i].name);
        e->pPortName = text;
        text = put_utf16(text, printers[i].port);
    }
    *pcReturned = nprinters;
    return 1;
}
