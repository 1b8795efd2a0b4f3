namespace IDRSNET
{
    /// <summary>
    /// The kind of licence that a software key is for.
    /// </summary>
    public enum IDRS_LICENSE_TYPE
    {
        FULL_LICENSE = 0
    }
}
