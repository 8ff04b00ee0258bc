/*
 * Asset describing one car: its prefab, name, stat multipliers limited to 1–2 in the Inspector,
 * starting colour numbers, price and lock flag.
 */
using System;
using UnityEngine;

public class CarInformation : ScriptableObject{
	public RCC_CarControllerV3 carPrefab;

	public string carName;

	[Header("characteristics car")]
	[Range(1.0f, 2.0f)]
	public float speedCar;
	[Range(1.0f, 2.0f)]
	public float accelerationCar;
	[Range(1.0f, 2.0f)]
	public float handlingCar;

	public int mainStartColor;
	public int secondaryStartColor;
	public int WheelWheelColor;

	public int price;

	public bool isLock;
}
