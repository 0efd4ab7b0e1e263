using UnityEngine;

/// <summary>
/// Moves by setting the transform directly at the enemy's speed, so Rigidbody forces do not steer
/// it.
/// </summary>
public class EB_MoveToPlayer : MonoBehaviour
{
    Enemy enemy;

    // Start is called before the first frame update
    void Start()
    {
        enemy = GetComponent<Enemy>();
    }

    // Update is called once per frame
    void Update()
    {
        Vector2 playerPos = LevelManager.Instance.GetPlayer().transform.position;

        transform.position = Vector3.MoveTowards(transform.position, playerPos, enemy.GetSpeed() * Time.deltaTime);

    }
}
