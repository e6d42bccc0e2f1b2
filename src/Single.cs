/// <summary>
/// Generic singleton base: Instance is made on first use.
/// </summary>
public class Single<T> where T : new() {

	private static T instance;

	public static T Instance {
		get {
			if (instance == null) {
				instance = new T ();
			}
			return instance;
		}
	}
}
