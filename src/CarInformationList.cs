/*
 * Asset holding the car entries; a car's ID is its position in this list.
 */
using System.Collections.Generic;
using UnityEngine;

public class CarInformationList : ScriptableObject {
	
	public List<CarInformation> carList;
}
