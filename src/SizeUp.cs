/*
 * On pick, passes its Vector2 Modifier to DataManager's size update.
 */
using UnityEngine;

public class SizeUp : StatBoostBase
{
    [SerializeField]
    private Vector2 Modifier;
    public override void OnPick()
    {
        DataManager.Instance.UpdateSize(Modifier);
    }
}
