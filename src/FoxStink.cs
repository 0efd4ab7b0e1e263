/*
 * A damage aura that follows the player and hurts enemies inside it in pulses. Init scales it from
 * the prefab's own scale and starts a coroutine that enables damage for 0.2 seconds, disables it
 * for Cooldown seconds, and then restarts itself. While damage is enabled, every enemy staying in
 * the trigger is hit on each physics step and pushed away from the aura's center.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FoxStink : MonoBehaviour
{

    [SerializeField]
    private float Damage;
    private Vector2 Size;
    [SerializeField]
    private float Cooldown;
    private bool canDamage;

    public void Init(float damage, Vector2 size, Vector2 spawnPoint, float coolDown)
    {
        Damage = damage;
        Cooldown = coolDown;
        // Size keeps the scale before multiplying, so UpdateStats rescales from it instead of
        // compounding scales.
        Size = transform.localScale;
        transform.localScale = Size * size;
        transform.position = spawnPoint;
        StartCoroutine(DamageCooldown());
    }

    private void Update()
    {
        transform.position = LevelManager.Instance.GetPlayer().transform.position;
    }

    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Enemy" && canDamage)
        {
            Vector3 Direction = Vector3.zero;
            Direction.x = collision.transform.position.x - transform.position.x;
            Direction.y = collision.transform.position.y - transform.position.y;
            Direction.Normalize();
            collision.gameObject.GetComponent<Enemy>().ApplyDamage(Damage, Direction * .5f);
        }
    }

    IEnumerator DamageCooldown()
    {
        canDamage = true;
        yield return new WaitForSeconds(0.2f);
        canDamage = false;
        yield return new WaitForSeconds(Cooldown);
        StartCoroutine(DamageCooldown());
    }
    public void UpdateStats(float damage, Vector2 size, float coolDown)
    {
        Damage = damage;
        Cooldown = coolDown;
        transform.localScale = Size * size;
    }
}
