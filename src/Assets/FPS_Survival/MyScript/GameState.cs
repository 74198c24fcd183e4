/// <summary>
/// Whether play runs or is paused; SetPause true is expected to give Pause.
/// </summary>
public enum GameState
{
    Play,
    Pause
}
