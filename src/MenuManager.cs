/*
 * Sets up the menu scene once global init is done: it initialises the spawn manager and spawns one
 * car per spawn point, with each car's ID equal to its point index.
 */
using UnityEngine;

public class MenuManager : SingletonGameObject<MenuManager>
{
    public SpawnManager m_SpawnManager;
    public Camera mainMenuCamera;
    #region OnEnable, OnDisable, Start

    private void OnEnable()
    {
    }
    void OnDisable()
    {

        AllSceneManager.allInitEvent -= Init;
    }
    void Start()
    {
        if (!AllSceneManager.isInit)
        {
            AllSceneManager.allInitEvent += Init;
        }
        else
        {
            Init();
        }
    }
    #endregion

    void Init()
    {
        m_SpawnManager.Init();
        CreateCars();
    }

    void CreateCars()
    {
        // The count is re-read on every pass of the loop.
        for (int i = 0; i < m_SpawnManager.GetEmptyCountOfSpawnsPoints(); i++)
        {
            RCC.SpawnRCC(i, m_SpawnManager.SpawnPoints[i].transform.position, m_SpawnManager.SpawnPoints[i].transform.rotation, false, false, false, true);
        }
    }
}
