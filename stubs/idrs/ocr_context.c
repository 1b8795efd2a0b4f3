/*
 * Stand-in for the native engine, which can't be had here (see idrs.h): the OCR context, the
 * context that reads text in a language. Like every recognition context it starts with its kind
 * (barcode.h).
 */
#include "idrs.h"
#include "barcode.h"

typedef struct
{
    int context_type; /* CONTEXT_OCR */
    int language; /* an IDRS_LANGUAGE value */
} ocr_context;

EXPORT ocr_context *COcrContext_Create(int language, idrs_exception *ex)
{
    (void)ex;
    ocr_context *c = malloc(sizeof(ocr_context));
    c->context_type = CONTEXT_OCR;
    c->language = language;
    return c;
}

EXPORT void COcrContext_Destroy(ocr_context *c, idrs_exception *ex)
{
    IDRS_CHECK(c == NULL, ex, );
    free(c);
}
