/*
 * Shared palette in which a stored colour number indexes the colours list; the Color32 fields are
 * fixed tints.
 */
using System.Collections.Generic;
using UnityEngine;

public class ColorMethods : MonoBehaviour {
    /// <summary>
    /// Entries 4 and 9 are the same grey, because Unity's Color.grey equals Color.gray.
    /// </summary>
    public static List<Color> colors = new List<Color> { Color.black, Color.white, Color.blue, Color.cyan, Color.grey, Color.green, Color.red, Color.yellow, Color.magenta, Color.gray };

    static public Color32 blueColor = new Color32(0, 236, 255, 255);
    static public Color32 greyColor = new Color32(255, 255, 255, 100);
    static public Color32 redColor = new Color32(255, 0, 0, 255);
    static public Color32 greyTextColor = new Color32(0, 97, 118, 255);

}
