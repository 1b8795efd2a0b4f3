namespace IDRSNET
{
    /// <summary>
    /// How a blank page detection looks at the page.
    /// </summary>
    public enum BlankPageDetectionMode
    {
        BlankPageDetectionModeFast = 0,
        BlankPageDetectionModeAccurate = 1
    }
}
