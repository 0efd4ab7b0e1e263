/*
 * On pick, passes the serialized Modifier to DataManager's attack update.
 */
using UnityEngine;

public class AttackUp : StatBoostBase
{
    [SerializeField]
    private float Modifier;
    public override void OnPick()
    {
        DataManager.Instance.UpdateAttack(Modifier);
    }
}
