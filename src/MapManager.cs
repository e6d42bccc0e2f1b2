/*
 * Creates two unlocked maps, publishes itself as Instance and selects the first map with type One.
 */
using UnityEngine;
using System.Collections.Generic;

public class MapManager {

	public static MapManager Instance;


	public Map currentMap;


	public List<Map> mapList = new List<Map>();

	public MapManager()
	{
		Instance = this;
		for (int i = 0; i < 2; i++) {
			Map map = new Map (i);
			map.Locked = false;
			mapList.Add (map);
		}

		currentMap = mapList [0];
		currentMap.type = Map.Type.One;
	}
}
