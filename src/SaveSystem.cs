/*
 * Writes and reads one JSON file of PlayerData per slot under Application.persistentDataPath, so
 * slot 0 is "/meatBald0.BALD". Saving also mirrors the data into DataManager's MasterSave.
 */
using UnityEngine;
using System.IO;

public static class SaveSystem
{
    public static void SavePlayerData(int slot, PlayerData data = null)
    {
        string slotField = "/meatBald" + slot.ToString() + ".BALD";

        // Without data, a snapshot of DataManager's current high scores is saved.
        if (data == null)
            data = new PlayerData(DataManager.Instance);
        File.WriteAllText(Application.persistentDataPath + slotField, JsonUtility.ToJson(data));

        DataManager.Instance.GetMasterSave().SaveToSlot(slot, data);
    }

    public static PlayerData LoadPlayerData(int slot)
    {
        string slotField = "/meatBald" + slot.ToString() + ".BALD";

        string path = Application.persistentDataPath + slotField;
        if (File.Exists(path))
        {
            PlayerData data = new PlayerData(null);
            try
            {
                // Fills an empty record; malformed JSON throws ArgumentException and gives null,
                // the same result as a missing file.
                JsonUtility.FromJsonOverwrite(File.ReadAllText(path), data);
            }
            catch (System.ArgumentException)
            {
                return null;
            }

            return data;
        }
        else
        {
            return null;
        }
    }
}
