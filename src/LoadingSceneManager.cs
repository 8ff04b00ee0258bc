/*
 * Changes scenes through an intermediate LoadingScene. LoadCurrentScene starts the music change,
 * stores the target in the static sceneName and lastOpenScene, then loads LoadingScene. In that
 * scene, Awake fills the labels from sceneName and Start loads the target asynchronously after a
 * two-second wait. The static fields carry the choice across the scene load.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LoadingSceneManager : MonoBehaviour
{

    public static bool isMenu = true;
    public static SceneEnum lastOpenScene;
    public static string sceneName;

    public Text levelNameText;
    public Text raceNameText;

    void Awake()
    {
        // Only the three known scene names are handled; any other name leaves the labels and
        // isMenu as they were.
        switch (sceneName)
        {
            case "Level_1":
                isMenu = false;
                raceNameText.text = RacemainCharacteristics.GetActualRaceInformation().raceName;
                levelNameText.text = SingletonGameObject<AllSceneManager>.s_Instance._LocationDataManager.m_LocationInformationList[RacemainCharacteristics.currentTypeLocation].locationName;
                break;
            case "Level_2":
                isMenu = false;
                raceNameText.text = RacemainCharacteristics.GetActualRaceInformation().raceName;
                levelNameText.text = SingletonGameObject<AllSceneManager>.s_Instance._LocationDataManager.m_LocationInformationList[RacemainCharacteristics.currentTypeLocation].locationName;
                break;
            case "Menu":
                isMenu = true;
                levelNameText.text = string.Empty;
                raceNameText.text = string.Empty;
                break;

        }
    }
    void Start()
    {
        // Resets the pause applied by the race settings panel so the wait and the next scene run
        // at normal speed.
        Time.timeScale = 1;

        StartCoroutine(loadScene());
    }
    IEnumerator loadScene()
    {
        yield return new WaitForSeconds(2);
        float progress = 0;
        AsyncOperation async = SceneManager.LoadSceneAsync(sceneName);

        while (!async.isDone)
        {
            progress = async.progress;
            // Caps the reported progress just below 1 once Unity reaches 0.9, the point at which
            // loading is finished and only activation remains.
            if (progress >= 0.9f)
            {
                progress = 0.999f;
            }
            yield return true;
        }

    }

    public static void LoadCurrentScene(SceneEnum _scene)
    {
        switch (_scene)
        {
            case SceneEnum.menu:
                // The music change starts before the scene load and runs as a coroutine on the
                // AudioManager.
                SingletonGameObject<AllSceneManager>.s_Instance._AudioManager.ChangeTrackWithLoud(typeClip.menu);
                sceneName = "Menu";
                lastOpenScene = SceneEnum.menu;
                break;
            case SceneEnum.level1:
                SingletonGameObject<AllSceneManager>.s_Instance._AudioManager.ChangeTrackWithLoud(typeClip.level);
                lastOpenScene = SceneEnum.level1;
                sceneName = "Level_1";
                break;
            case SceneEnum.level2:
                SingletonGameObject<AllSceneManager>.s_Instance._AudioManager.ChangeTrackWithLoud(typeClip.level);
                lastOpenScene = SceneEnum.level2;
                sceneName = "Level_2";
                break;
        }
        SceneManager.LoadScene("LoadingScene");
    }
}
