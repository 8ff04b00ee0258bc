// Stand-in for the Realistic Car Controller package: the car controller with a plain stand-in
// for its physics and AI, the scene manager, the settings asset, the waypoints container and the
// spawn helper, as far as the game's scripts use them.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RCC_Settings : ScriptableObject
{
    public enum Units { KMH, MPH }

    static RCC_Settings instance;

    public Units units = Units.KMH;

    public static RCC_Settings Instance
    {
        get
        {
            if (instance == null)
                instance = CreateInstance<RCC_Settings>();
            return instance;
        }
    }
}

/// <summary>
/// One per loaded scene, made on first use, so it goes with the scene on a load.
/// </summary>
public class RCC_SceneManager : MonoBehaviour
{
    internal static RCC_SceneManager instance;

    public RCC_CarControllerV3 activePlayerVehicle;
    public List<RCC_CarControllerV3> allVehicles = new List<RCC_CarControllerV3>();

    public static RCC_SceneManager Instance
    {
        get
        {
            if (instance == null)
                instance = new GameObject("RCC_SceneManager").AddComponent<RCC_SceneManager>();
            return instance;
        }
    }
}

public class RCC_AIWaypointsContainer : MonoBehaviour
{
    public List<Transform> waypoints = new List<Transform>();
}

/// <summary>
/// Speed in km/h moves toward maxspeed times the throttle; the drift angle (-1..1) follows the
/// steering. The player's car reads the Vertical and Horizontal axes, bots drive at full throttle
/// and steer left and right in turn.
/// </summary>
public class RCC_CarControllerV3 : MonoBehaviour
{
    public CarCharacteristic _CarCharacteristic;
    public AngleCalculate angleCalculate;

    public float maxspeed = 220f;
    public float engineTorque = 1f;
    public float steerHelperAngularVelStrength = 0.1f;
    public float steerHelperLinearVelStrength = 0.1f;
    public float engineRPM;
    public float NoS = 100f;
    public float speed;

    public bool canControl = true;
    public bool engineRunning;

    float minEngineRPM = 800f;
    float maxEngineRPM = 8000f;
    // km/h per second: gaining at engineTorque 1, losing without throttle.
    float accelerationRate = 50f;
    float decelerationRate = 40f;
    // Degrees per second at full steering.
    float turnRate = 45f;
    // How fast the drift angle follows the steering, per second.
    float angleRate = 2f;

    float angle;
    float botSide = 1f;
    float botSwitchTime;

    void Awake()
    {
        _CarCharacteristic = GetComponent<CarCharacteristic>();
        angleCalculate = GetComponent<AngleCalculate>();
    }

    void OnEnable()
    {
        RCC_SceneManager.Instance.allVehicles.Add(this);
    }

    void OnDisable()
    {
        // The scene's manager may already be gone during a scene load; no new one is made here.
        if (RCC_SceneManager.instance != null)
            RCC_SceneManager.instance.allVehicles.Remove(this);
    }

    void FixedUpdate()
    {
        bool driving = engineRunning && canControl;
        bool isPlayer = RCC_SceneManager.Instance.activePlayerVehicle == this;
        float throttle = 0f;
        float steer = 0f;

        if (driving)
        {
            if (isPlayer)
            {
                throttle = Input.GetAxis("Vertical");
                steer = Input.GetAxis("Horizontal");
            }
            else
            {
                throttle = 1f;
                steer = BotSteer();
            }
        }

        float target = maxspeed * throttle;
        float rate = Mathf.Abs(target) > Mathf.Abs(speed) ? accelerationRate * Mathf.Max(engineTorque, 0.1f) : decelerationRate;
        speed = Mathf.MoveTowards(speed, target, rate * Time.deltaTime);

        engineRPM = engineRunning ? minEngineRPM + (maxEngineRPM - minEngineRPM) * Mathf.Clamp(Mathf.Abs(speed) / Mathf.Max(maxspeed, 1f), 0f, 1f) : 0f;
        NoS = 100f;

        angle = Mathf.MoveTowards(angle, steer, angleRate * Time.deltaTime);
        transform.Rotate(new Vector3(0f, steer * turnRate * Mathf.Clamp(Mathf.Abs(speed) / 30f, 0f, 1f) * Time.deltaTime, 0f));
        transform.position = transform.position + transform.forward * (speed / 3.6f * Time.deltaTime);

        // Scored only while the race runs, as PlayerWaypoints times it.
        if (driving && angleCalculate != null && GameManager.IsStartRace && !GameManager.IsRaceOver)
            angleCalculate.Points(angle, speed);
    }

    /// <summary>
    /// Stands in for RCC's AI: keeps to one side until a random time runs out, then switches.
    /// </summary>
    float BotSteer()
    {
        botSwitchTime -= Time.deltaTime;
        if (botSwitchTime <= 0f)
        {
            // Now and then a straight stretch, long enough for the combo to be banked.
            bool straight = botSide != 0f && Random.Range(0, 4) == 0;
            botSide = straight ? 0f : botSide == 0f ? 1f : -botSide;
            botSwitchTime = straight ? Random.Range(4.5f, 6f) : Random.Range(1f, 3f);
        }
        return botSide * 0.6f;
    }

    public void DelayStartEngine(float delay)
    {
        StartCoroutine(IE_DelayStartEngine(delay));
    }

    IEnumerator IE_DelayStartEngine(float delay)
    {
        yield return new WaitForSeconds(delay);
        engineRunning = true;
    }
}

public static class RCC
{
    /// <summary>
    /// The cars of the loaded scene, in the order they were enabled.
    /// </summary>
    public static List<RCC_CarControllerV3> rccList
    {
        get { return RCC_SceneManager.Instance.allVehicles; }
    }

    /// <summary>
    /// Race cars (isMenu false) are also set up for the race: stats, scoring, a table row, the
    /// minimap and the game manager's list; the player's car becomes the camera target.
    /// </summary>
    public static RCC_CarControllerV3 SpawnRCC(int carIndex, Vector3 position, Quaternion rotation, bool registerAsPlayerVehicle, bool isControllable, bool isEngineRunning, bool isMenu)
    {
        CarInformation info = SingletonGameObject<AllSceneManager>.s_Instance._CarDataManager.GetCarInformation(carIndex);
        RCC_CarControllerV3 car = Object.Instantiate(info.carPrefab, position, rotation);

        // ColorOnCar reads these in Start, next frame.
        car._CarCharacteristic.carID = carIndex;
        if (!isMenu && !registerAsPlayerVehicle)
            car._CarCharacteristic.currentCarType = carType.enemyCar;

        car.canControl = isControllable;
        car.engineRunning = isEngineRunning;
        if (registerAsPlayerVehicle)
            RCC_SceneManager.Instance.activePlayerVehicle = car;

        if (!isMenu)
        {
            bool isPlayer = registerAsPlayerVehicle;
            CarsMainCharacteristics.SetCharacteristicOnVehicle(car, isPlayer);
            car.angleCalculate.Init();
            SingletonGameObject<PlayerTableDisplay>.s_Instance.CreateTable(car, isPlayer, info.carName);
            car._CarCharacteristic.CreateMinimapIndicator(car._CarCharacteristic.currentCarType);

            GameManager gameManager = SingletonGameObject<GameManager>.s_Instance;
            gameManager.allCars.Add(car);
            if (isPlayer)
            {
                gameManager.playerCar = car;
                gameManager.SetCameraTarget(car);
            }
        }
        return car;
    }
}
