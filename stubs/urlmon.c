/* Stand-in for urlmon.dll's FindMimeFromData, which only Windows has. Built as liburlmon.so beside
   EduSweep2.exe, where Mono finds it for DllImport("urlmon.dll"). It hands the buffer to libmagic
   and returns the MIME type as a UTF-16 string allocated with malloc, which Mono's
   Marshal.FreeCoTaskMem frees; it returns 0 on success, E_FAIL when libmagic can't answer. */
#include <magic.h>
#include <stdint.h>
#include <stdlib.h>
#include <string.h>

#define E_FAIL ((int32_t)0x80004005)

int32_t FindMimeFromData(void *pBC, const uint16_t *pwzUrl, const void *pBuffer, int32_t cbSize,
                         const uint16_t *pwzMimeProposed, int32_t dwMimeFlags, uint16_t **ppwzMimeOut,
                         int32_t dwReserved)
{
    magic_t cookie = magic_open(MAGIC_MIME_TYPE);
    const char *mime = NULL;
    uint16_t *result = NULL;

    if (cookie != NULL && magic_load(cookie, NULL) == 0)
        mime = magic_buffer(cookie, pBuffer, (size_t)cbSize);
    if (mime != NULL && (result = malloc((strlen(mime) + 1) * sizeof(uint16_t))) != NULL)
    {
        size_t i = 0;
        do
            result[i] = (unsigned char)mime[i];
        while (mime[i++] != '\0');
    }
    if (cookie != NULL)
        magic_close(cookie);

    *ppwzMimeOut = result;
    return result != NULL ? 0 : E_FAIL;
}
