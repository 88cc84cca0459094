using UnityEngine;

/// <summary>
/// Drives the shared scroll speed, the pause after stopping at a building, and the one-minute
/// round.
/// </summary>
public class SpeedControl : MonoBehaviour {
	
    //Timer logic
	public GUIStyle guiStyle01;
    public GUIStyle guiStyle02;
	float offsetSpeedBase;
    public float offsetSpeed;
    public float speedResetTimer;
    float speedResetDuration;

    //Speed Control/Satisfaction/End logic
    public Satisfaction satisfaction;
    public EndState end;
    public float levelTimer;
    float levelDuration = 60.0f;

    // Use this for initialization
    void Start() {
        //set starting values
        offsetSpeedBase = 0.05f;
        offsetSpeed = offsetSpeedBase;
        speedResetTimer = 0.0f;
        speedResetDuration = 2f;
    }
    
    // Pauses game for a while before carrying on again
    public void Pause() {
        offsetSpeed = 0.0f;
    }

    // Update is called once per frame
    void Update() {
        // A speed of zero means paused. After 2 seconds the speed is restored and all bubbles
        // reset.
        if (offsetSpeed == 0.0f) {
            //timer increment
            speedResetTimer += Time.deltaTime;

            //increment speed after timer passed
            if (speedResetTimer > speedResetDuration) {
                offsetSpeed = offsetSpeedBase;
                satisfaction.ResetAllBubbles();
                speedResetTimer = 0.0f;
            }
        }
		// Round time advances once per frame, and only while moving.
		if (offsetSpeed != 0) {
			levelTimer += Time.deltaTime;
		}
		if (Input.GetKeyDown(KeyCode.Escape)) {
            Application.Quit();
        }

    }

    // GUI logic
    void OnGUI() {		
		// Label dimensions
		float labelX = Screen.width/40;
		float labelY = labelX;
		float labelWidth = 150;
		float labelHeight = 30;
		
		if (levelTimer > levelDuration) {
			// The score is copied into EndState before loading Menu, which keeps it across the
			// load.
			end.finalScore = satisfaction.total;
			Application.LoadLevel("Menu");
		}

        GUI.Box(new Rect(labelX, labelY, labelWidth, labelHeight), "Satisfaction: " + satisfaction.total, guiStyle01); // Display the Satisfaction
		// Shows seconds left. This can exceed 60 after good matches.
		GUI.Box(new Rect(Screen.width-labelWidth-labelX, labelY, labelWidth, labelHeight), "Timer: " + (levelDuration-levelTimer).ToString("F1"), guiStyle01); // Display the timer
	}
}
