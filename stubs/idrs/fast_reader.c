/*
 * Stand-in for the native engine, which can't be had here (see idrs.h): the fast reader and the
 * callback through which it gets black-and-white images and reports what it read.
 *
 * Reading: the reader asks the callback for images until it answers false. The pixels that the
 * callback hands back (1 bit a pixel, rows padded to whole bytes, 1 = black, most significant bit
 * first) arrive in memory that the wrapper's marshalling allocated with its task allocator (malloc
 * here); the reader frees them once read. In each image every group of black pixels that touch,
 * diagonals included, is one character: 'A' for one pixel, 'B' for two, ..., 'Z' for 26, then
 * 'A' again. The groups are read left to right (by their leftmost column, then their top).
 * - With an OCR context the image gives one line and one word around all its black pixels, and a
 *   text element for each group, with the group's rectangle and as status the score of the
 *   advanced decision (decision.h) for: the group's black pixel count, its width, its height (each
 *   at most 255) and the percentage of its rectangle that is black. Without a decision set, that
 *   is the default score.
 * - With a barcode context the image gives one barcode: the groups' characters as value, the
 *   rectangle of all black pixels, as status the default score of the same values taken from all
 *   black pixels, and as type IDRS_BARCODE_CODE_128 when that rectangle is wider than tall, else
 *   IDRS_BARCODE_QR_CODE.
 * An image with no black pixel reports nothing. Rectangles: right and bottom are one past the last
 * black column and row. Each group is read one way only, so no alternative is reported.
 */
#include "image.h"
#include "decision.h"

#define BARCODE_CODE_128 1
#define BARCODE_QR_CODE 3

typedef struct { int left, top, right, bottom; } idrs_rect;

typedef int (*next_image_fn)(unsigned int *width, unsigned int *height, unsigned int *resolution, unsigned char **pixels);
typedef void (*rect_fn)(idrs_rect *rect);
typedef void (*end_fn)(void);
typedef void (*text_element_fn)(const char *value, unsigned int status, idrs_rect *rect, unsigned int attributes);
typedef void (*alternative_fn)(const char *value, unsigned int status);
typedef void (*barcode_fn)(const char *value, unsigned int status, unsigned int type, idrs_rect *rect);

typedef struct
{
    next_image_fn next_image;
    rect_fn start_line;
    end_fn end_line;
    rect_fn start_word;
    end_fn end_word;
    text_element_fn read_text_element;
    alternative_fn read_alternative_text_element;
    barcode_fn read_barcode;
} fast_reader_callback;

typedef struct
{
    advanced_decision *decision; /* NULL: the default score */
} fast_reader;

/* A group of black pixels: its rectangle and its pixel count. */
typedef struct
{
    idrs_rect rect;
    unsigned int count;
} group;

static void add_pixel(idrs_rect *r, int x, int y)
{
    if (x < r->left) r->left = x;
    if (y < r->top) r->top = y;
    if (x + 1 > r->right) r->right = x + 1;
    if (y + 1 > r->bottom) r->bottom = y + 1;
}

/* Finds the groups of black pixels, left to right; returns their count (*groups: malloc'd). */
static unsigned int find_groups(const unsigned char *pixels, unsigned int width, unsigned int height, group **groups)
{
    idrs_image img = { COLOR_MODE_BW, width, height, 0, (unsigned char *)pixels };
    size_t size = (size_t)width * height;
    unsigned int count = 0, box[4];
    unsigned char *seen = calloc(size + 1, 1);
    size_t *blob = malloc((size + 1) * sizeof(size_t));
    *groups = NULL;
    for (unsigned int x0 = 0; x0 < width; x0++)
        for (unsigned int y0 = 0; y0 < height; y0++)
        {
            size_t i = (size_t)y0 * width + x0;
            if (seen[i] || !image_is_black(&img, x0, y0)) continue;
            group g = { { 0, 0, 0, 0 }, (unsigned int)image_blob(&img, seen, i, blob, box) };
            g.rect = (idrs_rect){ (int)box[0], (int)box[1], (int)box[2] + 1, (int)box[3] + 1 };
            *groups = realloc(*groups, (count + 1) * sizeof(group));
            (*groups)[count++] = g;
        }
    free(seen);
    free(blob);
    return count;
}

/* The score of the values taken from a rectangle and its black pixel count (see the top). */
static unsigned int score(const advanced_decision *d, const idrs_rect *r, unsigned int count)
{
    advanced_decision none = { NULL };
    unsigned int w = (unsigned int)(r->right - r->left), h = (unsigned int)(r->bottom - r->top);
    return idrs_decision_score(d ? d : &none, count, w > 255 ? 255 : (unsigned char)w,
                               h > 255 ? 255 : (unsigned char)h, (unsigned char)(100 * count / (w * h)));
}

static char character(const group *g)
{
    return (char)('A' + (g->count - 1) % 26);
}

static void read_image(const fast_reader *reader, const fast_reader_callback *cb, int barcode,
                       const unsigned char *pixels, unsigned int width, unsigned int height)
{
    group *groups;
    unsigned int n = find_groups(pixels, width, height, &groups), total = 0;
    if (n == 0) return;
    idrs_rect all = groups[0].rect;
    char *text = malloc(n + 1);
    for (unsigned int i = 0; i < n; i++)
    {
        add_pixel(&all, groups[i].rect.left, groups[i].rect.top);
        add_pixel(&all, groups[i].rect.right - 1, groups[i].rect.bottom - 1);
        total += groups[i].count;
        text[i] = character(&groups[i]);
    }
    text[n] = '\0';
    if (barcode)
    {
        unsigned int type = all.right - all.left > all.bottom - all.top ? BARCODE_CODE_128 : BARCODE_QR_CODE;
        cb->read_barcode(text, score(NULL, &all, total), type, &all);
    }
    else
    {
        idrs_rect line = all, word = all;
        cb->start_line(&line);
        cb->start_word(&word);
        for (unsigned int i = 0; i < n; i++)
        {
            char value[2] = { text[i], '\0' };
            cb->read_text_element(value, score(reader->decision, &groups[i].rect, groups[i].count), &groups[i].rect, 0);
        }
        cb->end_word();
        cb->end_line();
    }
    free(text);
    free(groups);
}

static void read_images(fast_reader *reader, void *context, fast_reader_callback *cb, int barcode, idrs_exception *ex)
{
    IDRS_CHECK(reader == NULL || context == NULL || cb == NULL, ex, );
    for (;;)
    {
        unsigned int width = 0, height = 0, resolution = 0;
        unsigned char *pixels = NULL;
        int more = cb->next_image(&width, &height, &resolution, &pixels);
        if (more && width > 0 && height > 0 && pixels == NULL)
        {
            IDRS_FAIL(ex, ERR_PARAM);
            return;
        }
        if (more && width > 0 && height > 0) read_image(reader, cb, barcode, pixels, width, height);
        free(pixels);
        if (!more) return;
    }
}

EXPORT fast_reader_callback *CFastReaderCallback_Create(next_image_fn next_image, rect_fn start_line, end_fn end_line,
                                                        rect_fn start_word, end_fn end_word, text_element_fn read_text_element,
                                                        alternative_fn read_alternative_text_element, barcode_fn read_barcode,
                                                        idrs_exception *ex)
{
    IDRS_CHECK(!next_image || !start_line || !end_line || !start_word || !end_word || !read_text_element
               || !read_alternative_text_element || !read_barcode, ex, NULL);
    fast_reader_callback *cb = malloc(sizeof(fast_reader_callback));
    *cb = (fast_reader_callback){ next_image, start_line, end_line, start_word, end_word, read_text_element,
                                  read_alternative_text_element, read_barcode };
    return cb;
}

EXPORT void CFastReaderCallback_Destroy(fast_reader_callback *cb, idrs_exception *ex)
{
    IDRS_CHECK(cb == NULL, ex, );
    free(cb);
}

EXPORT fast_reader *CFastReader_Create(idrs_exception *ex)
{
    (void)ex;
    return calloc(1, sizeof(fast_reader));
}

EXPORT void CFastReader_Destroy(fast_reader *reader, idrs_exception *ex)
{
    IDRS_CHECK(reader == NULL, ex, );
    free(reader);
}

EXPORT void CFastReader_SetAdvancedDecision(fast_reader *reader, advanced_decision *decision, idrs_exception *ex)
{
    IDRS_CHECK(reader == NULL || decision == NULL, ex, );
    reader->decision = decision;
}

EXPORT void CFastReader_Read(fast_reader *reader, void *barcode_context, fast_reader_callback *cb, idrs_exception *ex)
{
    read_images(reader, barcode_context, cb, 1, ex);
}

EXPORT void CFastReader_Read2(fast_reader *reader, void *ocr_context, fast_reader_callback *cb, idrs_exception *ex)
{
    read_images(reader, ocr_context, cb, 0, ex);
}
