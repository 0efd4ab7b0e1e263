/*
 * Level-up menu with two routes: New Items opens the equipment window and rolls up to three
 * choices, while Upgrades opens the upgrades UI and fills it; either route hides this menu.
 * OnPanelOpenCheckForUpgrades enables the Upgrades button only if some equipped attack can still
 * be upgraded.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UI_LevelUpSelection : MonoBehaviour
{
    [SerializeField]
    private Button NewItems;
    [SerializeField]
    private Button Upgrades;

    // Start is called before the first frame update
    void Start()
    {
        UIManager.Instance.SetLevelUpSelection(gameObject);
        NewItems.onClick.AddListener(OnClickNewItems);
        Upgrades.onClick.AddListener(OnClickUpgrades);
        // Fetches back the object just registered, so the menu hides itself after its listeners
        // are attached.
        UIManager.Instance.GetLevelUpSelection().SetActive(false);
    }

    void OnClickNewItems()
    {
        UIManager.Instance.GetEquipmentWindow().SetActive(true);
        UIManager.Instance.GetEquipmentWindow().GetComponent<UI_NewEquipmentPanelScript>().OpenChoicePanels();
        UIManager.Instance.GetLevelUpSelection().SetActive(false);
    }

    void OnClickUpgrades()
    {
        UIManager.Instance.GetUpgradesUI().SetActive(true);
        UIManager.Instance.GetUpgradesUI().GetComponent<UI_Upgrades>().PopulatePanel();
        UIManager.Instance.GetLevelUpSelection().SetActive(false);
    }

    public void OnPanelOpenCheckForUpgrades()
    {
        AttackSlots AttackSlot = LevelManager.Instance.GetPlayer().GetPlayerAttackSlots();
        List < GameObject > TempList = new List <GameObject>();
        if (AttackSlot.GetAttackSlotList().Count != 0)
        {
            foreach (GameObject attack in AttackSlot.GetAttackSlotList())
            {
                TempList.Add(attack);
            }
        }

        // With no attacks, the button keeps its current state. Otherwise it ends false unless some
        // item can upgrade; for items that cannot, can, cannot, it turns true at the second item
        // and returns.
        if (TempList.Count != 0)
        {
            foreach (GameObject attack in TempList)
            {
                if (!attack.GetComponent<Interfaces.IEquipment>().CanUpgrade())
                {
                    Upgrades.interactable = false;
                }
                else
                {
                    Upgrades.interactable = true;
                    return;
                }
            }
        }
    }
}
