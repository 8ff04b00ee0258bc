/*
 * Spawn slot holding its sort order and whether a car has claimed it.
 */
using UnityEngine;

public class SpawnPoint : MonoBehaviour {

    public int index;
    public bool isEmptyPoint = true;

}
