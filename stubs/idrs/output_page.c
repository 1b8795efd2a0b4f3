/*
 * Stand-in for the native engine, which can't be had here (see idrs.h, output_page.h): output
 * pages made from a page, from an XML file and an image file, or from an XML file and an image.
 */
#include <stdio.h>
#include "output_page.h"

idrs_output_page *output_page_new(const idrs_image *img, const char *xml_path, const char *image_path)
{
    idrs_output_page *page = calloc(1, sizeof(idrs_output_page));
    if (img)
    {
        page->image = calloc(1, sizeof(idrs_image));
        if (img->pixels)
            image_set(page->image, img->color_mode, img->width, img->height, img->resolution, img->pixels);
    }
    page->xml_path = idrs_strdup(xml_path);
    page->image_path = idrs_strdup(image_path);
    return page;
}

void output_page_free(idrs_output_page *page)
{
    if (page->image)
        free(page->image->pixels);
    free(page->image);
    free(page->xml_path);
    free(page->image_path);
    free(page);
}

/* Whether the file can be opened for reading. */
static int file_readable(const char *path)
{
    FILE *f = fopen(path, "rb");
    if (f)
        fclose(f);
    return f != NULL;
}

EXPORT void *CDocumentOutputPage_Create(idrs_page *page, idrs_exception *ex)
{
    IDRS_CHECK(page == NULL, ex, NULL);
    return output_page_new(page->image, NULL, NULL);
}

EXPORT void *CDocumentOutputPage_Create2(const char *xml_path, const char *image_path, idrs_exception *ex)
{
    IDRS_CHECK(xml_path == NULL || image_path == NULL, ex, NULL);
    if (!file_readable(xml_path) || !file_readable(image_path))
    {
        IDRS_FAIL(ex, ERR_READ_FILE);
        return NULL;
    }
    return output_page_new(NULL, xml_path, image_path);
}

EXPORT void *CDocumentOutputPage_Create3(const char *xml_path, idrs_image *img, idrs_exception *ex)
{
    IDRS_CHECK(xml_path == NULL || img == NULL, ex, NULL);
    if (!file_readable(xml_path))
    {
        IDRS_FAIL(ex, ERR_READ_FILE);
        return NULL;
    }
    return output_page_new(img, xml_path, NULL);
}

EXPORT void CDocumentOutputPage_Destroy(idrs_output_page *page, idrs_exception *ex)
{
    IDRS_CHECK(page == NULL, ex, );
    output_page_free(page);
}
