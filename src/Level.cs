/// <summary>
/// One game level, as LevelManager lays them out.
/// </summary>
public class Level {

	public int Index;
	public string Name;
	public bool Lock;
	public int Star;
	public float BestTime;
}
