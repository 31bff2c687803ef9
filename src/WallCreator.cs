/*
 * Builds the whole course at Start: 1000 rows of three wall cubes at x 0, 4 and 8, spaced 30 units
 * apart ahead of the player. For each row it picks a random lane for red, yellow and blue. It then
 * colours each cube by which of them fell on its lane, using the same mixing rule UpdatePlayer
 * uses for the cars. Each cube gets the shared Race, so a wrong colour stops the run.
 */
using UnityEngine;

public class WallCreator : MonoBehaviour {
	public Object wallCubePrefab;
	private GameObject wallCube;
	public GameObject Player;
	public Race otherScript;
	// Use this for initialization
	void Start () {
        // Rows sit at 30, 60, up to 30 + 30 × 999 = 30000 beyond the player's z at Start.
        for (int i = 0; i < 1000; i++)
        {
            CreateWall(30 + 30 * i);
        }
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void CreateWall(float distance)
    {
        // Integer Random.Range excludes the upper bound, so each route is 0, 1 or 2.
        int redRoute = Random.Range(0, 3);
        int yellowRoute = Random.Range(0, 3);
        int blueRoute = Random.Range(0, 3);
		for(int i = 0; i < 3; i+=1)
		{

			wallCube = Instantiate(wallCubePrefab, new Vector3(i * 4, 0.0f, Player.transform.position.z + distance), Quaternion.identity) as GameObject;
			// Crush halts this Race on a colour mismatch.
			wallCube.GetComponent<Crush>().otherscript = otherScript;
            // A lane that no colour picked matches no branch and keeps the prefab's cubeColor.
            if (redRoute == i && yellowRoute == i && blueRoute == i)
            {
                wallCube.GetComponent<Crush>().cubeColor = CubeColor.CubeColorEnum.BLACK;
            }else if (redRoute != i && yellowRoute == i && blueRoute == i)
            {
                wallCube.GetComponent<Crush>().cubeColor = CubeColor.CubeColorEnum.GREEN;
            }else if (redRoute == i && yellowRoute != i && blueRoute == i)
            {
                wallCube.GetComponent<Crush>().cubeColor = CubeColor.CubeColorEnum.PURPLE;
            }else if (redRoute == i && yellowRoute == i && blueRoute != i)
            {
                wallCube.GetComponent<Crush>().cubeColor = CubeColor.CubeColorEnum.ORANGE;
            }else if (redRoute == i && yellowRoute != i && blueRoute != i)
            {
                wallCube.GetComponent<Crush>().cubeColor = CubeColor.CubeColorEnum.RED;
            }else if (redRoute != i && yellowRoute == i && blueRoute != i)
            {
                wallCube.GetComponent<Crush>().cubeColor = CubeColor.CubeColorEnum.YELLOW;
            }else if (redRoute != i && yellowRoute != i && blueRoute == i)
            {
                wallCube.GetComponent<Crush>().cubeColor = CubeColor.CubeColorEnum.BLUE;
            }
		}
    }
}
