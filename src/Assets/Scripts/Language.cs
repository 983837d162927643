/// <summary>
/// Languages the game supports, identified by two-letter codes.
/// </summary>
public enum Language
{
    en,
    es,
    fr,
    pt
}
