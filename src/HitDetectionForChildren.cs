/*
 * Lets a child collider of a WanWan projectile damage enemies it touches, using the parent's
 * damage and impulse as that hit's push.
 */
using UnityEngine;

public class HitDetectionForChildren : MonoBehaviour
{
    private WanWan parentObject_WANWAN;

    

    private void Start()
    {
        parentObject_WANWAN = GetComponentInParent<WanWan>();
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Enemy")
        {
            collision.gameObject.GetComponent<Enemy>().ApplyDamage(parentObject_WANWAN.GetDamage(), parentObject_WANWAN.GetForce());
        }
    }
}
