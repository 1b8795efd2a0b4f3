/*
 * Stand-in for the native engine (see idrs.h), which can't be had here: the native stream, whose
 * work is done by the callbacks that the wrapper hands over (WGStreamHelper forwards them to a
 * caller's System.IO.Stream), and a helper to write bytes through it.
 */
#ifndef IDRS_STREAM_H
#define IDRS_STREAM_H

#include "idrs.h"

/* IDRS_SEEK_POSITION */
#define SEEK_POSITION_BEGIN 0
#define SEEK_POSITION_CURRENT 1
#define SEEK_POSITION_END 2

typedef unsigned int (*stream_read_fn)(void *mem, unsigned int to_read);
typedef unsigned int (*stream_write_fn)(const void *mem, unsigned int to_write);
typedef unsigned long long (*stream_seek_fn)(long long offset, int from);
typedef int (*stream_is_open_fn)(void);

typedef struct
{
    stream_read_fn read;
    stream_write_fn write;
    stream_seek_fn seek;
    stream_is_open_fn is_open;
    stream_is_open_fn is_write_open;
    stream_is_open_fn is_read_open;
} idrs_stream;

/* Writes size bytes through the stream, which must be open for writing: 1 when all were written,
 * else 0 with ERR_WRITE_FILE (a NULL stream: ERR_PARAM). */
int stream_write(idrs_stream *s, const void *data, unsigned int size, idrs_exception *ex);

#endif
