/*
 * Stand-in for the native engine (see idrs.h), which can't be had here: the native struct of the
 * document split parameters, so that the document-output stand-in can read the settings.
 */
#ifndef IDRS_SPLIT_H
#define IDRS_SPLIT_H

/* CDocumentSplitParameters.DocumentSplitType */
#define SPLIT_TYPE_NONE 0
#define SPLIT_TYPE_SIZE 1
#define SPLIT_TYPE_CUSTOM 2

/* The custom split function that the wrapper hands over; it answers non-zero to split (its
 * arguments: see document_output.c). */
typedef int (*split_custom_fn)(unsigned long long arg1, unsigned long long arg2, unsigned int arg3);

typedef struct
{
    /* enabled[SPLIT_TYPE_SIZE], enabled[SPLIT_TYPE_CUSTOM]: whether that split is on. "None" is
     * enabled when neither is; enabled[SPLIT_TYPE_NONE] is not used. */
    int enabled[3];
    unsigned long long split_size;
    split_custom_fn custom;
} split_parameters;

#endif
