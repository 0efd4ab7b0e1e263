/*
 * Shared timing and stat logic for player attacks. Init copies base stats into current ones,
 * subscribes ApplyUpgrades to DataManager's attack, haste and size change events, resets the
 * UpgradePath and calls Upgrade once, so the level starts at 1. UpdateAttacks is called each frame
 * by the slot list; it accumulates time and calls AttackEffect once the fire-rate interval is
 * reached, and overrides call the base to reset that timer. ApplyUpgrades rebuilds current stats
 * from base stats, path modifiers and global DataManager values.
 */
using Interfaces;
using UnityEngine;

public class Base_Attack : MonoBehaviour, IEquipment
{
    [SerializeField]
    EnumNames.Equipment_Type equipmentType;

    [SerializeField]
    Sprite EquipmentImage;

    [SerializeField]
    [TextArea]
    string[] Discription = new string[6];
    [SerializeField]
    protected GameObject Attack_Prefab;
    [SerializeField]
    protected float Base_Damage;
    [SerializeField]
    protected float Current_Damage;
    [SerializeField]
    protected float Base_FireRate;
    [SerializeField]
    protected float Current_FireRate;
    [SerializeField]
    protected Vector2 Base_Scale;
    [SerializeField]
    protected Vector2 Current_Scale;
    [SerializeField]
    protected const int Max_Level = 6;
    [SerializeField]
    protected int Current_Level;
    [SerializeField]
    protected float Base_AttackDuraration;
    [SerializeField]
    protected float Current_AttackDuraration;

    [SerializeField] 
    public float Current_Time_To_Next_Attack;

    [SerializeField]
    protected bool isAttackActive;

    protected UpgradePath Path = new UpgradePath();

    public bool canUpgrade = true;

    public virtual void Init()
    {
        Current_Time_To_Next_Attack = 0f;
        Current_Damage = Base_Damage;
        Current_FireRate = Base_FireRate;
        Current_AttackDuraration = Base_AttackDuraration;
        Base_Scale = transform.localScale;
        Current_Scale = Base_Scale;
        DataManager.Instance.attackChange += ApplyUpgrades;
        DataManager.Instance.hasteChange += ApplyUpgrades;
        DataManager.Instance.sizeChange += ApplyUpgrades;
        Path.Init();
        Upgrade();
    }
    private void OnDestroy()
    {
        Current_Time_To_Next_Attack = 0f;
        Current_Damage = Base_Damage;
        Current_FireRate = Base_FireRate;
        Current_AttackDuraration = Base_AttackDuraration;
        Base_Scale = transform.localScale;
        Current_Scale = Base_Scale;
        Current_Level = 0;
        DataManager.Instance.attackChange -= ApplyUpgrades;
        DataManager.Instance.hasteChange -= ApplyUpgrades;
        DataManager.Instance.sizeChange -= ApplyUpgrades;
    }

    public void UpdateAttacks()
    {
        // The fire rate is raised to at least 0.5 seconds before every timer check, so haste
        // cannot make the interval shorter than that.
        if (Current_FireRate < 0.5f)
            Current_FireRate = 0.5f;
        Current_Time_To_Next_Attack += Time.deltaTime;
        if (Current_Time_To_Next_Attack < Current_FireRate)
            return;
        AttackEffect();
    }

    protected virtual void AttackEffect()
    {
        Current_Time_To_Next_Attack = 0f;
    }

    public Sprite GetImage()
    {
        return EquipmentImage;
    }

    public EnumNames.Equipment_Type GetEquipmentType()
    {
        return equipmentType;
    }

    public string GetDiscription()
    {
        return Discription[Current_Level];
    }

    public virtual void Upgrade()
    {
        Current_Level++;
        // Init's call takes the level from 0 to 1; once the level reaches 6, canUpgrade becomes
        // false and nothing here sets it back.
        if (Current_Level >= Max_Level)
            canUpgrade = false;
    }

    protected virtual void ApplyUpgrades()
    {
        // Each bonus is a fraction of the base value added on top: Base_Damage 10, path 0.25 and
        // Attack 0.1 give 10 + 2.5 + 1 = 13.5. Fire rate subtracts both reductions, so base 1 with
        // cooldown 0.1 and haste 0.2 gives 0.7.
        Current_Damage = Base_Damage + (Path.DamageModifier * Base_Damage) + (Base_Damage * DataManager.Instance.Attack);
        Current_FireRate = Base_FireRate - ((Path.CoolDownModifier * Base_FireRate) + (Base_FireRate * DataManager.Instance.Haste));
        Current_Scale = Base_Scale + (Path.SizeModifier * Base_Scale) + (Base_Scale * DataManager.Instance.Size);
    }

    /// <summary>
    /// Raises the level without the max-level check or any subclass modifiers that Upgrade applies.
    /// </summary>
    public void IncreaseLevel()
    {
        Current_Level++;
    }

    public bool CanUpgrade()
    {
        return canUpgrade;
    }

}
