/*
 * Keeps the player's equipped attacks as GameObjects and drives them every frame. One second after
 * Start, DelayedStart creates the starting attack, initializes it, adds it to the list and hands
 * it to the equipment display. LateUpdate then calls UpdateAttacks on each entry in order, and
 * AddToEquipmentList initializes each attack as it joins.
 */
using System.Collections.Generic;
using UnityEngine;

public class AttackSlots : MonoBehaviour
{
    [SerializeField] private GameObject StartingAttack;

    [SerializeField] private List<GameObject> Attack_List = new List<GameObject>();

    private GameObject FirstAttack;
    void Start()
    {
        Invoke("DelayedStart", 1);
    }

    void Update()
    {
        
    }

    private void LateUpdate()
    {
        for (int i = 0; i < Attack_List.Count; i++)
        {
            // A null entry ends the whole loop, so no attack stored after it is updated that
            // frame.
            if (Attack_List[i] == null) //If it's null return because that means that there shouldn't be any more attacks
                return;
            Attack_List[i].GetComponent<Base_Attack>().UpdateAttacks();
        }
    }
    public void AddToEquipmentList(GameObject attackToAdd)
    {
        Attack_List.Add(attackToAdd);
        Attack_List[Attack_List.Count - 1].GetComponent<Base_Attack>().Init();
    }

    public void EmptyList()
    {
        Attack_List.Clear();
    }
    void DelayedStart()
    {
        // Capacity only pre-sizes the list's storage; Add still grows it past seven entries.
        Attack_List.Capacity = 7; //Max equipment slots for the player is 7
        FirstAttack = GameObject.Instantiate(StartingAttack);
        Attack_List.Add(FirstAttack);
        FirstAttack.GetComponent<Base_Attack>().Init();
        UIManager.Instance.GetEquipmentDisplay().GetComponent<UI_Display_Equipment>().SetStartingWeapon(FirstAttack);
    }

    public List<GameObject> GetAttackSlotList()
    {
        return Attack_List;
    }
}
