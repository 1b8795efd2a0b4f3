namespace IDRSNET
{
    /// <summary>
    /// A barcode type. IDRS_BARCODE_EXTRA stands for a type outside this list, which a custom
    /// barcode type number then names.
    /// </summary>
    public enum IDRS_BARCODE_TYPE
    {
        IDRS_BARCODE_CODE_39 = 0,
        IDRS_BARCODE_CODE_128 = 1,
        IDRS_BARCODE_EAN_13 = 2,
        IDRS_BARCODE_QR_CODE = 3,
        IDRS_BARCODE_EXTRA = 4
    }
}
