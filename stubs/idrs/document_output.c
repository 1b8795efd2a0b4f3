/*
 * Stand-in for the native engine, which can't be had here (see idrs.h, output_page.h, stream.h,
 * split.h): the document output. Save writes, for each page in order, one line describing it:
 *     page INDEX: width W, height H, resolution R, black pixels B
 * to the named file, through the caller's stream, or through streams from the caller's stream
 * factory, one for each document.
 *
 * Pages come from an array of pages, from a page set (its page count, a seek to its beginning, then
 * its next page for each) or from a page queue (popped until empty). Before each page, the output
 * progress is told the page's index (BeginPageProcess), then asked for its abort flag: when set,
 * the save stops there and what was written stays.
 *
 * Split (with a stream factory): a new document, on a new stream from the factory, starts before
 * the first page, and before a page whose line would take the document past the split size, or
 * for which the custom split function answers non-zero. The custom function is asked before each
 * page with (arg1) the bytes written to the current document so far, (arg2) the bytes of the page's
 * line and (arg3) the page's index; a document is never left empty, so a split is ignored while the
 * current document holds no page.
 *
 * An output page made from an XML file and an image file has no image here (the stand-in reads no
 * image files): it is written with its sizes 0 and the save leaves the warning ERR_READ_FILE. A
 * save starts with no warning.
 */
#include <stdio.h>
#include "output_page.h"
#include "split.h"
#include "stream.h"

/* output_callbacks.c */
unsigned int CPageSet_GetPageCount(void *set, idrs_exception *ex);
unsigned int CPageSet_Seek(void *set, int offset, int from, idrs_exception *ex);
void *CPageSet_GetNextPage(void *set, idrs_exception *ex);
void *IPageQueue_PopFront(void *queue, idrs_exception *ex);
void COutputProgress_BeginPageProcess(void *progress, unsigned int page_index, idrs_exception *ex);
int COutputProgress_GetAbortFlag(void *progress, idrs_exception *ex);
void *stream_factory_new_stream(void *factory, idrs_exception *ex);

typedef struct
{
    void *image_plugin;
    void *font_provider;
    void *progress; /* NULL: no progress callback */
    unsigned int worker_thread_count;
    unsigned int worker_thread_memory;
    unsigned int worker_thread_memory_image_loading;
    unsigned long long max_memory;
    unsigned int last_warning;
} document_output;

/* Where the pages come from. */
typedef struct
{
    idrs_page **pages; /* an array of count pages, */
    unsigned int count;
    void *set;         /* or a page set, */
    void *queue;       /* or a page queue */
} page_source;

/* Where the lines go: a file, a stream, or streams from a factory split by the split parameters. */
typedef struct
{
    FILE *file;
    idrs_stream *stream;
    void *factory;
    split_parameters *split;
    unsigned long long document_size; /* bytes written to the current document */
    unsigned int document_pages;      /* pages written to the current document */
} page_sink;

EXPORT void *CDocumentOutput_Create(void *idrs, idrs_exception *ex)
{
    IDRS_CHECK(idrs == NULL, ex, NULL);
    return calloc(1, sizeof(document_output));
}

EXPORT void *CDocumentOutput_Create2(void *idrs, void *image_plugin, idrs_exception *ex)
{
    IDRS_CHECK(image_plugin == NULL, ex, NULL);
    document_output *d = CDocumentOutput_Create(idrs, ex);
    if (d)
        d->image_plugin = image_plugin;
    return d;
}

EXPORT void CDocumentOutput_Destroy(document_output *d, idrs_exception *ex)
{
    IDRS_CHECK(d == NULL, ex, );
    free(d);
}

/* Whether there is a page i: its image (NULL for an output page without one) in *img. */
static int next_page(page_source *src, unsigned int i, const idrs_image **img, idrs_exception *ex)
{
    idrs_output_page *page;
    if (src->set == NULL && src->queue == NULL)
    {
        if (i >= src->count)
            return 0;
        IDRS_CHECK(src->pages[i] == NULL, ex, 0);
        *img = src->pages[i]->image;
        return 1;
    }
    if (src->set && i == 0)
    {
        src->count = CPageSet_GetPageCount(src->set, ex);
        CPageSet_Seek(src->set, 0, SEEK_POSITION_BEGIN, ex);
    }
    if (src->set && i >= src->count)
        return 0;
    page = src->set ? CPageSet_GetNextPage(src->set, ex) : IPageQueue_PopFront(src->queue, ex);
    if (page == NULL)
        return 0;
    *img = page->image;
    return 1;
}

/* Writes the line to the file, through the stream, or through the current document's stream of
 * the factory, which starts a new document first when the split says so. */
static int write_line(page_sink *out, unsigned int i, const char *line, unsigned int length, idrs_exception *ex)
{
    if (out->file)
    {
        if (fwrite(line, 1, length, out->file) == length)
            return 1;
        IDRS_FAIL(ex, ERR_WRITE_FILE);
        return 0;
    }
    if (out->factory)
    {
        split_parameters *p = out->split;
        int split = p->enabled[SPLIT_TYPE_CUSTOM] && p->custom && p->custom(out->document_size, length, i);
        if (p->enabled[SPLIT_TYPE_SIZE] && out->document_size + length > p->split_size)
            split = 1;
        if (out->stream == NULL || (split && out->document_pages > 0))
        {
            out->stream = stream_factory_new_stream(out->factory, ex);
            out->document_size = out->document_pages = 0;
            if (out->stream == NULL)
            {
                IDRS_FAIL(ex, ERR_WRITE_FILE);
                return 0;
            }
        }
        out->document_size += length;
        out->document_pages++;
    }
    return stream_write(out->stream, line, length, ex);
}

static void save(document_output *d, page_source *src, page_sink *out, idrs_exception *ex)
{
    static const idrs_image no_image;
    const idrs_image *img;
    char line[160];
    d->last_warning = IDRS_SUCCESS;
    for (unsigned int i = 0; next_page(src, i, &img, ex); i++)
    {
        if (d->progress)
        {
            COutputProgress_BeginPageProcess(d->progress, i, ex);
            if (COutputProgress_GetAbortFlag(d->progress, ex))
                return;
        }
        if (img == NULL)
        {
            img = &no_image;
            d->last_warning = ERR_READ_FILE;
        }
        int length = snprintf(line, sizeof line, "page %u: width %u, height %u, resolution %u, black pixels %llu\n", i,
                              img->width, img->height, img->resolution, image_black_pixels(img));
        if (!write_line(out, i, line, (unsigned int)length, ex))
            return;
    }
}

/* Saves to the named file, which is written anew. */
static void save_file(document_output *d, const char *path, void *params, page_source *src, idrs_exception *ex)
{
    IDRS_CHECK(d == NULL || path == NULL || params == NULL, ex, );
    page_sink out = { .file = fopen(path, "wb") };
    if (out.file == NULL)
    {
        IDRS_FAIL(ex, ERR_WRITE_FILE);
        return;
    }
    save(d, src, &out, ex);
    if (fclose(out.file) != 0)
        IDRS_FAIL(ex, ERR_WRITE_FILE);
}

static void save_stream(document_output *d, idrs_stream *s, void *params, page_source *src, idrs_exception *ex)
{
    IDRS_CHECK(d == NULL || s == NULL || params == NULL, ex, );
    page_sink out = { .stream = s };
    save(d, src, &out, ex);
}

static void save_split(document_output *d, void *factory, void *params, split_parameters *split, page_source *src,
                       idrs_exception *ex)
{
    IDRS_CHECK(d == NULL || factory == NULL || params == NULL || split == NULL, ex, );
    page_sink out = { .factory = factory, .split = split };
    save(d, src, &out, ex);
}

EXPORT void CDocumentOutput_Save(document_output *d, const char *path, void *params, idrs_page **pages,
                                 unsigned int count, idrs_exception *ex)
{
    IDRS_CHECK(pages == NULL && count > 0, ex, );
    save_file(d, path, params, &(page_source){ .pages = pages, .count = count }, ex);
}

EXPORT void CDocumentOutput_Save2(document_output *d, idrs_stream *s, void *params, idrs_page **pages,
                                  unsigned int count, idrs_exception *ex)
{
    IDRS_CHECK(pages == NULL && count > 0, ex, );
    save_stream(d, s, params, &(page_source){ .pages = pages, .count = count }, ex);
}

EXPORT void CDocumentOutput_Save3(document_output *d, const char *path, void *params, void *set, idrs_exception *ex)
{
    IDRS_CHECK(set == NULL, ex, );
    save_file(d, path, params, &(page_source){ .set = set }, ex);
}

EXPORT void CDocumentOutput_Save4(document_output *d, idrs_stream *s, void *params, void *set, idrs_exception *ex)
{
    IDRS_CHECK(set == NULL, ex, );
    save_stream(d, s, params, &(page_source){ .set = set }, ex);
}

EXPORT void CDocumentOutput_Save5(document_output *d, const char *path, void *params, void *queue, idrs_exception *ex)
{
    IDRS_CHECK(queue == NULL, ex, );
    save_file(d, path, params, &(page_source){ .queue = queue }, ex);
}

EXPORT void CDocumentOutput_Save6(document_output *d, idrs_stream *s, void *params, void *queue, idrs_exception *ex)
{
    IDRS_CHECK(queue == NULL, ex, );
    save_stream(d, s, params, &(page_source){ .queue = queue }, ex);
}

EXPORT void CDocumentOutput_Save7(document_output *d, void *factory, void *params, split_parameters *split, void *queue,
                                  idrs_exception *ex)
{
    IDRS_CHECK(queue == NULL, ex, );
    save_split(d, factory, params, split, &(page_source){ .queue = queue }, ex);
}

EXPORT void CDocumentOutput_Save8(document_output *d, void *factory, void *params, split_parameters *split, void *set,
                                  idrs_exception *ex)
{
    IDRS_CHECK(set == NULL, ex, );
    save_split(d, factory, params, split, &(page_source){ .set = set }, ex);
}

EXPORT void CDocumentOutput_SetWorkerThreadCount(document_output *d, unsigned int count, idrs_exception *ex)
{
    IDRS_CHECK(d == NULL, ex, );
    d->worker_thread_count = count;
}

EXPORT unsigned int CDocumentOutput_GetWorkerThreadCount(document_output *d, idrs_exception *ex)
{
    IDRS_CHECK(d == NULL, ex, 0);
    return d->worker_thread_count;
}

EXPORT void CDocumentOutput_SetWorkerThreadMemoryUsage(document_output *d, unsigned int size, idrs_exception *ex)
{
    IDRS_CHECK(d == NULL, ex, );
    d->worker_thread_memory = size;
}

EXPORT unsigned int CDocumentOutput_GetWorkerThreadMemoryUsage(document_output *d, idrs_exception *ex)
{
    IDRS_CHECK(d == NULL, ex, 0);
    return d->worker_thread_memory;
}

EXPORT void CDocumentOutput_SetWorkerThreadMemoryUsageImageLoading(document_output *d, unsigned int size, idrs_exception *ex)
{
    IDRS_CHECK(d == NULL, ex, );
    d->worker_thread_memory_image_loading = size;
}

/* Spelled as the wrapper's import spells it. */
EXPORT unsigned int CDocumentOutput_GetWorkerThreadMemoryUsagemageLoading(document_output *d, idrs_exception *ex)
{
    IDRS_CHECK(d == NULL, ex, 0);
    return d->worker_thread_memory_image_loading;
}

EXPORT void CDocumentOutput_SetDocumentMaxMemoryConsumption(document_output *d, unsigned long long size, idrs_exception *ex)
{
    IDRS_CHECK(d == NULL, ex, );
    d->max_memory = size;
}

EXPORT unsigned long long CDocumentOutput_GetDocumentMaxMemoryConsumption(document_output *d, idrs_exception *ex)
{
    IDRS_CHECK(d == NULL, ex, 0);
    return d->max_memory;
}

EXPORT void CDocumentOutput_SetFontDataProvider(document_output *d, void *font_provider, idrs_exception *ex)
{
    IDRS_CHECK(d == NULL || font_provider == NULL, ex, );
    d->font_provider = font_provider;
}

EXPORT void CDocumentOutput_SetOutputProgressCallback(document_output *d, void *progress, idrs_exception *ex)
{
    IDRS_CHECK(d == NULL || progress == NULL, ex, );
    d->progress = progress;
}

EXPORT void CDocumentOutput_ResetOutputProgressCallback(document_output *d, idrs_exception *ex)
{
    IDRS_CHECK(d == NULL, ex, );
    d->progress = NULL;
}

EXPORT unsigned int CDocumentOutput_GetLastWarning(document_output *d, idrs_exception *ex)
{
    IDRS_CHECK(d == NULL, ex, IDRS_SUCCESS);
    return d->last_warning;
}
