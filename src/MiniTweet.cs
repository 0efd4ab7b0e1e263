/*
 * A projectile that circles the object of a WayPointSpawner at radius rotationRad and hurts any
 * enemy it touches with a push of 3 units toward that enemy. Each Update puts it on the circle at
 * the current angle and turns it by at most 10 degrees toward a point one unit farther along that
 * angle. It then moves the angle backward by angleSpeed radians per second, so it orbits
 * clockwise.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]
public class MiniTweet : MonoBehaviour
{
    [SerializeField] private float rotationRad = 2f;
    [SerializeField] private float Speed;
    [SerializeField] private float angleSpeed = 2f;
    [SerializeField] private Vector3 Size;
    private float Damage;
    private float posX;
    private float posY;
    private float angle;

    GameObject targetPoint;

    public void Init(float damage, Vector2 size, WayPointSpawner waypoints, Vector3 startPos)
    {
        Damage = damage;

        transform.localScale = Size * size;
        transform.position = startPos;
        targetPoint = waypoints.gameObject;
    }

    private void Update()
    {
        // angle is in radians, so it is reset after one full turn.
        posX = targetPoint.transform.position.x + (Mathf.Cos(angle) * rotationRad);
        posY = targetPoint.transform.position.y + (Mathf.Sin(angle) * rotationRad);

        float futurePosX = posX + Mathf.Cos(angle);
        float futurePosY = posY + Mathf.Sin(angle);

        Vector3 currentPosition = transform.position;
        Vector3 futurePosition = new Vector3(futurePosX, futurePosY, currentPosition.z) - currentPosition;

        Vector3 LookDirection = Quaternion.Euler(0, 0, -90) * futurePosition;
        Quaternion TargetLook = Quaternion.LookRotation(Vector3.forward, LookDirection);

        transform.rotation = Quaternion.RotateTowards(transform.rotation, TargetLook, 10);
        transform.Translate(Vector3.right * 10);
        // Position is set straight from the circle formula, so the final position each frame comes
        // from posX and posY.
        transform.position = new Vector2(posX, posY);
        angle -= Time.deltaTime * angleSpeed;
        // Example: with angleSpeed 2, a full turn of 2π radians takes about 3.14 seconds, after
        // which angle starts again from 0.
        if (angle <= -2 * Mathf.PI)
            angle = 0;
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Enemy")
        {
            Vector3 Direction = Vector3.zero;
            Direction.x = other.transform.position.x - transform.position.x;
            Direction.y = other.transform.position.y - transform.position.y;
            Direction.Normalize();
            other.gameObject.GetComponent<Enemy>().ApplyDamage(Damage, Direction * 3);
        }
    }
}
