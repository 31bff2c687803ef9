/*
 * Each frame, reads input to move three cars between lanes 0 to 2, slides each toward its lane's
 * x, then colours them by which cars share a lane. Lane indices live in each car's CarInfo. The
 * carColor set here is what Crush compares with each wall cube. Update runs the three steps in
 * order, so a lane change is coloured in the same frame.
 */
using UnityEngine;

public class UpdatePlayer : MonoBehaviour {

	public GameObject R; // Red
    public GameObject Y; // Yellow
    public GameObject B; // Blue
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	    updateInput();
        updateObject();
        updateColor();
	}

    /// <summary>
    /// Y uses the arrow keys and B the left and right mouse buttons. The same guards keep every
    /// whichRoute within 0 to 2.
    /// </summary>
    void updateInput()
    {
        // A is DOWN, current location is R is bigger than 0,
        // then the R Plane will move left 
		if(Input.GetKeyDown(KeyCode.A) && R.GetComponent<CarInfo>().whichRoute > 0)
        {
            R.GetComponent<CarInfo>().whichRoute--;
        }

        // D is DOWN, current location is R is smaller than 2,
        // then the R Plane will move right 
		if(Input.GetKeyDown(KeyCode.D) && R.GetComponent<CarInfo>().whichRoute < 2)
        {
            R.GetComponent<CarInfo>().whichRoute++;
        }

        if ((Input.GetKeyDown(KeyCode.LeftArrow)) && Y.GetComponent<CarInfo>().whichRoute > 0)
        {
            Y.GetComponent<CarInfo>().whichRoute--;
        }
        if ((Input.GetKeyDown(KeyCode.RightArrow)) && Y.GetComponent<CarInfo>().whichRoute < 2)
        {
            Y.GetComponent<CarInfo>().whichRoute++;
        }

        if ((Input.GetMouseButtonDown(0)) && B.GetComponent<CarInfo>().whichRoute > 0)
        {
            B.GetComponent<CarInfo>().whichRoute--;
        }
        if ((Input.GetMouseButtonDown(1)) && B.GetComponent<CarInfo>().whichRoute < 2)
        {
            B.GetComponent<CarInfo>().whichRoute++;
        }
    }

    void updateObject()
    {
        
        Vector3 pos = R.transform.position;
        // Lane index times 4 gives x = 0, 4 or 8, the spacing WallCreator uses for cubes. Lerping
        // half the remaining gap each frame eases the car over, e.g. x 0 toward lane 2 goes 4, 6,
        // 7, 7.5. The factor isn't scaled by time, so how fast the slide happens depends on the
        // frame rate.
        pos.x = Mathf.Lerp(pos.x, R.GetComponent<CarInfo>().whichRoute * 4, 0.5f);
        R.transform.position = pos;

        pos = Y.transform.position;
        pos.x = Mathf.Lerp(pos.x, Y.GetComponent<CarInfo>().whichRoute * 4, 0.5f);
        Y.transform.position = pos;

        pos = B.transform.position;
        pos.x = Mathf.Lerp(pos.x, B.GetComponent<CarInfo>().whichRoute * 4, 0.5f);
        B.transform.position = pos;

    }

    /// <summary>
    /// Mixes colours by shared lanes: all three together give BLACK; a pair gives ORANGE (R+Y),
    /// PURPLE (R+B) or GREEN (Y+B); a car alone shows its own colour. For each lane layout exactly
    /// one block sets each car, so the order of the blocks doesn't change the result.
    /// </summary>
    void updateColor()
    {
        int cR = R.GetComponent<CarInfo>().whichRoute;
        int cY = Y.GetComponent<CarInfo>().whichRoute;
        int cB = B.GetComponent<CarInfo>().whichRoute;
        
        if(cR == cY && cY == cB)
        {
            R.particleSystem.startColor = Color.black;
            Y.particleSystem.startColor = Color.black;
            B.particleSystem.startColor = Color.black;
            
            R.GetComponent<CarInfo>().carColor = CubeColor.CubeColorEnum.BLACK;
            Y.GetComponent<CarInfo>().carColor = CubeColor.CubeColorEnum.BLACK;
            B.GetComponent<CarInfo>().carColor = CubeColor.CubeColorEnum.BLACK;
        }

        if (cR == cY && cY != cB) 
        {
            // The orange (1, 0.5, 0) and the magenta used for PURPLE are the same tints Crush
            // gives its gates, so a car looks like the gate it can pass.
            R.particleSystem.startColor = new Color(1.0f, 0.5f, 0.0f);
            Y.particleSystem.startColor = new Color(1.0f, 0.5f, 0.0f);
            
            R.GetComponent<CarInfo>().carColor = CubeColor.CubeColorEnum.ORANGE;
            Y.GetComponent<CarInfo>().carColor = CubeColor.CubeColorEnum.ORANGE;
        }

        if (cR == cB && cY != cB)
        {
            R.particleSystem.startColor = Color.magenta;
            B.particleSystem.startColor = Color.magenta;
            R.GetComponent<CarInfo>().carColor = CubeColor.CubeColorEnum.PURPLE;
            B.GetComponent<CarInfo>().carColor = CubeColor.CubeColorEnum.PURPLE;
        } 

        if (cY == cB && cY != cR)
        {
            Y.particleSystem.startColor = Color.green;
            B.particleSystem.startColor = Color.green;
            Y.GetComponent<CarInfo>().carColor = CubeColor.CubeColorEnum.GREEN;
            B.GetComponent<CarInfo>().carColor = CubeColor.CubeColorEnum.GREEN;
        } 


        // Example: with lanes R=0, Y=0, B=2, R and Y turn ORANGE above. Of these three single
        // tests only B's passes, so B stays BLUE.
        if (cR != cY && cR != cB)
        {
            R.particleSystem.startColor = Color.red;
            R.GetComponent<CarInfo>().carColor = CubeColor.CubeColorEnum.RED;
        }
		if (cY != cB && cY != cR)
		{
            Y.particleSystem.startColor = Color.yellow;
			Y.GetComponent<CarInfo>().carColor = CubeColor.CubeColorEnum.YELLOW;
		}
       
		if (cB != cY && cB != cR)
		{
            B.particleSystem.startColor = Color.blue;
			B.GetComponent<CarInfo>().carColor = CubeColor.CubeColorEnum.BLUE;
		}
    }
}
