/// <summary>
/// State of the running round.
/// </summary>
public enum GameState
{
    BEGIN,
    WIN,
    LOSE,
    PAUSE
}
