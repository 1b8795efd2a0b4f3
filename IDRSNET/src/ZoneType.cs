namespace IDRSNET
{
    /// <summary>
    /// What a zone of a recognised page holds.
    /// </summary>
    public enum ZoneType
    {
        TEXT = 0,
        GRAPHIC = 1,
        TABLE = 2,
        BARCODE = 3
    }
}
