/*
 * Serializable record of one location: camera post-processing profile, ID, name, scene prefab and
 * its races.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.PostProcessing;

[Serializable]
public class LocationInformation{
	public PostProcessingProfile cameraProfile;
	public int locationID;
	public string locationName;
	public GameObject locationPrefab;
	public List<RaceInformation> _RaceInformation;
}
