/// <summary>
/// Each new ResManager overwrites the static Instance with itself.
/// </summary>
public class ResManager {

	public static ResManager Instance;

	public ResManager()
	{
		Instance = this;
	}
}
