/*
 * Shows equipment sprites in the HUD. It registers its object with UIManager, sets the starting
 * weapon image, and fills attack slots in order.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UI_Display_Equipment : MonoBehaviour
{
    [SerializeField]
    List<GameObject> AttackEquipmentsSlot = new List<GameObject>();

    [SerializeField]
    List<GameObject> DefenceEquipmentsSlot = new List<GameObject>();

    [SerializeField]
    GameObject StartingWeapon;

    /// <summary>
    /// Both counters start at 0 and advance once per call, so the first attack goes in slot 0 and
    /// the next in slot 1.
    /// </summary>
    int NextAttackSlot;
    int NextDefenceSlot;

    // Start is called before the first frame update
    void Start()
    {
        UIManager.Instance.SetEquipmentDisplay(gameObject);
    }

    public void SetStartingWeapon(GameObject startingWeapon)
    {
        StartingWeapon.GetComponent<Image>().sprite = startingWeapon.GetComponent<Base_Attack>().GetImage();
    }

    public void SetAttackSlotDisplay(GameObject attObject)
    {
        AttackEquipmentsSlot[NextAttackSlot].GetComponent<Image>().sprite = attObject.GetComponent<Base_Attack>().GetImage();
        NextAttackSlot++;
    }

    public void SetDefenceSlotDisplay(GameObject defObject)
    {
        NextDefenceSlot++;
    }

}
