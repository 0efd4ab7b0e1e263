/*
 * A pooled heal pickup placed by Init. Touching the Player tag heals the player by HealAmount and
 * deactivates it; otherwise it deactivates by itself after LifeSpan seconds.
 */
using UnityEngine;

public class HealthPickUp : MonoBehaviour
{
    [SerializeField]
    private float LifeSpan;
    [SerializeField]
    private int HealAmount;

    private float timeAlive;
    public void Init(Vector3 pos)
    {
        transform.position = pos;
        timeAlive = 0f;
    }

    void Update()
    {
        timeAlive += Time.deltaTime;
        if (timeAlive >= LifeSpan)
            gameObject.SetActive(false);
    }

    private void HealPlayer()
    {
        DataManager.Instance.HealPlayer(HealAmount);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            HealPlayer();
            gameObject.SetActive(false);
        }
    }
}
