/*
 * Stand-in for the native engine, which can't be had here (see idrs.h): the barcode context,
 * shared with the parts of the stand-in that take a context and tell a barcode context from an
 * OCR context.
 */
#ifndef IDRS_BARCODE_H
#define IDRS_BARCODE_H

/* Every recognition context struct starts with its kind, one of these. */
#define CONTEXT_OCR 0
#define CONTEXT_BARCODE 1

typedef struct
{
    int context_type; /* CONTEXT_BARCODE */
} barcode_context;

#endif
