/*
 * Stand-in for the native engine (see idrs.h), which can't be had here: document split
 * parameters. Setting the split size or the custom split function stores it and enables that split
 * type; disabling a type turns it off. The document-output stand-in reads them (split.h).
 */
#include "idrs.h"
#include "split.h"

EXPORT split_parameters *CDocumentSplitParameters_Create(idrs_exception *ex)
{
    (void)ex;
    return calloc(1, sizeof(split_parameters));
}

EXPORT void CDocumentSplitParameters_Destroy(split_parameters *p, idrs_exception *ex)
{
    IDRS_CHECK(p == NULL, ex, );
    free(p);
}

EXPORT void CDocumentSplitParameters_SetDocumentSplitBySize(split_parameters *p, unsigned long long size, idrs_exception *ex)
{
    IDRS_CHECK(p == NULL, ex, );
    p->split_size = size;
    p->enabled[SPLIT_TYPE_SIZE] = 1;
}

EXPORT void CDocumentSplitParameters_SetDocumentSplitCustom(split_parameters *p, split_custom_fn fn, idrs_exception *ex)
{
    IDRS_CHECK(p == NULL || fn == NULL, ex, );
    p->custom = fn;
    p->enabled[SPLIT_TYPE_CUSTOM] = 1;
}

EXPORT void CDocumentSplitParameters_DisableDocumentSplitType(split_parameters *p, int type, idrs_exception *ex)
{
    IDRS_CHECK(p == NULL || type < SPLIT_TYPE_NONE || type > SPLIT_TYPE_CUSTOM, ex, );
    p->enabled[type] = 0;
}

EXPORT int CDocumentSplitParameters_IsDocumentSplitTypeEnabled(split_parameters *p, int type, idrs_exception *ex)
{
    IDRS_CHECK(p == NULL || type < SPLIT_TYPE_NONE || type > SPLIT_TYPE_CUSTOM, ex, 0);
    if (type == SPLIT_TYPE_NONE)
        return !p->enabled[SPLIT_TYPE_SIZE] && !p->enabled[SPLIT_TYPE_CUSTOM];
    return p->enabled[type];
}
