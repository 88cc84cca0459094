/*
 * Runs the title screen. On start it takes the score from an EndState carried over from the level
 * and removes that object. Space loads the Level scene and Escape quits. Each GUI pass draws the
 * background, title and instructions, plus the final score after a round.
 */
using UnityEngine;

public class MenuScript : MonoBehaviour {

    // GUI Logic
    public Texture2D BackgroundTexture;
    public GUIStyle guiStyle01;
    public GUIStyle guiStyle02;
    bool ended;
    int score;

    // Use this for initialization
    void Start() {
        // EndState survives scene loads, so finding one means a round just ended. Destroying it
        // means a later menu visit shows a score only if a new EndState arrives.
        EndState endState = FindObjectOfType<EndState>();
        if (endState != null) {
            score = endState.finalScore;
            ended = true;
            Destroy(endState.gameObject);
        }
        // Requests 1024x768 fullscreen each time the menu starts.
        Screen.SetResolution(1024, 768, true);
    }


    // Update is called once per frame
    void Update() {
        //switch to the Level
        if (Input.GetKeyDown(KeyCode.Space)) {
            Application.LoadLevel("Level");
        }
        else if (Input.GetKeyDown(KeyCode.Escape)) {
            Application.Quit();
        }
    }


    //GUI Logic
    void OnGUI() {
        float boxWidth = 150f;
        float boxHeight = 30f;
        // Centres every box horizontally. y is a quarter of the screen height above the bottom,
        // using integer division: at 768 high, y is 576.
        float x = (Screen.width/2) - (boxWidth/2);
        float y = Screen.height - (Screen.height/4);
        
		// Display the background
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), BackgroundTexture);
		
		// Display Name
		GUI.Box(new Rect(x, Screen.height/3, boxWidth, boxHeight), "EAT!\nAn IGDA Game Jam Production", guiStyle01);

        // Press Space To Continue Text
        GUI.Box(new Rect(x, Screen.height - (Screen.height/4), boxWidth, boxHeight), "Press Space To Start", guiStyle02);

        // Instructions
        GUI.Box(new Rect(x, Screen.height - (Screen.height/5) + 20, boxWidth, boxHeight), "Instructions: Press Space To Enter Restaurant As You Pass.", guiStyle02);
        GUI.Box(new Rect(x, Screen.height - (Screen.height/5) + 50, boxWidth, boxHeight), "Try To Satisfy Everyone's Desires.", guiStyle02);
		
		// Final Score
		if (ended) {
			// Drawn two box heights above y, so at 768 high its top is at 516, above the start
			// prompt.
			GUI.Box(new Rect (x, (y - boxHeight*2), boxWidth, boxHeight), "Final Score: " + score, guiStyle02);
		}
    }
}
