/*
 * Sets the button label to the localized "startRace" text in upper case. StartRace loads the level
 * for the selected location: index 0 loads level1, index 1 loads level2, and any other index loads
 * nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class StartRaceButton : MonoBehaviour
{
    public Text startRaceText;
    private void Awake()
    {
        startRaceText.text = Words.GetWords("startRace").ToUpper();
    }
    public void StartRace()
    {
        switch(RacemainCharacteristics.currentTypeLocation)
        {
            case 0:
                LoadingSceneManager.LoadCurrentScene(SceneEnum.level1);
                break;
            case 1:
                LoadingSceneManager.LoadCurrentScene(SceneEnum.level2);
                break;
        }
    }
}
