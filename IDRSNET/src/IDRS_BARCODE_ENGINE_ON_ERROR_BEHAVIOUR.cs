namespace IDRSNET
{
    /// <summary>
    /// What barcode reading does when an engine fails: stop, or go on with the next engine.
    /// </summary>
    public enum IDRS_BARCODE_ENGINE_ON_ERROR_BEHAVIOUR
    {
        IDRS_BARCODE_ENGINE_ON_ERROR_STOP = 0,
        IDRS_BARCODE_ENGINE_ON_ERROR_CONTINUE = 1
    }
}
