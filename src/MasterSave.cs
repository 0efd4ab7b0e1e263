/*
 * Holds three save slots of PlayerData in memory, loaded from disk through SaveSystem when
 * constructed. SaveToSlot changes memory only, while ClearSave also writes the emptied slot to
 * disk.
 */
using UnityEngine;

public class MasterSave
{
   public enum Slot {Slot1 = 0, Slot2, Slot3, Count = 3}
   
   private PlayerData[] playerDatas;
   
    public MasterSave()
   {
        playerDatas = new PlayerData[(int)Slot.Count];
        //makes sure save slots empty
        for(int i = 0; i < playerDatas.Length; i++)
        {
            playerDatas[i] = null;
        }
       LoadAllSaves();
   }
   
   public PlayerData GetSave(int slot)
   {
        // Valid slots are 0 to 2, since Count is 3; any other value returns null.
        if(slot > (int)Slot.Count - 1  || slot < 0)
        {
            return null;
        }

        return playerDatas[slot];
   }
   
   public void SaveToSlot(int slot, PlayerData data)
   {
        if(slot > (int)Slot.Count - 1 || slot < 0)
        {
            return;
        }

        if(data == null)
        {
            return;
        }

        playerDatas[slot] = data;
   }

   public void ClearSave(int slot)
   {
        if(slot > (int)Slot.Count - 1  || slot < 0)
        {
            return;
        }

        // A null argument yields an empty record, which is then written over the slot's file.
        playerDatas[slot] = new PlayerData(null);
        SaveSystem.SavePlayerData(slot, playerDatas[slot]);
   }

    public void LoadAllSaves()
    {
        for(int i =0; i < playerDatas.Length; i++)
        {
            PlayerData data = SaveSystem.LoadPlayerData(i);
            if(data != null)
            {
                playerDatas[i] = data;
            }
        }
    }
}

/// <summary>
/// Serializable for JsonUtility; holds the high score list as parallel name and score arrays of 100
/// entries.
/// </summary>
[System.Serializable]
public class PlayerData
{
    public string[] Name = new string[100];
    public float[] Score = new float[100];


    public PlayerData(DataManager data)
    {
        if(data == null)
        {
            return;
        }

        // Copying stops at the first null entry: with five scores, indices 0 to 4 are filled and
        // the rest stay null and zero.
        for(int i = 0; i < Name.Length; i++)
        {
            if(data.HighScoreList[i] == null)
            {
                return;
            }
            Name[i] = data.HighScoreList[i].Name;
            Score[i] = data.HighScoreList[i].Score;
        }
    }
}
