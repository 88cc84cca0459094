using UnityEngine;

public class EndState : MonoBehaviour {
    public int finalScore;

    // Use this for initialization
    void Awake() {
        // Survives the load of the Menu scene so the menu can read finalScore.
        DontDestroyOnLoad(gameObject);
    }
}
