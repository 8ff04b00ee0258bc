/*
 * Gives a race prefab's start and finish transforms to other scripts.
 */
using UnityEngine;

public class Race : MonoBehaviour 
{
    public Transform finish;
    public Transform start;
}
