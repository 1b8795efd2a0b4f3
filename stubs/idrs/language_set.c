/*
 * Stand-in for the native engine (see idrs.h), which can't be had here: a set of recognition
 * languages, kept as an ordered list in which each language appears once.
 */
#include "idrs.h"

typedef struct
{
    int *languages;
    unsigned int count;
} language_set;

static int find(const language_set *s, int language, unsigned int *index)
{
    for (unsigned int i = 0; i < s->count; i++)
    {
        if (s->languages[i] == language)
        {
            if (index) *index = i;
            return 1;
        }
    }
    return 0;
}

/* Appends the languages that the set doesn't hold yet, in their order. */
static void add(language_set *s, const int *languages, unsigned int count)
{
    s->languages = realloc(s->languages, (s->count + count) * sizeof(int));
    for (unsigned int i = 0; i < count; i++)
    {
        if (!find(s, languages[i], NULL)) s->languages[s->count++] = languages[i];
    }
}

EXPORT void *CLanguageSet_Create2(const int *languages, unsigned int count, idrs_exception *ex)
{
    IDRS_CHECK(languages == NULL && count > 0, ex, NULL);
    language_set *s = calloc(1, sizeof(language_set));
    add(s, languages, count);
    return s;
}

EXPORT void *CLanguageSet_Create(int language, idrs_exception *ex)
{
    return CLanguageSet_Create2(&language, 1, ex);
}

EXPORT void CLanguageSet_Destroy(language_set *s, idrs_exception *ex)
{
    IDRS_CHECK(s == NULL, ex, );
    free(s->languages);
    free(s);
}

EXPORT void CLanguageSet_Add2(language_set *s, const int *languages, unsigned int count, idrs_exception *ex)
{
    IDRS_CHECK(s == NULL || (languages == NULL && count > 0), ex, );
    add(s, languages, count);
}

EXPORT void CLanguageSet_Add(language_set *s, int language, idrs_exception *ex)
{
    CLanguageSet_Add2(s, &language, 1, ex);
}

EXPORT void CLanguageSet_GetAt2(language_set *s, unsigned int start, unsigned int count, int *languages, idrs_exception *ex)
{
    IDRS_CHECK(s == NULL || start > s->count || count > s->count - start || (languages == NULL && count > 0), ex, );
    memcpy(languages, s->languages + start, count * sizeof(int));
}

EXPORT int CLanguageSet_GetAt(language_set *s, unsigned int index, idrs_exception *ex)
{
    int language = 0;
    CLanguageSet_GetAt2(s, index, 1, &language, ex);
    return language;
}

EXPORT unsigned int CLanguageSet_GetCount(language_set *s, idrs_exception *ex)
{
    IDRS_CHECK(s == NULL, ex, 0);
    return s->count;
}

EXPORT void CLanguageSet_RemoveAt(language_set *s, unsigned int index, idrs_exception *ex)
{
    IDRS_CHECK(s == NULL || index >= s->count, ex, );
    memmove(s->languages + index, s->languages + index + 1, (s->count - index - 1) * sizeof(int));
    s->count--;
}

EXPORT int CLanguageSet_Remove(language_set *s, int language, idrs_exception *ex)
{
    unsigned int index;
    IDRS_CHECK(s == NULL, ex, 0);
    if (!find(s, language, &index)) return 0;
    CLanguageSet_RemoveAt(s, index, ex);
    return 1;
}

EXPORT void CLanguageSet_RemoveAll(language_set *s, idrs_exception *ex)
{
    IDRS_CHECK(s == NULL, ex, );
    s->count = 0;
}

EXPORT int CLanguageSet_Find(language_set *s, int language, unsigned int *index, idrs_exception *ex)
{
    IDRS_CHECK(s == NULL || index == NULL, ex, 0);
    return find(s, language, index);
}

EXPORT int CLanguageSet_IsInSet(language_set *s, int language, idrs_exception *ex)
{
    IDRS_CHECK(s == NULL, ex, 0);
    return find(s, language, NULL);
}

EXPORT void *CLanguageSet_Clone(language_set *s, idrs_exception *ex)
{
    IDRS_CHECK(s == NULL, ex, NULL);
    return CLanguageSet_Create2(s->languages, s->count, ex);
}

/* Equal when both hold the same languages, in whatever order. */
EXPORT int CLanguageSet_IsEqual(language_set *s, language_set *other, idrs_exception *ex)
{
    IDRS_CHECK(s == NULL || other == NULL, ex, 0);
    if (s->count != other->count) return 0;
    for (unsigned int i = 0; i < s->count; i++)
    {
        if (!find(other, s->languages[i], NULL)) return 0;
    }
    return 1;
}
