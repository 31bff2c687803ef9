/*
 * Holds a car's lane index and current colour for other scripts.
 */
using UnityEngine;

public class CarInfo : MonoBehaviour {
	public int whichRoute;
	public CubeColor.CubeColorEnum carColor;
}
