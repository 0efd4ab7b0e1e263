/*
 * Creates one stink cloud object rather than spawning one per attack. Init instantiates
 * Attack_Prefab once, outside the pool, and places it at the player with the current damage, scale
 * and fire rate. Each upgrade sets that level's modifiers on Path, and ApplyUpgrades then pushes
 * the new damage, scale and fire rate to the cloud through UpdateStats.
 */
using UnityEngine;

public class ATT_FoxStink : Base_Attack
{
    GameObject StinkCloud;
    FoxStink attackObject;

    Vector2 SpawnPos = Vector2.zero;

    public override void Init()
    {
        base.Init();
        StinkCloud = Instantiate(Attack_Prefab);
        attackObject = StinkCloud.GetComponent<FoxStink>();
        attackObject.Init(Current_Damage, Current_Scale, LevelManager.Instance.GetPlayer().transform.position, Current_FireRate);
    }

    protected override void AttackEffect()
    {
        base.AttackEffect();        
    }

    public override void Upgrade()
    {
        switch (Current_Level)
        {
            case 1:
                Path.SetModifiers(0f, new Vector2(0.3f,0.3f), 0f);
                ApplyUpgrades();
                break;

            case 2:
                Path.SetModifiers(0.25f, Vector2.zero, 0.1f);
                ApplyUpgrades();
                break;

            case 3:
                Path.SetModifiers(0.1f, new Vector2(0.3f, 0.3f), 0f);
                ApplyUpgrades();
                break;

            case 4:
                Path.SetModifiers(0.2f, Vector2.zero, 0.25f);
                ApplyUpgrades();
                break;

            case 5:
                Path.SetModifiers(0.5f, new Vector2(0.5f, 0.5f), 0.25f);
                ApplyUpgrades();
                break;
        }
        base.Upgrade();
    }

    protected override void ApplyUpgrades()
    {
        base.ApplyUpgrades();
        
        // attackObject stays null until Init has created the cloud. Upgrades applied before that
        // only change this component's values, and the cloud receives them when Init passes the
        // current stats.
        if(attackObject)
        {
            attackObject.UpdateStats(Current_Damage, Current_Scale, Current_FireRate);
        }
    }
}
