/// <summary>
/// Nine events numbered 0 to 8, Throttle first and ChangeCamera last.
/// </summary>
public enum GameViewEvent {

    Throttle,
    Full,
    Brake,
    Pause,
    Retry,
    Left,
    Right,
    Horn,
    ChangeCamera
}
