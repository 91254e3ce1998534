/// <summary>
/// A map's id, lock flag, type and price, where price is id times 5000.
/// </summary>
public class Map {
	public enum Type { One, Two, Timer, No }

	public int Id;
	public bool Locked = true;
	public int Price;
	public Type type = Type.One;

	public Map(int id)
	{
		Id = id;
		Price = id * 5000;
	}
}
