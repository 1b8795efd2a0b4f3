/*
 * Stand-in for the native engine, which can't be had here (see idrs.h, image.h): binarization,
 * despeckle and blank page detection, computed from the pixels, and the callback objects through
 * which the wrapper's callbacks decide.
 */
#include "image.h"

typedef struct
{
    int (*remove_pixel)(unsigned char red, unsigned char green, unsigned char blue);
} binarize_callback;

typedef struct
{
    int (*remove_blob_test)(unsigned int height, unsigned int width, unsigned int pixels);
} despeckle_callback;

typedef struct
{
    unsigned char threshold, smoothing, contrast, brightness;
    int undithering;
} binarize;

typedef struct
{
    int remove_white_pixels;
} despeckle;

typedef struct
{
    int mode, sensitivity;
} blank_page_detection;

/* ---- callbacks ---- */

EXPORT void *CAdvancedBinarizeCallback_Create(int (*fn)(unsigned char, unsigned char, unsigned char), idrs_exception *ex)
{
    IDRS_CHECK(fn == NULL, ex, NULL);
    binarize_callback *cb = malloc(sizeof(binarize_callback));
    cb->remove_pixel = fn;
    return cb;
}

EXPORT void CAdvancedBinarizeCallback_Destroy(binarize_callback *cb, idrs_exception *ex)
{
    IDRS_CHECK(cb == NULL, ex, );
    free(cb);
}

EXPORT int CAdvancedBinarizeCallback_RemovePixel(binarize_callback *cb, unsigned char red, unsigned char green,
                                                 unsigned char blue, idrs_exception *ex)
{
    IDRS_CHECK(cb == NULL, ex, 0);
    return cb->remove_pixel(red, green, blue);
}

EXPORT void *CAdvancedDespeckleCallback_Create(int (*fn)(unsigned int, unsigned int, unsigned int), idrs_exception *ex)
{
    IDRS_CHECK(fn == NULL, ex, NULL);
    despeckle_callback *cb = malloc(sizeof(despeckle_callback));
    cb->remove_blob_test = fn;
    return cb;
}

EXPORT void CAdvancedDespeckleCallback_Destroy(despeckle_callback *cb, idrs_exception *ex)
{
    IDRS_CHECK(cb == NULL, ex, );
    free(cb);
}

EXPORT int CAdvancedDespeckleCallback_RemoveBlobTest(despeckle_callback *cb, unsigned int height, unsigned int width,
                                                     unsigned int pixels, idrs_exception *ex)
{
    IDRS_CHECK(cb == NULL, ex, 0);
    return cb->remove_blob_test(height, width, pixels);
}

/* ---- binarization ---- */

/* target becomes a black-and-white image of source's size: a pixel is black where its brightness
 * is below the threshold (adaptive: the source's mean brightness). With a callback, each distinct
 * colour of the source is offered once, and a colour that it removes turns white. */
static void binarize_image(idrs_image *target, const idrs_image *source, int adaptive, unsigned int threshold,
                           binarize_callback *cb, int with_callback, idrs_exception *ex)
{
    IDRS_CHECK(target == NULL || source == NULL || source->pixels == NULL || (with_callback && cb == NULL), ex, );
    unsigned int w = source->width, h = source->height, x, y, row_bytes = image_row_bytes(COLOR_MODE_BW, w);
    if (adaptive)
    {
        unsigned long long sum = 0, n = (unsigned long long)w * h;
        for (y = 0; y < h; y++)
            for (x = 0; x < w; x++)
                sum += image_brightness(source, x, y);
        /* brightness < mean, for whole brightness values */
        threshold = n ? (unsigned int)((sum + n - 1) / n) : 0;
    }
    unsigned char *bits = calloc((size_t)row_bytes * h + 1, 1);
    /* per colour (0xRRGGBB): 0 not asked yet, 1 kept, 2 removed */
    unsigned char *verdicts = cb ? calloc(1u << 24, 1) : NULL;
    for (y = 0; y < h; y++)
        for (x = 0; x < w; x++)
        {
            unsigned char rgb[3];
            image_pixel_rgb(source, x, y, rgb);
            if (verdicts)
            {
                unsigned char *v = &verdicts[(rgb[0] << 16) | (rgb[1] << 8) | rgb[2]];
                if (*v == 0)
                    *v = CAdvancedBinarizeCallback_RemovePixel(cb, rgb[0], rgb[1], rgb[2], ex) ? 2 : 1;
                if (*v == 2)
                    continue;
            }
            if ((rgb[0] + rgb[1] + rgb[2]) / 3u < threshold)
                bits[(size_t)y * row_bytes + x / 8] |= 0x80 >> (x % 8);
        }
    image_set(target, COLOR_MODE_BW, w, h, source->resolution, bits);
    free(verdicts);
    free(bits);
}

EXPORT void *CAdvancedBinarize_Create(void *idrs, idrs_exception *ex)
{
    IDRS_CHECK(idrs == NULL, ex, NULL);
    binarize *b = calloc(1, sizeof(binarize));
    b->threshold = 128;
    return b;
}

EXPORT void CAdvancedBinarize_Destroy(binarize *b, idrs_exception *ex)
{
    IDRS_CHECK(b == NULL, ex, );
    free(b);
}

EXPORT void CAdvancedBinarize_SetThreshold(binarize *b, unsigned char v, idrs_exception *ex)
{
    IDRS_CHECK(b == NULL, ex, );
    b->threshold = v;
}

EXPORT void CAdvancedBinarize_SetSmoothingLevel(binarize *b, unsigned char v, idrs_exception *ex)
{
    IDRS_CHECK(b == NULL, ex, );
    b->smoothing = v;
}

EXPORT void CAdvancedBinarize_SetContrast(binarize *b, unsigned char v, idrs_exception *ex)
{
    IDRS_CHECK(b == NULL, ex, );
    b->contrast = v;
}

EXPORT void CAdvancedBinarize_SetBrightness(binarize *b, unsigned char v, idrs_exception *ex)
{
    IDRS_CHECK(b == NULL, ex, );
    b->brightness = v;
}

EXPORT void CAdvancedBinarize_SetParameters(binarize *b, unsigned char threshold, unsigned char smoothing,
                                            unsigned char contrast, unsigned char brightness, idrs_exception *ex)
{
    IDRS_CHECK(b == NULL, ex, );
    b->threshold = threshold;
    b->smoothing = smoothing;
    b->contrast = contrast;
    b->brightness = brightness;
}

EXPORT void CAdvancedBinarize_GetParameters(binarize *b, unsigned char *threshold, unsigned char *smoothing,
                                            unsigned char *contrast, unsigned char *brightness, idrs_exception *ex)
{
    IDRS_CHECK(b == NULL || !threshold || !smoothing || !contrast || !brightness, ex, );
    *threshold = b->threshold;
    *smoothing = b->smoothing;
    *contrast = b->contrast;
    *brightness = b->brightness;
}

EXPORT int CAdvancedBinarize_GetUndithering(binarize *b, idrs_exception *ex)
{
    IDRS_CHECK(b == NULL, ex, 0);
    return b->undithering;
}

EXPORT void CAdvancedBinarize_SetUndithering(binarize *b, int v, idrs_exception *ex)
{
    IDRS_CHECK(b == NULL, ex, );
    b->undithering = v;
}

EXPORT void CAdvancedBinarize_AdaptiveBinarization(binarize *b, idrs_image *target, idrs_image *source, idrs_exception *ex)
{
    IDRS_CHECK(b == NULL, ex, );
    binarize_image(target, source, 1, 0, NULL, 0, ex);
}

EXPORT void CAdvancedBinarize_AdaptiveBinarization2(binarize *b, idrs_image *target, idrs_image *source,
                                                    binarize_callback *cb, idrs_exception *ex)
{
    IDRS_CHECK(b == NULL, ex, );
    binarize_image(target, source, 1, 0, cb, 1, ex);
}

EXPORT void CAdvancedBinarize_ThresholdBinarization(binarize *b, idrs_image *target, idrs_image *source, idrs_exception *ex)
{
    IDRS_CHECK(b == NULL, ex, );
    binarize_image(target, source, 0, b->threshold, NULL, 0, ex);
}

EXPORT void CAdvancedBinarize_ThresholdBinarization2(binarize *b, idrs_image *target, idrs_image *source,
                                                     binarize_callback *cb, idrs_exception *ex)
{
    IDRS_CHECK(b == NULL, ex, );
    binarize_image(target, source, 0, b->threshold, cb, 1, ex);
}

/* The static forms: smoothing, contrast and brightness have no part in this plain binarization. */
EXPORT void CAdvancedBinarize_AdaptiveBinarization3(void *idrs, idrs_image *target, idrs_image *source,
                                                    binarize_callback *cb, unsigned char smoothing,
                                                    unsigned char contrast, unsigned char brightness, idrs_exception *ex)
{
    (void)smoothing, (void)contrast, (void)brightness;
    IDRS_CHECK(idrs == NULL, ex, );
    binarize_image(target, source, 1, 0, cb, 1, ex);
}

EXPORT void CAdvancedBinarize_ThresholdBinarization3(void *idrs, idrs_image *target, idrs_image *source,
                                                     binarize_callback *cb, unsigned char threshold, unsigned char smoothing,
                                                     unsigned char contrast, unsigned char brightness, idrs_exception *ex)
{
    (void)smoothing, (void)contrast, (void)brightness;
    IDRS_CHECK(idrs == NULL, ex, );
    binarize_image(target, source, 0, threshold, cb, 1, ex);
}

/* ---- despeckle ---- */

/* Each connected group of black pixels (8 neighbours) turns white when the callback removes it,
 * or, without a callback, when it is no larger than max_size in width and in height. */
static void despeckle_image(idrs_image *img, unsigned int max_size, despeckle_callback *cb, int with_callback,
                            idrs_exception *ex)
{
    IDRS_CHECK(img == NULL || img->pixels == NULL || (with_callback && cb == NULL), ex, );
    unsigned int w = img->width;
    size_t n = (size_t)w * img->height, i, k, count;
    unsigned char *seen = calloc(n + 1, 1);
    size_t *blob = malloc((n + 1) * sizeof(size_t)); /* the group's pixels */
    for (i = 0; i < n; i++)
    {
        if (seen[i] || !image_is_black(img, i % w, i / w))
            continue;
        unsigned int box[4];
        count = image_blob(img, seen, i, blob, box);
        unsigned int height = box[3] - box[1] + 1, width = box[2] - box[0] + 1;
        int remove = with_callback ? CAdvancedDespeckleCallback_RemoveBlobTest(cb, height, width, count, ex)
                                   : (width <= max_size && height <= max_size);
        for (k = 0; remove && k < count; k++)
            image_set_white(img, blob[k] % w, blob[k] / w);
    }
    free(blob);
    free(seen);
}

EXPORT void *CAdvancedDespeckle_Create(void *idrs, idrs_exception *ex)
{
    IDRS_CHECK(idrs == NULL, ex, NULL);
    return calloc(1, sizeof(despeckle));
}

EXPORT void CAdvancedDespeckle_Destroy(despeckle *d, idrs_exception *ex)
{
    IDRS_CHECK(d == NULL, ex, );
    free(d);
}

EXPORT void CAdvancedDespeckle_SetRemoveWhitePixels(despeckle *d, int v, idrs_exception *ex)
{
    IDRS_CHECK(d == NULL, ex, );
    d->remove_white_pixels = v;
}

/* uiDilate has no part in this plain despeckle. */
EXPORT void CAdvancedDespeckle_Despeckle(despeckle *d, idrs_image *img, unsigned int max_size, unsigned int dilate,
                                         idrs_exception *ex)
{
    (void)dilate;
    IDRS_CHECK(d == NULL, ex, );
    despeckle_image(img, max_size, NULL, 0, ex);
}

EXPORT void CAdvancedDespeckle_Despeckle3(despeckle *d, idrs_page *page, unsigned int max_size, unsigned int dilate,
                                          idrs_exception *ex)
{
    (void)dilate;
    IDRS_CHECK(d == NULL || page == NULL, ex, );
    despeckle_image(page->image, max_size, NULL, 0, ex);
}

EXPORT void CAdvancedDespeckle_Despeckle5(despeckle *d, idrs_image *img, despeckle_callback *cb, unsigned int dilate,
                                          idrs_exception *ex)
{
    (void)dilate;
    IDRS_CHECK(d == NULL, ex, );
    despeckle_image(img, 0, cb, 1, ex);
}

EXPORT void CAdvancedDespeckle_Despeckle7(despeckle *d, idrs_page *page, despeckle_callback *cb, unsigned int dilate,
                                          idrs_exception *ex)
{
    (void)dilate;
    IDRS_CHECK(d == NULL || page == NULL, ex, );
    despeckle_image(page->image, 0, cb, 1, ex);
}

/* ---- blank page detection ---- */

/* Blank: no black pixel (greyscale and colour: no pixel below half brightness). */
static int image_is_blank(const idrs_image *img)
{
    return image_black_pixels(img) == 0;
}

EXPORT void *CBlankPageDetection_Create(void *idrs, idrs_exception *ex)
{
    IDRS_CHECK(idrs == NULL, ex, NULL);
    return calloc(1, sizeof(blank_page_detection));
}

EXPORT void CBlankPageDetection_Destroy(blank_page_detection *bpd, idrs_exception *ex)
{
    IDRS_CHECK(bpd == NULL, ex, );
    free(bpd);
}

EXPORT void CBlankPageDetection_SetDetectionMode(blank_page_detection *bpd, int mode, idrs_exception *ex)
{
    IDRS_CHECK(bpd == NULL, ex, );
    bpd->mode = mode;
}

EXPORT int CBlankPageDetection_GetDetectionMode(blank_page_detection *bpd, idrs_exception *ex)
{
    IDRS_CHECK(bpd == NULL, ex, 0);
    return bpd->mode;
}

EXPORT void CBlankPageDetection_SetDetectionSensitivity(blank_page_detection *bpd, int sensitivity, idrs_exception *ex)
{
    IDRS_CHECK(bpd == NULL, ex, );
    bpd->sensitivity = sensitivity;
}

EXPORT int CBlankPageDetection_GetDetectionSensitivity(blank_page_detection *bpd, idrs_exception *ex)
{
    IDRS_CHECK(bpd == NULL, ex, 0);
    return bpd->sensitivity;
}

EXPORT int CBlankPageDetection_IsBlank(blank_page_detection *bpd, idrs_image *img, idrs_exception *ex)
{
    IDRS_CHECK(bpd == NULL || img == NULL || img->pixels == NULL, ex, 0);
    return image_is_blank(img);
}

EXPORT int CBlankPageDetection_IsBlank2(blank_page_detection *bpd, idrs_page *page, idrs_exception *ex)
{
    IDRS_CHECK(bpd == NULL || page == NULL || page->image->pixels == NULL, ex, 0);
    return image_is_blank(page->image);
}
