/*
 * Holds the car indicator prefabs for the minimap and finds the scene's minimap camera in Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class MiniMapManager : MonoBehaviour
{


    [HideInInspector]
    public MiniMapCamera m_MinimapCamera;

    public GameObject  PlayerCarIndicator;
    public GameObject  enemyCarIndicator;

	void Awake () {
        m_MinimapCamera = FindObjectOfType<MiniMapCamera>();
    }
 
}
