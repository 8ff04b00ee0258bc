/*
 * One row of the points table, tied to a single car. The row resets to zero each time it is
 * enabled. On changeMainPointsEvent it copies MainPoints from the AngleCalculate of its own car,
 * and ignores events for other cars.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerTableItem : MonoBehaviour
{
    public RCC_CarControllerV3 carControllerV3;
    public Text carNameText;
    public Text pointText;
    public int currentPoint;
    private void OnEnable()
    {
        ResetPoint();
        PointDisplay.changeMainPointsEvent += ChangePointsOnCar;
    }
    private void OnDisable()
    {
        PointDisplay.changeMainPointsEvent -= ChangePointsOnCar;
    }
    public void ChangePointsOnCar(RCC_CarControllerV3 _carControllerV3)
    {
        if (_carControllerV3 == carControllerV3)
        {
            currentPoint = _carControllerV3.GetComponent<AngleCalculate>().MainPoints;
            pointText.text = currentPoint.ToString();
        }
    }
    void ResetPoint()
    {
        currentPoint = 0;
        pointText.text = "0";
    }
}
