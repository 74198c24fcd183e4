/// <summary>
/// Declares no named values, so only a cast or default yields one.
/// </summary>
public enum GameMode
{
}
