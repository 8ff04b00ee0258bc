/*
 * Sets up a race scene. Outside the menu, Init instantiates a race prefab under the
 * raceRoot-tagged object and hands it to GameManager: the ForVideo prefab in video builds,
 * otherwise the current race's prefab. It then collects the spawnPoint-tagged objects sorted by
 * their SpawnPoint index and fires loadingRaceEvent. The player claims a chosen point, and bots
 * claim free points in index order.
 */
using System.Linq;
using UnityEngine;

public class SpawnManager : MonoBehaviour {
    public GameObject[] SpawnPoints;

    public delegate void Action();
    public static Action loadingRaceEvent;

    GameObject raceRoot;

    public bool isMenu;

    void OnEnable() {

    }

    public void Init() {
        if (isMenu){

        }else{
            raceRoot = GameObject.FindGameObjectWithTag("raceRoot");
            if (ForVideo.s_Instance.isVideoBuild){
                var _race = Instantiate(ForVideo.s_Instance.races);
                // SetParent keeps the world pose, so scale and local position are reset afterwards
                // to place the race exactly on raceRoot.
                _race.transform.SetParent(raceRoot.transform);
                _race.transform.localScale = Vector3.one;
                _race.transform.localPosition = Vector3.zero;

                GameManager.s_Instance.currentRace = _race;
                _race.gameObject.SetActive(true);
            } else {
                var _race = Instantiate(RacemainCharacteristics.GetActualRaceInformation().racePrefab);
                _race.transform.SetParent(raceRoot.transform);
                _race.transform.localScale = Vector3.one;
                _race.transform.localPosition = Vector3.zero;

                GameManager.s_Instance.currentRace = _race;
                _race.gameObject.SetActive(true);
            }
        }

        SpawnPoints = GameObject.FindGameObjectsWithTag("spawnPoint");
        // Every tagged object needs a SpawnPoint component for this sort; indexes 2, 0, 1 come out
        // in the order 0, 1, 2.
        SpawnPoints = SpawnPoints.OrderBy(t => t.GetComponent<SpawnPoint>().index).ToArray();
        if (loadingRaceEvent != null) loadingRaceEvent();
    }

    public int GetEmptyCountOfSpawnsPoints(){
        int i = 0;
        for (int x = 0; x < SpawnPoints.Length; x++){
            if (SpawnPoints[x].GetComponent<SpawnPoint>().isEmptyPoint){
                i++;
            }
        }
        return i;
    }

    /// <summary>
    /// Marks the point taken, and returns it even if it was already taken.
    /// </summary>
    public Transform GetPlayerSpawnPoint(int _point){
        if (SpawnPoints[_point].GetComponent<SpawnPoint>().isEmptyPoint)
            SpawnPoints[_point].GetComponent<SpawnPoint>().isEmptyPoint = false;

        return SpawnPoints[_point].transform;
    }

    /// <summary>
    /// Returns the lowest-index free point and marks it taken; once all points are taken, it
    /// returns null.
    /// </summary>
    public Transform InitAISpawnPosition(){
        for (int x = 0; x < SpawnPoints.Length; x++){
            if(SpawnPoints[x].GetComponent<SpawnPoint>().isEmptyPoint){
                SpawnPoints[x].GetComponent<SpawnPoint>().isEmptyPoint = false;
                return SpawnPoints[x].transform;
            }
        }
        return null;
    }

}
