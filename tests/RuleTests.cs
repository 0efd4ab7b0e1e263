/*
 * Checks the rules under the jobs, mostly by calling game methods directly rather than through
 * input. It covers weapon levels and projectile patterns, the fire-rate floor, enemy health and
 * knockback, the dasher, wave growth, high score order and the final score, the new-item pool and
 * upgrade modifiers. Helpers hold the wave open so time keeps running. They hand the player a
 * weapon copy and wait for a weapon's cooldown to reach zero before collecting the projectiles
 * active at that moment.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules, branches and error paths that the jobs rest on.</summary>
public class RuleTests : Session
{
    /// <summary>One frame in, keeps the wave from ending so that time runs on.</summary>
    static void EndlessWave()
    {
        Run("wait 0.05");
        // With 1000 left the wave's last kill never comes, so the level-up selection does not stop
        // time during long waits.
        WaveManager.Instance.EnemiesLeft = 1000;
    }

    /// <summary>Gives the player a weapon the way a picked new item is given.</summary>
    static Base_Attack Give(string weapon)
    {
        // Upgrades go to this copy, so the Item prefab keeps its first-level description, which
        // the levelling theory reads.
        GameObject copy = Object.Instantiate(Item(weapon));
        ThePlayer.GetPlayerAttackSlots().AddToEquipmentList(copy);
        return copy.GetComponent<Base_Attack>();
    }

    /// <summary>Waits for the weapon's next attack and returns the projectiles it has just placed.</summary>
    static T[] NextAttack<T>(Base_Attack weapon) where T : Component
    {
        // The short wait lets the timer move off zero first, so the wait that follows catches the
        // next attack rather than one just made.
        Run("wait 0.05");
        Assert.True(WaitFor(() => weapon.Current_Time_To_Next_Attack == 0, 3));
        // Returns every active projectile of the type, older ones included, so callers filter by
        // spawn position.
        return Host.Objects.Where(o => o.activeSelf).Select(o => o.GetComponent<T>()).Where(p => p != null).ToArray();
    }

    [Fact]
    public void BrickThrow_LevelsTwoAndFourAddABrickAndTheLastLevelTurnsThemGolden()
    {
        EndlessWave();
        Run("wait 1.1", "mouse 1500 540");
        Base_Attack weapon = ThePlayer.GetPlayerAttackSlots().GetAttackSlotList()[0].GetComponent<Base_Attack>();
        // New bricks sit exactly 1.5 units from the player, where a throw places them; older ones
        // have moved on.
        Brick[] Fresh() => NextAttack<Brick>(weapon).Where(b => System.Math.Abs(Vector3.Distance(b.transform.position, ThePlayer.transform.position) - 1.5f) < 0.01f).ToArray();
        Assert.Single(Fresh());
        weapon.Upgrade();
        Assert.Single(Fresh());
        weapon.Upgrade();
        Assert.Equal(2, Fresh().Length);
        weapon.Upgrade();
        weapon.Upgrade();
        Brick[] bricks = Fresh();
        Assert.Equal(3, bricks.Length);
        // Three bricks spread at -15, 0 and 15 degrees about the cursor to the right, measured
        // from the origin where the player stands.
        Assert.Equal(new[] { -15f, 0, 15 }, bricks.Select(b => Mathf.Atan2(b.transform.position.y, b.transform.position.x) * Mathf.Rad2Deg)
            .Select(a => (float)System.Math.Round(a)).OrderBy(a => a));
        // The fifth upgrade is the last, and bricks thrown after it use the Golden Brick sprite.
        Assert.True(weapon.CanUpgrade());
        weapon.Upgrade();
        Assert.False(weapon.CanUpgrade());
        Assert.All(Fresh(), b => Assert.Equal("Golden Brick", b.GetComponent<SpriteRenderer>().sprite.name));
    }

    [Fact]
    public void FireRate_IsHeldAtHalfASecondWhateverTheHaste()
    {
        EndlessWave();
        Run("wait 1.1");
        Base_Attack weapon = ThePlayer.GetPlayerAttackSlots().GetAttackSlotList()[0].GetComponent<Base_Attack>();
        // Even with this haste the measured cycle stays at 0.5 s.
        DataManager.Instance.UpdateHaste(0.9f);
        Assert.Equal(0.5, Cycle(weapon), 0.02);
    }

    [Fact]
    public void MeatDaki_SwingsASecondPillowFromLevelFive()
    {
        EndlessWave();
        Base_Attack weapon = Give("Meat Daki");
        Assert.Single(NextAttack<Daki>(weapon));
        // After four upgrades one pillow still swings. Only after the fifth, when CanUpgrade turns
        // false, do two swing.
        for (int level = 1; level < 5; level++)
            weapon.Upgrade();
        Assert.Single(NextAttack<Daki>(weapon));
        weapon.Upgrade();
        Assert.False(weapon.CanUpgrade());
        Assert.Equal(2, NextAttack<Daki>(weapon).Length);
    }

    [Theory]
    [InlineData("Meat Cry")]
    [InlineData("Fox Stink")]
    [InlineData("Mini Tweet")]
    [InlineData("Wan Wan")]
    public void Weapons_StopLevellingAtLevelSixWithADescriptionForEachLevel(string name)
    {
        Run("wait 0.05");
        Base_Attack weapon = Give(name);
        // The prefab's description comes first, then the held copy's before each upgrade. The loop
        // ends when CanUpgrade turns false, and six different texts are expected.
        var descriptions = new System.Collections.Generic.List<string> { Item(name).GetComponent<Base_Attack>().GetDiscription() };
        while (weapon.CanUpgrade())
        {
            descriptions.Add(weapon.GetDiscription());
            weapon.Upgrade();
        }
        Assert.Equal(6, descriptions.Distinct().Count());
    }

    [Fact]
    public void WanWan_BarksThreeLettersAQuarterTurnFurtherEachTime()
    {
        EndlessWave();
        Base_Attack weapon = Give("Wan Wan");
        foreach (Vector3 spawn in new[] { new Vector3(1.5f, 0, 0), new Vector3(0, 1.5f, 0) })
        {
            // Each bark places three letters 1.5 units from the player, first along +x and then
            // along +y, a quarter turn on. Their velocities point at the aim and 45 degrees to
            // either side.
            WanWan[] letters = NextAttack<WanWan>(weapon).Where(l => Vector3.Distance(l.transform.position, spawn) < 0.01f).ToArray();
            Assert.Equal(3, letters.Length);
            float aim = Mathf.Atan2(spawn.y, spawn.x) * Mathf.Rad2Deg;
            Assert.Equal(new[] { aim - 45, aim, aim + 45 }, letters.Select(l => l.GetComponent<Rigidbody2D>().velocity)
                .Select(v => (float)System.Math.Round(Mathf.Atan2(v.y, v.x) * Mathf.Rad2Deg)).OrderBy(a => a));
        }
    }

    [Fact]
    public void Enemy_HealthGrowsWithTheWaveAndOnlyTheLastKillStopsIt()
    {
        Run("wait 0.1");
        WaveManager.Instance.CurrentWave = 3;
        WaveManager.Instance.EnemiesLeft = 2;
        Enemy enemy = PoolManager.Get(Level.Assets.Walker).GetComponent<Enemy>();
        enemy.Init(new Vector3(0, 30, 0));
        // At wave three a walker survives 14 damage but not 15. A knockback of (3, 0) sets its
        // velocity to (5, 0), which is back to zero within 0.3 s.
        enemy.ApplyDamage(14, new Vector2(3, 0));
        Assert.True(enemy.gameObject.activeSelf);
        Assert.Equal(new Vector2(5, 0), enemy.GetComponent<Rigidbody2D>().velocity);
        Run("wait 0.3");
        Assert.Equal(Vector2.zero, enemy.GetComponent<Rigidbody2D>().velocity);

        // This kill is not the wave's last (2 left), so it adds 10 points and time runs on. Damage
        // to the dead enemy is not counted: 14 + 1 = 15.
        enemy.ApplyDamage(1, Vector2.zero);
        Assert.False(enemy.gameObject.activeSelf);
        Assert.Equal(10, DataManager.Instance.Score);
        Assert.Equal(1, Time.timeScale);
        enemy.ApplyDamage(5, Vector2.zero);
        Assert.Equal(15, DataManager.Instance.DamageInflicted);

        enemy = PoolManager.Get(Level.Assets.Walker).GetComponent<Enemy>();
        enemy.Init(new Vector3(0, 30, 0));
        // The kill that takes EnemiesLeft to zero stops time and opens the level-up selection.
        enemy.ApplyDamage(100, Vector2.zero);
        Assert.Equal(0, WaveManager.Instance.EnemiesLeft);
        Assert.Equal(0, Time.timeScale);
        Assert.NotNull(Active("LevelUpSelection"));
    }

    [Fact]
    public void Dasher_DashesWhenCloseFacesThePlayerAndShrugsOffKnockback()
    {
        EndlessWave();
        Enemy dasher = PoolManager.Get(Level.Assets.Dasher).GetComponent<Enemy>();
        // Six units to the right, the dasher turns to face the player, then dashes at -15 along x.
        // It disables FaceTowardsPlayer while dashing and ignores vertical knockback. It stops
        // past the player and turns back within 0.1 s.
        dasher.Init(new Vector3(6, 0, 0));
        Rigidbody2D body = dasher.GetComponent<Rigidbody2D>();
        Run("wait 0.05");
        Assert.True(dasher.transform.localScale.x < 0);
        Assert.True(WaitFor(() => body.velocity != Vector2.zero, 2));
        Assert.Equal(-15, body.velocity.x, 0.01);
        Assert.True(dasher.GetComponent<EB_MoveThenDash>().GetIsDashing());
        Assert.False(dasher.GetComponent<FaceTowardsPlayer>().enabled);
        dasher.ApplyDamage(1, new Vector2(0, 10));
        Assert.Equal(0, body.velocity.y);

        Run("wait 2");
        Assert.Equal(Vector2.zero, body.velocity);
        Assert.True(dasher.transform.position.x < ThePlayer.transform.position.x);
        Run("wait 0.1");
        Assert.True(dasher.transform.localScale.x > 0);
    }

    [Fact]
    public void Waves_GrowByHalfRoundedDownAndTheDasherJoinsFromWaveThree()
    {
        Run("wait 0.1");
        WaveManager waves = WaveManager.Instance;
        var sizes = new System.Collections.Generic.List<(int, int)>();
        // Each StartWave adds half the previous size, rounded down: 2+1=3, 3+1=4, 4+2=6, 6+3=9,
        // 9+4=13. From wave three the spawnable index rises to 1, which lets a dasher appear.
        // OnLevelReset returns to wave 1 with 2 enemies and index 0.
        for (int wave = 2; wave <= 6; wave++)
        {
            waves.StartWave();
            sizes.Add((waves.TotalWaveEnemyCount, waves.MaxIndexOfSpawnableEnemies));
        }
        Assert.Equal(new[] { (3, 0), (4, 1), (6, 1), (9, 1), (13, 1) }, sizes);
        Assert.True(WaitFor(() => Host.Objects.Any(o => o.GetComponent<EB_MoveThenDash>() != null), 1));

        waves.OnLevelReset();
        Assert.Equal((1, 2, 0), (waves.CurrentWave, waves.EnemiesLeft, waves.MaxIndexOfSpawnableEnemies));
    }

    [Fact]
    public void HighScores_StayInDescendingOrderTiesGoAfterAndAFullListDropsTheLast()
    {
        Run("wait 0.1");
        DataManager data = DataManager.Instance;
        // Equal scores go after those already listed, so e (30) follows b (30).
        foreach (var (name, score) in new[] { ("a", 50f), ("b", 30f), ("c", 10f), ("d", 40f), ("e", 30f) })
            data.UpdateHighScore(new HighScore(name, score));
        Assert.Equal("a d b e c", string.Join(' ', data.HighScoreList.TakeWhile(h => h != null).Select(h => h.Name)));

        // Ninety-five zero scores fill the list to 100 entries. Adding "top" then drops the last,
        // low99, leaving low98 as the hundredth entry in the list and its Name99 text.
        for (int i = 5; i < 100; i++)
            data.UpdateHighScore(new HighScore("low" + i, 0));
        data.UpdateHighScore(new HighScore("top", 99));
        Assert.Equal("top", data.HighScoreList[0].Name);
        Assert.Equal("low98", data.HighScoreList[99].Name);
        Assert.Equal("low98", Host.Objects.Single(o => o.name == "Name99").GetComponent<TMPro.TextMeshProUGUI>().text);

        // From score 100, damage dealt 250, damage taken 20 and wave 3, CalculateScore gives 450.
        data.Score = 100;
        data.DamageInflicted = 250;
        data.DamageTaken = 20;
        WaveManager.Instance.CurrentWave = 3;
        data.CalculateScore();
        Assert.Equal(450, data.FinalScore);
    }

    [Fact]
    public void NewItemPicks_AreThreeDifferentItemsAndKeepTheOldOnesWhenThePoolRunsShort()
    {
        UI_PickNewEquipment picks = Host.Objects.Select(o => o.GetComponent<UI_PickNewEquipment>()).First(p => p != null);
        for (int i = 0; i < 100; i++)
        {
            picks.SetRandomOptions();
            Assert.Equal(3, new[] { picks.GetOption1(), picks.GetOption2(), picks.GetOption3() }.Distinct().Count());
        }
        GameObject second = picks.GetOption2(), third = picks.GetOption3();
        // After nine removals from the front of the pool, the next draw offers NewItems[9] first.
        // The second and third options stay as they were.
        for (int i = 0; i < 9; i++)
            picks.RemoveFromOptions(0);
        picks.SetRandomOptions();
        Assert.Equal(Level.Assets.NewItems[9], picks.GetOption1());
        Assert.Equal((second, third), (picks.GetOption2(), picks.GetOption3()));
    }

    [Fact]
    public void UpgradePath_EachLevelStacksOnThePrevious()
    {
        var path = new UpgradePath();
        path.Init();
        path.SetModifiers(0.25f, new Vector2(0.1f, 0.1f), 0.1f);
        path.SetModifiers(0.1f, Vector2.zero, 0.25f);
        // Modifiers add rather than multiply: 0.25+0.1, 0.1+0 and 0.1+0.25.
        Assert.Equal((0.35f, 0.1f, 0.35f), (path.DamageModifier, path.SizeModifier.x, path.CoolDownModifier));
    }
}
