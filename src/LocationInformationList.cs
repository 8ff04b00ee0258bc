/*
 * Asset holding the location entries, indexed by list position.
 */
using System.Collections.Generic;
using UnityEngine;

public class LocationInformationList : ScriptableObject {
	
	public List<LocationInformation> locationList;
}
