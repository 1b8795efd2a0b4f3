namespace IDRSNET
{
    /// <summary>
    /// The engine's modules, each set up with a licence of its own.
    /// </summary>
    public enum Module
    {
        IDRS_MODULE_OCR = 0,
        IDRS_MODULE_BARCODE = 1,
        IDRS_MODULE_PREPRO = 2,
        IDRS_MODULE_DOCUMENT_OUTPUT = 3,
        IDRS_MODULE_IMAGEFORMATS = 4
    }
}
