/*
 * Keeps the player's balance in PlayerPrefs under the key money and raises static events for
 * purchases and failed purchases.
 */
using UnityEngine;

public class MoneyManager : MonoBehaviour
{


    public delegate void Action();
    public static Action noMoneyEvent;
    public static Action buyEvent;

    static int money;
    public static int Money
    {
        get
        {
            // Reads PlayerPrefs on every access, so the balance returned is always the saved
            // value.
            return PlayerPrefs.GetInt("money");
        }

        set
        {
            print("change money");
            money = value;
            PlayerPrefs.SetInt("money", money);
        }
    }

    public static void AddMoney(int _money)
    {
        Money += _money;
    }
    public static void DebetMoney(int _money)
    {
        // Callers check CanBuyItem first, as ColorManager.UnlockColor does.
        Money -= _money;
    }

    public static bool CanBuyItem(int _money)
    {
        if (Money >= _money)
        {
            return true;
        }
        // Only the failing path raises noMoneyEvent.
        SendNoMoneyEvent();
        return false;

    }
    public static void SendNoMoneyEvent()
    {
        if (noMoneyEvent != null)
        {
            noMoneyEvent();
        }
    }
    public static void SendBuyEvent()
    {
        if (buyEvent != null)
        {
            buyEvent();
        }
    }
}
