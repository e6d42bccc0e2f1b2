/// <summary>
/// Two values, Negative at 0 and Positive at 1 by position.
/// </summary>
public enum FlareType {

    Negative,
    Positive
}
