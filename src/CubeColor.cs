/*
 * Lists the colours cars and wall cubes can take, three primaries and their mixes.
 */
using UnityEngine;

public class CubeColor : MonoBehaviour {
	public enum CubeColorEnum
	{
        RED,
        YELLOW,
        BLUE,
		ORANGE,
		GREEN,
        PURPLE,
		BLACK,
		WHITE
	}
}
