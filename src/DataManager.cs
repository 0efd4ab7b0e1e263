/*
 * Keeps one persistent instance that carries player data across scene loads: score and damage
 * totals, stat bonuses, the high-score table and the play state. Each stat change goes through an
 * Update method that writes the field and then invokes the matching delegate, so subscribers such
 * as Character read the new value. High scores are loaded from SaveSystem slot 0, merged with a
 * new entry in descending order and then redrawn through the assigned CreateHighScoreList.
 */
using UnityEngine;

/* This Class sits in a persistent Game Object so the data can be accessed
 * throughout the game. As when scenes are loaded, all non persistent
 * gameobjects are destroyed. Stores the current data of the player, rest
 * of data is stored/retrieved using SaveSystem.
 */
public class DataManager : MonoBehaviour
{
    public static DataManager Instance;
    public MasterSave masterSave;

    public int SaveSlot;
    public int LastLevel;

    public float Score;
    public float FinalScore;
    public float DamageInflicted;
    public float DamageTaken;

    public delegate void onScoreChange();
    public onScoreChange scoreChange;

    public int CurrentHealth;
    public int MaxHealth;
    public int HealAmount;

    public delegate void onHealthChange();
    public onHealthChange healthChange;

    public delegate void onHeal();
    public onHeal heal;

    public float Speed;

    public delegate void onSpeedChange();
    public onSpeedChange speedChange;

    public float Haste;

    public delegate void onHasteChange();
    public onHasteChange hasteChange;

    public float Attack;

    public delegate void onAttackChange();
    public onAttackChange attackChange;

    public Vector2 Size;

    public delegate void onSizeChange();
    public onSizeChange sizeChange;

    private void Awake()
    {
        // The first instance survives scene loads and becomes Instance; any later copy destroys
        // itself and returns before the save slot and master save are set.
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
        SaveSlot = 0;
        masterSave = new MasterSave();
    }

    private void Start()
    {
        Score = 0.0f;
        FinalScore = 0.0f;
        DamageInflicted = 0.0f;
        DamageTaken = 0.0f;
        Attack = 0.0f;
        Size = Vector2.zero;
        Haste = 0.0f;
        MaxHealth = 0;
        CurrentHealth = 0;

        masterSave.LoadAllSaves();
    }

    public MasterSave GetMasterSave()
    {
        return masterSave;
    }

    [SerializeField]

    private CreateHighScoreList ScoreListGenerator;

    public HighScore[] HighScoreList = new HighScore[100];

    public void SetScoreGenerator(CreateHighScoreList createdList)
    {
        ScoreListGenerator = createdList;
    }

    public enum PlayState { Playing, Paused, InMainMenu, Loading};
    public PlayState currentState = PlayState.InMainMenu;

    public void UpdateHealth(int health)
    {
        // MaxHealth accumulates every increase, while CurrentHealth holds this call's amount only
        // during the invoke and is then reset to 0, so handlers add it once; e.g. UpdateHealth(10)
        // twice leaves MaxHealth at 20.
        MaxHealth += health;
        CurrentHealth = health;
        healthChange?.Invoke();
        CurrentHealth = 0;
    }

    public void HealPlayer(int amount)
    {
        HealAmount = amount;
        heal?.Invoke();
    }

    public void UpdateSpeed(float speed)
    {
        Speed = speed;
        speedChange?.Invoke();
    }

    public void UpdateAttack(float attack)
    {
        Attack += attack;
        attackChange?.Invoke();
    }

    public void UpdateHaste(float haste)
    {
        Haste = haste;
        hasteChange?.Invoke();
    }

    public void UpdateSize(Vector2 size)
    {
        Size += size;
        sizeChange?.Invoke();
    }

    public Vector2 startPos = Vector2.zero;

    public void ResetData()
    {
        Score = 0.0f;
        FinalScore = 0.0f;
        DamageInflicted = 0.0f;
        DamageTaken = 0.0f;
        Attack = 0.0f;
        Size = Vector2.zero;
        Haste = 0.0f;
        MaxHealth = 0;
        CurrentHealth = 0;
    }

    public void LoadData(PlayerData data)
    {
        // Copies names and scores pairwise until the first null name; later slots of HighScoreList
        // keep their earlier contents.
        for (int i = 0; i < HighScoreList.Length; i++)
        {
            if (data.Name[i] != null)
            {
                HighScoreList[i] = new HighScore(data.Name[i], data.Score[i]);
            }
            else
            {
                break;
            }
        }
    }

    public void UpdateHighScore(HighScore newScore)
    {
        if (SaveSystem.LoadPlayerData(0) != null)
        {
            LoadData(SaveSystem.LoadPlayerData(0));
        }
        // An empty slot takes the new score; otherwise the first entry with a lower score is
        // replaced and the entries from there shift down one slot until a null is passed along.
        // E.g. 90, 50, 30 plus a new 60 gives 90, 60, 50, 30. An equal score lands below the
        // existing one, and in a full list the last entry falls off.
        for(int i = 0; i < HighScoreList.Length; i++)
        {
            if(HighScoreList[i] == null)
            {
                HighScoreList[i] = newScore;
                break;
            }
            if(HighScoreList[i].Score < newScore.Score)
            {
                HighScore temp = HighScoreList[i];
                HighScoreList[i] = newScore;
                for (int j = i + 1; j < HighScoreList.Length; j++)
                {
                    HighScore holdtemp = HighScoreList[j];
                    HighScoreList[j] = temp;
                    temp = holdtemp;
                    if(temp == null)
                    {
                        break;
                    }
                }
                break;
            }
        }
        ScoreListGenerator.UpdateScoreList();
    }

    public void UpdateHighScore()
    {
        if (SaveSystem.LoadPlayerData(0) != null)
        {
            LoadData(SaveSystem.LoadPlayerData(0));
        }
        ScoreListGenerator.UpdateScoreList();
    }

    public void CalculateScore()
    {
        // The wave number multiplies the score, each point of damage dealt adds one and each point
        // taken costs five; e.g. score 100 at wave 3 with 40 dealt and 10 taken gives 300 + 40 -
        // 50 = 290.
        FinalScore = (Score * WaveManager.Instance.CurrentWave) + (DamageInflicted * 1) - (DamageTaken * 5);
    }
}
