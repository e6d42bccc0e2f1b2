/// <summary>
/// Two values, Vertical and Chanage, numbered 0 and 1 by position.
/// </summary>
public enum AIType {

    Vertical,
    Chanage,
    
}
