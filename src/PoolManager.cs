using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps one pool of copies per prefab. An inactive copy is handed back active again; when every
/// copy is in use, a new one is made and joins the pool.
/// </summary>
public static class PoolManager
{
    private static Dictionary<GameObject, List<GameObject>> Pools = new Dictionary<GameObject, List<GameObject>>();

    public static GameObject Get(GameObject prefab)
    {
        if (!Pools.TryGetValue(prefab, out List<GameObject> pool))
        {
            pool = new List<GameObject>();
            Pools.Add(prefab, pool);
        }

        foreach (GameObject pooled in pool)
        {
            if (!pooled.activeSelf)
            {
                pooled.SetActive(true);
                return pooled;
            }
        }

        GameObject created = Object.Instantiate(prefab);
        pool.Add(created);
        return created;
    }

    /// <summary>
    /// The level's objects go with its scene, so every pool is forgotten.
    /// </summary>
    public static void EmptyPoolsOnLevelChange()
    {
        Pools.Clear();
    }
}
