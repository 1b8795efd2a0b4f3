/*
 * Stand-in for the native document-recognition engine, which can't be had here.
 * It exports the functions that the IDRSNET wrapper imports, with their names and signatures,
 * and does plain work computed from its input. The licence check stays in force: no software key
 * is accepted, so no module is ever ready.
 *
 * Conventions: every native object is a malloc'd struct that _Create returns and _Destroy frees;
 * every call takes an idrs_exception as its last argument and fills it on failure (a NULL object,
 * an index out of range or a NULL argument: ERR_PARAM; a file that can't be read: ERR_READ_FILE).
 *
 * Pixels: black-and-white images hold 1 bit a pixel, rows padded to whole bytes, 1 = black (most
 * significant bit first); greyscale 1 byte a pixel (0 = black); colour 3 bytes a pixel (red,
 * green, blue).
 */
#ifndef IDRS_STANDIN_H
#define IDRS_STANDIN_H

#include <stdlib.h>
#include <string.h>

/* The error numbers of IDRSNET's IDRS_ERROR. */
#define IDRS_SUCCESS 0
#define ERR_PARAM 1
#define ERR_READ_FILE 2
#define ERR_WRITE_FILE 3
#define ERR_OCR_LICENCE 10
#define ERR_BCODE_LICENCE 11
#define ERR_PREPRO_LICENCE 12
#define ERR_DOCUMENT_OUTPUT_LICENCE 13
#define ERR_IMG_FILE_LICENCE 14
#define TEMPORARY_LICENSE_EXPIRED 15
#define ERR_IMG_FILE_NOT_READY 20
#define ERR_ASIAN_LOCKED 21
#define ERR_HEBREW_LOCKED 22
#define ERR_HANDPRINTED_LOCKED 23
#define ERR_ARABIC_LOCKED 24

#define EXPORT __attribute__((visibility("default")))

typedef struct
{
    unsigned int ErrorCode;
    const char *SourceFile;
    int SourceLine;
} idrs_exception;

/* Fills the exception with the error and the place that raised it. */
#define IDRS_FAIL(pex, code) do { if (pex) { (pex)->ErrorCode = (code); (pex)->SourceFile = __FILE__; (pex)->SourceLine = __LINE__; } } while (0)

/* Fails with ERR_PARAM and returns ret when cond holds. */
#define IDRS_CHECK(cond, pex, ret) do { if (cond) { IDRS_FAIL(pex, ERR_PARAM); return ret; } } while (0)

#define MODULE_OCR 0
#define MODULE_BARCODE 1
#define MODULE_PREPRO 2
#define MODULE_DOCUMENT_OUTPUT 3
#define MODULE_IMAGEFORMATS 4

typedef struct extension_key
{
    int extension;
    char *key;
    struct extension_key *next;
} extension_key;

/* Shared head of every licence: a module's licence and the OCR licence start with it. */
typedef struct
{
    int module;
    int license_type;
    char *key;
    extension_key *extensions;
} license;

/* A copy of s that the object owns (NULL stays NULL). */
char *idrs_strdup(const char *s);

#endif
