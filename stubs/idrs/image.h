/*
 * Stand-in for the native engine, which can't be had here (see idrs.h): the native image and page,
 * shared by every stand-in file that reads or writes pixels.
 *
 * Pixels (idrs.h): black-and-white images hold 1 bit a pixel, rows padded to whole bytes,
 * 1 = black (most significant bit first); greyscale 1 byte a pixel (0 = black); colour 3 bytes a
 * pixel (red, green, blue). Rows follow each other from the top, with no other padding.
 */
#ifndef IDRS_IMAGE_H
#define IDRS_IMAGE_H

#include "idrs.h"

/* CImageProperties.ColorMode */
#define COLOR_MODE_BW 0
#define COLOR_MODE_GREYSCALE 1
#define COLOR_MODE_COLOR 2

typedef struct
{
    int color_mode;
    unsigned int width;
    unsigned int height;
    unsigned int resolution;
    unsigned char *pixels; /* NULL while the image is empty */
} idrs_image;

/* A page works on its image (the page does not own it). */
typedef struct
{
    idrs_image *image;
} idrs_page;

/* Bytes of one row of pixels in the colour mode (0 for an unknown mode). */
static inline unsigned int image_row_bytes(int color_mode, unsigned int width)
{
    switch (color_mode)
    {
    case COLOR_MODE_BW: return (width + 7) / 8;
    case COLOR_MODE_GREYSCALE: return width;
    case COLOR_MODE_COLOR: return width * 3;
    default: return 0;
    }
}

/* The pixel's colour as red, green, blue (black and white: 0 or 255). */
static inline void image_pixel_rgb(const idrs_image *img, unsigned int x, unsigned int y, unsigned char rgb[3])
{
    const unsigned char *row = img->pixels + (size_t)y * image_row_bytes(img->color_mode, img->width);
    if (img->color_mode == COLOR_MODE_BW)
        rgb[0] = rgb[1] = rgb[2] = (row[x / 8] & (0x80 >> (x % 8))) ? 0 : 255;
    else if (img->color_mode == COLOR_MODE_GREYSCALE)
        rgb[0] = rgb[1] = rgb[2] = row[x];
    else
        memcpy(rgb, row + 3 * x, 3);
}

/* The pixel's brightness, 0 (black) to 255 (white): the mean of red, green and blue. */
static inline unsigned int image_brightness(const idrs_image *img, unsigned int x, unsigned int y)
{
    unsigned char rgb[3];
    image_pixel_rgb(img, x, y, rgb);
    return (rgb[0] + rgb[1] + rgb[2]) / 3;
}

/* Whether the pixel is ink: black in black and white, below half brightness otherwise. */
static inline int image_is_black(const idrs_image *img, unsigned int x, unsigned int y)
{
    return image_brightness(img, x, y) < 128;
}

/* Gives the image its colour mode, size and resolution, with a copy of the pixels (as many bytes
 * as the rows take). Returns 0 when the colour mode is unknown. */
int image_set(idrs_image *img, int color_mode, unsigned int width, unsigned int height, unsigned int resolution,
              const unsigned char *pixels);

/* Turns the pixel white. */
void image_set_white(idrs_image *img, unsigned int x, unsigned int y);

/* The connected group (8 neighbours) of the black pixel at index start (y * width + x), which seen
 * (a byte a pixel) doesn't mark yet: marks the group's pixels in seen, writes their indexes to blob
 * (room for every pixel of the image) and returns their count; box gets the group's leftmost,
 * topmost, rightmost and bottommost pixel. */
size_t image_blob(const idrs_image *img, unsigned char *seen, size_t start, size_t *blob, unsigned int box[4]);

/* The count of black pixels (image_is_black) of the image; 0 while it is empty. */
unsigned long long image_black_pixels(const idrs_image *img);

#endif
