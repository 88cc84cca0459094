using UnityEngine;

public class LevelScript : MonoBehaviour {
    public int sceneInt;
    float x;
    public SpeedControl speed;
    
	// Use this for initialization
	void Start () {
        x = transform.position.x;
    }


	// Update is called once per frame
	void Update () {
        // The position is rebuilt from x each frame, so only offsetSpeed moves the level, with y
        // and z held at zero.
        transform.position = new Vector3(x, 0, 0);

        //move the level
        x += speed.offsetSpeed;
    }
}
