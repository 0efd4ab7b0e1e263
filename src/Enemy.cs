/*
 * Holds a pooled enemy's stats and handles hits. Init moves the enemy to its spawn point, resets
 * any dash state and sets health for the current wave. ApplyDamage lowers health only while it is
 * above zero and adds each hit to DataManager's damage total; a hit that leaves health at or below
 * zero triggers OnDeath, and any other hit applies knockback. OnDeath may drop a health pickup,
 * updates WaveManager's counters and the score, stops the wave when EnemiesLeft reaches zero, and
 * deactivates the object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Enemy : MonoBehaviour
{
    [SerializeField] private int Damage;
    [SerializeField] private float Speed;
    [SerializeField] private int BaseHealth;
    [SerializeField] private float MaxHealth;
    [SerializeField] private float CurrentHealth;
    [SerializeField] private float Score;

    
    [SerializeField] private float HealthGainPerWave;
    [SerializeField] private int HealthDropChance;
    [SerializeField] private GameObject HealthDrop;

    public void Init(Vector3 spawnPos)
    {
        transform.position = spawnPos;

        if(GetComponent<EB_MoveThenDash>() != null)
        {
            GetComponent<EB_MoveThenDash>().OnRespawn();
        }
        
        // Multiplication comes first, so health is BaseHealth + HealthGainPerWave * CurrentWave -
        // 1. Example: BaseHealth 10, gain 2 and wave 3 give 10 + 6 - 1 = 15. Damage and Speed are
        // passed back unchanged.
        SetStats(Damage, Speed, (BaseHealth + (HealthGainPerWave * WaveManager.Instance.CurrentWave - 1)));
    }
    public void SetStats(int dmg, float spd, float hp)
    {
        Damage = dmg;
        Speed = spd;
        MaxHealth = hp;
        CurrentHealth = MaxHealth;
    }

    public int GetDamage()
    {
        return Damage;
    }

    public float GetSpeed()
    {
        return Speed;
    }

    public void ApplyDamage(float dmg, Vector2 force)
    {
        // This check stops further hits on an enemy already at zero from being counted again or
        // from rerunning OnDeath.
        if(CurrentHealth > 0)
        {
            CurrentHealth -= dmg;
            // The whole hit is counted, even beyond the remaining health: 10 damage on an enemy
            // with 3 health adds 10.
            DataManager.Instance.DamageInflicted += dmg;
            if(CurrentHealth <= 0)
            {
                OnDeath();
            }
            else
            {
                ApplyKnockBack(force);
            }
        }
    }

    void OnDeath()
    {
        SpawnHealthDrop();
        WaveManager.Instance.EnemyDeathCount++;
        DataManager.Instance.Score += Score;
        WaveManager.Instance.EnemiesLeft--;
        GetComponent<Rigidbody2D>().velocity = Vector2.zero;

        if (WaveManager.Instance.EnemiesLeft == 0)
        {
            WaveManager.Instance.StopWave();
        }

        gameObject.SetActive(false);
    }

    void ApplyKnockBack(Vector2 dir)
    {
        if(GetComponent<EB_MoveThenDash>() != null)
        {
            EB_MoveThenDash mt = GetComponent<EB_MoveThenDash>();
            if (mt.GetIsDashing())
            {
                return;
            }
        }

        Rigidbody2D rb = GetComponent<Rigidbody2D>();
        // The impulse is 5 along the normalized hit direction; a dashing enemy returns early above
        // so its dash is not disturbed.
        float knockbackForce = 5f;
        dir.Normalize();
        rb.AddForce(dir * knockbackForce, ForceMode2D.Impulse);
        StartCoroutine(MakeImpusleZero());
    }

    /// <summary>
    /// Knockback lasts 0.25 seconds, then all velocity is cleared, unless a dash has begun since.
    /// </summary>
    IEnumerator MakeImpusleZero()
    {
        Rigidbody2D rb = GetComponent<Rigidbody2D>();

        yield return new WaitForSeconds(0.25f);

        if (GetComponent<EB_MoveThenDash>() == null || !GetComponent<EB_MoveThenDash>().GetIsDashing())
            rb.velocity = Vector2.zero;
    }

    void SpawnHealthDrop()
    {
        // Random.Range with ints excludes the max, so randVal runs from 1 to 100 and
        // HealthDropChance acts as a percentage: 25 drops on 25 of the 100 values, 0 never drops
        // and 100 always drops.
        int randVal = Random.Range(1, 101);

        if(randVal <= HealthDropChance)
        {
            PoolManager.Get(HealthDrop).GetComponent<HealthPickUp>().Init(transform.position);    
        }
    }
}
