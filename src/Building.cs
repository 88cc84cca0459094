using UnityEngine;
using System;

/// <summary>
/// Picks a random building image and one or two different foods on Awake. Satisfaction reads
/// numFoods and the FoodType properties.
/// </summary>
public class Building : MonoBehaviour {
	// Randomized starting values
	string BuildingType;

    // Random generator
    public static readonly string[] BUILDINGS = {"Building_01", "Building_02", "Building_03", "Building_04", "Building_05", "Building_06", "Building_07"};
    /// <summary>
    /// One shared generator, also used by Food, so every random pick comes from the same sequence.
    /// </summary>
    public static readonly System.Random rng = new System.Random();

    // Building sprite used
    public SpriteRenderer BuildingSprite;
	
	// Food sprites used
    public SpriteRenderer FoodSprite1;
    public SpriteRenderer FoodSprite2;
    public SpriteRenderer FoodSprite3;
    public int numFoods = 1;
    public Food FoodType1 { get; private set; }
    public Food FoodType2 { get; private set; }
	
	// Pick a random building image and its foods
	void Awake() {
		// The upper bound of Next is exclusive, so any of the seven names can be picked.
		BuildingType = BUILDINGS[rng.Next(0, BUILDINGS.Length)];
		BuildingSprite.sprite = BuildingImage;
		
		// 30% chance to have 2 foods
        if (rng.Next(0, 10) < 3) {
            numFoods = 2;
            FoodType1 = new Food();
            // Redraws until the second food differs from the first, so a two-food building never
            // offers the same dish twice.
            do {
                FoodType2 = new Food();
            } while (FoodType1.Index == FoodType2.Index);
            // With two foods the outer slots show them and the middle slot stays empty. With one
            // food only the middle slot shows.
            FoodSprite1.sprite = FoodType1.FoodSprite;
            FoodSprite2.sprite = null;
            FoodSprite3.sprite = FoodType2.FoodSprite;
        }
        else {
            FoodType1 = new Food();
            FoodSprite1.sprite = null;
            FoodSprite2.sprite = FoodType1.FoodSprite;
            FoodSprite3.sprite = null;
        }
	}

	// Loads the building sprite by its name
	Sprite BuildingImage {
		get { return Resources.Load<Sprite>("Buildings/" + BuildingType); }
	}
}
/// <summary>
/// Scrolls a spawned building with the level and lets the player stop at it once per overlap.
/// </summary>
public class BuildingScript : MonoBehaviour {
    //position for checking
    float x;
    float y;

    // Speed logic
    public SpeedControl speed;

    // Satisfaction Handling Logic
    public Satisfaction satisfaction;
	public GUIStyle guiStyle; 
	bool spaceBool;

    // Use this for initialization
    void Start() {
        x = transform.position.x;
        y = transform.position.y;
    }


    // Update is called once per frame
    void Update() {
        transform.position = new Vector3(x, y);

        //move the building
        x += speed.offsetSpeed;

        //destroy if off screen
        if (transform.position.x > 20f) {
            Destroy(gameObject);
        }
    }

    // Player Logic
    void OnTriggerStay2D(Collider2D other) {

        // If pressed space...
        if (Input.GetKeyDown(KeyCode.Space) && !spaceBool && other.gameObject.tag == "Player") {
            // Space only counts while the player overlaps. spaceBool blocks a second press during
            // the same overlap from scoring again.
            speed.Pause();
            spaceBool = true;
            satisfaction.Satisfy(GetComponent<Building>());
        }
    }
	
	/// <summary>
	/// Leaving any collider clears the flag and advances every passenger's craving counter by one.
	/// </summary>
	void OnTriggerExit2D(Collider2D other) {
		spaceBool = false;
		satisfaction.Hunger();
	}

	//Timer logic, displays satisfation changes once speed is paused
	void OnGUI() {		
		float labelWidth = 100; // Label width
		float labelHeight = labelWidth/2; // Label height
		if (speed.offsetSpeed == 0.0f) {
			// The label rises 50 pixels for each second of the pause, driven by speedResetTimer.
			GUI.Label(new Rect((Screen.width/2) - (labelWidth/2), Screen.height - (Screen.height/8) - 50*speed.speedResetTimer, labelWidth, labelHeight), (satisfaction.lastChange + "\n" + satisfaction.lastChange + "s"), guiStyle); // Display the timer
		}
	}
}
