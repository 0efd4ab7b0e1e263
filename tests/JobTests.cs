/*
 * Plays the game through the Session base class with one xUnit test per player-facing job,
 * checking what a player would see and reach. Each test drives input through Run with steps such
 * as hold, mouse, press, click, type and wait. It then checks the game's singletons, the player's
 * stats, the host's object list, or the text dump that a show step returns. Steps in a test build
 * on the state left by the earlier Run calls of that test, so their order and the lengths of the
 * waits decide what each assertion sees.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>One test for each of the game's jobs, played from the example's start.</summary>
public class JobTests : Session
{
    /// <summary>
    /// At 0.5 s the HUD reads full health, and the StartingWeapon image is still empty with no
    /// attack slot filled. By 1.1 s the Brick Throw is in the only slot and its sprite is shown, so
    /// the weapon arrives between those two waits.
    /// </summary>
    [Fact]
    public void Start_LoadsTheLevelAndGivesTheStartingWeaponOneSecondIn()
    {
        Assert.NotNull(DataManager.Instance);
        Assert.NotNull(WaveManager.Instance);
        Assert.NotNull(UIManager.Instance);
        Assert.Equal("MainCamera", Camera.main.tag);
        string screen = Run("wait 0.5", "show");
        Assert.Contains("Health (0, 0, 0) text \"100 / 100\"", screen);
        Assert.Contains("Fade", screen);
        Assert.Contains("label: MeatySurvivor Pre-Alpha Build - Version 0.1", screen);
        Assert.Contains("StartingWeapon (0, 0, 0) image none", screen);
        Assert.Empty(ThePlayer.GetPlayerAttackSlots().GetAttackSlotList());

        screen = Run("wait 0.6", "show");
        Assert.Contains("StartingWeapon (0, 0, 0) image Brick Throw", screen);
        Assert.IsType<ATT_Brick_Throw>(ThePlayer.GetPlayerAttackSlots().GetAttackSlotList().Single().GetComponent<Base_Attack>());
    }

    /// <summary>
    /// One second of Horizontal 1 and Vertical -0.2 is expected to end near (5, -5). That is the
    /// same 5 units on each axis rather than a vertical move scaled down to the -0.2 input.
    /// </summary>
    [Fact]
    public void Move_AxesMoveThePlayerAtItsSpeedAndItFacesTheCursor()
    {
        Run("hold Horizontal 1", "hold Vertical -0.2", "wait 1", "hold Horizontal 0", "hold Vertical 0");
        Assert.Equal(5, ThePlayer.transform.position.x, 1);
        Assert.Equal(-5, ThePlayer.transform.position.y, 1);

        // A cursor far to the left gives the player a negative x scale, and one far to the right a
        // positive one.
        Run("mouse 100 540", "wait 0.1");
        Assert.True(ThePlayer.transform.localScale.x < 0);
        Run("mouse 1800 540", "wait 0.1");
        Assert.True(ThePlayer.transform.localScale.x > 0);
    }

    /// <summary>
    /// After one second moving up, the camera sits level with the player at z -20 and orthographic
    /// size 12. With the scroll held at 1, half a second moves it to about -21.5, which is 3 units
    /// a second. Three more seconds would pass -30 but it stops at -30, and a large negative scroll
    /// brings it back no nearer than -20.
    /// </summary>
    [Fact]
    public void Camera_FollowsThePlayerZoomsBetweenLimitsAndShowsTheReticle()
    {
        string screen = Run("hold Vertical 1", "wait 1", "hold Vertical 0", "show");
        Assert.Contains("cursor Reticle", screen);
        Transform camera = Camera.main.transform;
        Assert.Equal(12, Camera.main.orthographicSize);
        Assert.Equal(ThePlayer.transform.position.y, camera.position.y, 3);
        Assert.Equal(-20, camera.position.z);

        Run("hold Mouse ScrollWheel 1", "wait 0.5");
        Assert.Equal(-21.5, camera.position.z, 0.05);
        Run("wait 3");
        Assert.Equal(-30, camera.position.z);
        Run("hold Mouse ScrollWheel -100", "wait 1");
        Assert.Equal(-20, camera.position.z);
    }

    /// <summary>
    /// Within 0.1 s wave one has two enemies, each 7.8 to 12 units from the player. One second
    /// later each is about 2 units closer, and each moves by its EB_MoveToPlayer component.
    /// </summary>
    [Fact]
    public void WavesAndEnemies_SpawnAroundThePlayerAndChaseIt()
    {
        Run("wait 0.1");
        Enemy[] enemies = Host.Objects.Select(o => o.GetComponent<Enemy>()).Where(e => e != null).ToArray();
        Assert.Equal(2, enemies.Length);
        float[] distances = enemies.Select(e => Vector3.Distance(e.transform.position, ThePlayer.transform.position)).ToArray();
        Assert.All(distances, d => Assert.InRange(d, 7.8f, 12f));
        Assert.All(enemies, e => Assert.NotNull(e.GetComponent<EB_MoveToPlayer>()));

        Run("wait 1");
        for (int i = 0; i < enemies.Length; i++)
            Assert.Equal(distances[i] - 2, Vector3.Distance(enemies[i].transform.position, ThePlayer.transform.position), 1);
    }

    /// <summary>
    /// Brick Throw is already held from the start, so only the other weapons go through the
    /// interact window first. The target from Dummy sits at (2.2, 0) with the cursor to the lower
    /// right. The test passes once any damage is recorded while a projectile of the listed type
    /// exists.
    /// </summary>
    [Theory]
    [InlineData("Meat Cry", typeof(Tear))]
    [InlineData("Meat Daki", typeof(Daki))]
    [InlineData("Fox Stink", typeof(FoxStink))]
    [InlineData("Mini Tweet", typeof(MiniTweet))]
    [InlineData("Wan Wan", typeof(WanWan))]
    [InlineData("Brick Throw", typeof(Brick))]
    public void Weapons_EachFiresAndHurtsTheEnemiesItTouches(string weapon, System.Type projectile)
    {
        if (weapon != "Brick Throw")
            PickThroughInteract(weapon);
        Dummy(2.2f, 0);
        Run("mouse 1500 800");
        // The starting Brick Throw first fires two seconds in; the others hit before that.
        Assert.True(WaitFor(() => DataManager.Instance.DamageInflicted > 0, weapon == "Brick Throw" ? 2.5f : 1.9f));
        // Compares exact runtime types, so a subclass of the listed projectile would not count.
        Assert.Contains(Host.Objects, o => o.GetComponent<MonoBehaviour>()?.GetType() == projectile);
    }

    /// <summary>
    /// Wave one's two kills give 20 points, 10 each. The last kill stops time and shows both
    /// level-up buttons.
    /// </summary>
    [Fact]
    public void Kills_AddScoreAndTheWavesLastKillOpensTheLevelUpSelection()
    {
        PlayToLevelUp();
        Assert.Equal(20, DataManager.Instance.Score);
        Assert.Equal(0, WaveManager.Instance.EnemiesLeft);
        Assert.Equal(0, Time.timeScale);
        string screen = Run("show");
        Assert.Contains("New Items (0, 0, 0) [button]", screen);
        Assert.Contains("Upgrades (0, 0, 0) [button]", screen);
    }

    /// <summary>
    /// The first pickup is placed 30 units away so the player never touches it. From 70 health a
    /// touched pickup gives 90, so it heals 20. A second at 90 stops at 100, the maximum. The far
    /// pickup is still active 4.9 s after its Init and gone by 5.1 s.
    /// </summary>
    [Fact]
    public void HealthPickup_HealsUpToMaxHealthAndExpires()
    {
        Run("wait 0.2");
        HealthPickUp expiring = PoolManager.Get(Level.Assets.HealthPickUp).GetComponent<HealthPickUp>();
        expiring.Init(new Vector3(0, 30, 0));
        Stats.Current_Health = 70;
        HealthPickUp pickUp = PoolManager.Get(Level.Assets.HealthPickUp).GetComponent<HealthPickUp>();
        pickUp.Init(ThePlayer.transform.position);
        Run("wait 0.1");
        Assert.Equal(90, Stats.Current_Health);
        Assert.False(pickUp.gameObject.activeSelf);
        Assert.Contains("Health (0, 0, 0) text \"90 / 100\"", Run("show"));

        PoolManager.Get(Level.Assets.HealthPickUp).GetComponent<HealthPickUp>().Init(ThePlayer.transform.position);
        Run("wait 0.1");
        Assert.Equal(100, Stats.Current_Health);

        Run("wait 4.7");
        Assert.True(expiring.gameObject.activeSelf);
        Run("wait 0.2");
        Assert.False(expiring.gameObject.activeSelf);
    }

    /// <summary>
    /// Placed on the player, the target costs 10 health within 0.1 s and drops the sprite's alpha
    /// to 0.6. Health is still 90 0.7 s after placement and 80 by 0.9 s, so the next hit waits out
    /// that window. The slider reads 80 / 100 = 0.8.
    /// </summary>
    [Fact]
    public void PlayerDamage_HurtsOncePerInvulnerabilityWindowAndDeathShowsTheScore()
    {
        Run("wait 0.2");
        Dummy(0, 0);
        Run("wait 0.1");
        Assert.Equal(90, Stats.Current_Health);
        Assert.Equal(0.6f, ThePlayer.GetComponent<SpriteRenderer>().color.a);
        Run("wait 0.6");
        Assert.Equal(90, Stats.Current_Health);
        string screen = Run("wait 0.2", "show");
        Assert.Equal(80, Stats.Current_Health);
        Assert.Contains("Health (0, 0, 0) text \"80 / 100\"", screen);
        Assert.Contains("HealthSlider (0, 0, 0) slider 0.8", screen);

        Die();
        Assert.Equal(0, Time.timeScale);
        DataManager.Instance.CalculateScore();
        Assert.Equal(DataManager.Instance.FinalScore.ToString(), Text("FinalScore"));
        // This early in the first wave the final score is expected to come out negative.
        Assert.True(DataManager.Instance.FinalScore < 0);
    }

    /// <summary>
    /// The three offered sprites differ. Names ending in "Up" are treated as stat boosts, so the
    /// first other name is a weapon. Picking it fills AttackSlot1 beside the Brick Throw, closes
    /// the window and starts wave two with three enemies at time scale 1.
    /// </summary>
    [Fact]
    public void NewItem_AWeaponJoinsTheSlotsAndLeavesThePoolAndTheNextWaveStarts()
    {
        PlayToLevelUp();
        Run("click New Items");
        Assert.Null(Active("LevelUpSelection"));
        string[] offered = Enumerable.Range(1, 3).Select(i => Active("Item " + i + " Image").GetComponent<UnityEngine.UI.Image>().sprite.name).ToArray();
        Assert.Equal(3, offered.Distinct().Count());
        int weapon = System.Array.FindIndex(offered, name => !name.EndsWith("Up"));
        Assert.True(weapon >= 0, "a weapon is offered with this seed");

        Run("click Item " + (weapon + 1));
        Assert.Equal(2, ThePlayer.GetPlayerAttackSlots().GetAttackSlotList().Count);
        Assert.Contains("AttackSlot1 (0, 0, 0) image " + offered[weapon], Run("show"));
        Assert.Null(Active("NewItemWindow"));
        Assert.Equal(2, WaveManager.Instance.CurrentWave);
        Assert.Equal(3, WaveManager.Instance.EnemiesLeft);
        Assert.Equal(1, Time.timeScale);

        // Falls back to the host's object list when FindObjectOfType gives null, which in Unity it
        // does for components on inactive objects.
        UI_PickNewEquipment picks = Object.FindObjectOfType<UI_PickNewEquipment>() ?? Host.Objects.Select(o => o.GetComponent<UI_PickNewEquipment>()).First(p => p != null);
        // Thirty fresh draws never offer the picked weapon again, so picking removes it from the
        // pool.
        for (int i = 0; i < 30; i++)
        {
            picks.SetRandomOptions();
            Assert.DoesNotContain(offered[weapon], new[] { picks.GetOption1(), picks.GetOption2(), picks.GetOption3() }.Select(o => o.name));
        }
    }

    /// <summary>
    /// With one weapon held, the first upgrade text shows the Brick Throw's current description and
    /// the second reads "No Upgrade Available".
    /// </summary>
    [Fact]
    public void Upgrade_LevelsAHeldWeaponAndIsNotOfferedWhenNoneCan()
    {
        PlayToLevelUp();
        Base_Attack brickThrow = ThePlayer.GetPlayerAttackSlots().GetAttackSlotList()[0].GetComponent<Base_Attack>();
        string description = brickThrow.GetDiscription();
        Run("click Upgrades");
        Assert.Equal(description, Text("Upgrade 1 Text"));
        Assert.Equal("No Upgrade Available", Text("Upgrade 2 Text"));
        Run("click Upgrade 1");
        // The description names what the next upgrade brings. After one upgrade it announces the
        // second brick, which RuleTests sees arrive only with the second upgrade.
        Assert.Equal("a second brick; damage +10%, size +25%, cooldown -10%", brickThrow.GetDiscription());
        Assert.Null(Active("UpgradesWindow"));
        Assert.Equal(2, WaveManager.Instance.CurrentWave);
        Assert.Equal(1, Time.timeScale);

        // Four more upgrades make five in all, after which CanUpgrade is false. StopWave then
        // reopens the selection with Upgrades not interactable, and clicking it reports that
        // rather than opening the window.
        for (int level = 2; level < 6; level++)
            brickThrow.Upgrade();
        Assert.False(brickThrow.CanUpgrade());
        WaveManager.Instance.StopWave();
        Assert.Contains("Upgrades (0, 0, 0) [button, not interactable]", Run("show"));
        Assert.Contains("not interactable", Run("click Upgrades"));
    }

    /// <summary>
    /// Brick Throw is held from the start, so the weapons array is Brick Throw, Meat Cry, Mini
    /// Tweet in slot order. One of each boost raises health and maximum health from 100 to 120 and
    /// speed from 5 to 5.5. It shortens the first two weapons' cycles to about 0.9 s and 0.675 s.
    /// It leaves the active bricks, tears and birds at scale 1.1.
    /// </summary>
    [Fact]
    public void StatBoosts_ChangeEveryHeldWeaponAndThePlayer()
    {
        Run("wait 1.1");
        PickThroughInteract("Meat Cry");
        PickThroughInteract("Mini Tweet");
        Base_Attack[] weapons = ThePlayer.GetPlayerAttackSlots().GetAttackSlotList().Select(w => w.GetComponent<Base_Attack>()).ToArray();
        foreach (string boost in new[] { "AttackUp", "HasteUp", "SizeUp", "HealthUp", "SpeedUp" })
            Item(boost).GetComponent<StatBoostBase>().OnPick();

        Assert.Equal(120, Stats.Current_Health);
        Assert.Equal(120, Stats.Current_Max_Health);
        Assert.Equal(5.5f, Stats.Current_Speed, 3);
        Assert.Equal(0.9, Cycle(weapons[0]), 0.02);
        Assert.Equal(0.675, Cycle(weapons[1]), 0.02);
        Assert.All(Host.Objects.Where(o => o.activeSelf && (o.GetComponent<Brick>() != null || o.GetComponent<Tear>() != null || o.GetComponent<MiniTweet>() != null)),
            projectile => Assert.Equal(1.1f, projectile.transform.localScale.x, 3));

        float before = DataManager.Instance.DamageInflicted;
        Dummy(0, 2.2f);
        Run("mouse 960 1000");
        Assert.True(WaitFor(() => DataManager.Instance.DamageInflicted > before, 1));
        // A boosted brick (10 + 10%), tear (8 + 10%) or bird (6 + 10%), whichever reaches it first.
        Assert.Contains(System.Math.Round(DataManager.Instance.DamageInflicted - before, 1), new[] { 11, 8.8, 6.6 });
        AssertPauseTexts(" + 10%");
    }

    /// <summary>Pauses, expects every stat text of the pause menu to read the given bonus, and resumes.</summary>
    static void AssertPauseTexts(string bonus)
    {
        Run("press Pause");
        Assert.All(new[] { "Attack", "Haste", "Speed", "Size" }, stat => Assert.Equal(bonus, Text(stat)));
        // The second press resumes, so callers go on with time running.
        Run("press Pause");
    }

    /// <summary>
    /// While paused, half a second of held Horizontal leaves the player at the origin and the enemy
    /// where it was. Pause and Back both resume at time scale 1 and hide PauseMenu.
    /// </summary>
    [Fact]
    public void Pause_StopsTimeAndShowsTheStatsUntilPauseOrBack()
    {
        Run("wait 0.5");
        AssertPauseTexts(" + 0%");
        Run("press Pause");
        Assert.Equal(0, Time.timeScale);
        Vector3 enemy = Host.Objects.First(o => o.GetComponent<Enemy>() != null).transform.position;
        Run("hold Horizontal 1", "wait 0.5", "hold Horizontal 0");
        Assert.Equal(Vector3.zero, ThePlayer.transform.position);
        Assert.Equal(enemy, Host.Objects.First(o => o.GetComponent<Enemy>() != null).transform.position);

        Run("press Pause");
        Assert.Equal(1, Time.timeScale);
        Assert.Null(Active("PauseMenu"));
        Run("press Pause", "click Back");
        Assert.Equal(1, Time.timeScale);
        Assert.Null(Active("PauseMenu"));
    }

    [Fact]
    public void EquipmentWindow_InteractTogglesItWithFreshPicks()
    {
        Run("press Interact");
        Assert.NotNull(Active("NewItemWindow"));
        Assert.NotEqual("", Text("Item 1 Text"));
        Run("press Interact");
        Assert.Null(Active("NewItemWindow"));
    }

    /// <summary>
    /// Submitting after death hides GameOverScreen, writes the name into save slot 0 and shows the
    /// list with Restart but no Back. Opening the list from the game over screen's High Scores
    /// button shows Back instead, and Back returns to the game over screen.
    /// </summary>
    [Fact]
    public void HighScores_SubmitKeepsTheListSavedAndShownAndBackReturns()
    {
        Run("wait 0.2");
        Die();
        string screen = Run("type NameField Alice", "click Submit", "show");
        string score = DataManager.Instance.FinalScore.ToString();
        Assert.Contains("Name0 (0, 0, 0) text \"Alice\"", screen);
        // Score rows are named by their index, so "0" is the first row's score and "Name0" its
        // name.
        Assert.Contains("0 (0, 0, 0) text \"" + score + "\"", screen);
        Assert.Contains("YourScore (0, 0, 0) text \"" + score + "\"", screen);
        Assert.Contains("Restart (0, 0, 0) [button]", screen);
        Assert.DoesNotContain("Back", screen);
        Assert.Null(Active("GameOverScreen"));
        Assert.Equal("Alice", SaveSystem.LoadPlayerData(0).Name[0]);

        Run("click Restart", "wait 0.2");
        Die();
        screen = Run("click High Scores", "show");
        Assert.Contains("Back (0, 0, 0) [button]", screen);
        Assert.DoesNotContain("Restart", screen);
        Assert.Contains("Name0 (0, 0, 0) text \"Alice\"", screen);
        Run("click Back");
        Assert.Null(Active("HighScoreScreen"));
        Assert.NotNull(Active("GameOverScreen"));
    }

    /// <summary>
    /// After the restart the game is at wave 1, time scale 1 and 100 health, with the fade fully
    /// opaque and a single DataManager. Score and damage are zeroed, and the pause texts are back
    /// at 0%. HealthUp then gives 120 / 120 again, so earlier boosts do not carry over. After 2 s
    /// the fade is below half and wave one's two enemies are active.
    /// </summary>
    [Fact]
    public void Restart_ReloadsTheLevelThroughTheFadeFromWaveOne()
    {
        PlayToLevelUp();
        Run("click New Items", "click Item 1");
        Assert.Equal(2, WaveManager.Instance.CurrentWave);
        Item("AttackUp").GetComponent<StatBoostBase>().OnPick();
        Die();
        Run("type NameField Bob", "click Submit", "click Restart", "wait 0.1");

        Assert.Equal(1, WaveManager.Instance.CurrentWave);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(100, Stats.Current_Health);
        Assert.Equal(1f, Object.FindObjectOfType<CanvasGroup>().alpha, 1);
        Assert.Single(Host.Objects, o => o.name == "DataManager");
        Assert.Equal(new[] { 0f, 0, 0 }, new[] { DataManager.Instance.Score, DataManager.Instance.DamageInflicted, DataManager.Instance.DamageTaken });
        AssertPauseTexts(" + 0%");
        Item("HealthUp").GetComponent<StatBoostBase>().OnPick();
        Assert.Equal((120, 120), (Stats.Current_Health, Stats.Current_Max_Health));
        Run("wait 2");
        Assert.True(Object.FindObjectOfType<CanvasGroup>().alpha < 0.5f);
        Assert.Equal(2, Host.Objects.Count(o => o.GetComponent<Enemy>() != null && o.activeSelf));

        // A scene with no Fade reloads too, although RestartLevel has stopped time.
        Object.Destroy(Object.FindObjectOfType<Fade>().gameObject);
        Run("wait 0.1");
        LevelManager.Instance.RestartLevel();
        Run("wait 0.1");
        Assert.Equal(1, Time.timeScale);
        Assert.NotNull(Object.FindObjectOfType<Fade>());
    }

    /// <summary>
    /// Quit in the pause menu sets the host's quit flag. Level.Start begins a fresh run with it
    /// cleared, dying alone leaves it cleared, and the game over screen's Quit sets it again.
    /// </summary>
    [Fact]
    public void Quit_TheGameOverAndPauseMenuButtonsEndTheProgram()
    {
        Run("press Pause", "click Quit");
        Assert.True(Host.QuitRequested);

        Level.Start();
        Run("wait 0.2");
        Die();
        Assert.False(Host.QuitRequested);
        Run("wait 0.1", "click Quit");
        Assert.True(Host.QuitRequested);
    }
}
