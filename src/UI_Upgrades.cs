using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

/// <summary>
/// Offers up to three distinct random upgrades drawn from the player's upgradable attacks and
/// applies the chosen one before the next wave starts.
/// </summary>
public class UI_Upgrades : MonoBehaviour
{
    [SerializeField]
    private Sprite EmptyOption;

    [SerializeField]
    private OptionPanel Option1;
    [SerializeField]
    private OptionPanel Option2;
    [SerializeField]
    private OptionPanel Option3;

    private Interfaces.IEquipment Pick1 = null;
    private Interfaces.IEquipment Pick2 = null;
    private Interfaces.IEquipment Pick3 = null;

    private string EmptyText = "No Upgrade Available";

    private List<Interfaces.IEquipment> equipmentList = new();

    private int RandomNum1;
    private int RandomNum2;
    private int RandomNum3;

    AttackSlots attSlots;

    // Start is called before the first frame update
    void Start()
    {
        // Registers with the UI manager before hiding itself, so the manager can reopen this panel
        // later.
        UIManager.Instance.SetUpgradesUI(gameObject);

        //Setting Empty Default Text
        Option1.GetImage().sprite = EmptyOption;
        Option1.GetDiscriptionBox().text = EmptyText;

        Option2.GetImage().sprite = EmptyOption;
        Option2.GetDiscriptionBox().text = EmptyText;

        Option3.GetImage().sprite = EmptyOption;
        Option3.GetDiscriptionBox().text = EmptyText;
        //END

        UIManager.Instance.GetUpgradesUI().SetActive(false);
    }

    /// <summary>
    /// Called when the wave manager has determined that it's time to upgrade
    /// Generates random options for three choices based off all upgradable attacks the player has
    /// Grabs these options and populates the text before having listeners assigned to them
    /// Currently does not limit how many times an object can be selected
    /// </summary>
    public void PopulatePanel()
    {
        // equipmentList is only cleared in ResetVars, so each call must be followed by a button
        // choice or entries from earlier calls stay in the list.
        attSlots = LevelManager.Instance.GetPlayer().GetPlayerAttackSlots();

        //Gets a list of all objects found within the slot on the player
        foreach (GameObject obj in attSlots.GetAttackSlotList())
        {
            // Every object in the attack slot list is expected to carry a Base_Attack; only those
            // flagged canUpgrade become options.
            Base_Attack att = obj.GetComponent<Base_Attack>();

            if (att.canUpgrade)
            {
                equipmentList.Add(att);
            }
        }

        GenerateRandomOptions();
    }

    /// <summary>
    /// Below are the options that a button should activate upon the player choosing it
    /// </summary>
    void ButtonChoice1()
    {
        // Option 1 is always populated when the list is non-empty, so this index is always valid
        // here.
        equipmentList[RandomNum1].Upgrade();

        ResetVars();
        WaveManager.Instance.StartWave();
        UIManager.Instance.GetUpgradesUI().SetActive(false);
    }

    void ButtonChoice2()
    {
        // Indexing runs before the null test, so RandomNum2 must already be a valid index into
        // equipmentList.
        if(equipmentList[RandomNum2] != null)
        {
            equipmentList[RandomNum2].Upgrade();

            ResetVars();
            WaveManager.Instance.StartWave();
            UIManager.Instance.GetUpgradesUI().SetActive(false);
        }
    }

    void ButtonChoice3()
    {
        // The guard reads RandomNum2 while the upgrade uses RandomNum3; both must be valid indices
        // for this to run.
        if (equipmentList[RandomNum2] != null)
        {
            equipmentList[RandomNum3].Upgrade();

            ResetVars();
            WaveManager.Instance.StartWave();
            UIManager.Instance.GetUpgradesUI().SetActive(false);
        }
    }

    /// <summary>
    /// Resets all the necessary variables to default for when this object is reactivated
    /// </summary>
    void ResetVars()
    {
        // Listeners are removed first so the next PopulatePanel does not stack a second handler on
        // the same button.
        ResetButtonListeners();

        //Upgrade Options
        Pick1 = null;
        Pick2 = null;
        Pick3 = null;

        //Random picks
        RandomNum1 = 0;
        RandomNum2 = 0;
        RandomNum3 = 0;

        //Reset UpgradeList
        equipmentList.Clear();

        //Reset Text Display
        Option1.GetImage().sprite = EmptyOption;
        Option1.GetDiscriptionBox().text = EmptyText;

        Option2.GetImage().sprite = EmptyOption;
        Option2.GetDiscriptionBox().text = EmptyText;

        Option3.GetImage().sprite = EmptyOption;
        Option3.GetDiscriptionBox().text = EmptyText;
        //END

    }
    
    /// <summary>
    /// Clears every click handler, so no button does anything until GenerateRandomOptions adds one
    /// again.
    /// </summary>
    void ResetButtonListeners()
    {
        Option1.GetButton().onClick.RemoveAllListeners();
        Option2.GetButton().onClick.RemoveAllListeners();
        Option3.GetButton().onClick.RemoveAllListeners();
    }

    /// <summary>
    /// Panels beyond the list size keep the empty sprite and text and get no listener, so with one
    /// upgrade only the first button responds.
    /// </summary>
    void GenerateRandomOptions()
    {
        //Generate Random Num then Get Stats For Panel 1
        if (equipmentList.Count == 0)
        {
            Debug.Log("Upgrade list is Empty, we shoudl not be able to open upgrades if it is empty");
            return;
        }

        //Set Random Panel For 1
        RandomNum1 = Random.Range(0, equipmentList.Count);
        Pick1 = equipmentList[RandomNum1];

        OptionPanel op = Option1;
        op.GetImage().sprite = Pick1.GetImage();
        op.GetDiscriptionBox().text = Pick1.GetDiscription();
        op.GetButton().onClick.AddListener(ButtonChoice1);
        //END

        //Below Code only gets called if more than 1 element exists
        if (equipmentList.Count > 1)
        {
            //Setting Random Panel For 2
            RandomNum2 = Random.Range(0, equipmentList.Count);

            //If they're the same random num, generate another random num till they differ
            while (RandomNum2 == RandomNum1)
            {
                // Terminates only because Count > 1 guarantees a second index exists; with Count 2
                // this retries until it gets the other value.
                RandomNum2 = Random.Range(0, equipmentList.Count);
            }

            Pick2 = equipmentList[RandomNum2];

            OptionPanel op2 = Option2;
            op2.GetImage().sprite = Pick2.GetImage();
            op2.GetDiscriptionBox().text = Pick2.GetDiscription();

            op2.GetButton().onClick.AddListener(ButtonChoice2);
            //END

            if (equipmentList.Count > 2)
            {
                //Setting Random Panel For 3
                RandomNum3 = Random.Range(0, equipmentList.Count);
                // Needs Count > 2 to find a third index distinct from both earlier picks.
                while (RandomNum3 == RandomNum1 || RandomNum3 == RandomNum2)
                {
                    RandomNum3 = Random.Range(0, equipmentList.Count);
                }

                Pick3 = equipmentList[RandomNum3];

                OptionPanel op3 = Option3;
                op3.GetImage().sprite = Pick3.GetImage();
                op3.GetDiscriptionBox().text = Pick3.GetDiscription();

                op3.GetButton().onClick.AddListener(ButtonChoice3);
                //END
            }
        }
    }
}
