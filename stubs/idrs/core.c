/*
 * Stand-in for the native engine (see idrs.h), which can't be had here: null-object test, module licences and set-up.
 * Every licence is refused with the licence error of its module; no key is accepted.
 */
#include "idrs.h"

static char *s_resources_path;

char *idrs_strdup(const char *s)
{
    return s ? strdup(s) : NULL;
}

EXPORT int IsNullObject(void *p)
{
    return p == NULL;
}

EXPORT void *CIDRSLicense_Create(int module, int license_type, const char *key, idrs_exception *ex)
{
    IDRS_CHECK(module < MODULE_OCR || module > MODULE_IMAGEFORMATS || key == NULL, ex, NULL);
    license *l = calloc(1, sizeof(license));
    l->module = module;
    l->license_type = license_type;
    l->key = idrs_strdup(key);
    return l;
}

EXPORT void CIDRSLicense_Destroy(license *l, idrs_exception *ex)
{
    IDRS_CHECK(l == NULL, ex, );
    while (l->extensions)
    {
        extension_key *next = l->extensions->next;
        free(l->extensions->key);
        free(l->extensions);
        l->extensions = next;
    }
    free(l->key);
    free(l);
}

EXPORT void CIDRSLicense_EnableExtension(license *l, int extension, const char *key, idrs_exception *ex)
{
    IDRS_CHECK(l == NULL || key == NULL, ex, );
    extension_key *e = calloc(1, sizeof(extension_key));
    e->extension = extension;
    e->key = idrs_strdup(key);
    e->next = l->extensions;
    l->extensions = e;
}

/* The licence check: no key is accepted, whatever the licence holds. */
EXPORT void CIDRSSetup_SetupModule(license *l, idrs_exception *ex)
{
    static const unsigned int licence_errors[] = { ERR_OCR_LICENCE, ERR_BCODE_LICENCE, ERR_PREPRO_LICENCE,
                                                   ERR_DOCUMENT_OUTPUT_LICENCE, ERR_IMG_FILE_LICENCE };
    IDRS_CHECK(l == NULL, ex, );
    IDRS_FAIL(ex, licence_errors[l->module]);
}

EXPORT int CIDRSSetup_IsModuleReady(int module, idrs_exception *ex)
{
    IDRS_CHECK(module < MODULE_OCR || module > MODULE_IMAGEFORMATS, ex, 0);
    return 0;
}

EXPORT void CIDRSSetup_Unload(idrs_exception *ex)
{
    (void)ex;
}

EXPORT void CIDRSSetup_SetResourcesPath(const char *path, idrs_exception *ex)
{
    (void)ex;
    free(s_resources_path);
    s_resources_path = idrs_strdup(path);
}

EXPORT const char *CIDRSSetup_GetResourcesPath(idrs_exception *ex)
{
    (void)ex;
    return s_resources_path;
}
