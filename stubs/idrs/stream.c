/*
 * Stand-in for the native engine, which can't be had here (see idrs.h, stream.h): the native
 * stream, which calls the wrapper's callbacks for its reads, writes, seeks and open checks.
 */
#include "stream.h"

int stream_write(idrs_stream *s, const void *data, unsigned int size, idrs_exception *ex)
{
    IDRS_CHECK(s == NULL, ex, 0);
    if (!s->is_open() || !s->is_write_open() || s->write(data, size) != size)
    {
        IDRS_FAIL(ex, ERR_WRITE_FILE);
        return 0;
    }
    return 1;
}

EXPORT void *CStream_Create(stream_read_fn read, stream_write_fn write, stream_seek_fn seek, stream_is_open_fn is_open,
                            stream_is_open_fn is_write_open, stream_is_open_fn is_read_open, idrs_exception *ex)
{
    IDRS_CHECK(!read || !write || !seek || !is_open || !is_write_open || !is_read_open, ex, NULL);
    idrs_stream *s = malloc(sizeof(idrs_stream));
    *s = (idrs_stream){ read, write, seek, is_open, is_write_open, is_read_open };
    return s;
}

EXPORT void CStream_Destroy(idrs_stream *s, idrs_exception *ex)
{
    IDRS_CHECK(s == NULL, ex, );
    free(s);
}

EXPORT unsigned int CStream_Read(idrs_stream *s, void *mem, unsigned int to_read, idrs_exception *ex)
{
    IDRS_CHECK(s == NULL || mem == NULL, ex, 0);
    if (!s->is_open() || !s->is_read_open())
    {
        IDRS_FAIL(ex, ERR_READ_FILE);
        return 0;
    }
    return s->read(mem, to_read);
}

EXPORT unsigned int CStream_Write(idrs_stream *s, const void *mem, unsigned int to_write, idrs_exception *ex)
{
    IDRS_CHECK(s == NULL || mem == NULL, ex, 0);
    if (!s->is_open() || !s->is_write_open())
    {
        IDRS_FAIL(ex, ERR_WRITE_FILE);
        return 0;
    }
    return s->write(mem, to_write);
}

EXPORT unsigned long long CStream_Seek(idrs_stream *s, long long offset, int from, idrs_exception *ex)
{
    IDRS_CHECK(s == NULL || from < SEEK_POSITION_BEGIN || from > SEEK_POSITION_END, ex, 0);
    return s->seek(offset, from);
}

EXPORT int CStream_IsOpen(idrs_stream *s, idrs_exception *ex)
{
    IDRS_CHECK(s == NULL, ex, 0);
    return s->is_open();
}

EXPORT int CStream_IsWriteOpen(idrs_stream *s, idrs_exception *ex)
{
    IDRS_CHECK(s == NULL, ex, 0);
    return s->is_write_open();
}

EXPORT int CStream_IsReadOpen(idrs_stream *s, idrs_exception *ex)
{
    IDRS_CHECK(s == NULL, ex, 0);
    return s->is_read_open();
}
