/*
 * Holds a character's stats and keeps them in step with the persistent DataManager. Start
 * initialises the stats, seeds DataManager's health and speed values, and subscribes three
 * handlers to its delegates; OnDestroy removes them again. Each handler reads a value that
 * DataManager set just before invoking it.
 */
using UnityEngine;
using EnumNames;

/*
 *   This class stores all the data that a Character contains.
 *   It is passed around the game to let AI + player access their data easily.
 */
public class Character : MonoBehaviour, Interfaces.ICharacter
{
    [SerializeField]
    private CharacterStats Stats = new CharacterStats();

    // Use this for initialization
    void Start()
    {
        Stats.Init();
        DataManager.Instance.CurrentHealth = Stats.Base_Health;
        DataManager.Instance.Speed = Stats.Current_Speed_Mod;
        DataManager.Instance.healthChange += HealthUpdate;
        DataManager.Instance.speedChange += SpeedUpdate;
        DataManager.Instance.heal += HealPlayer;
    }

    private void OnDestroy()
    {
        DataManager.Instance.healthChange -= HealthUpdate;
        DataManager.Instance.speedChange -= SpeedUpdate;
        DataManager.Instance.heal -= HealPlayer;
    }

    public CharacterStats GetStats()
    {
        return Stats;
    }

    public void SpeedUpdate()
    {
        Stats.Current_Speed = Stats.Base_Speed * Stats.Current_Speed_Mod;
    }

    public void HealthUpdate()
    {
        // Max health is the base plus DataManager's running MaxHealth total. Current health gains
        // the one-off CurrentHealth amount, which UpdateHealth sets just before the invoke and
        // clears to 0 afterwards.
        Stats.Current_Max_Health = Stats.Base_Health + DataManager.Instance.MaxHealth;
        Stats.Current_Health = Stats.Current_Health + DataManager.Instance.CurrentHealth;
    }

    public void HealPlayer()
    {
        Stats.Current_Health += DataManager.Instance.HealAmount;
        // Healing past the maximum is clamped, so health 95 of 100 healed by 20 ends at 100.
        if(Stats.Current_Health > Stats.Current_Max_Health)
        {
            Stats.Current_Health = Stats.Current_Max_Health;
        }
    }
}
