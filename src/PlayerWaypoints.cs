using UnityEngine;

/// <summary>
/// Follows the player along the AI waypoint loop, counting passed points and laps.
/// </summary>
public class PlayerWaypoints : MonoBehaviour {
    public RCC_AIWaypointsContainer waypointsContainer;
    public int currentWaypoint = 0;			//Current waypoint.
    public int totalWaypointPassed = 0;	//Total passed waypoint.
    /// <summary>
    /// Lap rises each time the last waypoint is passed and the index wraps to 0.
    /// </summary>
    public int lap = 0; 						//Lap. 1st lap will be the start.

    public int nextWaypointPassRadius = 40;


    private void Start() {

        //If waypoints container is not set, find it.
        if (!waypointsContainer)
            waypointsContainer = FindObjectOfType(typeof(RCC_AIWaypointsContainer)) as RCC_AIWaypointsContainer;

    }

    void FixedUpdate() {

        // Only tracks while a race is running.
        if (!GameManager.IsStartRace || GameManager.IsRaceOver)
            return;

        Navigation();

    }

    public Vector3 GetCurrentWaypointPosition(){
        // Raised 2 units above the waypoint.
        return new Vector3(waypointsContainer.waypoints[currentWaypoint].position.x, waypointsContainer.waypoints[currentWaypoint].position.y + 2, waypointsContainer.waypoints[currentWaypoint].position.z);
    }

    /// <summary>
    /// Returns the next waypoint's transform when there is one, else the current one.
    /// </summary>
    public Transform GetCurrentWaypointRotation(){
        Transform _transform = waypointsContainer.waypoints[currentWaypoint].transform;
        if (currentWaypoint + 1 < waypointsContainer.waypoints.Count && waypointsContainer.waypoints[currentWaypoint + 1] != null)
            _transform = waypointsContainer.waypoints[currentWaypoint + 1].transform;
        return _transform;
    }

    private void Navigation() {

        //If waypoints container is not selected, find it and return.
        if (!waypointsContainer) {
            Debug.LogError("Waypoints Container Couldn't Found!");
            return;
        }

        //If there is no waypoint in wayponts container, return.
        if (waypointsContainer && waypointsContainer.waypoints.Count < 1) {
            Debug.LogError("Waypoints Container Doesn't Have Any Waypoints!");
            return;
        }

        //Find direction of the next waypoint.
        Vector3 waypointDirection = transform.InverseTransformPoint(new Vector3(waypointsContainer.waypoints[currentWaypoint].position.x, transform.position.y, waypointsContainer.waypoints[currentWaypoint].position.z));

        //Check the distance to the next waypoint.
        if (waypointDirection.magnitude < nextWaypointPassRadius) {

            //Setting current waypoint.
            currentWaypoint++;

            //Setting total waypont passed.
            totalWaypointPassed++;

            //If current waypoint is equal with waypoints count, current waypoint will be 0 (start of the race), and lap is increased to one.
            if (currentWaypoint >= waypointsContainer.waypoints.Count) {
                currentWaypoint = 0;
                lap++;
            }

        }

    }
}
