/// <summary>
/// Six states, with NONE first as the default value 0.
/// </summary>
public enum GameStateWLT {
    NONE,
    MENU,
    EXIT,
    PAUSE,
    GAMEPLAY,
    GAMEOVER,

}
