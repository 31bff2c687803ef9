using UnityEngine;

public class SwitchLevel0 : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.Return))
		{
			// Return loads scene index 1; SwitchLevel1 loads 0, so the two scenes toggle.
			Application.LoadLevel(1);
		}
	}
}
