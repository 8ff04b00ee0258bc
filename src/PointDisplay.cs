/*
 * Static hub for drift-scoring events, plus the HUD texts that show them. This component listens
 * to the success, combo, reset, small-speed and over-angle events and updates the main points,
 * combo multiplier and current points texts. changeMainPointsEvent and refreshTableEvent are
 * raised here, and PlayerTableItem and PlayerTableDisplay listen to them.
 */
using UnityEngine;
using UnityEngine.UI;


public class PointDisplay : SingletonGameObject<PointDisplay>
{
    public delegate void Action(RCC_CarControllerV3 _carcontroller);
    public delegate void SimpleAction();
    /// <summary>
    /// Each Action passes the car that caused the event, so listeners that track one car, such as
    /// table rows, can ignore the others.
    /// </summary>
    public static PointDisplay.Action failEvent;
    public static PointDisplay.Action successEvent;
    public static PointDisplay.Action overAngleEvent;
    public static PointDisplay.Action smallSpeedEvent;
    public static PointDisplay.Action changeMainPointsEvent;
    public static PointDisplay.Action komboEvent;
    public static PointDisplay.Action resetEvent;
    public static SimpleAction refreshTableEvent;
    [Header("Points Text Fields")]
    public Text pointsText;
    public Text comboValueText;
    public Text mainPointsText;
    public Image leftAngleImage, rightAngleImage;
    private void OnEnable()
    {
        successEvent += SuccessKombo;
        komboEvent += ChangeKomboText;
        resetEvent += Reset;
        smallSpeedEvent += SmallSpeed;
        overAngleEvent += OverAngle;
    }
    private void OnDisable()
    {
        successEvent -= SuccessKombo;
        komboEvent -= ChangeKomboText;
        resetEvent -= Reset;
        smallSpeedEvent -= SmallSpeed;
        overAngleEvent -= OverAngle;
    }
   
    void SuccessKombo(RCC_CarControllerV3 carControllerV3)
    {
        // The F0 format writes MainPoints with no decimal places.
        mainPointsText.text = carControllerV3.angleCalculate.MainPoints.ToString("F0");
    }
    void ChangeKomboText(RCC_CarControllerV3 carControllerV3)
    {
        // The three thresholds are checked independently on every combo event. A combo at or above
        // the highest threshold therefore requests all three unlocks in one call, and asks for
        // them again on each later event.
        if (carControllerV3.angleCalculate.kombo >= AchievmentsController.firstComboValue)
            AchievmentsController.UnlockAchievments(9);
        if (carControllerV3.angleCalculate.kombo >= AchievmentsController.secondComboValue)
            AchievmentsController.UnlockAchievments(10);
        if (carControllerV3.angleCalculate.kombo >= AchievmentsController.thirdComboValue)
            AchievmentsController.UnlockAchievments(11);
        comboValueText.text = carControllerV3.angleCalculate.kombo.ToString() + "x";
    }
    /// <summary>
    /// Runs when a combo ends. It checks the points achievement, shows the final MainPoints, sets
    /// the multiplier text back to 1x and clears the current drift points text.
    /// </summary>
    void Reset(RCC_CarControllerV3 carControllerV3)
    {
        if(carControllerV3.angleCalculate.MainPoints >= AchievmentsController.firstPointsValue)
            AchievmentsController.UnlockAchievments(3);
        mainPointsText.text = carControllerV3.angleCalculate.MainPoints.ToString("F0");
        comboValueText.text = "1x";
        pointsText.text = string.Empty;
    }
    void SmallSpeed(RCC_CarControllerV3 carControllerV3)
    {
        print("small speed");
    }
    void OverAngle(RCC_CarControllerV3 carControllerV3)
    {
        print("over angle");
    }
    /// <summary>
    /// Shows the points of the drift in progress; Reset clears this text again.
    /// </summary>
    public void ChangeAngleAndPoints(float _angle, int _points)
    {
        pointsText.text = _points.ToString();
    }
    /// <summary>
    /// Each Send method checks for null first, because invoking a delegate that has no subscribers
    /// throws a NullReferenceException.
    /// </summary>
    public static void SendSuccesEvent(RCC_CarControllerV3 _carController)
    {
        if (successEvent != null)
        {
            successEvent(_carController);
        }
    }
    public static void SendFailEvent(RCC_CarControllerV3 _carController)
    {
        if(failEvent != null)
        {
            failEvent(_carController);
        }
    }
    public static void SendSmallSpeedEvent(RCC_CarControllerV3 _carController)
    {
        if(smallSpeedEvent != null)
        {
            smallSpeedEvent(_carController);
        }    
    }
    public static void SendOverAngleEvent(RCC_CarControllerV3 _carController)
    {
        if(overAngleEvent != null)
        {
            overAngleEvent(_carController);
        }    
    }

    public static void SendKomboEvent(RCC_CarControllerV3 _carController)
    {
        if (komboEvent != null)
        {
            komboEvent(_carController);
        }
    }
    public static void SendResetEvent(RCC_CarControllerV3 _carController)
    {
        if(resetEvent != null)
        {
            resetEvent(_carController);
        }    
    }
    public static void SendChangeMainPointsEvent(RCC_CarControllerV3 _carController)
    {
        if(changeMainPointsEvent != null)
        {
            changeMainPointsEvent(_carController);
        }    
    }
    public static void SendRefreshTableEvent()
    {
        if(refreshTableEvent != null)
        {
            refreshTableEvent();
        }
    }
}
