/*
 * Stand-in for the native engine (see idrs.h), which can't be had here: custom image save
 * options, a file extension and a custom data value.
 */
#include "idrs.h"

typedef struct
{
    char *file_extension;
    unsigned int custom_data;
} image_options_custom;

EXPORT void *CImageOptionsCustom_Create(idrs_exception *ex)
{
    (void)ex;
    return calloc(1, sizeof(image_options_custom));
}

EXPORT void *CImageOptionsCustom_Create2(const char *file_extension, unsigned int custom_data, idrs_exception *ex)
{
    IDRS_CHECK(file_extension == NULL, ex, NULL);
    image_options_custom *o = calloc(1, sizeof(image_options_custom));
    o->file_extension = idrs_strdup(file_extension);
    o->custom_data = custom_data;
    return o;
}

EXPORT void CImageOptionsCustom_Destroy(image_options_custom *o, idrs_exception *ex)
{
    IDRS_CHECK(o == NULL, ex, );
    free(o->file_extension);
    free(o);
}

EXPORT unsigned int CImageOptionsCustom_GetCustomData(image_options_custom *o, idrs_exception *ex)
{
    IDRS_CHECK(o == NULL, ex, 0);
    return o->custom_data;
}

EXPORT void CImageOptionsCustom_SetCustomData(image_options_custom *o, unsigned int custom_data, idrs_exception *ex)
{
    IDRS_CHECK(o == NULL, ex, );
    o->custom_data = custom_data;
}

/* Writes the extension with its terminator into the buffer and returns its length; a buffer too
   small for it fails with ERR_PARAM. */
EXPORT int CImageOptionsCustom_GetFileExtension(image_options_custom *o, char *buffer, unsigned int buffer_size, idrs_exception *ex)
{
    const char *ext;
    size_t length;
    IDRS_CHECK(o == NULL || buffer == NULL, ex, 0);
    ext = o->file_extension ? o->file_extension : "";
    length = strlen(ext);
    IDRS_CHECK(length >= buffer_size, ex, 0);
    memcpy(buffer, ext, length + 1);
    return (int)length;
}

EXPORT void CImageOptionsCustom_SetFileExtension(image_options_custom *o, const char *file_extension, idrs_exception *ex)
{
    IDRS_CHECK(o == NULL || file_extension == NULL, ex, );
    free(o->file_extension);
    o->file_extension = idrs_strdup(file_extension);
}
