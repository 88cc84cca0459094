/*
 * Turns a satisfaction amount into a reaction name and loads the matching sprite from the
 * Reactions resources folder.
 */
using UnityEngine;

public class Reaction {
    public string ReactionType { get; private set; }

    public Reaction(int score) {
        switch (score) {
            case Satisfaction.Depressed :
                ReactionType = "Depressed";
                break;
            case Satisfaction.Sad :
                ReactionType = "Sad";
                break;
            case Satisfaction.Neutral :
                ReactionType = "Neutral";
                break;
            case Satisfaction.Happy :
                ReactionType = "Happy";
                break;
            case Satisfaction.Overjoyed :
                ReactionType = "Overjoyed";
                break;
            // Any amount that is not one of the five Satisfaction constants, such as 1 or 3, shows
            // as Neutral.
            default :
                ReactionType = "Neutral";
                break;
        }
    }
    
    public Sprite Sprite {
        get { return Resources.Load<Sprite>("Reactions/" + ReactionType); }
    }
}
