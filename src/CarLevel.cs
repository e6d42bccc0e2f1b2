/// <summary>
/// Three levels A, B and S, numbered 0 to 2 in order.
/// </summary>
public enum CarLevel {

    A,
    B,
    S
}
