/*
 * Scene singleton whose isVideoBuild flag makes SpawnManager load the races prefab set here.
 */
using UnityEngine;

public class ForVideo : SingletonGameObject<ForVideo>
{
    public bool isVideoBuild;
    public bool canSlow;
    public Race races;
}
