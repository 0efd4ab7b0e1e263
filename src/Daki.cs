/*
 * A melee sweep that stays centered on the player and turns clockwise through TotalRotation
 * degrees over LifeSpan seconds, then deactivates. Init sets the start angle and scale and, below
 * the attack's max level, registers itself with the ATT_MeatDaki source. Every enemy touched takes
 * damage with a push from the sweep's center toward the enemy.
 */
using UnityEngine;

public class Daki : MonoBehaviour
{
    private float Damage;
    private float LifeSpan;
    [SerializeField]
    private Vector3 Size;
    [SerializeField]
    private float TotalRotation;
    private float timeAlive;
    private Vector2 force;
    private ATT_MeatDaki source;
    public void Init(float damage, float lifeSpan, Vector2 size, float StartRot, ATT_MeatDaki attack)
    {
        source = attack;
        Damage = damage;
        LifeSpan = lifeSpan;
        timeAlive = 0;
        transform.rotation = Quaternion.Euler(new Vector3(0, 0, StartRot));
        transform.localScale = Size * size;
        transform.position = LevelManager.Instance.GetPlayer().transform.position;
        if (source.GetLevel() != source.GetMaxLevel())
            source.SetDakiOnField(gameObject);
    }

    void Update()
    {
        if (timeAlive <= LifeSpan)
        {
            timeAlive += Time.deltaTime;
            // Example: TotalRotation 180 and LifeSpan 0.5 give 360 degrees per second; the
            // negative z step turns it clockwise.
            float rotationSpeed = TotalRotation / LifeSpan;
            float rotationStep = rotationSpeed * Time.deltaTime;
            transform.position = LevelManager.Instance.GetPlayer().transform.position;
            transform.Rotate(new Vector3(0, 0, -rotationStep));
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
            force = other.transform.position - transform.position;
            other.gameObject.GetComponent<Enemy>().ApplyDamage(Damage, force);
        }
    }
}
