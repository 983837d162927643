/// <summary>
/// A debug screen whose ResetScreen does nothing.
/// </summary>
public class Screen_Debug : AbstractScreen
{
    public override void ResetScreen()
    {
    }
}
