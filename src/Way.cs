/// <summary>
/// Four values, One to Foure, numbered 0 to 3 by position.
/// </summary>
public enum Way {
    One,
    Two,
    Three,
    Foure
}
