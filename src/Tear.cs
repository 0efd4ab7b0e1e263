/*
 * A pooled projectile launched by a single impulse of direction times Speed and rotated to
 * rotAngle degrees. It deactivates after LifeSpan, but hitting an enemy does not end it, so it can
 * damage every enemy it passes through, each with its launch impulse as the push.
 */
using UnityEngine;

public class Tear : MonoBehaviour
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

    public void Init(float damage, float lifeSpan, Vector2 size, Vector2 spawnPoint, Vector2 direction, float rotAngle)
    {
        Damage = damage;
        LifeSpan = lifeSpan;
        timeAlive = 0;
        Rb = GetComponent<Rigidbody2D>();
        // Velocity is zeroed first, so a reused pooled instance does not carry its old motion into
        // the new impulse.
        Rb.velocity = Vector2.zero;
        transform.localScale = Size * size;
        transform.position = spawnPoint;
        transform.rotation = Quaternion.Euler(new Vector3(0, 0, rotAngle));

        force = direction * Speed;
        Rb.AddForce(force, ForceMode2D.Impulse);
    }

    private void Update()
    {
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
        }
    }
}
