/*
 * Writes three save files before the level starts, then checks what MasterSave loads into its
 * slots and how SaveSystem writes, reads and clears them. The files live in SaveFolder, one per
 * slot, named by slot number.
 */
using System.IO;
using Xunit;

/// <summary>Job 16: the save slots that the game loads at start.</summary>
public class SaveTests : Session
{
    protected override void BeforeStart()
    {
        File.WriteAllText(Path.Combine(SaveFolder, "meatBald0.BALD"), "{\"Name\":[\"Ann\"],\"Score\":[12]}");
        // The JSON is cut off, so slot 1 loads as null.
        File.WriteAllText(Path.Combine(SaveFolder, "meatBald1.BALD"), "{\"Name\": [\"Bo\"");
        // With no Name, slot 2 still loads with a 100-entry Name array.
        File.WriteAllText(Path.Combine(SaveFolder, "meatBald2.BALD"), "{\"Score\":[3]}");
    }

    [Fact]
    public void Saves_SlotsAreLoadedAtStartAndBadOnesGiveNothing()
    {
        MasterSave saves = DataManager.Instance.GetMasterSave();
        Assert.Equal("Ann", saves.GetSave(0).Name[0]);
        Assert.Equal(12, saves.GetSave(0).Score[0]);
        Assert.Null(saves.GetSave(1));
        Assert.Equal(3, saves.GetSave(2).Score[0]);
        Assert.Equal(100, saves.GetSave(2).Name.Length);
        Assert.Null(saves.GetSave(3));
        Assert.Null(saves.GetSave(-1));
    }

    [Fact]
    public void SaveSystem_RoundTripsASlotAndClearSaveEmptiesIt()
    {
        MasterSave saves = DataManager.Instance.GetMasterSave();
        DataManager.Instance.HighScoreList[0] = new HighScore("Cy", 7);
        // Saving slot 1 writes the high score list over the broken file, and MasterSave's copy
        // follows.
        SaveSystem.SavePlayerData(1);
        Assert.Equal(("Cy", 7f), (SaveSystem.LoadPlayerData(1).Name[0], SaveSystem.LoadPlayerData(1).Score[0]));
        Assert.Null(SaveSystem.LoadPlayerData(1).Name[1]);
        Assert.Equal("Cy", saves.GetSave(1).Name[0]);
        File.Delete(Path.Combine(SaveFolder, "meatBald2.BALD"));
        Assert.Null(SaveSystem.LoadPlayerData(2));

        // Slot 3 and a null save are both ignored, so slot 0 keeps its loaded data.
        saves.SaveToSlot(3, new PlayerData(null));
        saves.SaveToSlot(0, null);
        Assert.Equal("Ann", saves.GetSave(0).Name[0]);
        DataManager.Instance.HighScoreList[0] = new HighScore("Di", 1);
        saves.ClearSave(0);
        Assert.Null(SaveSystem.LoadPlayerData(0).Name[0]);
        Assert.Null(saves.GetSave(0).Name[0]);
    }
}
