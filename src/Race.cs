using UnityEngine;

public class Race : MonoBehaviour {
	public float speed;
    public float accelerate;
	// Use this for initialization
	void Start()
	{
	}

	// Update is called once per frame
	void Update () {
        speed += accelerate * Time.deltaTime;
        // Speed stays within 0 to 10 whatever the sign or size of accelerate.
        speed = Mathf.Clamp(speed, 0, 10);
        transform.Translate(Vector3.forward * speed * Time.deltaTime);
	}
}
