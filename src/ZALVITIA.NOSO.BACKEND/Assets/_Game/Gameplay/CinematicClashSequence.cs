/// <summary>
/// A CinematicSequence subtype that adds no members of its own.
/// </summary>
public class CinematicClashSequence : CinematicSequence
{
}
