// Plays the engine's part: builds the level (build index 0) the way the engine would load it, with
// every serialized field set and every reference joined, and its prefab assets. Art is a blank
// placeholder sprite named after what it shows.
using System.Collections.Generic;
using EnumNames;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static class Level
{
    /// <summary>The prefab assets, outside every scene.</summary>
    public static Prefabs Assets { get; private set; }

    /// <summary>A fresh play session: registers the level and loads it.</summary>
    public static void Start()
    {
        Host.Reset();
        // PoolManager keys its pools by prefab object, and the Prefabs built below are new
        // objects. Pools kept from an earlier session could never be reached again and would only
        // go on holding that session's copies.
        PoolManager.EmptyPoolsOnLevelChange();
        // MakingAssets is on only while the Prefabs constructor runs. It is therefore set for
        // exactly the objects created there, and for none of those Build creates when the scene
        // loads.
        Host.MakingAssets = true;
        Assets = new Prefabs();
        Host.MakingAssets = false;
        // The lambda reads Assets when the scene loads, not when it is registered. Every load of
        // build index 0 therefore builds a fresh scene around the one prefab set made above, so
        // Assets must be assigned before the scene loads.
        Host.RegisterScene(0, "Level", () => Build(Assets));
        Host.LoadScene(0);
    }

    public class Prefabs
    {
        /// <summary>
        /// BrickThrow is handed to the player's AttackSlots and kept out of NewItems. Walker and
        /// Dasher go to the enemy spawner, and HealthPickUp is the drop both enemies carry.
        /// </summary>
        public GameObject BrickThrow, Walker, Dasher, HealthPickUp;
        /// <summary>
        /// Ten entries, five weapons then five stat boosts. Build hands a copy of them to the
        /// new-item window.
        /// </summary>
        public List<GameObject> NewItems;

        public Prefabs()
        {
            // The pickup is built first because both enemy prefabs take it as their HealthDrop, so
            // it has to exist before Enemy is called.
            GameObject healthPickUp = HealthPickUp = Body("HealthPickUp");
            healthPickUp.AddComponent<HealthPickUp>().Set("LifeSpan", 5).Set("HealAmount", 20);
            healthPickUp.AddComponent<RotateOverTime>();
            Walker = Enemy("Walker", 2, 10, healthPickUp);
            Walker.AddComponent<EB_MoveToPlayer>();
            Dasher = Enemy("Dasher", 3, 15, healthPickUp);
            // Dasher gets EB_MoveThenDash with a trigger distance of 4, where Walker gets
            // EB_MoveToPlayer. Otherwise the two differ only in speed (3 against 2) and damage (15
            // against 10).
            Dasher.AddComponent<EB_MoveThenDash>().Set("distanceToPlayerToTriggerDash", 4);

            GameObject brick = Projectile("Brick");
            // FinalSprite is a second sprite held on the Brick component, apart from the
            // placeholder that Body put on the SpriteRenderer.
            brick.AddComponent<Brick>().Set("Size", Vector3.one).Set("Speed", 10).Set("FinalSprite", new Sprite("Golden Brick"));
            // After damage, fire rate and duration, the six strings form the params array stored
            // as Discription, in the order given: the weapon's own line first, then five more.
            // Every weapon below passes six the same way.
            BrickThrow = Weapon<ATT_Brick_Throw>("Brick Throw", brick, 10, 1, 1, "throws bricks at the cursor",
                "damage +25%", "a second brick; damage +10%, size +25%, cooldown -10%", "damage +10%, size +30%, cooldown -25%",
                "a third brick; damage +20%, cooldown -10%", "golden bricks; damage +50%, size +30%, cooldown -50%");
            BrickThrow.GetComponent<ATT_Brick_Throw>().Set("NumberOfProjectiles", 1).Set("SpawnDistFromPlayer", 1.5f);

            GameObject tear = Projectile("Tear");
            tear.AddComponent<Tear>().Set("Size", Vector3.one).Set("Speed", 8);
            GameObject meatCry = Weapon<ATT_MeatCry>("Meat Cry", tear, 8, 0.75f, 1.5f, "cries tears that sweep around you",
                "damage +25%, cooldown -10%", "damage +10%, size +25%, cooldown -10%", "damage +10%, size +30%, cooldown -25%",
                "damage +30%, cooldown -10%", "damage +50%, size +30%, cooldown -50%");
            meatCry.GetComponent<ATT_MeatCry>().Set("AngleChange", 45);

            // Pillow is called again for SecondDaki below, so the two pillows are separate prefab
            // objects, each with its own Daki component and offset collider.
            GameObject meatDaki = Weapon<ATT_MeatDaki>("Meat Daki", Pillow("Daki"), 12, 1.5f, 0.8f, "swings a pillow around you",
                "damage +25%", "damage +10%, size +25%, cooldown -10%", "damage +20%, size +30%, cooldown -25%",
                "damage +20%, cooldown -10%", "a second pillow; damage +50%, size +30%, cooldown -50%");
            meatDaki.GetComponent<ATT_MeatDaki>().Set("NumberOfProjectiles", 1).Set("SecondDaki", Pillow("Second Daki"));

            // The cloud is a plain Body with a 2.5 radius collider and, unlike the projectiles, no
            // Rigidbody2D. Its weapon, like Mini Tweet's, is given a duration of 0.
            GameObject cloud = Body("Stink Cloud", "Untagged", 2.5f);
            cloud.AddComponent<FoxStink>();
            GameObject foxStink = Weapon<ATT_FoxStink>("Fox Stink", cloud, 4, 1, 0, "a stinking cloud that pulses around you",
                "size +30%", "damage +25%, cooldown -10%", "damage +10%, size +30%", "damage +20%, cooldown -25%",
                "damage +50%, size +50%, cooldown -25%");

            GameObject bird = Projectile("Mini Tweet");
            bird.AddComponent<MiniTweet>().Set("Size", Vector3.one).Set("rotationRad", 2.5f).Set("angleSpeed", 3);
            // The waypoint spawner is a prefab of its own, passed to ATT_MiniTweet as
            // SpawnerPrefab with 4 waypoints at Dist 2, not a child of the bird.
            GameObject spawner = Make("WayPointSpawner");
            spawner.AddComponent<WayPointSpawner>();
            GameObject miniTweet = Weapon<ATT_MiniTweet>("Mini Tweet", bird, 6, 1, 0, "a bird that circles you",
                "damage +25%", "damage +10%, size +25%, cooldown -10%", "damage +10%, size +30%, cooldown -25%",
                "damage +20%, cooldown -10%", "damage +50%, size +30%, cooldown -50%");
            miniTweet.GetComponent<ATT_MiniTweet>().Set("SpawnerPrefab", spawner).Set("NumberOfWaypoints", 4).Set("Dist", 2);

            // Letter is called three times, for W here and for A and N below, giving three
            // separate letter prefabs on one weapon.
            GameObject wanWan = Weapon<ATT_WanWan>("Wan Wan", Letter("W"), 7, 1.5f, 2, "barks three letters that wiggle outwards",
                "damage +25%, cooldown -10%", "damage +10%, size +25%, cooldown -10%", "damage +10%, size +30%, cooldown -25%",
                "damage +30%, cooldown -10%", "damage +50%, size +30%, cooldown -50%");
            wanWan.GetComponent<ATT_WanWan>().Set("AngleChange", 90).Set("Letter_A", Letter("A")).Set("Letter_N", Letter("N"))
                .Set("SpawnDistFromPlayer", 1.5f);

            // BrickThrow is absent, so only these five weapons and five boosts are in the list,
            // kept in this order.
            NewItems = new List<GameObject>
            {
                meatCry, meatDaki, foxStink, miniTweet, wanWan,
                Boost<AttackUp>("AttackUp", 0.1f, "Attack Up: every weapon's damage +10%"),
                Boost<HasteUp>("HasteUp", 0.1f, "Haste Up: every weapon's cooldown -10%"),
                Boost<HealthUp>("HealthUp", 20, "Health Up: max health +20"),
                Boost<SizeUp>("SizeUp", new Vector2(0.1f, 0.1f), "Size Up: every weapon +10% bigger"),
                Boost<SpeedUp>("SpeedUp", 0.1f, "Speed Up: movement speed +10%"),
            };
        }

        /// <summary>
        /// Every enemy shares BaseHealth 10, HealthGainPerWave 2, Score 10 and HealthDropChance 25;
        /// only speed, damage and the drop passed in differ. Each is tagged Enemy and gets a
        /// Rigidbody2D besides the collider from Body.
        /// </summary>
        static GameObject Enemy(string name, float speed, int damage, GameObject healthDrop)
        {
            GameObject enemy = Body(name, "Enemy");
            enemy.AddComponent<Rigidbody2D>();
            enemy.AddComponent<Enemy>().Set("Damage", damage).Set("Speed", speed).Set("BaseHealth", 10).Set("HealthGainPerWave", 2)
                .Set("Score", 10).Set("HealthDropChance", 25).Set("HealthDrop", healthDrop);
            enemy.AddComponent<FaceTowardsPlayer>();
            return enemy;
        }

        /// <summary>
        /// A projectile is a Body plus a Rigidbody2D, which moves it by its velocity each physics
        /// step.
        /// </summary>
        static GameObject Projectile(string name)
        {
            GameObject projectile = Body(name);
            projectile.AddComponent<Rigidbody2D>();
            return projectile;
        }

        /// <summary>The pillow turns around the player, so its circle sits out along its length.</summary>
        static GameObject Pillow(string name)
        {
            GameObject pillow = Body(name);
            // Collider2D's centre is the position plus the rotated offset times the scale. At
            // scale 1 the 0.5 radius circle therefore sits 2 units out along the pillow's local x
            // axis and turns with it.
            pillow.GetComponent<Collider2D>().offset = new Vector2(2, 0);
            pillow.AddComponent<Daki>().Set("Size", Vector3.one).Set("TotalRotation", 180);
            return pillow;
        }

        /// <summary>One letter of Wan Wan: its Letter child hits while it goes back and forth between two waypoints.</summary>
        static GameObject Letter(string name)
        {
            // The outer object carries the sprite, the Rigidbody2D and the WanWan component but no
            // collider; hits come only from its child.
            GameObject letter = Make("Letter " + name);
            letter.AddComponent<SpriteRenderer>().sprite = new Sprite("Letter " + name);
            letter.AddComponent<Rigidbody2D>();
            // The child named Letter sits at the outer object's origin. The two waypoints sit at
            // local y -0.75 and 0.75, 1.5 units apart, and all three move with the outer object.
            GameObject child = Body("Letter", "Untagged", 0.5f, letter.transform);
            child.AddComponent<HitDetectionForChildren>();
            letter.AddComponent<WanWan>().Set("Size", Vector3.one).Set("Speed", 6).Set("SpeedBetweenWPs", 4).Set("Letter", child)
                .Set("Waypoint1", Make("Waypoint1", letter.transform, -0.75f).transform)
                .Set("Waypoint2", Make("Waypoint2", letter.transform, 0.75f).transform);
            return letter;
        }

        /// <summary>
        /// A weapon is a bare object with no sprite renderer, collider or body, marked
        /// Equipment_Type.Weapon and given an image named after it. Its attack prefab, damage, fire
        /// rate and duration fill the Base_ fields.
        /// </summary>
        static GameObject Weapon<T>(string name, GameObject attack, float damage, float fireRate, float duration, params string[] discription) where T : Base_Attack
        {
            GameObject weapon = Make(name);
            weapon.AddComponent<T>().Set("equipmentType", Equipment_Type.Weapon).Set("EquipmentImage", new Sprite(name))
                .Set("Discription", discription).Set("Attack_Prefab", attack).Set("Base_Damage", damage)
                .Set("Base_FireRate", fireRate).Set("Base_AttackDuraration", duration);
            return weapon;
        }

        /// <summary>
        /// A boost is a bare object with only its image, its description and one modifier set.
        /// </summary>
        static GameObject Boost<T>(string name, object modifier, string discription) where T : StatBoostBase
        {
            GameObject boost = Make(name);
            boost.AddComponent<T>().Set("EquipmentImage", new Sprite(name)).Set("Discription", discription).Set("Modifier", modifier);
            return boost;
        }
    }

    /// <summary>The level: managers, camera, player, enemy spawner, the UI's screens and the fade.</summary>
    static void Build(Prefabs prefabs)
    {
        // Each manager sits on a root object of its own, with no field set on it.
        Make("DataManager").AddComponent<DataManager>();
        Make("LevelManager").AddComponent<LevelManager>();
        Make("WaveManager").AddComponent<WaveManager>();
        Make("UIManager").AddComponent<UIManager>();

        // Camera.main finds this camera only through the MainCamera tag; it also needs the Camera
        // enabled on an active object.
        GameObject camera = Make("Main Camera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        camera.AddComponent<MainCamera>();

        // The player is a Body tagged Player with the default 0.5 radius. PlayerSprite points back
        // at the player object itself, so sprite and Player share one object.
        GameObject player = Body("Player", "Player");
        Character character = player.AddComponent<Character>()
            .Set("Stats", new CharacterStats { Base_Health = 100, Base_Speed = 5, Current_Speed_Mod = 1 });
        // AttackSlots gets the BrickThrow prefab as its starting attack, the one weapon not among
        // NewItems.
        AttackSlots attackSlots = player.AddComponent<AttackSlots>().Set("StartingAttack", prefabs.BrickThrow);
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<Player>().Set("PlayerSprite", player).Set("AttackSlots", attackSlots).Set("PlayerCharacter", character);

        // With Camera's default orthographicSize of 5 on the default 1920 by 1080 screen, the view
        // spans 10 units high and about 17.8 wide. A camera centred on the player therefore shows
        // about 8.9 units to either side, so spawns 8 to 12 units out land near or past the edge.
        Make("EnemySpawner").AddComponent<EnemySpawner>().Set("EnemiesToSpawn", new List<GameObject> { prefabs.Walker, prefabs.Dasher })
            .Set("MinSpawnDist", 8).Set("MaxSpawnDist", 12).Set("SpawnInterval", 1).Set("MaxAllowableEnemiesOnScreen", 100);

        Transform canvas = Make("Canvas").transform;

        Transform healthBar = Make("HealthBar", canvas).transform;
        healthBar.gameObject.AddComponent<UI_HealthBar>().Set("HealthDisplay", Text("Health", healthBar))
            .Set("Sliderbar", Make("HealthSlider", healthBar).AddComponent<Slider>());

        Transform display = Make("EquipmentDisplay", canvas).transform;
        var slots = new List<GameObject>();
        // i runs from 1 to 6, so the list holds images AttackSlot1 to AttackSlot6 in order;
        // StartingWeapon is a seventh image outside the list.
        for (int i = 1; i <= 6; i++)
            slots.Add(Image("AttackSlot" + i, display).gameObject);
        display.gameObject.AddComponent<UI_Display_Equipment>().Set("AttackEquipmentsSlot", slots)
            .Set("StartingWeapon", Image("StartingWeapon", display).gameObject);

        Transform levelUp = Make("LevelUpSelection", canvas).transform;
        levelUp.gameObject.AddComponent<UI_LevelUpSelection>().Set("NewItems", Button("New Items", levelUp))
            .Set("Upgrades", Button("Upgrades", levelUp));

        Transform newItems = Make("NewItemWindow", canvas).transform;
        // The list is a copy, so whatever UI_PickNewEquipment does to it leaves Assets.NewItems
        // unchanged; the next load builds another fresh copy.
        UI_PickNewEquipment picks = newItems.gameObject.AddComponent<UI_PickNewEquipment>().Set("AllAvailableEquipment", new List<GameObject>(prefabs.NewItems));
        // The three choice panels are named Item 1 to Item 3 and share the one random choice
        // generator.
        newItems.gameObject.AddComponent<UI_NewEquipmentPanelScript>().Set("RandomChoiceGenerator", picks)
            .Set("Choice1Panel", Option("Item 1", newItems).gameObject).Set("Choice2Panel", Option("Item 2", newItems).gameObject)
            .Set("Choice3Panel", Option("Item 3", newItems).gameObject);

        Transform upgrades = Make("UpgradesWindow", canvas).transform;
        // Upgrades get their own three panels, Upgrade 1 to Upgrade 3, and a sprite named Empty.
        upgrades.gameObject.AddComponent<UI_Upgrades>().Set("EmptyOption", new Sprite("Empty")).Set("Option1", Option("Upgrade 1", upgrades))
            .Set("Option2", Option("Upgrade 2", upgrades)).Set("Option3", Option("Upgrade 3", upgrades));

        Transform pause = Make("PauseMenu", canvas).transform;
        // The four stat texts and five buttons are direct children of PauseMenu. Its Back and Quit
        // share their names with buttons on the end screens, which matters when a button is found
        // by name.
        pause.gameObject.AddComponent<UI_PauseMenu>().Set("AttackText", Text("Attack", pause)).Set("HasteText", Text("Haste", pause))
            .Set("SpeedText", Text("Speed", pause)).Set("SizeText", Text("Size", pause)).Set("Controls", Button("Controls", pause))
            .Set("Credits", Button("Credits", pause)).Set("Back", Button("Back", pause)).Set("Menu", Button("Menu", pause))
            .Set("Quit", Button("Quit", pause));

        Transform gameOver = Make("GameOverScreen", canvas).transform;
        UI_GameOverScreen gameOverScreen = gameOver.gameObject.AddComponent<UI_GameOverScreen>().Set("ScoreText", Text("FinalScore", gameOver))
            .Set("field", Make("NameField", gameOver).AddComponent<TMP_InputField>());
        // Submit is kept in a local so the high-score screen built next can add a listener to its
        // onClick.
        Button submit = Button("Submit", gameOver);
        submit.gameObject.AddComponent<SubmitScoreButton>().Set("gameOverScreen", gameOverScreen);
        Button("High Scores", gameOver).gameObject.AddComponent<HighScoreButton>();
        Button("Quit", gameOver).gameObject.AddComponent<QuitGame>();

        Transform highScore = Make("HighScoreScreen", canvas).transform;
        GetHighscoreValue yourScore = Text("YourScore", highScore).gameObject.AddComponent<GetHighscoreValue>();
        // Added here at build time, so clicking Submit on the game-over screen also calls SetText
        // on the high-score screen's YourScore text.
        submit.onClick.AddListener(yourScore.SetText);
        Button back = Button("Back", highScore);
        // BackToThis is the game-over screen, and ThisGameobject is the high-score screen the
        // button sits on.
        back.gameObject.AddComponent<BackButton>().Set("BackToThis", gameOver.gameObject).Set("ThisGameobject", highScore.gameObject);
        Button restart = Button("Restart", highScore);
        restart.gameObject.AddComponent<RestartGame>();
        highScore.gameObject.AddComponent<UI_HighScoreScreen>().Set("BackButton", back.gameObject).Set("RestartButton", restart.gameObject);
        highScore.gameObject.AddComponent<CreateHighScoreList>().Set("NameTarget", Make("Names", highScore))
            .Set("ScoreTaget", Make("Scores", highScore));

        // Fade is the canvas's last child, built after every screen, with a WaitTime of 1.
        Make("Fade", canvas).AddComponent<Fade>().Set("WaitTime", 1);
    }

    static TextMeshProUGUI Text(string name, Transform parent) => Make(name, parent).AddComponent<TextMeshProUGUI>();

    static Image Image(string name, Transform parent) => Make(name, parent).AddComponent<Image>();

    static Button Button(string name, Transform parent) => Make(name, parent).AddComponent<Button>();

    /// <summary>One choice: its image, its button and its description.</summary>
    static OptionPanel Option(string button, Transform parent)
    {
        // For the name Item 1 the panel is Item 1 Panel, with children Item 1 Image, Item 1 (the
        // button) and Item 1 Text, so a click by that name reaches the button.
        Transform panel = Make(button + " Panel", parent).transform;
        return panel.gameObject.AddComponent<OptionPanel>().Set("ImagePanel", Image(button + " Image", panel).gameObject)
            .Set("ButtonPanel", Button(button, panel).gameObject).Set("TextDiscriptionBox", Text(button + " Text", panel).gameObject);
    }

    /// <summary>
    /// With a null parent, SetParent leaves the object at the root. localPosition is then set to
    /// (0, y, 0), so each new object starts at its parent's origin, moved only along y.
    /// </summary>
    static GameObject Make(string name, Transform parent = null, float y = 0)
    {
        GameObject gameObject = new GameObject(name);
        gameObject.transform.SetParent(parent, false);
        gameObject.transform.localPosition = new Vector3(0, y, 0);
        return gameObject;
    }

    /// <summary>An object with a placeholder sprite and a circle collider.</summary>
    static GameObject Body(string name, string tag = "Untagged", float radius = 0.5f, Transform parent = null)
    {
        // Each Body gets the tag given, a placeholder sprite named like the object and one circle
        // collider, of radius 0.5 unless stated.
        GameObject gameObject = Make(name, parent);
        gameObject.tag = tag;
        gameObject.AddComponent<SpriteRenderer>().sprite = new Sprite(name);
        gameObject.AddComponent<Collider2D>().radius = radius;
        return gameObject;
    }
}
