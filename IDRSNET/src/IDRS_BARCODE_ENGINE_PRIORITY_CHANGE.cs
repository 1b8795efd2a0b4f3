namespace IDRSNET
{
    /// <summary>
    /// A change of a barcode engine's place in the order of priority: one place up (used sooner),
    /// one place down, to the first place or to the last place.
    /// </summary>
    public enum IDRS_BARCODE_ENGINE_PRIORITY_CHANGE
    {
        IDRS_BARCODE_ENGINE_PRIORITY_UP = 0,
        IDRS_BARCODE_ENGINE_PRIORITY_DOWN = 1,
        IDRS_BARCODE_ENGINE_PRIORITY_FIRST = 2,
        IDRS_BARCODE_ENGINE_PRIORITY_LAST = 3
    }
}
