namespace IDRSNET
{
    /// <summary>
    /// How readily a blank page detection calls a page blank.
    /// </summary>
    public enum BlankPageDetectionSensitivity
    {
        BlankPageDetectionSensitivityLow = 0,
        BlankPageDetectionSensitivityMedium = 1,
        BlankPageDetectionSensitivityHigh = 2
    }
}
