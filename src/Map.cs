public class Map {

	/* MapViewPresenter uses (int)type as the index of btnType0..3 */
	public enum Type {
		One,
		Two,
		Timer,
		No
	}

	public int Id;
	public int Price;
	public bool Locked;
	public Type type;

	public Map(int id)
	{
		Id = id;
		Price = GameData.mapPrice [id];
		Locked = Price > 0;
	}
}
