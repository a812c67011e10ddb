// Stand-in for PathologicalGames' PoolManager: named pools that reuse despawned instances of their
// prefabs.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace PathologicalGames
{
	public static class PoolManager
	{
		public static readonly Dictionary<string, SpawnPool> Pools = new Dictionary<string, SpawnPool> ();
	}

	public class SpawnPool
	{
		public readonly Dictionary<string, Transform> prefabs = new Dictionary<string, Transform> ();
		readonly List<(string name, Transform instance)> despawned = new List<(string, Transform)> ();
		readonly Dictionary<Transform, string> spawnedFrom = new Dictionary<Transform, string> ();

		public Transform Spawn (string prefabName, Vector3 pos, Quaternion rot)
		{
			var free = despawned.FirstOrDefault (d => d.name == prefabName && d.instance != null);
			Transform t = free.instance;
			if (t != null) {
				despawned.Remove (free);
				t.gameObject.SetActive (true);
			} else if (prefabs.TryGetValue (prefabName, out Transform prefab)) {
				t = Engine.Clone (prefab.gameObject, null).transform;
				spawnedFrom [t] = prefabName;
				Engine.AwakeTree (t.gameObject);
			} else {
				Debug.Log ($"SpawnPool: no prefab named '{prefabName}'.");
				return null;
			}
			t.position = pos;
			t.rotation = rot;
			return t;
		}

		public void Despawn (Transform instance)
		{
			instance.gameObject.SetActive (false);
			despawned.Add ((spawnedFrom [instance], instance));
		}
	}
}
