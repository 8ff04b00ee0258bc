/*
 * Fills the Text on this object with the localized string for key, upper-cased when isUpper is
 * set. It runs on every enable and again in Start, and the first enable comes before Start.
 */
using UnityEngine;
using UnityEngine.UI;


public class TextChanger : MonoBehaviour
{
    public string key;
    public bool isUpper = true;
    private void OnEnable()
    {
        ChangeText();    
    }
    void Start()
    {
        ChangeText();
    }
    void ChangeText()
    {
        if (isUpper)
            gameObject.GetComponent<Text>().text = Words.GetWords(key).ToUpper();
        else
            gameObject.GetComponent<Text>().text = Words.GetWords(key);
    }
}
