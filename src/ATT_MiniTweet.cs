/*
 * Sets up a MiniTweet bird together with a WayPointSpawner. Init instantiates the spawner from
 * SpawnerPrefab with NumberOfWaypoints and Dist at the player's position, then instantiates the
 * bird and gives it the damage, scale, spawner and player position. The attack's own object
 * follows the player every frame, and each upgrade re-runs the bird's Init with the new stats and
 * that position. Neither object is taken from the pool.
 */
using UnityEngine;

public class ATT_MiniTweet : Base_Attack
{
    GameObject SpawnerWP;
    GameObject MiniTweet;
    GameObject MiniTweet2;

    [SerializeField] GameObject SpawnerPrefab;

    [SerializeField] private int NumberOfWaypoints;
    [SerializeField] private float Dist;
    
    public override void Init()
    {
        base.Init();

        SpawnerWP = Instantiate(SpawnerPrefab);
        SpawnerWP.GetComponent<WayPointSpawner>().Init(NumberOfWaypoints, Dist);
        // The spawner is placed at the player only once, here; this class does not move it
        // afterwards.
        SpawnerWP.transform.position = LevelManager.Instance.GetPlayer().transform.position;

        // The attack object is moved to the player here as well as in Update, so
        // transform.position is already valid before the first frame.
        transform.position = LevelManager.Instance.GetPlayer().transform.position;

        MiniTweet = Instantiate(Attack_Prefab);
        
        Vector3 playerPos = LevelManager.Instance.GetPlayer().transform.position;

        // Damage and scale are passed to the bird here, together with the spawner it follows, and
        // again by ApplyUpgrades.
        MiniTweet.GetComponent<MiniTweet>().Init(Current_Damage, Current_Scale, SpawnerWP.GetComponent<WayPointSpawner>(), playerPos);
    }

    private void Update()
    {
        // Keeps transform.position on the player, because ApplyUpgrades passes this position to
        // the bird as the player's location.
        transform.position = LevelManager.Instance.GetPlayer().transform.position;
    }

    protected override void AttackEffect()
    {
        base.AttackEffect();        
    }

    public override void Upgrade()
    {
        switch (Current_Level)
        {
            case 1:
                Path.SetModifiers(0.25f, Vector2.zero, 0f);
                ApplyUpgrades();
                break;

            case 2:
                Path.SetModifiers(0.1f, new Vector2(0.25f, 0.25f), 0.1f);
                ApplyUpgrades();
                break;

            case 3:
                Path.SetModifiers(0.1f, new Vector2(0.3f, 0.3f), 0.25f);
                ApplyUpgrades();
                break;

            case 4:
                Path.SetModifiers(0.2f, Vector2.zero, 0.1f);
                ApplyUpgrades();
                break;

            case 5:
                Path.SetModifiers(0.5f, new Vector2(0.3f, 0.3f), 0.5f);
                ApplyUpgrades();
                break;
        }
        base.Upgrade();     
    }

    /// <summary>
    /// MiniTweet is unset until Init has created the bird, which is after base.Init has run.
    /// </summary>
    protected override void ApplyUpgrades()
    {
        base.ApplyUpgrades();

        if(MiniTweet)
        {
            MiniTweet.GetComponent<MiniTweet>().Init(Current_Damage, Current_Scale, SpawnerWP.GetComponent<WayPointSpawner>(), transform.position);
        }
    }
}
