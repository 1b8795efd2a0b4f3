/*
 * Stand-in for the native engine, which can't be had here (see idrs.h, image.h): the engine
 * handle, images and pages.
 */
#include "image.h"

typedef struct
{
    int unused;
} idrs_engine;

EXPORT void *CIDRS_Create(idrs_exception *ex)
{
    (void)ex;
    return calloc(1, sizeof(idrs_engine));
}

EXPORT void CIDRS_Destroy(idrs_engine *idrs, idrs_exception *ex)
{
    IDRS_CHECK(idrs == NULL, ex, );
    free(idrs);
}

int image_set(idrs_image *img, int color_mode, unsigned int width, unsigned int height, unsigned int resolution,
              const unsigned char *pixels)
{
    size_t size = (size_t)image_row_bytes(color_mode, width) * height;
    if (color_mode < COLOR_MODE_BW || color_mode > COLOR_MODE_COLOR)
        return 0;
    free(img->pixels);
    img->pixels = malloc(size ? size : 1);
    memcpy(img->pixels, pixels, size);
    img->color_mode = color_mode;
    img->width = width;
    img->height = height;
    img->resolution = resolution;
    return 1;
}

void image_set_white(idrs_image *img, unsigned int x, unsigned int y)
{
    unsigned char *row = img->pixels + (size_t)y * image_row_bytes(img->color_mode, img->width);
    if (img->color_mode == COLOR_MODE_BW)
        row[x / 8] &= ~(0x80 >> (x % 8));
    else if (img->color_mode == COLOR_MODE_GREYSCALE)
        row[x] = 255;
    else
        memset(row + 3 * x, 255, 3);
}

size_t image_blob(const idrs_image *img, unsigned char *seen, size_t start, size_t *blob, unsigned int box[4])
{
    unsigned int w = img->width;
    size_t k, count;
    box[0] = box[2] = start % w, box[1] = box[3] = start / w;
    seen[start] = 1;
    blob[0] = start;
    for (k = 0, count = 1; k < count; k++)
    {
        unsigned int x = blob[k] % w, y = blob[k] / w;
        box[0] = x < box[0] ? x : box[0], box[2] = x > box[2] ? x : box[2];
        box[1] = y < box[1] ? y : box[1], box[3] = y > box[3] ? y : box[3];
        for (int dy = -1; dy <= 1; dy++)
            for (int dx = -1; dx <= 1; dx++)
            {
                long long nx = (long long)x + dx, ny = (long long)y + dy;
                if (nx < 0 || ny < 0 || nx >= w || ny >= img->height)
                    continue;
                size_t q = (size_t)ny * w + nx;
                if (!seen[q] && image_is_black(img, nx, ny))
                    seen[q] = 1, blob[count++] = q;
            }
    }
    return count;
}

unsigned long long image_black_pixels(const idrs_image *img)
{
    unsigned long long black = 0;
    for (unsigned int y = 0; img->pixels && y < img->height; y++)
        for (unsigned int x = 0; x < img->width; x++)
            black += image_is_black(img, x, y);
    return black;
}

EXPORT void *CImage_Create(void *idrs, idrs_exception *ex)
{
    IDRS_CHECK(idrs == NULL, ex, NULL);
    return calloc(1, sizeof(idrs_image));
}

EXPORT void CImage_Destroy(idrs_image *img, idrs_exception *ex)
{
    IDRS_CHECK(img == NULL, ex, );
    free(img->pixels);
    free(img);
}

EXPORT void CImage_SetPixels(idrs_image *img, int color_mode, unsigned int width, unsigned int height,
                             unsigned int resolution, const unsigned char *pixels, unsigned int size, idrs_exception *ex)
{
    IDRS_CHECK(img == NULL || pixels == NULL, ex, );
    IDRS_CHECK(size < (unsigned long long)image_row_bytes(color_mode, width) * height, ex, );
    IDRS_CHECK(!image_set(img, color_mode, width, height, resolution, pixels), ex, );
}

EXPORT void *CPage_Create(void *idrs, idrs_image *img, idrs_exception *ex)
{
    IDRS_CHECK(idrs == NULL || img == NULL, ex, NULL);
    idrs_page *page = malloc(sizeof(idrs_page));
    page->image = img;
    return page;
}

EXPORT void CPage_Destroy(idrs_page *page, idrs_exception *ex)
{
    IDRS_CHECK(page == NULL, ex, );
    free(page);
}
