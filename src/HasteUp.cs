/*
 * On pick, passes the serialized Modifier to DataManager's haste update.
 */
using UnityEngine;

public class HasteUp : StatBoostBase
{
    [SerializeField]
    private float Modifier;
    public override void OnPick()
    {
        DataManager.Instance.UpdateHaste(Modifier);
    }
}
