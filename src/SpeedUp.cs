/*
 * Adds Modifier to the player's speed modifier and sends the new total to DataManager.
 */
using UnityEngine;

public class SpeedUp : StatBoostBase
{
    [SerializeField]
    private float Modifier;
    public override void OnPick()
    {
        DataManager.Instance.UpdateSpeed(LevelManager.Instance.GetPlayer().GetCharacter().GetStats().Current_Speed_Mod += Modifier);
    }
}
