namespace IDRSNET
{
    /// <summary>
    /// Wrapper glue class for image properties.
    /// </summary>
    internal class WGImageProperties : WrapperGlue
    {
    }
}
