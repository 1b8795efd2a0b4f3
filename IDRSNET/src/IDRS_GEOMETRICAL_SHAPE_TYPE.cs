namespace IDRSNET
{
    /// <summary>
    /// The kind of a geometrical shape found on a page.
    /// </summary>
    public enum IDRS_GEOMETRICAL_SHAPE_TYPE
    {
        IDRS_GEOMETRICAL_SHAPE_LINE = 0,
        IDRS_GEOMETRICAL_SHAPE_RECTANGLE = 1,
        IDRS_GEOMETRICAL_SHAPE_ELLIPSE = 2
    }
}
