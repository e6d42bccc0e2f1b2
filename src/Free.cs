/// <summary>
/// Five choices; No is third, so its implicit value is 2.
/// </summary>
public enum Free {

    FreeCoins,
    FreeLife,
    No,
    FreeCar,
    FreeMap
}
