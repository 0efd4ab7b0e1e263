using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fires three projectiles per attack from one spawn point: the middle one along the current angle
/// and two more 45 degrees to either side. The base angle then advances by AngleChange.
/// </summary>
public class ATT_WanWan : Base_Attack
{
/// <summary>
/// •The angle change will be added to the angle after each attack.
/// This means that the position of the projectiles will be slightly different after each attack.
/// Set it so that there aren't any gaps.
/// •If you want all the projectiles to be in a certain position, you can edit the code, and change the switch statement to change the angle.
/// </summary>
    [SerializeField]
    private float AngleChange; 
 
    [SerializeField]
    private GameObject Letter_A;

    [SerializeField]
    private GameObject Letter_N;

    private float angle = 0f;
    [SerializeField]
    private float SpawnDistFromPlayer = 1.5f;

    protected override void AttackEffect()
    {
        base.AttackEffect();
        // Exact float match: only a fire rate of exactly 0.5 is halved to 0.25. UpdateAttacks
        // raises any rate below 0.5 back to 0.5 before the timer check, so the 0.25 never takes
        // effect on the timer.
        if (Current_FireRate == 0.5f)
            Current_FireRate = 0.25f;
        SpawnProjectile();
    }

    private void SpawnProjectile()
    {
        Vector2 playerPosition = LevelManager.Instance.GetPlayer().transform.position; //store the current player's position

        //calculate the center position of the circle
        float angle_radians = angle * (Mathf.PI / 180f);
        float offsetX = Mathf.Cos(angle_radians);
        float offsetY = Mathf.Sin(angle_radians);
        Vector2 offsetDir = new Vector2(offsetX, offsetY);


        //calculate the other midpoints
        float offsetXMinus45 = Mathf.Cos((angle - 45f) * Mathf.Deg2Rad);
        float offsetYMinus45 = Mathf.Sin((angle - 45f) * Mathf.Deg2Rad);
        float offsetXPlus45 = Mathf.Cos((angle + 45f) * Mathf.Deg2Rad);
        float offsetYPlus45 = Mathf.Sin((angle + 45f) * Mathf.Deg2Rad);


        Vector2 offsetDirMinus45 = new Vector2(offsetXMinus45, offsetYMinus45);
        Vector2 offsetDirPlus45 = new Vector2(offsetXPlus45, offsetYPlus45);

        Vector2 spawnOffset = offsetDir * SpawnDistFromPlayer;
        Vector2 spawnPoint = playerPosition + spawnOffset;

        // Only exact angles of 0, 90, 180 and 270 spawn anything. Any other accumulated angle
        // falls through and this attack fires nothing, so AngleChange must step through those
        // values, e.g. 90.
        switch (angle)
        {
            case (0f):
                PoolManager.Get(Attack_Prefab).GetComponent<WanWan>().Init(Current_Damage, Current_AttackDuraration,
                 Current_Scale, spawnPoint, offsetDirPlus45, angle); //spawn at angle + 45
                PoolManager.Get(Letter_A).GetComponent<WanWan>().Init(Current_Damage, Current_AttackDuraration,
                 Current_Scale, spawnPoint, offsetDir, angle); //spawn along the angle
                PoolManager.Get(Letter_N).GetComponent<WanWan>().Init(Current_Damage, Current_AttackDuraration,
                 Current_Scale, spawnPoint, offsetDirMinus45, angle); //spawn at angle - 45
                break;
            case (90f):
                PoolManager.Get(Attack_Prefab).GetComponent<WanWan>().Init(Current_Damage, Current_AttackDuraration,
                 Current_Scale, spawnPoint, offsetDirPlus45, angle);
                PoolManager.Get(Letter_A).GetComponent<WanWan>().Init(Current_Damage, Current_AttackDuraration,
                 Current_Scale, spawnPoint, offsetDir, angle);
                PoolManager.Get(Letter_N).GetComponent<WanWan>().Init(Current_Damage, Current_AttackDuraration,
                 Current_Scale, spawnPoint, offsetDirMinus45, angle);
                break;
            // From 180 onward the side directions swap between Attack_Prefab and Letter_N, so
            // their sides stay consistent as the circle turns.
            case (180f):
                PoolManager.Get(Attack_Prefab).GetComponent<WanWan>().Init(Current_Damage, Current_AttackDuraration,
                 Current_Scale, spawnPoint, offsetDirMinus45, angle);
                PoolManager.Get(Letter_A).GetComponent<WanWan>().Init(Current_Damage, Current_AttackDuraration,
                 Current_Scale, spawnPoint, offsetDir, angle);
                PoolManager.Get(Letter_N).GetComponent<WanWan>().Init(Current_Damage, Current_AttackDuraration,
                 Current_Scale, spawnPoint, offsetDirPlus45, angle);
                break;
            case (270f):
                PoolManager.Get(Attack_Prefab).GetComponent<WanWan>().Init(Current_Damage, Current_AttackDuraration,
                 Current_Scale, spawnPoint, offsetDirMinus45, angle);
                PoolManager.Get(Letter_A).GetComponent<WanWan>().Init(Current_Damage, Current_AttackDuraration,
                 Current_Scale, spawnPoint, offsetDir, angle);
                PoolManager.Get(Letter_N).GetComponent<WanWan>().Init(Current_Damage, Current_AttackDuraration,
                 Current_Scale, spawnPoint, offsetDirPlus45, angle);
                break;
        }

        // Example: with AngleChange 90 the angle goes 0, 90, 180, 270 and then wraps to 0.
        angle += AngleChange;

        //switching from negitive to positive angles, causes a gap in the circle and projectiles nump into each-other
        if (angle >= 360)
            angle = 0; 

    }

    public override void Upgrade()
    {
        // Current_Level is 0 on the first Init, so level 1 is applied before base.Upgrade raises
        // it. Modifiers accumulate in Path, and levels 0 and 6 or above add nothing.
        switch (Current_Level)
        {
            case 1:
                Path.SetModifiers(0.25f, Vector2.zero, 0.1f);
                ApplyUpgrades();
                break;
            case 2:
                Path.SetModifiers(0.1f, new Vector2(0.25f, 0.25f), 0.1f);
                ApplyUpgrades();
                break;
            case 3:
                Path.SetModifiers(0.1f, new Vector2(0.3f, 0.3f), 0.25f);
                ApplyUpgrades();
                break;
            case 4:
                Path.SetModifiers(0.3f, Vector2.zero, 0.1f);
                ApplyUpgrades();
                break;
            case 5:
                Path.SetModifiers(0.5f, new Vector2(0.3f, 0.3f), 0.5f);
                ApplyUpgrades();
                break;
            default:
                break;
        }
        base.Upgrade();
    }
}
