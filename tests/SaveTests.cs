using System.IO;
using Xunit;

/// <summary>Job 16: the save slots that the game loads at start.</summary>
public class SaveTests : Session
{
    protected override void BeforeStart()
    {
        File.WriteAllText(Path.Combine(SaveFolder, "meatBald0.BALD"), "{\"Name\":[\"Ann\"],\"Score\":[12]}");
        File.WriteAllText(Path.Combine(SaveFolder, "meatBald1.BALD"), "{\"Name\": [\"Bo\"");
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
}
