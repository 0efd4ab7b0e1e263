/*
 * Waypoint stores an index and an angle through its setters. WayPointSpawner follows the player
 * and exposes a serialized list of waypoint objects and a waypoint count. Init records the count
 * and distance and snaps to the player, and Update keeps it there each frame.
 */
using System.Collections.Generic;
using UnityEngine;

public class Waypoint : MonoBehaviour
{
    [SerializeField]
    private int IndexNum;

    [SerializeField]
    private float angle;

    public void SetIndex(int index)
    {
        IndexNum = index;
    }

    public void SetAngle(float a)
    {
        angle = a;
    }
}

public class WayPointSpawner : MonoBehaviour
{
    [SerializeField]
    private List<GameObject> WayPointContainer = new();

    public GameObject Waypoint;

    private int NumWaypoints;

    private float DistanceFromParent;

    public void Init(int numOfWaypoints = 2, float distFromParent = 1)
    {
        NumWaypoints = numOfWaypoints;

        DistanceFromParent = distFromParent;
        transform.position = LevelManager.Instance.GetPlayer().transform.position;
    }

    private void Update()
    {
        // When GetPlayer returns nothing, the spawner stays where it last was.
        if (LevelManager.Instance.GetPlayer())
        {
            transform.position = LevelManager.Instance.GetPlayer().transform.position;
        }
    }

    public List<GameObject> GetWaypointList()
    {
        return WayPointContainer;
    }

    public int GetTotalWaypoints()
    {
        return NumWaypoints;
    }
}
