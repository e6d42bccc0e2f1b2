/// <summary>
/// Five int values from Left at 0 to Forward at 4.
/// </summary>
public enum CameraType : int
{
    Left,
    Right,
    Center,
    Back,
    Forward
}
