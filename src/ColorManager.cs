/*
 * Runs the garage color picker for three color slots of a car: main, secondary and wheels. It
 * gathers every active ColorItem, highlights the one matching the color saved in PlayerPrefs for
 * the current slot and car, and switches between an unlock button, a choose button and a chosen
 * badge as the selector moves. Buying goes through MoneyManager and stores a per-color unlock
 * flag; choosing only raises the change events for other listeners. currentTypeColor,
 * typeSelectorColor and currentSelectedColor hold the picker state between calls.
 */
using UnityEngine;
using UnityEngine.UI;

public class ColorManager : MonoBehaviour
{

    public delegate void Action(int _ID);
    public delegate void CarAction(int _ID, int _carID);
    public static Action moveSelectorEvent;
    public static Action buyColorEvent;
    public static CarAction changeMainColorEvent;
    public static CarAction changeSecondaryColorEvent;
    public static CarAction changeWheelsColorEvent;

    public GameObject unlockButton;
    public GameObject chooseButton;
    public GameObject colorIsChose;
    public typeSelectorColor typeSelectorColor;
    public ColorItem[] colorsItems;

    int currentSelectedColor = 0;

    public Text colorType;
    public Text colorSelectedText;
    public Text buyColorText;
    public Text chooseColorText;

    /// <summary>
    /// Index of the slot being edited, 0 to maxColorType, which ChangeType maps to
    /// typeSelectorColor.
    /// </summary>
    int currentTypeColor = 0;
    int maxColorType = 2;
    private void OnEnable()
    {
        // Labels are re-read from Words each time the panel is enabled.
        chooseColorText.text = Words.GetWords("chooseColor");
        colorSelectedText.text = Words.GetWords("colorSelect");
        // FindObjectsOfType returns only active objects, so ColorItems enabled later are not in
        // the array until the next OnEnable.
        colorsItems = FindObjectsOfType<ColorItem>();
        // OnDisable removes every subscription made here, keeping one handler per enable cycle.
        moveSelectorEvent += CheckStateColorButton;
        GaragePanel.changeCarEvent += ChangeSelectorOnChooseCar;
    }

    private void OnDisable()
    {
        moveSelectorEvent -= CheckStateColorButton;
        GaragePanel.changeCarEvent -= ChangeSelectorOnChooseCar;
    }
    void Start()
    {
        ChangeType(0);
        // The starting highlight comes from the car's data entry for GaragePanel.currentCarID, not
        // from saved prefs.
        currentSelectedColor = SingletonGameObject<AllSceneManager>.s_Instance._CarDataManager.m_CarInformationList[GaragePanel.currentCarID].mainStartColor;
        ShowColorIsChose();
    }

    /// <summary>
    /// Re-marks items for the newly shown car in the current slot only; the other slots refresh
    /// when ChangeType runs. PlayerPrefs.GetInt returns 0 for a missing key, so a car with no saved
    /// color matches the item whose colorID is 0.
    /// </summary>
    void ChangeSelectorOnChooseCar(int _carID)
    {
        ShowColorIsChose();
        foreach (ColorItem col in colorsItems)
        {
            switch (typeSelectorColor)
            {
                case typeSelectorColor.mainColor:
                    // The matching item is chosen through ChooseColor with the new car id; the
                    // rest are cleared and redrawn.
                    if (col.colorID == PlayerPrefs.GetInt("carMainColor" + _carID))
                    {
                        col.isChose = true;
                        col.isSelected = true;
                        col.ChooseColor(col.colorID, _carID);
                    }
                    else
                    {
                        col.isSelected = false;
                        col.isChose = false;
                        col.UpdateVisual();

                    }
                    break;
                case typeSelectorColor.secondaryColor:
                    if (col.colorID == PlayerPrefs.GetInt("carSecondaryColor" + _carID))
                    {
                        col.isChose = true;
                        col.isSelected = true;
                        col.ChooseColor(col.colorID, _carID);
                    }
                    else
                    {
                        col.isSelected = false;
                        col.isChose = false;
                        col.UpdateVisual();
                    }
                    break;
                case typeSelectorColor.wheelsColor:
                    if (col.colorID == PlayerPrefs.GetInt("carWheelsColor" + _carID))
                    {
                        col.isChose = true;
                        col.isSelected = true;
                        col.ChooseColor(col.colorID, _carID);
                    }
                    else
                    {
                        col.isSelected = false;
                        col.isChose = false;
                        col.UpdateVisual();
                    }
                    break;
            }

        }
    }

    /// <summary>
    /// Each matching item updates currentSelectedColor and the buttons. A locked item shows the
    /// price and the unlock button, an already chosen one re-applies the color and shows the badge,
    /// and any other shows the choose button.
    /// </summary>
    void CheckStateColorButton(int _colorID)
    {
        foreach (ColorItem col in colorsItems)
        {
            if (col.colorID == _colorID)
            {

                currentSelectedColor = _colorID;
                if (col.isLock)
                {
                    buyColorText.text = StartInit.colorPrice.ToString();
                    ShowUnlockButton();
                }
                else
                if (col.isChose)
                {
                    ChooseColor();
                }
                else
                {
                    ShowChooseButton();
                }
            }
        }
    }
    public void UnlockColor()
    {
        // CanBuyItem raises noMoneyEvent itself when the balance is short, so nothing else happens
        // here on failure.
        if (MoneyManager.CanBuyItem(StartInit.colorPrice))
        {
            MoneyManager.DebetMoney(StartInit.colorPrice);
            MoneyManager.SendBuyEvent();
            // The unlock key holds only the color id, so one purchase unlocks that color for every
            // car and slot.
            PlayerPrefs.SetInt("colorUnlock" + currentSelectedColor, 1);
            SendBuyColorEvent(currentSelectedColor);

            // Applies the bought color at once, which also shows the chosen badge.
            ChooseColor();
        }
    }
    /// <summary>
    /// Applies to the car being browsed, GaragePanel.selectedCarID.
    /// </summary>
    public void ChooseColor()
    {
        // Runs on every choice, including when CheckStateColorButton re-applies a color that is
        // already chosen.
        AchievmentsController.UnlockAchievments(8);
        ShowColorIsChose();
        // The slot decides which change event fires; this class only reads the saved color keys
        // and never writes them.
        switch (typeSelectorColor)
        {
            case typeSelectorColor.mainColor:

                SendChangeMainColorEvent(currentSelectedColor, GaragePanel.selectedCarID);
                break;
            case typeSelectorColor.secondaryColor:
                SendChangeSecondaryColorEvent(currentSelectedColor, GaragePanel.selectedCarID);

                break;
            case typeSelectorColor.wheelsColor:
                SendChangeWheelsColorEvent(currentSelectedColor, GaragePanel.selectedCarID);

                break;
        }
    }
    /// <summary>
    /// Cycles forward with wrap-around: from 2 it returns to 0.
    /// </summary>
    public void NextTypeColor()
    {
        if (currentTypeColor < maxColorType)
        {
            currentTypeColor++;
        }
        else
        {
            currentTypeColor = 0;
        }
        ChangeType(currentTypeColor);
    }
    /// <summary>
    /// Cycles backward with wrap-around: from 0 it goes to maxColorType, 2.
    /// </summary>
    public void PrevTypeColor()
    {
        if (currentTypeColor > 0)
        {
            currentTypeColor--;
        }
        else
        {
            currentTypeColor = maxColorType;
        }
        ChangeType(currentTypeColor);
    }

    /// <summary>
    /// Values outside 0 to 2 leave the slot and label unchanged but still refresh the items.
    /// </summary>
    private void ChangeType(int currentType)
    {
        switch (currentType)
        {
            case 0:
                typeSelectorColor = typeSelectorColor.mainColor;
                colorType.text = Words.GetWords("mainColor");
                break;

            case 1:
                colorType.text = Words.GetWords("secondaryColor");
                typeSelectorColor = typeSelectorColor.secondaryColor;
                break;

            case 2:
                colorType.text = Words.GetWords("wheelsColor");
                typeSelectorColor = typeSelectorColor.wheelsColor;
                break;
        }

        UpdateVisual();
    }

    /// <summary>
    /// Unlike ChangeSelectorOnChooseCar, this reads GaragePanel.selectedCarID and only sets flags
    /// before each item's UpdateVisual, without calling ChooseColor on the match.
    /// </summary>
    void UpdateVisual()
    {
        foreach (ColorItem col in colorsItems)
        {
            switch (typeSelectorColor)
            {
                case typeSelectorColor.mainColor:

                    if (col.colorID == PlayerPrefs.GetInt("carMainColor" + GaragePanel.selectedCarID.ToString()))
                    {
                        col.isChose = true;
                        col.isSelected = true;
                    }
                    else
                    {
                        col.isChose = false;
                        col.isSelected = false;

                    }
                    break;
                case typeSelectorColor.secondaryColor:

                    if (col.colorID == PlayerPrefs.GetInt("carSecondaryColor" + GaragePanel.selectedCarID.ToString()))
                    {
                        col.isChose = true;
                        col.isSelected = true;
                    }
                    else
                    {
                        col.isChose = false;
                        col.isSelected = false;
                    }
                    break;
                case typeSelectorColor.wheelsColor:

                    if (col.colorID == PlayerPrefs.GetInt("carWheelsColor" + GaragePanel.selectedCarID.ToString()))
                    {
                        col.isChose = true;
                        col.isSelected = true;
                    }
                    else
                    {
                        col.isChose = false;
                        col.isSelected = false;
                    }
                    break;

            }

            col.UpdateVisual();
        }

    }
    /// <summary>
    /// The three Show methods each enable exactly one of the unlock button, the choose button and
    /// the chosen badge.
    /// </summary>
    void ShowUnlockButton()
    {
        unlockButton.SetActive(true);
        chooseButton.SetActive(false);
        colorIsChose.SetActive(false);
    }

    void ShowChooseButton()
    {
        unlockButton.SetActive(false);
        chooseButton.SetActive(true);
        colorIsChose.SetActive(false);
    }

    void ShowColorIsChose()
    {
        unlockButton.SetActive(false);
        chooseButton.SetActive(false);
        colorIsChose.SetActive(true);
    }

    /// <summary>
    /// Each Send method checks for subscribers before invoking, because a static event with no
    /// subscribers is null.
    /// </summary>
    public static void SendChangeMainColorEvent(int _colorID, int _CarID)
    {
        if (changeMainColorEvent != null)
        {
            changeMainColorEvent(_colorID, _CarID);
        }
    }
    public static void SendChangeSecondaryColorEvent(int _colorID, int _CarID)
    {
        if (changeSecondaryColorEvent != null)
        {
            changeSecondaryColorEvent(_colorID, _CarID);
        }
    }
    public static void SendChangeWheelsColorEvent(int _colorID, int _CarID)
    {
        if (changeWheelsColorEvent != null)
        {
            changeWheelsColorEvent(_colorID, _CarID);
        }
    }
    public static void SendMoveSelectorEvent(int _colorID)
    {
        if (moveSelectorEvent != null)
        {
            moveSelectorEvent(_colorID);
        }
    }

    public static void SendBuyColorEvent(int _colorID)
    {
        if (buyColorEvent != null)
        {
            buyColorEvent(_colorID);
        }
    }
}
