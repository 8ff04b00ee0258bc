/*
 * Spins its object around its local Z axis at rotationSpeed degrees per second, scaled by frame
 * time so the speed does not depend on frame rate.
 */
using UnityEngine;

public class RotationObject : MonoBehaviour
{
    public float rotationSpeed = 500f;
    void Start ()
    {
		
	}
	
	void Update ()
    {
        transform.Rotate(Vector3.forward * Time.deltaTime * rotationSpeed);
    }
}
