/*
 * Acts as a wall cube: at Start it tints its gate's particles to match its colour, and when a car
 * enters its trigger it stops the shared Race unless the car's colour matches. Start reads
 * cubeColor only once, so the spawner must set it before Start runs. A WHITE cube matches no
 * branch and keeps the material's existing tint.
 */
using UnityEngine;

public class Crush : MonoBehaviour {
	private Transform door;
	public CubeColor.CubeColorEnum cubeColor = CubeColor.CubeColorEnum.WHITE;
	public AudioClip clipPass;
	public AudioClip clipDie;
	public Race otherscript;
	// Use this for initialization
	void Start () 
	{
		// Start needs a child named Gate that has a particle system and a renderer.
		door = transform.FindChild("Gate");
		if (cubeColor == CubeColor.CubeColorEnum.RED)
		{
            door.gameObject.particleSystem.renderer.material.SetColor("_Color", Color.red);
		}
        else if (cubeColor == CubeColor.CubeColorEnum.YELLOW)
        {
            door.gameObject.particleSystem.renderer.material.SetColor("_Color", Color.yellow);
        }
        else if (cubeColor == CubeColor.CubeColorEnum.BLUE)
        {
            door.gameObject.particleSystem.renderer.material.SetColor("_Color", Color.blue);
        }
        else if (cubeColor == CubeColor.CubeColorEnum.ORANGE)
        {
            door.gameObject.particleSystem.renderer.material.SetColor("_Color", new Color(1.0f, 0.5f, 0.0f));
        }
        else if (cubeColor == CubeColor.CubeColorEnum.GREEN)
        {
            door.gameObject.particleSystem.renderer.material.SetColor("_Color", Color.green);
        }
        else if (cubeColor == CubeColor.CubeColorEnum.PURPLE)
        {
            door.gameObject.particleSystem.renderer.material.SetColor("_Color", Color.magenta);
        }
        else if (cubeColor == CubeColor.CubeColorEnum.BLACK)
        {
            door.gameObject.particleSystem.renderer.material.SetColor("_Color", Color.black);
        }
		// Keeps the RGB read from the gate's renderer material and sets alpha to 0.5, so the gate
		// is half transparent.
		door.gameObject.particleSystem.renderer.material.color = new Color(door.gameObject.renderer.material.color.r,door.gameObject.renderer.material.color.g,door.gameObject.renderer.material.color.b,0.5f);
	}
	void OnTriggerEnter(Collider other)
	{
        // The entering object must carry CarInfo. A car passes only when its current mixed colour
        // equals the cube's colour exactly.
        if (other.gameObject.GetComponent<CarInfo>().carColor != cubeColor)
        {
			// This zeroes speed but doesn't freeze it: Race adds accelerate each frame and clamps
			// to 0..10, so the mover speeds up again.
			otherscript.speed = 0;
			AudioSource.PlayClipAtPoint(clipDie, new Vector3(0,1f,2f), 0.6f);
        }
        else
		{
            AudioSource.PlayClipAtPoint(clipPass, new Vector3(0, 1f, 2f), 0.4f);
		}
	}
}
