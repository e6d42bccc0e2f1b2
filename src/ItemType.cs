/// <summary>
/// Three item kinds, Ring, Mirror and Spoiler, numbered 0 to 2.
/// </summary>
public enum ItemType {

    Ring,
    Mirror,
    Spoiler
}
