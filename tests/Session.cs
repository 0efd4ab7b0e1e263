using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test is a fresh play session of the example's level, with its own save folder, driven as
/// a player would: the example's commands, input, clicks and frames.
/// </summary>
public abstract class Session : IDisposable
{
    protected readonly string SaveFolder = Path.Combine(Path.GetTempPath(), "wave-survival-tests", Guid.NewGuid().ToString());

    protected Session()
    {
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", SaveFolder);
        Directory.CreateDirectory(SaveFolder);
        UnityEngine.Random.InitState(7);
        BeforeStart();
        Level.Start();
    }

    protected virtual void BeforeStart()
    {
    }

    public void Dispose() => Directory.Delete(SaveFolder, true);

    /// <summary>Runs the example's commands, one a line, and returns what they printed.</summary>
    protected static string Run(params string[] commands)
    {
        var output = new StringWriter();
        foreach (string command in commands)
            Play.Run(command, output);
        return output.ToString();
    }

    protected static Player ThePlayer => LevelManager.Instance.GetPlayer();

    protected static EnumNames.CharacterStats Stats => ThePlayer.GetCharacter().GetStats();

    protected static GameObject Active(string name) => Host.Objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

    /// <summary>The new item of that name, as the level offers it.</summary>
    protected static GameObject Item(string name) => Level.Assets.NewItems.Single(item => item.name == name);

    protected static string Text(string name) => Active(name).GetComponent<TMPro.TextMeshProUGUI>().text;

    /// <summary>Runs frames until the condition holds, for at most the given seconds of play.</summary>
    protected static bool WaitFor(Func<bool> condition, float seconds)
    {
        for (int frames = (int)(seconds / Play.FrameTime); frames > 0; frames--)
        {
            if (condition())
                return true;
            Host.Frame(Play.FrameTime);
        }
        return condition();
    }

    /// <summary>Plays the wave out, the starting weapon killing what reaches the player, up to the level-up selection.</summary>
    protected static void PlayToLevelUp()
    {
        Run("wait 0.1");
        Assert.True(WaitFor(() => Active("LevelUpSelection") != null, 30));
    }

    /// <summary>Opens the new-item window with Interact until the named item is offered, and picks it.</summary>
    protected static void PickThroughInteract(string item)
    {
        for (int tries = 0; tries < 50; tries++)
        {
            Run("press Interact");
            if (Active("NewItemWindow") == null)
                continue;
            string choice = Enumerable.Range(1, 3).Select(i => "Item " + i)
                .FirstOrDefault(button => Active(button + " Image").GetComponent<UnityEngine.UI.Image>().sprite.name == item);
            if (choice != null)
            {
                Run("click " + choice);
                return;
            }
        }
        Assert.Fail(item + " was never offered");
    }

    /// <summary>Lets an enemy standing on the player deal the last hit, up to the game-over screen.</summary>
    protected static void Die()
    {
        Stats.Current_Health = 5;
        Dummy(0, 0);
        Assert.True(WaitFor(() => Active("GameOverScreen") != null, 1));
    }

    /// <summary>The longest the weapon's timer runs before it fires: its fire rate, less a frame.</summary>
    protected static float Cycle(Base_Attack weapon)
    {
        float longest = 0;
        WaitFor(() => (longest = System.Math.Max(longest, weapon.Current_Time_To_Next_Attack)) < 0, 2);
        return longest + Play.FrameTime / 2;
    }

    /// <summary>An enemy from the pool that stands still where it is put, as the spawner places them.</summary>
    protected static Enemy Dummy(float x, float y, int damage = 10)
    {
        Enemy enemy = PoolManager.Get(Level.Assets.Walker).GetComponent<Enemy>();
        enemy.Init(new Vector3(x, y, 0));
        enemy.SetStats(damage, 0, 1000);
        return enemy;
    }
}
