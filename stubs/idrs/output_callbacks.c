/*
 * Stand-in for the native engine, which can't be had here (see idrs.h): the objects through which
 * a document output reaches the caller: output parameters, a page set, a page queue, an output
 * progress and a stream factory, whose work is done by the callbacks that the wrapper hands over,
 * and the font provider and image plugin, which hand over no callback. The document output
 * (document_output.c) calls the callbacks through the functions exported here.
 */
#include "idrs.h"

typedef struct
{
    int unused;
} output_params, font_provider, image_plugin;

typedef unsigned int (*page_count_fn)(void);
typedef unsigned int (*page_seek_fn)(int offset, int from);
typedef void *(*next_page_fn)(void);
typedef void *(*pop_front_fn)(void);
typedef void (*begin_page_fn)(unsigned int page_index);
typedef int (*abort_flag_fn)(void);
typedef void *(*new_stream_fn)(void);

typedef struct
{
    page_count_fn get_page_count;
    page_seek_fn seek;
    next_page_fn get_next_page;
} page_set;

typedef struct
{
    pop_front_fn pop_front;
} page_queue;

typedef struct
{
    begin_page_fn begin_page_process;
    abort_flag_fn get_abort_flag;
} output_progress;

typedef struct
{
    new_stream_fn create_new_stream;
} stream_factory;

/* Objects with nothing to hold. */
static void *new_empty(idrs_exception *ex)
{
    (void)ex;
    return calloc(1, sizeof(output_params));
}

static void free_object(void *p, idrs_exception *ex)
{
    IDRS_CHECK(p == NULL, ex, );
    free(p);
}

EXPORT void *COutputParams_Create(idrs_exception *ex) { return new_empty(ex); }
EXPORT void COutputParams_Destroy(output_params *p, idrs_exception *ex) { free_object(p, ex); }
EXPORT void *CFontDataProviderCallback_Create(idrs_exception *ex) { return new_empty(ex); }
EXPORT void CFontDataProviderCallback_Destroy(font_provider *p, idrs_exception *ex) { free_object(p, ex); }
EXPORT void *CBaseImagePlugin_Create(idrs_exception *ex) { return new_empty(ex); }
EXPORT void CBaseImagePlugin_Destroy(image_plugin *p, idrs_exception *ex) { free_object(p, ex); }

EXPORT void *CPageSet_Create(page_count_fn get_page_count, page_seek_fn seek, next_page_fn get_next_page, idrs_exception *ex)
{
    IDRS_CHECK(!get_page_count || !seek || !get_next_page, ex, NULL);
    page_set *set = malloc(sizeof(page_set));
    *set = (page_set){ get_page_count, seek, get_next_page };
    return set;
}

EXPORT void CPageSet_Destroy(page_set *set, idrs_exception *ex) { free_object(set, ex); }

EXPORT unsigned int CPageSet_GetPageCount(page_set *set, idrs_exception *ex)
{
    IDRS_CHECK(set == NULL, ex, 0);
    return set->get_page_count();
}

EXPORT unsigned int CPageSet_Seek(page_set *set, int offset, int from, idrs_exception *ex)
{
    IDRS_CHECK(set == NULL, ex, 0);
    return set->seek(offset, from);
}

/* The caller's next output page (the caller keeps it); NULL past the last one. */
EXPORT void *CPageSet_GetNextPage(page_set *set, idrs_exception *ex)
{
    IDRS_CHECK(set == NULL, ex, NULL);
    return set->get_next_page();
}

EXPORT void *IPageQueue_Create(pop_front_fn pop_front, idrs_exception *ex)
{
    IDRS_CHECK(!pop_front, ex, NULL);
    page_queue *queue = malloc(sizeof(page_queue));
    queue->pop_front = pop_front;
    return queue;
}

EXPORT void IPageQueue_Destroy(page_queue *queue, idrs_exception *ex) { free_object(queue, ex); }

/* The caller's first output page, taken out of the queue (the caller keeps it); NULL when empty. */
EXPORT void *IPageQueue_PopFront(page_queue *queue, idrs_exception *ex)
{
    IDRS_CHECK(queue == NULL, ex, NULL);
    return queue->pop_front();
}

EXPORT void *COutputProgress_Create(begin_page_fn begin_page_process, abort_flag_fn get_abort_flag, idrs_exception *ex)
{
    IDRS_CHECK(!begin_page_process || !get_abort_flag, ex, NULL);
    output_progress *progress = malloc(sizeof(output_progress));
    *progress = (output_progress){ begin_page_process, get_abort_flag };
    return progress;
}

EXPORT void COutputProgress_Destroy(output_progress *progress, idrs_exception *ex) { free_object(progress, ex); }

EXPORT void COutputProgress_BeginPageProcess(output_progress *progress, unsigned int page_index, idrs_exception *ex)
{
    IDRS_CHECK(progress == NULL, ex, );
    progress->begin_page_process(page_index);
}

EXPORT int COutputProgress_GetAbortFlag(output_progress *progress, idrs_exception *ex)
{
    IDRS_CHECK(progress == NULL, ex, 0);
    return progress->get_abort_flag();
}

EXPORT void *CStreamFactory_Create(new_stream_fn create_new_stream, idrs_exception *ex)
{
    IDRS_CHECK(!create_new_stream, ex, NULL);
    stream_factory *factory = malloc(sizeof(stream_factory));
    factory->create_new_stream = create_new_stream;
    return factory;
}

EXPORT void CStreamFactory_Destroy(stream_factory *factory, idrs_exception *ex) { free_object(factory, ex); }

/* A new stream (the caller's, see stream.h) for the next document; NULL when the caller gives none. */
void *stream_factory_new_stream(stream_factory *factory, idrs_exception *ex)
{
    IDRS_CHECK(factory == NULL, ex, NULL);
    return factory->create_new_stream();
}
