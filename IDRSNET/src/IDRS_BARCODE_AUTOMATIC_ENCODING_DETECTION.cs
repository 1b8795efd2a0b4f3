namespace IDRSNET
{
    /// <summary>
    /// A character encoding that barcode reading can detect in the read contents and convert to
    /// UTF-8.
    /// </summary>
    public enum IDRS_BARCODE_AUTOMATIC_ENCODING_DETECTION
    {
        IDRS_BARCODE_ENCODING_DETECTION_LATIN1 = 0,
        IDRS_BARCODE_ENCODING_DETECTION_SHIFT_JIS = 1
    }
}
