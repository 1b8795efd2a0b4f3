namespace IDRSNET
{
    /// <summary>
    /// Add-ons that a module's licence enables with keys of their own.
    /// </summary>
    public enum Extension
    {
        HEBREW = 0,
        HANDPRINTED = 1,
        ARABIC_OPTICAL = 2,
        ASIAN_OPTICAL = 3,
        ASIAN2016_HIGH_ACCURACY = 4,
        BARCODE_2D = 5,
        EVO_I = 6,
        MOBILE_CAPTURE = 7,
        DOC_OUTPUT_IHQC = 8,
        PDF_INPUT = 9
    }
}
