/*
 * Tags a scene object with one typeAudioZones value set in the Inspector.
 */
using UnityEngine;

public class AudioZone : MonoBehaviour {
    public typeAudioZones currentTypeAudioZones;
}
