/*
 * A pooled projectile that flies off on an impulse while a child letter object bounces between two
 * waypoint transforms. Init moves the letter to the projectile's position. Each Update moves it at
 * SpeedBetweenWPs toward the current target and switches targets once it is within closeEnough,
 * 0.1 units. The projectile deactivates after LifeSpan and exposes its damage and impulse for the
 * child hit detector.
 */
using UnityEngine;

public class WanWan : MonoBehaviour
{
    private float Damage;
    private float LifeSpan;
    [SerializeField]
    private Vector3 Size;
    [SerializeField]
    private float Speed;
    

    [SerializeField]
    GameObject Letter;
    [SerializeField]
    Transform Waypoint1;

    [SerializeField]
    Transform Waypoint2;

    [SerializeField]
    float SpeedBetweenWPs;

    float closeEnough = 0.1f;

    private Rigidbody2D Rb;
    private float timeAlive;
    private Vector2 force;

    /// <summary>
    /// Starts false, so a new instance heads to Waypoint1 first; Init does not reset it, so a
    /// reused one keeps its previous direction.
    /// </summary>
    private bool goingTowardWP2;
    public void Init(float damage, float lifeSpan, Vector2 size, Vector2 spawnPoint, Vector2 direction, float rotAngle)
    {
        Damage = damage;
        LifeSpan = lifeSpan;
        timeAlive = 0;
        Rb = GetComponent<Rigidbody2D>();
        Rb.velocity = Vector2.zero;
        transform.localScale = Size * size;
        transform.position = spawnPoint;

        // The impulse is kept as force, and GetForce returns it as the knockback for hits.
        force = direction * Speed;

        Letter.transform.position = this.transform.position;

        Rb.AddForce(force, ForceMode2D.Impulse);
    }

    private void Update()
    {
        if (timeAlive <= LifeSpan)
        {
            timeAlive += Time.deltaTime;

            if (goingTowardWP2)
            {
                Letter.transform.position = Vector3.MoveTowards(Letter.transform.position, Waypoint2.position, SpeedBetweenWPs * Time.deltaTime);
                if (Vector3.Distance(Letter.transform.position, Waypoint2.transform.position) <= closeEnough)
                    goingTowardWP2 = false;
            }
            else
            {
                Letter.transform.position = Vector3.MoveTowards(Letter.transform.position, Waypoint1.position, SpeedBetweenWPs * Time.deltaTime);
                if (Vector3.Distance(Letter.transform.position, Waypoint1.transform.position) <= closeEnough)
                    goingTowardWP2 = true;
            }
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    public float GetDamage()
    {
        return Damage;
    }

    public Vector2 GetForce()
    {
        return force;
    }
}
