using UnityEngine;

/// <summary>
/// Holds a Race reference; both Unity callbacks are empty.
/// </summary>
public class cameraScript : MonoBehaviour {
	public Race otherscript;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}
}
