/*
 * Stand-in for the native engine, which can't be had here (see idrs.h, image.h, stream.h): page
 * contents (empty: nothing here recognises a page) and the export, which writes a short plain-text
 * description of a page or a page content through a stream or to a file.
 */
#include <stdio.h>
#include "image.h"
#include "stream.h"

static const char *const export_types[] = { "text", "xml", "json" }; /* IDRS_EXPORT_TYPE */
static const char *const color_modes[] = { "black and white", "greyscale", "colour" };

typedef struct
{
    int unused;
} page_content;

typedef struct
{
    int type;
    int append;
} exporter;

EXPORT void *CPageContent_Create(idrs_exception *ex)
{
    (void)ex;
    return calloc(1, sizeof(page_content));
}

EXPORT void CPageContent_Destroy(page_content *content, idrs_exception *ex)
{
    IDRS_CHECK(content == NULL, ex, );
    free(content);
}

EXPORT void *CExport_Create(int type, idrs_exception *ex)
{
    IDRS_CHECK(type < 0 || type > 2, ex, NULL);
    exporter *e = calloc(1, sizeof(exporter));
    e->type = type;
    return e;
}

EXPORT void CExport_Destroy(exporter *e, idrs_exception *ex)
{
    IDRS_CHECK(e == NULL, ex, );
    free(e);
}

EXPORT void CExport_SetAppendMode(exporter *e, int append, idrs_exception *ex)
{
    IDRS_CHECK(e == NULL, ex, );
    e->append = append;
}

EXPORT int CExport_GetAppendMode(exporter *e, idrs_exception *ex)
{
    IDRS_CHECK(e == NULL, ex, 0);
    return e->append;
}

/* The description of the page: the export type, the image's width, height, resolution and count of
 * black pixels. */
static int describe_page(const exporter *e, const idrs_page *page, char *text, size_t size)
{
    const idrs_image *img = page->image;
    return snprintf(text, size, "export type: %s\nwidth: %u\nheight: %u\nresolution: %u\nblack pixels: %llu\n",
                    export_types[e->type], img->width, img->height, img->resolution, image_black_pixels(img));
}

static int describe_content(const exporter *e, int color_mode, char *text, size_t size)
{
    return snprintf(text, size, "export type: %s\ncolour mode: %s\n", export_types[e->type], color_modes[color_mode]);
}

/* Writes the text through the stream, from its end in append mode, else from its position. */
static void write_stream(const exporter *e, idrs_stream *s, const char *text, int length, idrs_exception *ex)
{
    if (e->append)
        s->seek(0, SEEK_POSITION_END);
    stream_write(s, text, (unsigned int)length, ex);
}

/* Writes the text to the named file, after what it holds in append mode, else in its place. */
static void write_file(const exporter *e, const char *path, const char *text, int length, idrs_exception *ex)
{
    FILE *f = fopen(path, e->append ? "ab" : "wb");
    int written = f && fwrite(text, 1, (size_t)length, f) == (size_t)length;
    if (f && fclose(f) != 0)
        written = 0;
    if (!written)
        IDRS_FAIL(ex, ERR_WRITE_FILE);
}

EXPORT void CExport_Export(exporter *e, idrs_page *page, idrs_stream *s, idrs_exception *ex)
{
    char text[256];
    IDRS_CHECK(e == NULL || page == NULL || s == NULL, ex, );
    write_stream(e, s, text, describe_page(e, page, text, sizeof text), ex);
}

EXPORT void CExport_Export2(exporter *e, idrs_page *page, const char *path, idrs_exception *ex)
{
    char text[256];
    IDRS_CHECK(e == NULL || page == NULL || path == NULL, ex, );
    write_file(e, path, text, describe_page(e, page, text, sizeof text), ex);
}

EXPORT void CExport_Export3(exporter *e, page_content *content, int color_mode, idrs_stream *s, idrs_exception *ex)
{
    char text[256];
    IDRS_CHECK(e == NULL || content == NULL || s == NULL, ex, );
    IDRS_CHECK(color_mode < COLOR_MODE_BW || color_mode > COLOR_MODE_COLOR, ex, );
    write_stream(e, s, text, describe_content(e, color_mode, text, sizeof text), ex);
}

EXPORT void CExport_Export4(exporter *e, page_content *content, int color_mode, const char *path, idrs_exception *ex)
{
    char text[256];
    IDRS_CHECK(e == NULL || content == NULL || path == NULL, ex, );
    IDRS_CHECK(color_mode < COLOR_MODE_BW || color_mode > COLOR_MODE_COLOR, ex, );
    write_file(e, path, text, describe_content(e, color_mode, text, sizeof text), ex);
}
