/*
 * Stand-in for the native engine (see idrs.h, image.h), which can't be had here: the native output
 * page, so that the memory page set and the document output can read the pages that they are given.
 */
#ifndef IDRS_OUTPUT_PAGE_H
#define IDRS_OUTPUT_PAGE_H

#include "image.h"

typedef struct
{
    idrs_image *image; /* the output page's own copy of the image; NULL when made from an image file */
    char *xml_path;    /* the XML file's path; NULL when made from a page */
    char *image_path;  /* the image file's path; NULL unless made from an image file */
} idrs_output_page;

/* A new output page with a copy of img (img may be NULL) and copies of the paths (each may be NULL). */
idrs_output_page *output_page_new(const idrs_image *img, const char *xml_path, const char *image_path);

/* Frees the output page with its image and paths. */
void output_page_free(idrs_output_page *page);

#endif
