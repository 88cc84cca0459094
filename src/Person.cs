using UnityEngine;

/// <summary>
/// Holds one passenger's craving and bubble. The craving is replaced after a good match, or after a
/// few building exits.
/// </summary>
public class Person : MonoBehaviour {

    //food type
    public Food FoodType { get; private set;}

    //sprite
    public SpriteRenderer BubbleSprite;

    //speed
    public SpeedControl speedControl;
    Vector3 basePos;
    bool bubbleRise;
    
	//for animating
	Transform trans;
	
	//change craving intervals
	public int hungerInt;
	int hungerDuration;
	int hungerMin;
	int hungerMax;

    //set up food type and sprite
    void Start() {
		trans = BubbleSprite.transform;
        basePos = trans.position;
		hungerMin = 3;
		hungerMax = 6;
		// Integer Random.Range excludes the max, so a craving lasts 3 to 5 exits.
		hungerDuration = Random.Range(hungerMin, hungerMax);
    }
    /// <summary>
    /// Awake runs before Start, so the bubble sprite is set before Start stores its base position.
    /// </summary>
    void Awake() {
        FoodType = new Food();
        BubbleSprite.sprite = FoodType.FoodSprite;
    }

    //reset the bubble
    public void ResetBubble() {
        trans.position = basePos;
        trans.localScale = Vector3.one;
        bubbleRise = false;
        BubbleSprite.sprite = FoodType.FoodSprite;
    }

    public void ShowReaction(Reaction reaction) {
        bubbleRise = true;
        BubbleSprite.sprite = reaction.Sprite;
    }

    public void ChangeFood() {
        FoodType = new Food();
        BubbleSprite.sprite = FoodType.FoodSprite;
		hungerInt = -1; //set back to before so will wait full time again
		hungerDuration = Random.Range(hungerMin, hungerMax);
    }

    void Update() {
        if (bubbleRise) {
            // The reaction bubble drifts up half a unit per second and shrinks until ResetBubble
            // restores it.
            trans.position = new Vector3(trans.position.x, trans.position.y + Time.deltaTime/2, trans.position.z);
            trans.localScale *= 1.0f - Time.deltaTime;
        }
    }
	
	//change food intervals
	public void Hunger() {
		hungerInt++;
		if (hungerInt >= hungerDuration) {
			ChangeFood();
			hungerInt = 0;
		}
	}
}
