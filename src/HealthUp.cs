/*
 * On pick, passes its integer Modifier to DataManager's health update.
 */
using UnityEngine;

public class HealthUp : StatBoostBase
{
    [SerializeField]
    private int Modifier;
    public override void OnPick()
    {
        DataManager.Instance.UpdateHealth(Modifier);
    }
}
