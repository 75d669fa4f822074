/// <summary>
/// Skin identifiers whose int values index the skin lists and whose names build PlayerPrefs keys
/// such as "hasDEFAULT".
/// </summary>
public enum SKINS
{
    DEFAULT,
    GERMAN,
    AUSTRALIAN,
    AUSTRIAN,
    PRUSSIAN,
    DDR,
    RUSSIAN1,
    RUSSIAN2,
    SOVIET,
    FINNISH,
    FRENCH,
    BULGARIAN1,
    BULGARIAN2,
    NAZI,
    EGYPT,
    ENGLISH,
    HUNGARIAN,
    ITALIAN,
    JAMAICAN,
    JAPANESE,
    MEXICAN,
    MONGOLIAN,
    SERBIAN,
    SLAV,
    TURKISH,
    AMERICAN
}
