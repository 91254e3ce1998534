/*
 * Registers itself as the static instance and creates maps 0 and 1, both unlocked. Map 0 is
 * selected as current.
 */
using System.Collections.Generic;

public class MapManager {
	public static MapManager Instance;

	public List<Map> mapList = new List<Map> ();
	public Map currentMap;

	public MapManager()
	{
		Instance = this;
		Map m0 = new Map (0);
		m0.Locked = false;
		mapList.Add (m0);
	
		m0 = new Map (1);
		m0.Locked = false;
		mapList.Add (m0);

		currentMap = mapList [0];
	}
}
