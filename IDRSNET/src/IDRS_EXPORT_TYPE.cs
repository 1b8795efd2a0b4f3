namespace IDRSNET
{
    /// <summary>
    /// The format that a CExport writes a page or a page content in.
    /// </summary>
    public enum IDRS_EXPORT_TYPE
    {
        IDRS_EXPORT_TYPE_TEXT = 0,
        IDRS_EXPORT_TYPE_XML = 1,
        IDRS_EXPORT_TYPE_JSON = 2
    }
}
