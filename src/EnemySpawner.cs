/*
 * Spawns enemies from the pool around the player while WaveManager allows it. Each frame it spawns
 * at most one enemy, picking a prefab from the first MaxIndexOfSpawnableEnemies + 1 entries of
 * EnemiesToSpawn and lowering the wave's remaining spawn count. The spawn point is a random
 * direction scaled by a random distance between MinSpawnDist and MaxSpawnDist, offset from the
 * player on the z = 0 plane.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemySpawner : MonoBehaviour
{
    [SerializeField] private List<GameObject> EnemiesToSpawn = new List<GameObject>();
    
    [SerializeField] private float MinSpawnDist;
    [SerializeField] private float MaxSpawnDist;
    [SerializeField] private float SpawnInterval;
    /// <summary>
    /// Spawning pauses while WaveManager's EnemiesLeft is at or above this value.
    /// </summary>
    [SerializeField] private int MaxAllowableEnemiesOnScreen;




    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if ((WaveManager.Instance.CurrentSpawnableEnemyCount > 0) && WaveManager.Instance.EnemiesLeft < MaxAllowableEnemiesOnScreen)
        {
            int randVal = UnityEngine.Random.Range(0, WaveManager.Instance.MaxIndexOfSpawnableEnemies + 1); //unity random rand inclusive min, exclusive max

            // EnemiesToSpawn needs more than MaxIndexOfSpawnableEnemies entries, or the index runs
            // past the end of the list.
            SpawnEnemy(EnemiesToSpawn[randVal]);
            WaveManager.Instance.CurrentSpawnableEnemyCount--;
        }
    }

    void SpawnEnemy(GameObject prefab)
    {
        Vector3 playerPos = LevelManager.Instance.GetPlayer().transform.position;

        Vector3 spawnPos;
        Vector3 randDir = RandomDirection();
        randDir *= UnityEngine.Random.Range(MinSpawnDist, MaxSpawnDist);

        spawnPos = new Vector3(playerPos.x + randDir.x, playerPos.y + randDir.y, 0);

        PoolManager.Get(prefab).GetComponent<Enemy>().Init(spawnPos);
    }

    Vector3 RandomDirection()
    {
        float randX = UnityEngine.Random.Range(-1f, 1f);
        // Sin(Acos(x)) is the positive y of a unit vector with that x, and the random sign picks
        // the upper or lower half. Example: x = 0.6 gives y = 0.8, and sign -1 yields (0.6, -0.8),
        // a vector of length 1.
        float randY = Mathf.Sin(Mathf.Acos(randX));
        int randSign = UnityEngine.Random.Range(0, 2) * 2 - 1;

        return new Vector3(randX, randY * randSign, 0);
    }
}
