/* Stand-in for Windows Installer's msi.dll (built as libmsi.so; Mono finds it for [DllImport("msi.dll")]).
 * Only the functions the updater calls. A package here is a text file of Property table rows "Name=Value";
 * the one query form served is SELECT `Value` FROM `Property` WHERE `Property`='Name'. Installed products are the
 * lines "UpgradeCode ProductCode" of installed.txt in the folder named by MSI_FOLDER (default $HOME/.msi), which
 * the msiexec stand-in (msiexec.c) writes. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>

#define ERROR_SUCCESS 0
#define ERROR_OPEN_FAILED 110
#define ERROR_MORE_DATA 234
#define ERROR_NO_MORE_ITEMS 259
#define ERROR_BAD_QUERY_SYNTAX 1615

typedef struct { char path[4096]; char query[256]; char value[256]; int fetched; } Handle;

static Handle *new_handle(void) { return calloc(1, sizeof(Handle)); }

/* The list of installed products; its folder is made if missing. */
void installed_path(char *path, size_t size)
{
    const char *folder = getenv("MSI_FOLDER");
    if (folder) snprintf(path, size, "%s", folder);
    else snprintf(path, size, "%s/.msi", getenv("HOME"));
    mkdir(path, 0755);
    strncat(path, "/installed.txt", size - strlen(path) - 1);
}

/* Finds the row Name=... of the package and copies its value. */
int find_property(const char *path, const char *name, char *value, size_t size)
{
    char line[1024];
    size_t len = strlen(name);
    FILE *f = fopen(path, "r");
    if (!f) return 0;
    while (fgets(line, sizeof line, f)) {
        line[strcspn(line, "\r\n")] = 0;
        if (strncmp(line, name, len) == 0 && line[len] == '=') {
            snprintf(value, size, "%s", line + len + 1);
            fclose(f);
            return 1;
        }
    }
    fclose(f);
    return 0;
}

int MsiOpenDatabase(const char *path, void *persist, Handle **database)
{
    FILE *f = fopen(path, "r");
    if (!f) return ERROR_OPEN_FAILED;
    fclose(f);
    *database = new_handle();
    snprintf((*database)->path, sizeof (*database)->path, "%s", path);
    return ERROR_SUCCESS;
}

int MsiDatabaseOpenView(Handle *database, const char *query, Handle **view)
{
    const char *end = strrchr(query, '\'');
    const char *start = end ? end - 1 : NULL;
    while (start && start > query && *start != '\'') start--;
    if (!end || !start || *start != '\'' || !strstr(query, "FROM `Property`")) return ERROR_BAD_QUERY_SYNTAX;
    *view = new_handle();
    snprintf((*view)->path, sizeof (*view)->path, "%s", database->path);
    snprintf((*view)->query, sizeof (*view)->query, "%.*s", (int)(end - start - 1), start + 1);
    return ERROR_SUCCESS;
}

int MsiViewExecute(Handle *view, void *record) { view->fetched = 0; return ERROR_SUCCESS; }

int MsiViewFetch(Handle *view, Handle **record)
{
    char value[256];
    if (view->fetched || !find_property(view->path, view->query, value, sizeof value)) return ERROR_NO_MORE_ITEMS;
    view->fetched = 1;
    *record = new_handle();
    snprintf((*record)->value, sizeof (*record)->value, "%s", value);
    return ERROR_SUCCESS;
}

int MsiRecordGetString(Handle *record, unsigned field, char *buffer, unsigned *size)
{
    unsigned len = strlen(record->value);
    int fits = len < *size;
    if (*size > 0) snprintf(buffer, *size, "%s", record->value);
    *size = len;
    return fits ? ERROR_SUCCESS : ERROR_MORE_DATA;
}

int MsiCloseHandle(Handle *handle) { free(handle); return ERROR_SUCCESS; }

int MsiEnumRelatedProducts(const char *upgradeCode, int reserved, int index, char *productCode)
{
    char path[4096], line[256], upgrade[128], product[39];
    FILE *f;
    installed_path(path, sizeof path);
    if (!(f = fopen(path, "r"))) return ERROR_NO_MORE_ITEMS;
    while (fgets(line, sizeof line, f)) {
        if (sscanf(line, "%127s %38s", upgrade, product) == 2 && strcmp(upgrade, upgradeCode) == 0 && index-- == 0) {
            snprintf(productCode, 39, "%s", product);
            fclose(f);
            return ERROR_SUCCESS;
        }
    }
    fclose(f);
    return ERROR_NO_MORE_ITEMS;
}
