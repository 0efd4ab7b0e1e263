/*
 * Moves an enemy straight at the player at the Enemy's speed until it is closer than
 * distanceToPlayerToTriggerDash, then launches it at the player with a physics impulse. During the
 * 2-second dash, walking stops, FaceTowardsPlayer is disabled and GetIsDashing reports true, which
 * Enemy reads to skip knockback. Afterwards velocity is cleared and walking resumes. Enemy.Init
 * calls OnRespawn to reset this state when the pooled object is reused.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EB_MoveThenDash : MonoBehaviour
{
    private Enemy enemy;

    /// <summary>
    /// While canDash is false a dash coroutine is running, so Update neither walks nor starts
    /// another dash.
    /// </summary>
    private bool canDash = true;
    private bool isDashing;

    [SerializeField] private float distanceToPlayerToTriggerDash;

    Rigidbody2D rb;
    FaceTowardsPlayer ftp;

    // Start is called before the first frame update
    void Start()
    {
        enemy = GetComponent<Enemy>();
        rb = GetComponent<Rigidbody2D>();
        ftp = GetComponent<FaceTowardsPlayer>();
    }

    // Update is called once per frame
    void Update()
    {
        Vector2 playerPos = LevelManager.Instance.GetPlayer().transform.position;

        if (canDash)
        {
            transform.position = Vector3.MoveTowards(transform.position, playerPos, enemy.GetSpeed() * Time.deltaTime);

            if(Vector3.Distance(transform.position, playerPos) < distanceToPlayerToTriggerDash)
            {
                canDash = false;
                StartCoroutine(StartDash());
            }
        }
    }

    IEnumerator StartDash()
    {
        isDashing = true;
        Vector2 force = LevelManager.Instance.GetPlayer().transform.position - this.transform.position;
        // The impulse is 15 along the unit direction, so the launch strength does not depend on
        // how far away the player is.
        float forceMultiplier = 15;
        force.Normalize();
        rb.AddForce(force * forceMultiplier, ForceMode2D.Impulse);
        ftp.enabled = false;

        yield return new WaitForSeconds(2f);

        canDash = true;
        rb.velocity = Vector2.zero;
        ftp.enabled = true;

        isDashing = false;
    }

    public bool GetIsDashing()
    {
        return isDashing;
    }

    public void OnRespawn()
    {
        canDash = true;
        isDashing = false;

        // Enemy.Init can call OnRespawn before Start has cached ftp, so the component is fetched
        // here when it is still null.
        if(ftp == null)
        {
            ftp = GetComponent<FaceTowardsPlayer>();
        }
        ftp.enabled = true;

        // Stopping the coroutines ends any dash carried over from before the object was reused, so
        // its delayed reset does not fire later.
        StopAllCoroutines();
    }
}
