/*
 * Scores a building visit for everyone in the car. Each person's craving is looked up against the
 * building's one or two foods in a preference table. The amount is added to the running total and
 * subtracted from the level timer, and pleased people get a new craving. It also passes bubble
 * resets and hunger ticks on to every person, and records the visit's net change as text for
 * display.
 */
using UnityEngine;

public class Satisfaction : MonoBehaviour {
    //constants
    public const int Depressed = -2;
    public const int Sad = -1;
    public const int Neutral = 0;
    public const int Happy = 2;
    public const int Overjoyed = 4;

	//show changes after clashing with building
	public string lastChange = string.Empty;
	
    //current satisfaction
    public int total;

    //people in the car
    public Person[] people;
    public SpeedControl speedControl;

    //satisfaction values
    int[,] satisfactions = {
                            { Overjoyed, Happy,     Neutral,    Neutral,    Neutral,    Neutral,    Sad,        Sad,        Depressed,  Depressed,  Happy}, //FriedRice
                            { Happy,     Overjoyed, Neutral,    Neutral,    Neutral,    Neutral,    Sad,        Sad,        Depressed,  Depressed,  Happy}, //Laksa
                            { Neutral,   Neutral,   Overjoyed, Happy,      Neutral,    Neutral,    Sad,        Sad,        Depressed,  Depressed,  Happy}, //MeeGoreng
                            { Neutral,   Neutral,   Happy,     Overjoyed,  Neutral,    Neutral,    Sad,        Sad,        Depressed,  Depressed,  Happy}, //NasiLemak
                            { Neutral,   Neutral,   Neutral,   Neutral,    Overjoyed,  Happy,      Sad,        Sad,        Depressed,  Depressed,  Happy}, //PrawnMee
                            { Neutral,   Neutral,   Neutral,   Neutral,    Happy,      Overjoyed,  Sad,        Sad,        Depressed,  Depressed,  Happy}, //WantonMee
                            { Sad,       Sad,       Sad,       Sad,        Sad,        Sad,        Overjoyed,  Happy,      Depressed,  Depressed,  Happy}, //ChickenSatay
                            { Sad,       Sad,       Sad,       Sad,        Sad,        Sad,        Happy,      Overjoyed,  Depressed,  Depressed,  Happy}, //ChickenBakKutTeh
                            { Depressed, Depressed, Depressed, Depressed,  Depressed,  Depressed,  Depressed,  Depressed,  Overjoyed, Happy,      Happy  }, //ABC
                            { Depressed, Depressed, Depressed, Depressed,  Depressed,  Depressed,  Depressed,  Depressed,  Happy,     Overjoyed,  Happy  }, //IceKacang
                            { Happy,     Happy,     Happy,     Happy,      Happy,      Happy,      Happy,      Happy,      Happy,      Happy,      Happy  }, //Buffet
                            };
    
    //called when user interacts with a building
    public void Satisfy(Building building) {
        // Snapshot of total, so the net change across all people can be reported afterwards.
        int before = total;
        for (int i=0; i<people.Length; i++) {
            if (building.numFoods == 1) { //make 1 choice if only 1 food available
                int amount = satisfactions[building.FoodType1.Index, people[i].FoodType.Index];

                people[i].ShowReaction(SatisfyPreference(amount, people[i]));
            }
            else { //make 2 calculations if 2 foods available, take highest satisfaction
                int amount1 = satisfactions[building.FoodType1.Index, people[i].FoodType.Index];
                int amount2 = satisfactions[building.FoodType2.Index, people[i].FoodType.Index];

                // Only the better of the two foods is applied. On a tie the second is used, which
                // scores the same.
                if (amount1 > amount2) {
                    people[i].ShowReaction(SatisfyPreference(amount1, people[i]));
                }
                else {
                    people[i].ShowReaction(SatisfyPreference(amount2, people[i]));
                }
            }
        }
		//show changes
		int change = total - before;
		// Adds a plus sign for zero or gains, since negatives already carry their sign, giving
		// text such as -3 or +0.
		lastChange = (change < 0 ? string.Empty : "+") + change;
    }

    //handles clash between food preferences
    Reaction SatisfyPreference(int amount, Person person) {
        // levelTimer counts up to the round length, so a positive amount winds it back and gives
        // more time. For example, Overjoyed (4) adds 4 to the score and 4 seconds of play, while
        // Depressed (-2) costs 2 of each.
        total += amount;
        speedControl.levelTimer -= amount;
        // Only Happy or better replaces the craving, which also restarts that person's hunger
        // count. Neutral and worse keep it.
        if (amount > 0) {
            person.ChangeFood();
        }
        return new Reaction(amount);
    }

    /// <summary>
    /// SpeedControl calls this when the pause after a visit ends, to put each bubble back to its
    /// craving.
    /// </summary>
    public void ResetAllBubbles() {
        for (int i=0; i<people.Length; i++) {
            people[i].ResetBubble();
        }
    }

	/// <summary>
	/// BuildingScript calls this as the car leaves a building. Each person counts it toward their
	/// next craving change.
	/// </summary>
	public void Hunger() {
		for (int i=0; i<people.Length; i++) {
			people[i].Hunger();
		}
	}
}
