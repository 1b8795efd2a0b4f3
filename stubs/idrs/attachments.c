/*
 * Stand-in for the native engine (see idrs.h), which can't be had here: attachments and
 * attachments lists. An attachment holds the path of the file to attach to an output document.
 * The list keeps its own copies: Add stores a copy, GetAt hands back a new copy that the caller
 * owns and destroys.
 */
#include "idrs.h"

typedef struct
{
    char *path;
} attachment;

typedef struct
{
    attachment **items;
    unsigned int count;
    unsigned int capacity;
} attachments_list;

static attachment *attachment_new(const char *path)
{
    attachment *a = malloc(sizeof(attachment));
    a->path = idrs_strdup(path);
    return a;
}

static void attachment_free(attachment *a)
{
    free(a->path);
    free(a);
}

EXPORT attachment *CAttachment_Create(const char *path, idrs_exception *ex)
{
    IDRS_CHECK(path == NULL, ex, NULL);
    return attachment_new(path);
}

EXPORT void CAttachment_Destroy(attachment *a, idrs_exception *ex)
{
    IDRS_CHECK(a == NULL, ex, );
    attachment_free(a);
}

EXPORT const char *CAttachment_GetFilePath(attachment *a, idrs_exception *ex)
{
    IDRS_CHECK(a == NULL, ex, NULL);
    return a->path;
}

EXPORT attachments_list *CAttachmentsList_Create(idrs_exception *ex)
{
    (void)ex;
    return calloc(1, sizeof(attachments_list));
}

EXPORT void CAttachmentsList_RemoveAll(attachments_list *l, idrs_exception *ex)
{
    IDRS_CHECK(l == NULL, ex, );
    for (unsigned int i = 0; i < l->count; i++)
        attachment_free(l->items[i]);
    l->count = 0;
}

EXPORT void CAttachmentsList_Destroy(attachments_list *l, idrs_exception *ex)
{
    IDRS_CHECK(l == NULL, ex, );
    CAttachmentsList_RemoveAll(l, ex);
    free(l->items);
    free(l);
}

EXPORT void CAttachmentsList_Add(attachments_list *l, attachment *a, idrs_exception *ex)
{
    IDRS_CHECK(l == NULL || a == NULL, ex, );
    if (l->count == l->capacity)
    {
        l->capacity = l->capacity ? 2 * l->capacity : 4;
        l->items = realloc(l->items, l->capacity * sizeof(attachment *));
    }
    l->items[l->count++] = attachment_new(a->path);
}

EXPORT unsigned int CAttachmentsList_GetCount(attachments_list *l, idrs_exception *ex)
{
    IDRS_CHECK(l == NULL, ex, 0);
    return l->count;
}

EXPORT attachment *CAttachmentsList_GetAt(attachments_list *l, unsigned int index, idrs_exception *ex)
{
    IDRS_CHECK(l == NULL || index >= l->count, ex, NULL);
    return attachment_new(l->items[index]->path);
}

EXPORT void CAttachmentsList_RemoveAt(attachments_list *l, unsigned int index, idrs_exception *ex)
{
    IDRS_CHECK(l == NULL || index >= l->count, ex, );
    attachment_free(l->items[index]);
    memmove(&l->items[index], &l->items[index + 1], (l->count - index - 1) * sizeof(attachment *));
    l->count--;
}
