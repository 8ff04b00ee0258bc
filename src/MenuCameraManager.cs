/*
 * Moves the menu camera when the garage switches cars. It tweens the tracked dolly's path position
 * to the car index and moves the look-at point to the spawn point whose index matches.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Cinemachine;

public class MenuCameraManager : MonoBehaviour
{
    public Camera cam;
    public CinemachineVirtualCamera virtualCamera;
    public Transform camPoint;
    public Transform currentSpawnPoint;

    float timeAnimation = 1f;
    private void OnEnable()
    {

        GaragePanel.changeCarEvent += ChangePositionCamera;
        virtualCamera.m_LookAt = camPoint;
    }

    private void OnDisable()
    {
        GaragePanel.changeCarEvent -= ChangePositionCamera;
    }
    void Update()
    {

    }

    public void ChangePositionCamera(int index)
    {

        foreach (GameObject _spawnpoint in SingletonGameObject<MenuManager>.s_Instance.m_SpawnManager.SpawnPoints)
        {
            if (_spawnpoint.GetComponent<SpawnPoint>().index == index)
            {
                // LeanTween.reset cancels every running tween in the scene, not only this
                // camera's, before the new pair starts.
                LeanTween.reset();
                // The car index is used directly as the dolly path position, so path positions
                // must line up with spawn indices.
                LeanTween.value(this.gameObject, ChangePathAnimation, virtualCamera.GetCinemachineComponent<CinemachineTrackedDolly>().m_PathPosition, index, timeAnimation);
                currentSpawnPoint = _spawnpoint.transform;
                LeanTween.move(camPoint.gameObject, currentSpawnPoint, timeAnimation);
            }

        }
    }
    IEnumerator IE_ChangeCamTarget(GameObject _spawnpoint)
    {

        yield return new WaitForSeconds(timeAnimation / 2);
    }
    void ChangePathAnimation(float _val)
    {
        virtualCamera.GetCinemachineComponent<CinemachineTrackedDolly>().m_PathPosition = _val;
    }

}
