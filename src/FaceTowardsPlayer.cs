/*
 * Flips the object horizontally to face the player by negating localScale.x whenever the player
 * crosses to the other side. isFacingRight remembers the current flip, so the scale is negated
 * only when the side changes, not every frame.
 */
using UnityEngine;
using UnityEngine.Rendering;

public class FaceTowardsPlayer : MonoBehaviour
{
    private bool isFacingRight = true;
    private bool isPlayerToTheLeft = false;

    private void Start()
    {
        if(transform.position.x > LevelManager.Instance.GetPlayer().transform.position.x)
        {
            isPlayerToTheLeft = true;
        }
    }

    void Update()
    {
        LookAtPLayer();
    }

    void LookAtPLayer()
    {
        Vector3 playerPos = LevelManager.Instance.GetPlayer().transform.position;
        Vector3 localScale = this.transform.localScale;

        // An equal x counts as the player being to the right. Example: a scale x of 2 becomes -2
        // when the player moves to the left, and stays -2 until the player is to the right again.
        if(transform.position.x > playerPos.x)
        {
            isPlayerToTheLeft = true;
        }
        else
        {
            isPlayerToTheLeft = false;
        }

        if(isFacingRight == true)
        {
            if(isPlayerToTheLeft == true)
            {
                localScale.x *= -1;
                transform.localScale = localScale;
                isFacingRight = false;
            }
        }
        else if(isFacingRight == false)
        {
            if(isPlayerToTheLeft == false)
            {
                localScale.x *= -1;
                transform.localScale = localScale;
                isFacingRight = true;
            }
        }
        
    }
}
