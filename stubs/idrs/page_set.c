/*
 * Stand-in for the native engine, which can't be had here (see idrs.h, output_page.h): a page set
 * held in memory, a list of output pages made from the pages added, read from a position.
 */
#include "output_page.h"
#include "stream.h"

typedef struct
{
    idrs_output_page **pages;
    unsigned int count;
    unsigned int position; /* the page that GetNextPage hands back next; count past the last one */
} memory_page_set;

EXPORT void *CMemoryPageSet_Create(idrs_exception *ex)
{
    (void)ex;
    return calloc(1, sizeof(memory_page_set));
}

EXPORT void CMemoryPageSet_Add(memory_page_set *set, idrs_page *page, idrs_exception *ex)
{
    IDRS_CHECK(set == NULL || page == NULL, ex, );
    set->pages = realloc(set->pages, (set->count + 1) * sizeof(idrs_output_page *));
    set->pages[set->count++] = output_page_new(page->image, NULL, NULL);
}

EXPORT void *CMemoryPageSet_Create2(idrs_page *page, idrs_exception *ex)
{
    IDRS_CHECK(page == NULL, ex, NULL);
    memory_page_set *set = CMemoryPageSet_Create(ex);
    CMemoryPageSet_Add(set, page, ex);
    return set;
}

EXPORT void CMemoryPageSet_Destroy(memory_page_set *set, idrs_exception *ex)
{
    IDRS_CHECK(set == NULL, ex, );
    for (unsigned int i = 0; i < set->count; i++)
        output_page_free(set->pages[i]);
    free(set->pages);
    free(set);
}

EXPORT unsigned int CMemoryPageSet_GetPageCount(memory_page_set *set, idrs_exception *ex)
{
    IDRS_CHECK(set == NULL, ex, 0);
    return set->count;
}

/* Moves the position by offset from the beginning, the position or the end (past the last page);
 * a position outside 0..count is refused. Answers the new position. */
EXPORT unsigned int CMemoryPageSet_Seek(memory_page_set *set, int offset, int from, idrs_exception *ex)
{
    IDRS_CHECK(set == NULL || from < SEEK_POSITION_BEGIN || from > SEEK_POSITION_END, ex, 0);
    long long base = from == SEEK_POSITION_BEGIN ? 0 : from == SEEK_POSITION_CURRENT ? set->position : set->count;
    long long position = base + offset;
    IDRS_CHECK(position < 0 || position > set->count, ex, set->position);
    set->position = (unsigned int)position;
    return set->position;
}

/* A new output page (the caller's to destroy) copied from the page at the position, which moves
 * on; NULL past the last page. */
EXPORT void *CMemoryPageSet_GetNextPage(memory_page_set *set, idrs_exception *ex)
{
    IDRS_CHECK(set == NULL, ex, NULL);
    if (set->position >= set->count)
        return NULL;
    idrs_output_page *page = set->pages[set->position++];
    return output_page_new(page->image, page->xml_path, page->image_path);
}
