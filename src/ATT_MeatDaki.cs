/*
 * Launches a Daki attack from the player toward the mouse. Each attack works out an aim angle from
 * the player's screen position to the cursor and initializes a pooled Daki with the current stats,
 * that angle and a reference back to this component. From the level 5 upgrade on, a second Daki
 * from SecondDaki fires at the opposite angle, and the object last passed to SetDakiOnField is
 * hidden. GetLevel and GetMaxLevel expose the level values to other code.
 */
using UnityEngine;

public class ATT_MeatDaki : Base_Attack
{
    [SerializeField] private int NumberOfProjectiles = 1;
    [SerializeField] GameObject SecondDaki;
    GameObject DakiOnField1;

    public int GetLevel()
    {
        return Current_Level;
    }

    public int GetMaxLevel()
    {
        return Max_Level;
    }

    /// <summary>
    /// The level 5 upgrade calls SetActive on this object, so it needs a non-null value set here
    /// before that upgrade.
    /// </summary>
    public void SetDakiOnField(GameObject dakiOnField)
    {
        DakiOnField1 = dakiOnField;
    }

    protected override void AttackEffect()
    {
        base.AttackEffect();
        SpawnDaki();
    }

    void SpawnDaki()
    {
        // This runs on every attack. A fire rate below 1 is raised to 1 and the duration is forced
        // to 0.8, so values under 1 left by upgrades do not survive the next attack.
        if(Current_FireRate < 1)
        {
            Current_FireRate = 1f;
            Current_AttackDuraration = 0.8f;
        }

        Vector2 playerPos = LevelManager.Instance.GetPlayer().transform.position;
        Vector2 mousePos = Input.mousePosition;
        Vector2 playerScreenPos;

        playerScreenPos = Camera.main.WorldToScreenPoint(playerPos);

        // The sign of the angle depends on whether the mouse is in the upper half of the whole
        // screen, not on whether it is above the player.
        int aboveMiddle = (mousePos.y > Screen.height/2) ? 1 : -1;

        switch(NumberOfProjectiles)
        {
            case 1:
                Vector2 dakiDir1 = mousePos - playerScreenPos;
                dakiDir1.Normalize();

                // Acos of the x component gives only 0 to 180 degrees, and multiplying by
                // aboveMiddle mirrors it below the axis. Example: aiming straight down gives x =
                // 0, so 90 degrees, and with the mouse in the lower half the Daki gets -90.
                float newangle1 = (Mathf.Acos(dakiDir1.x) * (180 / Mathf.PI));

                PoolManager.Get(Attack_Prefab).GetComponent<Daki>().Init(Current_Damage, Current_AttackDuraration, Current_Scale, newangle1 * aboveMiddle, this);
                break;

            case 2:
                Vector2 dakiDir2 = mousePos - playerScreenPos;
                dakiDir2.Normalize();

                float newangle2 = (Mathf.Acos(dakiDir2.x) * (180 / Mathf.PI));

                PoolManager.Get(Attack_Prefab).GetComponent<Daki>().Init(Current_Damage, Current_AttackDuraration, Current_Scale, newangle2 * aboveMiddle, this);
                // The second Daki gets the same angle plus 180, so it points the opposite way; it
                // is taken from the SecondDaki prefab's pool.
                PoolManager.Get(SecondDaki).GetComponent<Daki>().Init(Current_Damage, Current_AttackDuraration, Current_Scale, newangle2 * aboveMiddle + 180, this);

                break;
        }
    }

    public override void Upgrade()
    {
        switch (Current_Level)
        {
            case 1:
                Path.SetModifiers(0.25f, Vector2.zero, 0f);
                ApplyUpgrades();
                break;

            case 2:
                Path.SetModifiers(0.1f, new Vector2(0.25f, 0.25f), 0.1f);
                ApplyUpgrades();
                break;

            case 3:
                Path.SetModifiers(0.2f, new Vector2(0.3f, 0.3f), 0.25f);
                ApplyUpgrades();
                break;

            case 4:
                Path.SetModifiers(0.2f, Vector2.zero, 0.1f);
                ApplyUpgrades();
                break;

            case 5:
                Path.SetModifiers(0.5f, new Vector2(0.3f, 0.3f), 0.5f);
                // The second projectile is added only at this level, so the count reaches 2 only
                // after the level 5 upgrade.
                NumberOfProjectiles++;
                DakiOnField1.gameObject.SetActive(false);
                ApplyUpgrades();
                break;
        }
        base.Upgrade();     
    }
}
