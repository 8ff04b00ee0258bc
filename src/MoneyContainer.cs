/*
 * Shows the player's money in a UI text and flashes that text when a purchase is refused. The text
 * is first filled once scene initialization is done, either in Start or later from allInitEvent,
 * and is filled again on each buyEvent. Each noMoneyEvent starts a short blink that alternates
 * between red and blue.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MoneyContainer : MonoBehaviour
{
    public Text moneyText;
    
    private bool isAnim;
    private void OnEnable()
    {
        MoneyManager.noMoneyEvent += NoMoney;
        MoneyManager.buyEvent += Buy;
    }
    private void OnDisable()
    {
        // Start may have subscribed UpdateVisual to allInitEvent, so it is removed here as well.
        AllSceneManager.allInitEvent -= UpdateVisual;
        MoneyManager.noMoneyEvent -= NoMoney;
        MoneyManager.buyEvent -= Buy;
    }
    private void Start()
    {
        if (!AllSceneManager.isInit) AllSceneManager.allInitEvent += UpdateVisual;
        else UpdateVisual();
    }
    void UpdateVisual()
    {
        moneyText.text = MoneyManager.Money.ToString();
    }
    void Buy()
    {
        UpdateVisual();
    }
    void NoMoney()
    {
        // isAnim stays true until the blink ends, so a no-money event that arrives during a blink
        // does not start a second, overlapping blink.
        if(!isAnim)
            StartCoroutine(IE_NoMoneyAnimation());
    }
    /// <summary>
    /// Each of the four colour steps lasts 0.2 s, so the blink takes about 0.8 s and ends on
    /// blueColor.
    /// </summary>
    IEnumerator IE_NoMoneyAnimation()
    {
        isAnim = true;
        moneyText.color = ColorMethods.redColor;
        yield return new WaitForSeconds(0.2f);
        moneyText.color = ColorMethods.blueColor;
        yield return new WaitForSeconds(0.2f);
        moneyText.color = ColorMethods.redColor;
        yield return new WaitForSeconds(0.2f);
        moneyText.color = ColorMethods.blueColor;
        yield return new WaitForSeconds(0.2f);
        isAnim = false;
    }
}
