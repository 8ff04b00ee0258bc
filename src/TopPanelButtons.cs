/*
 * Highlights one top-menu button. On each UIManager.changeMenuEvent, the button whose
 * currentTypeButton matches shows its selection image and blue text, and every other button hides
 * its image and turns its text grey.
 */
using UnityEngine;
using UnityEngine.UI;

public class TopPanelButtons : MonoBehaviour
{
    public Image chooseImage;
    public Text buttonText;
    public typeButtons currentTypeButton;

    private void OnEnable()
    {
        UIManager.changeMenuEvent += ChangeSelector;
    }
    private void OnDisable()
    {
        UIManager.changeMenuEvent -= ChangeSelector;
    }

    void ChangeSelector(typeButtons _typeButtons)
    {
        
        if(_typeButtons == currentTypeButton)
        {
            chooseImage.gameObject.SetActive(true);
            buttonText.color = ColorMethods.blueColor;
        }
        else
        {
            chooseImage.gameObject.SetActive(false);
            buttonText.color = ColorMethods.greyColor;
        }
    }
}
