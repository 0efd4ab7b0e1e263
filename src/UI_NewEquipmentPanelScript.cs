/*
 * Runs the new-equipment choice window. Each opening clears the three choice buttons, asks
 * UI_PickNewEquipment for up to three random picks, and fills each panel's image, description and
 * click handler. A chosen attack item is cloned, added to the player's attack slots, removed from
 * the pool and shown in the HUD. A stat boost is applied through its StatBoostBase instead. Both
 * kinds of choice then call WaveManager's StartWave.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.UI;

public class UI_NewEquipmentPanelScript : MonoBehaviour
{
    [SerializeField]
    GameObject Choice1Panel;
    [SerializeField]
    GameObject Choice2Panel;
    [SerializeField]
    GameObject Choice3Panel;

    /// <summary>
    /// Keeps the cloned picks; index is the next free entry and rises by one per attack pick.
    /// </summary>
    GameObject[] pickedEquipment = new GameObject[20];
    int index = 0;

    [SerializeField]
    UI_PickNewEquipment RandomChoiceGenerator;
    // Start is called before the first frame update
    void Start()
    {
        UIManager.Instance.SetEquipmentSelection(gameObject);
        // Start must run while the window is active, so it registers before it is hidden.
        gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void OpenChoicePanels()
    {
        // Clearing first keeps each button to a single handler; otherwise listeners from earlier
        // openings would stack and fire together.
        ResetButtonListeners();
        RandomChoiceGenerator.SetRandomOptions();

        // An option that is null gets no content, and since listeners were cleared, its button
        // does nothing.
        if (RandomChoiceGenerator.GetOption1() != null)
        {
            Choice1Panel.GetComponent<OptionPanel>().GetImage().sprite = RandomChoiceGenerator.GetOption1().GetComponent<Interfaces.IEquipment>().GetImage();
            Choice1Panel.GetComponent<OptionPanel>().GetDiscriptionBox().text = RandomChoiceGenerator.GetOption1().GetComponent<Interfaces.IEquipment>().GetDiscription();
            Choice1Panel.GetComponent<OptionPanel>().GetButton().onClick.AddListener(() => { ButtonChoice1(); });
        }

        if (RandomChoiceGenerator.GetOption2() != null)
        {
            Choice2Panel.GetComponent<OptionPanel>().GetImage().sprite = RandomChoiceGenerator.GetOption2().GetComponent<Interfaces.IEquipment>().GetImage();
            Choice2Panel.GetComponent<OptionPanel>().GetDiscriptionBox().text = RandomChoiceGenerator.GetOption2().GetComponent<Interfaces.IEquipment>().GetDiscription();
            Choice2Panel.GetComponent<OptionPanel>().GetButton().onClick.AddListener(() => { ButtonChoice2(); });
        }

        if (RandomChoiceGenerator.GetOption3() != null)
        {
            Choice3Panel.GetComponent<OptionPanel>().GetImage().sprite = RandomChoiceGenerator.GetOption3().GetComponent<Interfaces.IEquipment>().GetImage();
            Choice3Panel.GetComponent<OptionPanel>().GetDiscriptionBox().text = RandomChoiceGenerator.GetOption3().GetComponent<Interfaces.IEquipment>().GetDiscription();
            Choice3Panel.GetComponent<OptionPanel>().GetButton().onClick.AddListener(() => { ButtonChoice3(); });
        }
    }

    void ButtonChoice1()
    {
        if (RandomChoiceGenerator.GetOption1().GetComponent<Interfaces.IEquipment>().GetEquipmentType() != EnumNames.Equipment_Type.StatBoost)
        {
            // The offered object is cloned, and the clone, not the offered object, is stored and
            // equipped.
            pickedEquipment[index] = Instantiate(RandomChoiceGenerator.GetOption1());
            LevelManager.Instance.GetPlayer().GetPlayerAttackSlots().AddToEquipmentList(pickedEquipment[index]);
            // Removal uses the index rolled for this option, so the item cannot be offered again.
            // Pick1 still holds the same object, so the display call below still gets its sprite.
            RandomChoiceGenerator.RemoveFromOptions(RandomChoiceGenerator.GetIndexofOption1());
            UIManager.Instance.GetEquipmentDisplay().GetComponent<UI_Display_Equipment>().SetAttackSlotDisplay(RandomChoiceGenerator.GetOption1());
            index++;
        }
        else
        {
            // Stat boosts act on the offered object itself; they are not cloned and stay in the
            // pool for later rolls.
            RandomChoiceGenerator.GetOption1().GetComponent<StatBoostBase>().OnPick();
        }
        WaveManager.Instance.StartWave();
    }

    void ButtonChoice2()
    {
        // Same steps as ButtonChoice1, for the second option.
        if (RandomChoiceGenerator.GetOption2().GetComponent<Interfaces.IEquipment>().GetEquipmentType() != EnumNames.Equipment_Type.StatBoost)
        {
            pickedEquipment[index] = Instantiate(RandomChoiceGenerator.GetOption2());
            LevelManager.Instance.GetPlayer().GetPlayerAttackSlots().AddToEquipmentList(pickedEquipment[index]);
            RandomChoiceGenerator.RemoveFromOptions(RandomChoiceGenerator.GetIndexofOption2());
            UIManager.Instance.GetEquipmentDisplay().GetComponent<UI_Display_Equipment>().SetAttackSlotDisplay(RandomChoiceGenerator.GetOption2());
            index++;
        }
        else
        {
            RandomChoiceGenerator.GetOption2().GetComponent<StatBoostBase>().OnPick();
        }
        WaveManager.Instance.StartWave();
    }
    
    void ButtonChoice3()
    {
        // Same steps as ButtonChoice1, for the third option.
        if (RandomChoiceGenerator.GetOption3().GetComponent<Interfaces.IEquipment>().GetEquipmentType() != EnumNames.Equipment_Type.StatBoost)
        {
            pickedEquipment[index] = Instantiate(RandomChoiceGenerator.GetOption3());
            LevelManager.Instance.GetPlayer().GetPlayerAttackSlots().AddToEquipmentList(pickedEquipment[index]);
            RandomChoiceGenerator.RemoveFromOptions(RandomChoiceGenerator.GetIndexofOption3());
            UIManager.Instance.GetEquipmentDisplay().GetComponent<UI_Display_Equipment>().SetAttackSlotDisplay(RandomChoiceGenerator.GetOption3());
            index++;
        }
        else
        {
            RandomChoiceGenerator.GetOption3().GetComponent<StatBoostBase>().OnPick();
        }
        WaveManager.Instance.StartWave();
    }

    void ResetButtonListeners()
    {
        // Only listeners added through AddListener are removed; any set in the Inspector stay.
        Choice1Panel.GetComponent<OptionPanel>().GetButton().onClick.RemoveAllListeners();
        Choice2Panel.GetComponent<OptionPanel>().GetButton().onClick.RemoveAllListeners();
        Choice3Panel.GetComponent<OptionPanel>().GetButton().onClick.RemoveAllListeners();
    }
}
