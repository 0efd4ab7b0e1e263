/*
 * Keeps wave and enemy counters in a persistent singleton. StartWave advances the wave, grows the
 * enemy count and unfreezes time. StopWave freezes time and opens the level-up selection, and
 * OnLevelReset returns the counters to their first-wave values.
 */
using UnityEngine;

/*
 * Manages the waves + enemy spawning for each level.
 */
public class WaveManager : MonoBehaviour
{
    public static WaveManager Instance;

    public bool isWaveActive;

    public int MaxIndexOfSpawnableEnemies;

    public int TotalWaveEnemyCount;
    public int CurrentSpawnableEnemyCount;

    public int EnemiesLeft;

    public int CurrentWave = 1;

    public int EnemyDeathCount;

    private void Awake()
    {
        if (Instance == null)
        {
            DontDestroyOnLoad(gameObject);
            Instance = this;
        }
        else
        {
            Destroy(gameObject);
            return;
        }
    }

    void Start()
    {
        TotalWaveEnemyCount = 2;
        EnemyDeathCount = 0;
        CurrentSpawnableEnemyCount = TotalWaveEnemyCount;
        EnemiesLeft = TotalWaveEnemyCount;
    }

    void Update()
    {
    }

    public void StartWave()
    {
        UIManager.Instance.GetEquipmentWindow().SetActive(false);
        CurrentWave++;
        // The count grows by half each wave and is truncated to an int, so 2 becomes 3, then 4,
        // then 6, then 9.
        TotalWaveEnemyCount = (int)(TotalWaveEnemyCount * 1.5f);
        CurrentSpawnableEnemyCount = TotalWaveEnemyCount;
        EnemiesLeft = TotalWaveEnemyCount;
        // Reaching wave 3 raises the spawnable enemy index by one. This happens once per level,
        // because OnLevelReset sets the wave back to 1 and the index back to 0.
        if(CurrentWave == 3)
        {
            MaxIndexOfSpawnableEnemies++;
        }
        // Unfreezes time that StopWave set to 0 while the level-up selection was open.
        Time.timeScale = 1;
    }

    public void StopWave()
    {
        EnemyDeathCount = 0;
        Time.timeScale = 0;
        UIManager.Instance.GetLevelUpSelection().SetActive(true);
        UIManager.Instance.GetLevelUpSelection().GetComponent<UI_LevelUpSelection>().OnPanelOpenCheckForUpgrades();
    }

    private bool IsWaveDone()
    {
        return EnemiesLeft == 0;
    }

    public void OnLevelReset()
    {
        CurrentWave = 1;
        TotalWaveEnemyCount = 2;
        EnemyDeathCount = 0;
        CurrentSpawnableEnemyCount = TotalWaveEnemyCount;
        EnemiesLeft = TotalWaveEnemyCount;
        MaxIndexOfSpawnableEnemies = 0;
    }
}
