/// <summary>
/// The phases a game passes through, from instructions to win or game over.
/// </summary>
public enum GameStates {
    INSTRUCTIONS,
    PLAYING,
    PAUSED,
    WIN,
    GAME_OVER
}
