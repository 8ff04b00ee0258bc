/*
 * Scores drifting for one car. Each call to Points with the slip angle and speed adds angle times
 * combo times a drift factor while the angle stays inside a window, and raises the combo each time
 * the slide changes side. A drift is banked into MainPoints when speed drops, the angle
 * overshoots, a countdown started outside the window runs out, or the race ends. For the player's
 * car, each change is also reported to PointDisplay. Init must run before the scoring methods,
 * because it fetches the car controller they read.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AngleCalculate : MonoBehaviour {
    RCC_CarControllerV3 carControllerV3;

    public int mainPoints;

    public float minAngle = 0.2f;
    public float maxAngle = 1f;
    public int minSpeed = 50;

    public float timeToResetKombo = 3f;
    [HideInInspector]
    public int kombo = 1;

    int direction;
    int oldDirection;
    bool isKombo;

    float floatPoints;
    int intPoints;

    float currentTimeToResetKombo;
    bool triggerResetTimeToResetKombo;

    /// <summary>
    /// Multiplier taken from CarsMainCharacteristics in Init: the bot value for enemy cars, the
    /// normal value otherwise.
    /// </summary>
    float driftKoef;
    /// <summary>
    /// Every assignment notifies PointDisplay, including the reset to zero in Init and each banked
    /// drift.
    /// </summary>
    public int MainPoints {
        get { return mainPoints; }
        set {
            mainPoints = value;
            PointDisplay.SendChangeMainPointsEvent(carControllerV3);
        }
    }
    void OnEnable() {
        PointDisplay.failEvent += ResetKomboOnCar;
        GameManager.raceOverEvent += SuccesResult;
    }
    void OnDisable() {
        GameManager.raceOverEvent -= SuccesResult;
        PointDisplay.failEvent -= ResetKomboOnCar;
    }

    public void Init() {
        MainPoints = 0;
        carControllerV3 = GetComponent<RCC_CarControllerV3>();
        ResetKombo();
        if (carControllerV3._CarCharacteristic.currentCarType == carType.enemyCar)
            driftKoef = CarsMainCharacteristics.s_Instance.GetDriftBotKoef;
        else
            driftKoef = CarsMainCharacteristics.s_Instance.GetDriftKoef;
    }

    /// <summary>
    /// Worked example with minAngle 0.2 and maxAngle 1: an angle of -0.5 at combo 2 with driftKoef
    /// 10 adds |-0.5*2*10| = 10 points. Angles of exactly 0.2 or 1 go to the else branch and score
    /// nothing.
    /// </summary>
    public void Points(float _angle, float _speed) {
        if (Mathf.Abs(_angle) > minAngle && Mathf.Abs(_angle) < maxAngle) {
            floatPoints += Mathf.Abs(_angle * kombo * driftKoef);
            intPoints = (int)floatPoints;

            if (_angle > 0) direction = 1;
            else if (_angle < 0)
                direction = -1;

            // The first scoring frame after a reset only records the side. The combo therefore
            // counts side changes, not the first slide.
            if (oldDirection == 0) oldDirection = direction;
            if (oldDirection != direction) {
                oldDirection = direction;
                isKombo = true;
                kombo += 1;
                if (carControllerV3._CarCharacteristic.currentCarType == carType.playerCar)
                    PointDisplay.SendKomboEvent(carControllerV3);
            }

            // A scoring frame restarts the grace countdown unless it has already reached its
            // limit.
            if (currentTimeToResetKombo < timeToResetKombo) currentTimeToResetKombo = 0;
        }

        else {
            // Only one countdown coroutine runs per drift, and only at speeds above minSpeed. The
            // flag is cleared only in ResetKombo.
            if (triggerResetTimeToResetKombo == false && _speed > minSpeed) {
                triggerResetTimeToResetKombo = true;
                StartCoroutine(IE_TimeToResetCombo());
            }

            // Banking here needs isKombo, so this branch does not bank a drift that never switched
            // sides.
            if (_speed <= minSpeed && isKombo == true) {
                SuccesResult(intPoints);
                ResetKombo();
                if (carControllerV3._CarCharacteristic.currentCarType == carType.playerCar)
                    PointDisplay.SendSmallSpeedEvent(carControllerV3);
            }

            if (Mathf.Abs(_angle) > maxAngle && isKombo == true) {
                SuccesResult(intPoints);
                ResetKombo();
                if (carControllerV3._CarCharacteristic.currentCarType == carType.playerCar)
                    PointDisplay.SendOverAngleEvent(carControllerV3);
            }
        }

        if (carControllerV3._CarCharacteristic.currentCarType == carType.playerCar)
        PointDisplay.s_Instance.ChangeAngleAndPoints(_angle, intPoints);
    }

    void ResetKomboOnCar(RCC_CarControllerV3 rCC_CarControllerV3){
        if (rCC_CarControllerV3 == carControllerV3)
            ResetKombo();
    }

    /// <summary>
    /// After the race is over this returns at once, which leaves intPoints for the race-over
    /// handler. StopAllCoroutines also ends any running countdown.
    /// </summary>
    public void ResetKombo() {
        if (GameManager.IsRaceOver)
            return;

        isKombo = false;
        direction = 0;
        oldDirection = 0;
        kombo = 1;
        currentTimeToResetKombo = 0;
        floatPoints = 0;
        intPoints = 0;
        StopAllCoroutines();
        triggerResetTimeToResetKombo = false;
        if (carControllerV3._CarCharacteristic.currentCarType == carType.playerCar)
            PointDisplay.SendResetEvent(carControllerV3);
    }

    /// <summary>
    /// Counts whole seconds by restarting itself each second. With the default limit of 3, it banks
    /// and resets about four seconds after starting, unless Points zeroes the counter first.
    /// </summary>
    IEnumerator IE_TimeToResetCombo() {
        if (triggerResetTimeToResetKombo) {
            yield return new WaitForSeconds(1.0f);
            if (currentTimeToResetKombo < timeToResetKombo) {
                currentTimeToResetKombo += 1;
                StartCoroutine(IE_TimeToResetCombo());
            } else if (!GameManager.IsRaceOver) {
                // After the end the race-over handler has already banked the combo.
                SuccesResult(intPoints);
                ResetKombo();
            }
        }
    }

    /// <summary>
    /// Parameterless overload, used as the raceOverEvent handler, that banks whatever points are
    /// pending.
    /// </summary>
    void SuccesResult() {
        SuccesResult(intPoints);
    }

    void SuccesResult(int _points) {
        MainPoints += _points;

        if (carControllerV3._CarCharacteristic.currentCarType == carType.playerCar)
            PointDisplay.SendSuccesEvent(carControllerV3);

        PointDisplay.SendRefreshTableEvent();
    }

    void FailResult() {
        PointDisplay.SendRefreshTableEvent();
        ResetKombo();
    }
}
