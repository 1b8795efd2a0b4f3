namespace IDRSNET
{
    /// <summary>
    /// Where a seek in a stream or a page set counts its offset from.
    /// </summary>
    public enum IDRS_SEEK_POSITION
    {
        IDRS_SEEK_POSITION_BEGIN = 0,
        IDRS_SEEK_POSITION_CURRENT = 1,
        IDRS_SEEK_POSITION_END = 2
    }
}
