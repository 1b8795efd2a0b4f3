/*
 * Numbers the recognition languages that the engine takes, one fixed value each, from English at
 * zero.
 */
namespace IDRSNET
{
    /// <summary>
    /// Recognition languages.
    /// </summary>
    public enum IDRS_LANGUAGE
    {
        ENGLISH = 0,
        FRENCH = 1,
        GERMAN = 2,
        ITALIAN = 3,
        SPANISH = 4,
        DUTCH = 5,
        PORTUGUESE = 6,
        HEBREW = 7,
        ARABIC = 8,
        JAPANESE = 9
    }
}
