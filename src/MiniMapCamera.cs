/*
 * After movement each frame, keeps the minimap camera 100 units above its target car, turned with
 * the car's heading, and widens the view as speed rises.
 */
using UnityEngine;

public class MiniMapCamera : MonoBehaviour
{
    [HideInInspector]
    public RCC_CarControllerV3 target;

    public Camera _camera;
    public float minimumFOV = 150f;
    public float maximumFOV = 250f;
    void Awake() {
        _camera = GetComponent<Camera>();
    }

    void LateUpdate() {
        if (target != null) {
            transform.position = new Vector3(target.transform.position.x, target.transform.position.y + 100, target.transform.position.z);
            transform.rotation = Quaternion.Euler(transform.eulerAngles.x, target.transform.eulerAngles.y + 90, transform.eulerAngles.x);
            // Speed 40 gives 190, while speed 100 or more stays at the 250 cap.
            _camera.orthographicSize = Mathf.Clamp(target.speed + minimumFOV, minimumFOV, maximumFOV);
        }
    }
}
