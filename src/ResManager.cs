/// <summary>
/// Construction stores the new object in the static Instance, with no other state.
/// </summary>
public class ResManager {
	public static ResManager Instance;

	public ResManager()
	{
		Instance = this;
	}
}
