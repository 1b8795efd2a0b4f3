namespace IDRSNET
{
    /// <summary>
    /// The direction in which the text of a zone or a text element reads.
    /// </summary>
    public enum TextDirection
    {
        LEFT_TO_RIGHT = 0,
        RIGHT_TO_LEFT = 1,
        TOP_TO_BOTTOM = 2
    }
}
