/// <summary>
/// Two input sources: Keyboard as the default 0 and Mobile as 1.
/// </summary>
public enum InputType {

    Keyboard,
    Mobile
}
