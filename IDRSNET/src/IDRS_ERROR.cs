namespace IDRSNET
{
    /// <summary>
    /// Errors that the engine reports. The numbers are those of stubs/idrs/idrs.h.
    /// </summary>
    public enum IDRS_ERROR : uint
    {
        IDRS_SUCCESS = 0,
        ERR_PARAM = 1,
        ERR_READ_FILE = 2,
        ERR_WRITE_FILE = 3,
        ERR_OCR_LICENCE = 10,
        ERR_BCODE_LICENCE = 11,
        ERR_PREPRO_LICENCE = 12,
        ERR_DOCUMENT_OUTPUT_LICENCE = 13,
        ERR_IMG_FILE_LICENCE = 14,
        TEMPORARY_LICENSE_EXPIRED = 15,
        ERR_IMG_FILE_NOT_READY = 20,
        ERR_ASIAN_LOCKED = 21,
        ERR_HEBREW_LOCKED = 22,
        ERR_HANDPRINTED_LOCKED = 23,
        ERR_ARABIC_LOCKED = 24
    }
}
