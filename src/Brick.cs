/*
 * A pooled projectile pushed by a single impulse of direction times Speed. It turns itself off
 * after its lifespan or on its first enemy hit, passing its impulse vector as that hit's force.
 */
using UnityEngine;

public class Brick : MonoBehaviour
{
    private float Damage;
    private float LifeSpan;
    [SerializeField]
    private Vector3 Size;
    [SerializeField]
    private float Speed;
    private Rigidbody2D Rb;
    private float timeAlive;
    private Vector2 force;

    [SerializeField]
    private Sprite FinalSprite;
    public void Init(float damage, float lifeSpan, Vector2 size, Vector2 spawnPoint, Vector2 direction, bool canUpgrade)
    {
        Damage = damage;
        LifeSpan = lifeSpan;
        timeAlive = 0;
        Rb = GetComponent<Rigidbody2D>();
        Rb.velocity = Vector2.zero;
        transform.localScale = Size * size;
        transform.position = spawnPoint;

        force = direction * Speed;
        // A false canUpgrade means the owning attack is at max level, which swaps in FinalSprite.
        if (!canUpgrade)
        {
            GetComponent<SpriteRenderer>().sprite = FinalSprite;
        }
        Rb.AddForce(force, ForceMode2D.Impulse);

    }

    private void Update()
    {
        // Uses <=, so the brick stays active until timeAlive exceeds LifeSpan.
        if (timeAlive <= LifeSpan)
        {
            timeAlive += Time.deltaTime;
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Enemy")
        {
            other.gameObject.GetComponent<Enemy>().ApplyDamage(Damage, force);
            gameObject.SetActive(false);
        }
    }
}
