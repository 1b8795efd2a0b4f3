/*
 * Stand-in for the native engine (see idrs.h), which can't be had here: the OCR licence.
 * It starts with the shared licence head, so CIDRSLicense_EnableExtension and the licence check
 * of CIDRSSetup_SetupModule take it as they take any licence (module MODULE_OCR).
 */
#include "idrs.h"

typedef struct
{
    license head;
    char *resources_path;
} license_ocr;

void CIDRSLicense_Destroy(license *l, idrs_exception *ex);

static license_ocr *license_ocr_new(int license_type, const char *key)
{
    license_ocr *l = calloc(1, sizeof(license_ocr));
    l->head.module = MODULE_OCR;
    l->head.license_type = license_type;
    l->head.key = idrs_strdup(key);
    return l;
}

EXPORT void *CIDRSLicenseOcr_Create(idrs_exception *ex)
{
    (void)ex;
    return license_ocr_new(0, NULL);
}

EXPORT void *CIDRSLicenseOcr_Create2(int license_type, const char *key, idrs_exception *ex)
{
    IDRS_CHECK(key == NULL, ex, NULL);
    return license_ocr_new(license_type, key);
}

EXPORT void *CIDRSLicenseOcr_Create3(int license_type, const char *key, const char *resources_path, idrs_exception *ex)
{
    IDRS_CHECK(key == NULL || resources_path == NULL, ex, NULL);
    license_ocr *l = license_ocr_new(license_type, key);
    l->resources_path = idrs_strdup(resources_path);
    return l;
}

/* Frees the path, then the head's key and extensions and the struct itself (the head is first). */
EXPORT void CIDRSLicenseOcr_Destroy(license_ocr *l, idrs_exception *ex)
{
    IDRS_CHECK(l == NULL, ex, );
    free(l->resources_path);
    CIDRSLicense_Destroy(&l->head, ex);
}

EXPORT void CIDRSLicenseOcr_SetResourcesPath(license_ocr *l, const char *resources_path, idrs_exception *ex)
{
    IDRS_CHECK(l == NULL || resources_path == NULL, ex, );
    free(l->resources_path);
    l->resources_path = idrs_strdup(resources_path);
}

EXPORT const char *CIDRSLicenseOcr_GetResourcesPath(license_ocr *l, idrs_exception *ex)
{
    IDRS_CHECK(l == NULL, ex, NULL);
    return l->resources_path;
}
