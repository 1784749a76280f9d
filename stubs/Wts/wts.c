/* Stands in for the Windows calls of LordeTro.Installer.CustomAction's CurrentUserFinder
   (kernel32 WTSGetActiveConsoleSessionId and CloseHandle, Wtsapi32 WTSQueryUserToken,
   advapi32 GetTokenInformation) on Linux. The console session is this process's session
   (WTS_CONSOLE_SESSION, when set, names another one); its user is the owner of the session's
   leader process; a token is that uid, and its SID the Unix-user form S-1-22-1-<uid>. */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>
#include <unistd.h>

uint32_t WTSGetActiveConsoleSessionId(void)
{
    const char *session = getenv("WTS_CONSOLE_SESSION");
    return session ? (uint32_t)strtoul(session, NULL, 10) : (uint32_t)getsid(0);
}

int WTSQueryUserToken(uint32_t session, intptr_t *token)
{
    char leader[32];
    struct stat st;
    snprintf(leader, sizeof leader, "/proc/%u", session);
    if (stat(leader, &st) != 0)
        return 0;
    *token = st.st_uid;
    return 1;
}

int GetTokenInformation(intptr_t token, int infoClass, void *info, int32_t length, int32_t *returnLength)
{
    struct { void *sid; uint32_t attributes; } *user = info;   /* TOKEN_USER, the SID after it */
    uint8_t *sid = (uint8_t *)info + sizeof *user;
    uint8_t head[8] = { 1, 2, 0, 0, 0, 0, 0, 22 };            /* revision 1, 2 sub-authorities, authority 22 */
    uint32_t sub[2] = { 1, (uint32_t)token };
    *returnLength = sizeof *user + sizeof head + sizeof sub;
    if (infoClass != 1 || length < *returnLength)
        return 0;
    user->sid = sid;
    user->attributes = 0;
    memcpy(sid, head, sizeof head);
    memcpy(sid + sizeof head, sub, sizeof sub);
    return 1;
}

int CloseHandle(intptr_t handle)
{
    return 1;
}
