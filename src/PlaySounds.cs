/*
 * Plays a UI sound through the shared SoundsManager when this element is clicked. currentTypeSound
 * chooses between the tap, car-change and car-purchase sounds, and any value not matched by the
 * switch plays nothing.
 */
using UnityEngine;
using UnityEngine.EventSystems;


public class PlaySounds : MonoBehaviour, IPointerClickHandler
{
    public typeSound currentTypeSound;
    public void OnPointerClick(PointerEventData pointerEventData)
    {
        switch (currentTypeSound)
        {
            case typeSound.tap:
                AllSceneManager.s_Instance._AudioManager._SoundsManager.PlayTap();
                break;
            case typeSound.selectCar:
                AllSceneManager.s_Instance._AudioManager._SoundsManager.PlayChangeCar();
                break;
            case typeSound.buyCar:
                AllSceneManager.s_Instance._AudioManager._SoundsManager.PlayBuyCar();
                break;
        }
    }
}
