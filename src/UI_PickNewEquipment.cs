/*
 * Holds the pool of equipment that can be offered and rolls up to three distinct picks from it.
 * Each pick is kept with its index in the pool, so a chosen one can be removed. Picks and indices
 * are serialized fields, so the last roll shows in the Inspector.
 */
using System.Collections.Generic;
using UnityEngine;

public class UI_PickNewEquipment : MonoBehaviour
{
    [SerializeField]
    List<GameObject> AllAvailableEquipment = new List<GameObject>();

    [SerializeField]
    GameObject Pick1;
    [SerializeField]
    GameObject Pick2;
    [SerializeField]
    GameObject Pick3;

    [SerializeField]
    int RandomNum1;
    [SerializeField]
    int RandomNum2;
    [SerializeField]
    int RandomNum3;

   

    public void SetRandomOptions()
    {
        if(AllAvailableEquipment.Count ==0)
        {
            return;
        }

        // Random.Range with ints excludes the upper bound, so indices run from 0 to Count - 1.
        RandomNum1 = Random.Range(0, AllAvailableEquipment.Count);
        Pick1 = AllAvailableEquipment[RandomNum1];

        // Pick2 is assigned only when the pool has more than one item, and Pick3 only when it has
        // more than two.
        if(AllAvailableEquipment.Count > 1)
        {
            RandomNum2 = Random.Range(0, AllAvailableEquipment.Count);
           

            // Redraws until the indices differ: with three items and RandomNum1 = 2, only 0 or 1
            // ends the loop.
            while(RandomNum2 == RandomNum1)
            {
                RandomNum2 = Random.Range(0, AllAvailableEquipment.Count);
               
            }

            Pick2 = AllAvailableEquipment[RandomNum2];

            if(AllAvailableEquipment.Count >2)
            {
                RandomNum3 = Random.Range(0, AllAvailableEquipment.Count);
                while (RandomNum3 == RandomNum1 || RandomNum3 == RandomNum2)
                {
                    RandomNum3 = Random.Range(0, AllAvailableEquipment.Count);
                   
                }

                Pick3 = AllAvailableEquipment[RandomNum3];
            }

        }


    }

    public GameObject GetOption1()
    {
        return Pick1;
    }

    public GameObject GetOption2()
    {
        return Pick2;
    }

    public GameObject GetOption3()
    {
        return Pick3;
    }

    public int GetIndexofOption1()
    {
        return RandomNum1;
    }

    public int GetIndexofOption2()
    {
        return RandomNum2;
    }

    public int GetIndexofOption3()
    {
        return RandomNum3;
    }

    public void RemoveFromOptions(int indexToRemove)
    {
        AllAvailableEquipment.RemoveAt(indexToRemove);
    }
}
