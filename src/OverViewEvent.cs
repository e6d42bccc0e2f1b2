/// <summary>
/// Nine events numbered 0 to 8, from Restart through Share.
/// </summary>
public enum OverViewEvent
{
    Restart,
    Achievement,
    Menu,
    Free,
    Cancel,
    Rank,
    TG,
    Rate,
    Share
}
