/*
 * Holds a car's role and ID, and attaches the minimap marker that matches the role.
 */
using UnityEngine;

public class CarCharacteristic : MonoBehaviour
{
    public carType currentCarType;
    public int carID;

    /// <summary>
    /// The indicator prefab comes from the scene's MiniMapManager and becomes a child of this car.
    /// Other carType values add nothing.
    /// </summary>
    public void CreateMinimapIndicator(carType _currentCar){
        switch (_currentCar){
            case carType.playerCar: Instantiate(FindObjectOfType<MiniMapManager>().PlayerCarIndicator, transform); break;
            case carType.enemyCar: Instantiate(FindObjectOfType<MiniMapManager>().enemyCarIndicator, transform); break;
        }
    }
}
