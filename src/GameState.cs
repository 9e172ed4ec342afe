/// <summary>
/// What the run is doing: nothing yet, playing, or just lost and waiting for the game-over screen.
/// </summary>
public enum GameState
{
    NONE,
    INIT,
    LOSE
}
