/*
 * Holds base speed, acceleration and handling values and multiplies them by each car's factors
 * from the car data list to configure RCC vehicles, with separate bases for bots. It also records
 * car unlocks in PlayerPrefs and broadcasts them through unlockCarEvent. The static methods read
 * the scene instance through s_Instance, so the singleton must exist before they run.
 */
using UnityEngine;
/// <summary>
/// Управляет всеми параметрами машины
/// </summary>
public class CarsMainCharacteristics : SingletonGameObject<CarsMainCharacteristics>
{


	public static Action unlockCarEvent;
	public delegate void Action(int id);
	
	
	[SerializeField]
	float defaultSpeed = 200;
	
	
	[SerializeField]
	float defaultAcceleration = 1;
	
	
	[SerializeField]
	float defaultHandling = 0.1f;
	
	
	
	[SerializeField]
	float defaultBotSpeed = 200;
	
	
	[SerializeField]
	float defaultBotAcceleration = 1;
	
	
	[SerializeField]
	float defaultBotHandling = 1;


	[SerializeField]
	float driftKoef = 1;

	[SerializeField]
	float driftBotKoef = 1;
	
	
	
	public float Speed
	{
		get
		{
			return defaultSpeed;
		}
		set
		{
			defaultSpeed = value;
		}
	}
	
	public float Acceleration
	{
		get
		{
			return defaultAcceleration;
		}
		set
		{
			defaultAcceleration = value;
		}
	}
	
	public float Handling
	{
		get
		{
			return defaultHandling;
		}
		set
		{
			defaultHandling = value;
		}
	}
	public float GetDriftKoef
	{
		get
		{
			return driftKoef;
		}
	}

	public float GetDriftBotKoef
	{
		get
		{
			return driftBotKoef;
		}
	}

	public static void UnlockCar(int _car)
	{
		// The key is carIsLock plus the id, set to 1; IsLockCar returns true exactly when this
		// value is 1, so true there means the car has been unlocked here.
		PlayerPrefs.SetInt("carIsLock" + _car, 1);
		SendUnlockCarEvent(_car);
	}
	public static bool IsLockCar(int _car)
	{
		if (PlayerPrefs.GetInt("carIsLock" + _car) == 1)
		{
			return true;
		}
		return false;
	}
	
	
	/// <summary>
	/// carID indexes m_CarInformationList directly, so it must lie within that list. Example for a
	/// player car with base speed 200 and speedCar 1.2: maxspeed = 200 * 1.2 = 240.
	/// </summary>
	public static void SetCharacteristicOnVehicle(RCC_CarControllerV3 vehicle, bool isPlayer)
	{
		int numberVehicle = vehicle._CarCharacteristic.carID;

		if (isPlayer)
		{
			vehicle.maxspeed = SingletonGameObject<CarsMainCharacteristics>.s_Instance.Speed * SingletonGameObject<AllSceneManager>.s_Instance._CarDataManager.m_CarInformationList[numberVehicle].speedCar;
			vehicle.steerHelperAngularVelStrength = SingletonGameObject<CarsMainCharacteristics>.s_Instance.Handling * SingletonGameObject<AllSceneManager>.s_Instance._CarDataManager.m_CarInformationList[numberVehicle].handlingCar;
			vehicle.engineTorque = SingletonGameObject<CarsMainCharacteristics>.s_Instance.Acceleration * SingletonGameObject<AllSceneManager>.s_Instance._CarDataManager.m_CarInformationList[numberVehicle].accelerationCar;
		}
		else
		{
			vehicle.maxspeed = SingletonGameObject<CarsMainCharacteristics>.s_Instance.defaultBotSpeed * SingletonGameObject<AllSceneManager>.s_Instance._CarDataManager.m_CarInformationList[numberVehicle].speedCar;
			// Bots get a fixed steer helper strength instead of a handling product.
			vehicle.steerHelperAngularVelStrength = 0.6f;
			vehicle.engineTorque = SingletonGameObject<CarsMainCharacteristics>.s_Instance.defaultBotAcceleration * SingletonGameObject<AllSceneManager>.s_Instance._CarDataManager.m_CarInformationList[numberVehicle].accelerationCar;
		}
	}
	
	
	public static void SetSHLinearStrength(RCC_CarControllerV3 vehicle, float value)
	{
		vehicle.steerHelperLinearVelStrength = value;
	}
	
	public static void SetSHAngularStrength(RCC_CarControllerV3 vehicle, float value)
	{
		vehicle.steerHelperAngularVelStrength = value;
	}

	public static void SendUnlockCarEvent(int carID)
	{
		// The null check skips the call when nothing has subscribed.
		if (unlockCarEvent != null)
		{
			unlockCarEvent(carID);
		}
	}
}
