using UnityEngine;

/// <summary>
/// Spawns a building after each 3.5 seconds of driving. It hands over the shared SpeedControl and
/// Satisfaction, which a prefab cannot hold from the scene.
/// </summary>
public class BuildingSpawnScript : MonoBehaviour {
    // Timer logic
    float spawnTimer;
    float spawnDuration;

    // Speed Control/Satisfaction logic
    public GameObject buildingPrefab;
    public SpeedControl speedControl;
    public Satisfaction satisfaction;
    
    // Use this for initialization
    void Start() {
        //set timer
        spawnTimer = 3.5f;
        // Starting the timer at the duration makes the first building appear on the first frame of
        // movement.
        spawnDuration = 3.5f;
    }


    // Update is called once per frame
    void Update() {
        //advance spawn timer while moving
        if (speedControl.offsetSpeed != 0) {
            // The timer only advances while moving, so buildings do not pile up during a pause.
            spawnTimer += Time.deltaTime;
        }

        //spawn a building after duration passed
        if (spawnTimer > spawnDuration) {
            GameObject g = (GameObject) Instantiate(buildingPrefab, new Vector3(-12.5f, -6.5f, 0f), Quaternion.identity);
            g.GetComponent<BuildingScript>().speed = speedControl;
            g.GetComponent<BuildingScript>().satisfaction = satisfaction;
            spawnTimer = 0.0f;
        }
    }
}
