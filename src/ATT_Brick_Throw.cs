/*
 * Fires bricks from the player toward the mouse cursor. Each attack takes a unit direction from
 * the player's screen position to the mouse, places each brick SpawnDistFromPlayer world units
 * along its direction, and initializes a pooled Brick with the current damage, duration, scale and
 * canUpgrade. NumberOfProjectiles picks one, two or three bricks, with the extra bricks turned 15
 * degrees off the aim. Upgrade raises that count at levels 2 and 4 and passes each level's
 * modifiers to Path.
 */
using UnityEngine;

public class ATT_Brick_Throw : Base_Attack
{
    /// <summary>
    /// SpawnProjectile handles only the values 1, 2 and 3; any other value spawns nothing. Starting
    /// from 1, the level 2 and level 4 upgrades raise it to 2 and then to 3.
    /// </summary>
    [SerializeField] private int NumberOfProjectiles = 1;
    [SerializeField] private float SpawnDistFromPlayer = 1.5f;

    protected override void AttackEffect()
    {
        base.AttackEffect();
        SpawnProjectile();
    }

    void SpawnProjectile()
    {
        // The aim is taken in screen space (mouse minus the player's screen point) and normalized,
        // then applied to the world position, so only its direction carries over, not its length.
        Vector2 playerPos = LevelManager.Instance.GetPlayer().transform.position;
        Vector2 playerScreenPos;

        Vector2 mousePos = Input.mousePosition;

        playerScreenPos = Camera.main.WorldToScreenPoint(playerPos);

        switch(NumberOfProjectiles)
        {
            case 1:

                Vector2 brickDir = mousePos - playerScreenPos;
                // If the mouse is exactly on the player's screen point, the difference is zero and
                // Normalize leaves it zero, so the brick spawns at the player with no direction.
                brickDir.Normalize();

                Vector2 dirBySpawnDist = brickDir * SpawnDistFromPlayer;

                Vector2 brickSpawnPos = playerPos + dirBySpawnDist;
            
                PoolManager.Get(Attack_Prefab).GetComponent<Brick>().Init(Current_Damage, Current_AttackDuraration, Current_Scale, brickSpawnPos, brickDir, canUpgrade);

                break;

            case 2:

                Vector2 brickDir1 = mousePos - playerScreenPos;
                brickDir1.Normalize();

                // The aim is converted to degrees with Atan2, turned 15 degrees counter-clockwise
                // and rebuilt as a unit vector with Cos and Sin. Example: aiming straight right
                // gives 0 degrees, so brick 2 heads along (0.966, 0.259) and, with a spawn
                // distance of 1.5, spawns at playerPos + (1.449, 0.388).
                float angle = (Mathf.Atan2(brickDir1.y, brickDir1.x) * (180 / Mathf.PI)) + 15;

                float newX = Mathf.Cos(angle * (Mathf.PI / 180));
                float newY = Mathf.Sin(angle * (Mathf.PI / 180));

                Vector2 brickDir2 = new Vector2(newX, newY);

                Vector2 dirBySpawnDist1 = brickDir1 * SpawnDistFromPlayer;
                Vector2 dirBySpawnDist2 = brickDir2 * SpawnDistFromPlayer;

                Vector2 brickSpawnPos1 = playerPos + dirBySpawnDist1;
                Vector2 brickSpawnPos2 = playerPos + dirBySpawnDist2;
            
                PoolManager.Get(Attack_Prefab).GetComponent<Brick>().Init(Current_Damage, Current_AttackDuraration, Current_Scale, brickSpawnPos1, brickDir1, canUpgrade);
                PoolManager.Get(Attack_Prefab).GetComponent<Brick>().Init(Current_Damage, Current_AttackDuraration, Current_Scale, brickSpawnPos2, brickDir2, canUpgrade);

                break;

            case 3:

                Vector2 brickDir11 = mousePos - playerScreenPos;
                brickDir11.Normalize();

                // The third brick fans out the other way: angle2 is the aim plus 15 degrees and
                // angle3 the aim minus 15, so the three bricks span 30 degrees centred on the
                // cursor.
                float angle2 = (Mathf.Atan2(brickDir11.y, brickDir11.x) * (180 / Mathf.PI)) + 15;

                float angle3 = (Mathf.Atan2(brickDir11.y, brickDir11.x) * (180 / Mathf.PI)) - 15;

                float newX1 = Mathf.Cos(angle2 * (Mathf.PI / 180));
                float newY1 = Mathf.Sin(angle2 * (Mathf.PI / 180));

                Vector2 brickDir21 = new Vector2(newX1, newY1);

                newX1 = Mathf.Cos(angle3 * (Mathf.PI / 180));
                newY1 = Mathf.Sin(angle3 * (Mathf.PI / 180));

                Vector2 brickDir3 = new Vector2(newX1, newY1);

                Vector2 dirBySpawnDist11 = brickDir11 * SpawnDistFromPlayer;
                Vector2 dirBySpawnDist21 = brickDir21 * SpawnDistFromPlayer;
                Vector2 dirBySpawnDist31 = brickDir3 * SpawnDistFromPlayer;

                Vector2 brickSpawnPos11 = playerPos + dirBySpawnDist11;
                Vector2 brickSpawnPos21 = playerPos + dirBySpawnDist21;
                Vector2 brickSpawnPos31 = playerPos + dirBySpawnDist31;
            
                PoolManager.Get(Attack_Prefab).GetComponent<Brick>().Init(Current_Damage, Current_AttackDuraration, Current_Scale, brickSpawnPos11, brickDir11, canUpgrade);
                PoolManager.Get(Attack_Prefab).GetComponent<Brick>().Init(Current_Damage, Current_AttackDuraration, Current_Scale, brickSpawnPos21, brickDir21, canUpgrade);
                PoolManager.Get(Attack_Prefab).GetComponent<Brick>().Init(Current_Damage, Current_AttackDuraration, Current_Scale, brickSpawnPos31, brickDir3, canUpgrade);

                break;
        }
    }

    /// <summary>
    /// Each case sets that level's modifiers on Path before ApplyUpgrades runs. A Current_Level
    /// outside 1 to 5 changes nothing here and only reaches base.Upgrade.
    /// </summary>
    public override void Upgrade()
    {
        switch(Current_Level)
        {
            case 1:
                Path.SetModifiers(0.25f, Vector2.zero, 0);
                ApplyUpgrades();
                break;

            case 2:
                Path.SetModifiers(0.1f, new Vector2(0.25f, 0.25f), 0.1f);
                // The count is raised before ApplyUpgrades, so the next attack already fires two
                // bricks.
                NumberOfProjectiles++;
                ApplyUpgrades();
                break;

            case 3:
                Path.SetModifiers(0.1f, new Vector2(0.3f, 0.3f), 0.25f);
                ApplyUpgrades();
                break;

            case 4:
                Path.SetModifiers(0.2f, Vector2.zero, 0.1f);
                NumberOfProjectiles++;
                ApplyUpgrades();
                break;

            case 5:
                Path.SetModifiers(0.5f, new Vector2(0.3f,0.3f), 0.5f);
                ApplyUpgrades();
                break;

        }
        base.Upgrade();
    }
}
