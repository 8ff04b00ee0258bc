/*
 * Paints one car. On Start, the player's car reads its saved main, secondary and wheel colour
 * numbers from PlayerPrefs and applies them, while a bot gets three new materials in random
 * palette colours. While enabled, it listens to ColorManager's change events: it recolours only
 * when the event's car ID matches, but saves the choice for that ID either way. Colour numbers are
 * indices into ColorMethods.colors.
 */
using UnityEngine;

public class ColorOnCar : MonoBehaviour {
    CarCharacteristic carCharacteristic;

    public Material[] primaryMaterials;
    public Material[] secondaryMaterials;
    public Material[] wheelsMaterials;

    public MeshRenderer[] objectsWithPrimaryMaterial;
    public MeshRenderer[] objectsWithSecondaryMaterial;
    public MeshRenderer[] objectsWithWheelMaterial;

    void Awake() {
        carCharacteristic = GetComponent<CarCharacteristic>();
    }

    void Start() {
        // Keys are the prefix plus the car ID, e.g. carMainColor3 for car 3. A missing key reads
        // as 0, the first palette entry, black.
        int mainColor = PlayerPrefs.GetInt(Prefs.carMainColor + carCharacteristic.carID.ToString());
        int secondaryColor = PlayerPrefs.GetInt(Prefs.carSecondaryColor + carCharacteristic.carID.ToString());
        int wheelsColor = PlayerPrefs.GetInt(Prefs.carWheelsColor + carCharacteristic.carID.ToString());

        if (carCharacteristic.currentCarType == carType.enemyCar){
            CreateBotMainMaterial();
            CreateBotWheelsMaterial();
            CreateBotSecondaryMaterial();
        } else {
            // These handlers also write the same values back to PlayerPrefs.
            ChangeColor(mainColor, carCharacteristic.carID);
            ChangeWheelsColor(wheelsColor, carCharacteristic.carID);
            ChangeSecondaryColor(secondaryColor, carCharacteristic.carID);
        }
    }

    void OnEnable() {
        ColorManager.changeMainColorEvent += ChangeColor;
        ColorManager.changeSecondaryColorEvent += ChangeSecondaryColor;
        ColorManager.changeWheelsColorEvent += ChangeWheelsColor;
    }

    void OnDisable() {
        ColorManager.changeMainColorEvent -= ChangeColor;
        ColorManager.changeSecondaryColorEvent -= ChangeSecondaryColor;
        ColorManager.changeWheelsColorEvent -= ChangeWheelsColor;
    }

    /// <summary>
    /// SetColor changes the Material objects in primaryMaterials, so every renderer using them
    /// changes too. The save also runs for other car IDs, so any enabled ColorOnCar records the
    /// choice.
    /// </summary>
    void ChangeColor(int _colorID, int _carID) {
        if (carCharacteristic.carID == _carID){
            foreach (Material mat in primaryMaterials)
                mat.SetColor("_Color", ColorMethods.colors[_colorID]);
        }
        PlayerPrefs.SetInt(Prefs.carMainColor + _carID.ToString(), _colorID);
    }

    void ChangeSecondaryColor(int _colorID, int _carID) {
        if (carCharacteristic.carID == _carID) {
            foreach (Material mat in secondaryMaterials)
                mat.SetColor("_Color", ColorMethods.colors[_colorID]);
        }
        PlayerPrefs.SetInt(Prefs.carSecondaryColor + _carID.ToString(), _colorID);
    }

    void ChangeWheelsColor(int _colorID, int _carID) {
        if (carCharacteristic.carID == _carID) {
            foreach (Material mat in wheelsMaterials)
                mat.SetColor("_Color", ColorMethods.colors[_colorID]);
        }
        PlayerPrefs.SetInt(Prefs.carWheelsColor + _carID.ToString(), _colorID);
    }

    /// <summary>
    /// Random.Range with int bounds excludes the maximum, so any palette entry can come up. The
    /// single new material is shared by all the listed renderers.
    /// </summary>
    public void CreateBotMainMaterial() {
        Material primaryMat = new Material(Shader.Find("Standard"));
        primaryMat.SetColor("_Color", ColorMethods.colors[Random.Range(0, ColorMethods.colors.Count)]);
                
        foreach (MeshRenderer mrX in objectsWithPrimaryMaterial)
            mrX.sharedMaterial = primaryMat;
    }

    /// <summary>
    /// Works like CreateBotMainMaterial for the secondary renderers, with its own random colour.
    /// </summary>
    public void CreateBotSecondaryMaterial() {
        Material secondaryMat = new Material(Shader.Find("Standard"));
        secondaryMat.SetColor("_Color", ColorMethods.colors[Random.Range(0, ColorMethods.colors.Count)]);      

        foreach (MeshRenderer mrX in objectsWithSecondaryMaterial)
            mrX.sharedMaterial = secondaryMat;
    }

    public void CreateBotWheelsMaterial() {
        Material wheelMat = new Material(Shader.Find("Standard"));
        wheelMat.SetColor("_Color", ColorMethods.colors[Random.Range(0, ColorMethods.colors.Count)]);

        foreach (MeshRenderer mrX in objectsWithWheelMaterial)
            mrX.sharedMaterial = wheelMat;
    }
}
