/*
 * Running totals of upgrade modifiers: Init zeroes them and each SetModifiers call adds to them,
 * so levels stack. Example: damage 0.25 then 0.1 gives 0.35.
 */
using UnityEngine;

public class UpgradePath
{
    public float DamageModifier;
    public Vector2 SizeModifier;
    public float CoolDownModifier;
    public void Init()
    {
        SizeModifier = Vector2.zero;
        DamageModifier = 0f;
        CoolDownModifier = 0f;
    }

    public void SetModifiers(float dmg, Vector2 size, float cool)
    {
        DamageModifier += dmg;
        SizeModifier += size;
        CoolDownModifier += cool;
    }
}
