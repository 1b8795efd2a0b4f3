/*
 * Stand-in for the native engine, which can't be had here (see idrs.h): barcode engine detailed
 * parameters, the barcode context, engine sets, extra-operations sets and specific options.
 * The parameters hold a table of the engines 1..ENGINE_COUNT and their order of priority.
 */
#include "idrs.h"
#include "barcode.h"

#define ENGINE_COUNT 3
#define NO_SPECIFIC_WORK_DEPTH 255
#define DEFAULT_THRESHOLD 0
#define BARCODE_EXTRA 4 /* IDRS_BARCODE_EXTRA: the custom type then names the barcode type */
#define ENCODING_COUNT 2 /* values of IDRS_BARCODE_AUTOMATIC_ENCODING_DETECTION */
enum { PRIORITY_UP, PRIORITY_DOWN, PRIORITY_FIRST, PRIORITY_LAST };

/* The wrapper reads no member of these two yet: they hold nothing beyond themselves. */
typedef struct { char unused; } barcode_specific_options;
typedef struct { char unused; } barcode_extra_operations;

typedef struct
{
    unsigned int *engines;
    unsigned int count;
} barcode_engine_set;

typedef struct type_setting
{
    int type;
    unsigned int custom;
    int enabled;
    unsigned char threshold;
    struct type_setting *next;
} type_setting;

typedef struct
{
    int enabled;
    unsigned char min_depth, max_depth, specific_depth;
    unsigned int timeout;
    type_setting *types;
    barcode_extra_operations *extra; /* a copy; NULL when none was set */
    barcode_specific_options **options; /* copies */
    unsigned int option_count;
} engine_settings;

typedef struct
{
    engine_settings engines[ENGINE_COUNT]; /* by identifier - 1 */
    unsigned int order[ENGINE_COUNT]; /* identifiers, the first one used first */
    int on_error;
    unsigned int encodings; /* one bit an encoding type with automatic detection on */
} barcode_parameters;

static void *copy_of(const void *p, size_t size)
{
    void *c = malloc(size);
    memcpy(c, p, size);
    return c;
}

static engine_settings *engine_of(barcode_parameters *p, unsigned int id, idrs_exception *ex)
{
    IDRS_CHECK(p == NULL || id == 0 || id > ENGINE_COUNT, ex, NULL);
    return &p->engines[id - 1];
}

static unsigned int position_of(const barcode_parameters *p, unsigned int id)
{
    unsigned int i = 0;
    while (p->order[i] != id)
        i++;
    return i;
}

static type_setting *type_of(engine_settings *e, int type, unsigned int custom, int add)
{
    custom = type == BARCODE_EXTRA ? custom : 0;
    for (type_setting *t = e->types; t; t = t->next)
        if (t->type == type && t->custom == custom)
            return t;
    if (!add)
        return NULL;
    type_setting *t = calloc(1, sizeof(type_setting));
    t->type = type;
    t->custom = custom;
    t->threshold = DEFAULT_THRESHOLD;
    t->next = e->types;
    e->types = t;
    return t;
}

static void clear_options(engine_settings *e)
{
    for (unsigned int i = 0; i < e->option_count; i++)
        free(e->options[i]);
    free(e->options);
    e->options = NULL;
    e->option_count = 0;
}

EXPORT barcode_parameters *CBarcodeDetailedParameters_Create(idrs_exception *ex)
{
    (void)ex;
    barcode_parameters *p = calloc(1, sizeof(barcode_parameters));
    for (unsigned int i = 0; i < ENGINE_COUNT; i++)
    {
        p->engines[i].enabled = 1;
        p->engines[i].max_depth = 255;
        p->engines[i].specific_depth = NO_SPECIFIC_WORK_DEPTH;
        p->order[i] = i + 1;
    }
    return p;
}

EXPORT void CBarcodeDetailedParameters_Destroy(barcode_parameters *p, idrs_exception *ex)
{
    IDRS_CHECK(p == NULL, ex, );
    for (unsigned int i = 0; i < ENGINE_COUNT; i++)
    {
        engine_settings *e = &p->engines[i];
        while (e->types)
        {
            type_setting *next = e->types->next;
            free(e->types);
            e->types = next;
        }
        free(e->extra);
        clear_options(e);
    }
    free(p);
}

EXPORT barcode_parameters *CBarcodeDetailedParameters_Clone(barcode_parameters *p, idrs_exception *ex)
{
    IDRS_CHECK(p == NULL, ex, NULL);
    barcode_parameters *c = copy_of(p, sizeof(barcode_parameters));
    for (unsigned int i = 0; i < ENGINE_COUNT; i++)
    {
        engine_settings *e = &c->engines[i];
        type_setting **link = &e->types;
        for (type_setting *t = p->engines[i].types; t; t = t->next, link = &(*link)->next)
            *link = copy_of(t, sizeof(type_setting));
        if (e->extra)
            e->extra = copy_of(e->extra, sizeof(barcode_extra_operations));
        e->options = malloc(e->option_count * sizeof(barcode_specific_options *));
        for (unsigned int j = 0; j < e->option_count; j++)
            e->options[j] = copy_of(p->engines[i].options[j], sizeof(barcode_specific_options));
    }
    return c;
}

EXPORT void CBarcodeDetailedParameters_EnableBarcodeEngine(barcode_parameters *p, unsigned int id, int enable, idrs_exception *ex)
{
    engine_settings *e = engine_of(p, id, ex);
    if (e)
        e->enabled = enable != 0;
}

EXPORT int CBarcodeDetailedParameters_IsBarcodeEngineEnabled(barcode_parameters *p, unsigned int id, idrs_exception *ex)
{
    engine_settings *e = engine_of(p, id, ex);
    return e ? e->enabled : 0;
}

EXPORT void CBarcodeDetailedParameters_SetBehaviourOnError(barcode_parameters *p, int behaviour, idrs_exception *ex)
{
    IDRS_CHECK(p == NULL, ex, );
    p->on_error = behaviour;
}

EXPORT int CBarcodeDetailedParameters_GetBehaviourOnError(barcode_parameters *p, idrs_exception *ex)
{
    IDRS_CHECK(p == NULL, ex, 0);
    return p->on_error;
}

EXPORT void CBarcodeDetailedParameters_SetWorkDepthRange(barcode_parameters *p, unsigned int id, unsigned char min, unsigned char max, idrs_exception *ex)
{
    engine_settings *e = engine_of(p, id, ex);
    if (!e)
        return;
    IDRS_CHECK(min > max, ex, );
    e->min_depth = min;
    e->max_depth = max;
}

EXPORT void CBarcodeDetailedParameters_GetWorkDepthRange(barcode_parameters *p, unsigned int id, unsigned char *min, unsigned char *max, idrs_exception *ex)
{
    engine_settings *e = engine_of(p, id, ex);
    if (!e)
        return;
    IDRS_CHECK(min == NULL || max == NULL, ex, );
    *min = e->min_depth;
    *max = e->max_depth;
}

EXPORT void CBarcodeDetailedParameters_SetSpecificWorkDepth(barcode_parameters *p, unsigned int id, unsigned char depth, idrs_exception *ex)
{
    engine_settings *e = engine_of(p, id, ex);
    if (e)
        e->specific_depth = depth;
}

EXPORT unsigned char CBarcodeDetailedParameters_GetSpecificWorkDepth(barcode_parameters *p, unsigned int id, idrs_exception *ex)
{
    engine_settings *e = engine_of(p, id, ex);
    return e ? e->specific_depth : NO_SPECIFIC_WORK_DEPTH;
}

EXPORT int CBarcodeDetailedParameters_HasSpecificWorkDepth(barcode_parameters *p, unsigned int id, idrs_exception *ex)
{
    engine_settings *e = engine_of(p, id, ex);
    return e ? e->specific_depth != NO_SPECIFIC_WORK_DEPTH : 0;
}

/* Moves the engine one place up or down, or to the first or last place; the others keep their order. */
EXPORT void CBarcodeDetailedParameters_ModifyEnginePriority(barcode_parameters *p, unsigned int id, int change, idrs_exception *ex)
{
    if (!engine_of(p, id, ex))
        return;
    unsigned int from = position_of(p, id), to;
    switch (change)
    {
    case PRIORITY_UP: to = from > 0 ? from - 1 : 0; break;
    case PRIORITY_DOWN: to = from < ENGINE_COUNT - 1 ? from + 1 : from; break;
    case PRIORITY_FIRST: to = 0; break;
    case PRIORITY_LAST: to = ENGINE_COUNT - 1; break;
    default: IDRS_FAIL(ex, ERR_PARAM); return;
    }
    if (from < to)
        memmove(&p->order[from], &p->order[from + 1], (to - from) * sizeof(unsigned int));
    else
        memmove(&p->order[to + 1], &p->order[to], (from - to) * sizeof(unsigned int));
    p->order[to] = id;
}

/* The priority is the engine's place in the order, from 1: a smaller one is used first. */
EXPORT unsigned int CBarcodeDetailedParameters_GetEnginePriority(barcode_parameters *p, unsigned int id, idrs_exception *ex)
{
    return engine_of(p, id, ex) ? position_of(p, id) + 1 : 0;
}

EXPORT unsigned int CBarcodeDetailedParameters_GetEngineWithPriorityIndex(barcode_parameters *p, unsigned int priority, idrs_exception *ex)
{
    IDRS_CHECK(p == NULL || priority == 0 || priority > ENGINE_COUNT, ex, 0);
    return p->order[priority - 1];
}

EXPORT int CBarcodeDetailedParameters_CompareEnginePriorities(barcode_parameters *p, unsigned int left, unsigned int right, idrs_exception *ex)
{
    if (!engine_of(p, left, ex) || !engine_of(p, right, ex))
        return 0;
    return position_of(p, left) < position_of(p, right);
}

EXPORT void CBarcodeDetailedParameters_EnableBarcodeTypeForEngine(barcode_parameters *p, unsigned int id, int type, unsigned int custom, int enable, idrs_exception *ex)
{
    engine_settings *e = engine_of(p, id, ex);
    if (e)
        type_of(e, type, custom, 1)->enabled = enable != 0;
}

EXPORT int CBarcodeDetailedParameters_IsBarcodeTypeForEngineEnabled(barcode_parameters *p, unsigned int id, int type, unsigned int custom, idrs_exception *ex)
{
    engine_settings *e = engine_of(p, id, ex);
    type_setting *t = e ? type_of(e, type, custom, 0) : NULL;
    return t ? t->enabled : 0;
}

EXPORT void CBarcodeDetailedParameters_SetEngineConfidenceThresholdForBarcodeType(barcode_parameters *p, unsigned int id, int type, unsigned int custom, unsigned char threshold, idrs_exception *ex)
{
    engine_settings *e = engine_of(p, id, ex);
    if (e)
        type_of(e, type, custom, 1)->threshold = threshold;
}

EXPORT unsigned char CBarcodeDetailedParameters_GetEngineConfidenceThresholdForBarcodeType(barcode_parameters *p, unsigned int id, int type, unsigned int custom, idrs_exception *ex)
{
    engine_settings *e = engine_of(p, id, ex);
    type_setting *t = e ? type_of(e, type, custom, 0) : NULL;
    return t ? t->threshold : DEFAULT_THRESHOLD;
}

/* A new set, which the caller owns: the enabled engines, the first one used first. */
EXPORT barcode_engine_set *CBarcodeDetailedParameters_GetCurrentBarcodeEngineSet(barcode_parameters *p, idrs_exception *ex)
{
    IDRS_CHECK(p == NULL, ex, NULL);
    barcode_engine_set *s = calloc(1, sizeof(barcode_engine_set));
    s->engines = malloc(ENGINE_COUNT * sizeof(unsigned int));
    for (unsigned int i = 0; i < ENGINE_COUNT; i++)
        if (p->engines[p->order[i] - 1].enabled)
            s->engines[s->count++] = p->order[i];
    return s;
}

/* An engine is used when it is enabled and reads at least one barcode type. */
EXPORT int CBarcodeDetailedParameters_IsEngineUsedForRecognition(barcode_parameters *p, unsigned int id, barcode_context *context, idrs_exception *ex)
{
    engine_settings *e = engine_of(p, id, ex);
    if (!e)
        return 0;
    IDRS_CHECK(context == NULL, ex, 0);
    int reads = 0;
    for (type_setting *t = e->types; t; t = t->next)
        reads |= t->enabled;
    return e->enabled && reads;
}

EXPORT void CBarcodeDetailedParameters_SetEngineExtraOperations(barcode_parameters *p, unsigned int id, barcode_extra_operations *ops, idrs_exception *ex)
{
    engine_settings *e = engine_of(p, id, ex);
    if (!e)
        return;
    IDRS_CHECK(ops == NULL, ex, );
    free(e->extra);
    e->extra = copy_of(ops, sizeof(barcode_extra_operations));
}

/* Copies the engine's extra operations into the caller's set; answers whether there were any. */
EXPORT int CBarcodeDetailedParameters_GetEngineExtraOperations(barcode_parameters *p, unsigned int id, barcode_extra_operations *ops, idrs_exception *ex)
{
    engine_settings *e = engine_of(p, id, ex);
    if (!e)
        return 0;
    IDRS_CHECK(ops == NULL, ex, 0);
    if (e->extra)
        *ops = *e->extra;
    return e->extra != NULL;
}

EXPORT void CBarcodeDetailedParameters_SetProcessingTimeoutForEngine(barcode_parameters *p, unsigned int id, unsigned int timeout, idrs_exception *ex)
{
    engine_settings *e = engine_of(p, id, ex);
    if (e)
        e->timeout = timeout;
}

EXPORT unsigned int CBarcodeDetailedParameters_GetProcessingTimeoutForEngine(barcode_parameters *p, unsigned int id, idrs_exception *ex)
{
    engine_settings *e = engine_of(p, id, ex);
    return e ? e->timeout : 0;
}

/* Adds a copy of the options to the engine's list. */
EXPORT void CBarcodeDetailedParameters_SetEngineBarcodesSpecificOptions(barcode_parameters *p, unsigned int id, barcode_specific_options *options, idrs_exception *ex)
{
    engine_settings *e = engine_of(p, id, ex);
    if (!e)
        return;
    IDRS_CHECK(options == NULL, ex, );
    e->options = realloc(e->options, (e->option_count + 1) * sizeof(barcode_specific_options *));
    e->options[e->option_count++] = copy_of(options, sizeof(barcode_specific_options));
}

EXPORT int CBarcodeDetailedParameters_RemoveAllEngineBarcodesSpecificOptions(barcode_parameters *p, unsigned int id, idrs_exception *ex)
{
    engine_settings *e = engine_of(p, id, ex);
    if (!e)
        return 0;
    int had = e->option_count > 0;
    clear_options(e);
    return had;
}

EXPORT unsigned int CBarcodeDetailedParameters_GetEngineBarcodeSpecificOptionsCount(barcode_parameters *p, unsigned int id, idrs_exception *ex)
{
    engine_settings *e = engine_of(p, id, ex);
    return e ? e->option_count : 0;
}

/* A copy, which the caller owns. */
EXPORT barcode_specific_options *CBarcodeDetailedParameters_GetEngineBarcodeSpecificOptionsAt(barcode_parameters *p, unsigned int id, unsigned int index, idrs_exception *ex)
{
    engine_settings *e = engine_of(p, id, ex);
    if (!e)
        return NULL;
    IDRS_CHECK(index >= e->option_count, ex, NULL);
    return copy_of(e->options[index], sizeof(barcode_specific_options));
}

EXPORT void CBarcodeDetailedParameters_SetAutomaticEncodingDetection(barcode_parameters *p, int encoding, int enable, idrs_exception *ex)
{
    IDRS_CHECK(p == NULL || encoding < 0 || encoding >= ENCODING_COUNT, ex, );
    p->encodings = enable ? p->encodings | 1u << encoding : p->encodings & ~(1u << encoding);
}

EXPORT int CBarcodeDetailedParameters_GetAutomaticEncodingDetectionStatus(barcode_parameters *p, int encoding, idrs_exception *ex)
{
    IDRS_CHECK(p == NULL || encoding < 0 || encoding >= ENCODING_COUNT, ex, 0);
    return (p->encodings >> encoding) & 1;
}

EXPORT barcode_context *CBarcodeContext_Create(idrs_exception *ex)
{
    (void)ex;
    barcode_context *c = calloc(1, sizeof(barcode_context));
    c->context_type = CONTEXT_BARCODE;
    return c;
}

EXPORT void CBarcodeContext_Destroy(barcode_context *c, idrs_exception *ex)
{
    IDRS_CHECK(c == NULL, ex, );
    free(c);
}

EXPORT barcode_engine_set *CBarcodeEngineSet_Create(idrs_exception *ex)
{
    (void)ex;
    return calloc(1, sizeof(barcode_engine_set));
}

EXPORT void CBarcodeEngineSet_Destroy(barcode_engine_set *s, idrs_exception *ex)
{
    IDRS_CHECK(s == NULL, ex, );
    free(s->engines);
    free(s);
}

EXPORT void CBarcodeEngineSet_Add(barcode_engine_set *s, unsigned int id, idrs_exception *ex)
{
    IDRS_CHECK(s == NULL, ex, );
    s->engines = realloc(s->engines, (s->count + 1) * sizeof(unsigned int));
    s->engines[s->count++] = id;
}

EXPORT unsigned int CBarcodeEngineSet_GetAt(barcode_engine_set *s, unsigned int index, idrs_exception *ex)
{
    IDRS_CHECK(s == NULL || index >= s->count, ex, 0);
    return s->engines[index];
}

EXPORT unsigned int CBarcodeEngineSet_GetCount(barcode_engine_set *s, idrs_exception *ex)
{
    IDRS_CHECK(s == NULL, ex, 0);
    return s->count;
}

EXPORT void CBarcodeEngineSet_RemoveAt(barcode_engine_set *s, unsigned int index, idrs_exception *ex)
{
    IDRS_CHECK(s == NULL || index >= s->count, ex, );
    memmove(&s->engines[index], &s->engines[index + 1], (--s->count - index) * sizeof(unsigned int));
}

EXPORT void CBarcodeEngineSet_RemoveAll(barcode_engine_set *s, idrs_exception *ex)
{
    IDRS_CHECK(s == NULL, ex, );
    s->count = 0;
}

EXPORT barcode_extra_operations *CBarcodeEngineExtraOperationsSet_Create(idrs_exception *ex)
{
    (void)ex;
    return calloc(1, sizeof(barcode_extra_operations));
}

EXPORT void CBarcodeEngineExtraOperationsSet_Destroy(barcode_extra_operations *ops, idrs_exception *ex)
{
    IDRS_CHECK(ops == NULL, ex, );
    free(ops);
}

EXPORT barcode_specific_options *CBarcodeSpecificOptions_Create(idrs_exception *ex)
{
    (void)ex;
    return calloc(1, sizeof(barcode_specific_options));
}

EXPORT void CBarcodeSpecificOptions_Destroy(barcode_specific_options *options, idrs_exception *ex)
{
    IDRS_CHECK(options == NULL, ex, );
    free(options);
}
