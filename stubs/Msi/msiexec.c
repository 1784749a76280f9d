/* Stand-in for Windows Installer's msiexec.exe: only the command lines the updater uses. "/x {ProductCode} ..."
 * removes the product, "/i <package> ..." (what opening a .msi runs) installs one; both are recorded in the list of
 * installed products that the msi.dll stand-in (msi.c, linked in) reads. Exit codes as msiexec's. */
#include <stdio.h>
#include <string.h>

#define ERROR_INSTALL_FAILURE 1603
#define ERROR_UNKNOWN_PRODUCT 1605
#define ERROR_INSTALL_PACKAGE_INVALID 1620
#define ERROR_INVALID_COMMAND_LINE 1639

void installed_path(char *path, size_t size);
int find_property(const char *path, const char *name, char *value, size_t size);

int main(int argc, char **argv)
{
    char path[4096], temp[4200], line[512], upgrade[256], product[256];
    FILE *in, *out;
    int found = 0;
    if (argc < 3) return ERROR_INVALID_COMMAND_LINE;
    installed_path(path, sizeof path);

    if (strcmp(argv[1], "/i") == 0) {
        if (!find_property(argv[2], "UpgradeCode", upgrade, sizeof upgrade) || !find_property(argv[2], "ProductCode", product, sizeof product))
            return ERROR_INSTALL_PACKAGE_INVALID;
        if (!(out = fopen(path, "a"))) return ERROR_INSTALL_FAILURE;
        fprintf(out, "%s %s\n", upgrade, product);
        fclose(out);
        printf("Installed %s\n", product);
        return 0;
    }
    if (strcmp(argv[1], "/x") == 0) {
        if (!(in = fopen(path, "r"))) return ERROR_UNKNOWN_PRODUCT;
        snprintf(temp, sizeof temp, "%s.new", path);
        if (!(out = fopen(temp, "w"))) return ERROR_INSTALL_FAILURE;
        while (fgets(line, sizeof line, in)) {
            if (sscanf(line, "%255s %255s", upgrade, product) == 2 && strcmp(product, argv[2]) == 0) found = 1;
            else fputs(line, out);
        }
        fclose(in);
        fclose(out);
        rename(temp, path);
        if (!found) return ERROR_UNKNOWN_PRODUCT;
        printf("Removed %s\n", argv[2]);
        return 0;
    }
    return ERROR_INVALID_COMMAND_LINE;
}
