using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>Plays the game through the example's scenes and the stand-in's frame loop, frame by frame.</summary>
public class GameTests {
    /// <summary>
    /// Only the first of the frames gets the keys, so each key is pressed once, as GetKeyDown
    /// reports it; a count below 1 still runs one frame.
    /// </summary>
    static void Frames(int count, params KeyCode[] keys) {
        Engine.Frame(1f / 60, keys);
        for (int i = 1; i < count; i++) {
            Engine.Frame(1f / 60);
        }
    }

    static T One<T>() {
        // Throws unless exactly one live component of type T exists, so it also checks that the
        // scene holds one.
        return Engine.Live<T>().Single();
    }

    // The menu, Space, then the round's first frame, which spawns the first building.
    static void StartRound() {
        Program.Boot();
        Frames(1);
        Frames(1, KeyCode.Space);
        Frames(1);
    }

    // Drives until the building overlaps the car in the next frame.
    static Building DriveToCar(Building building) {
        // The 4-wide building box and the 2-wide car box at x 0 overlap while the building's x is
        // within 3 of 0; triggers run before Update, so the next frame tests this very position.
        while (building.transform.position.x <= -2.5f) {
            Frames(1);
        }
        return building;
    }

    // A building drawn anew from the scene's prefab, as the spawner makes it.
    static Building Spawn() {
        // The copy is awakened inside Instantiate, but it gets no Start or Update until a frame
        // runs.
        return ((GameObject) Object.Instantiate(One<BuildingSpawnScript>().buildingPrefab, new Vector3(-12.5f, -6.5f, 0f), Quaternion.identity)).GetComponent<Building>();
    }

    static int Value(Sprite reaction) {
        // Reads the static field named like the sprite, so a sprite named Sad gives
        // Satisfaction.Sad.
        return (int) typeof(Satisfaction).GetField(reaction.name).GetValue(null);
    }

    [Fact]
    public void MenuShowsItsTextStartsTheRoundAndShowsTheFinalScore() {
        Program.Boot();
        Frames(1);
        // Each OnGUI pass clears Drawn first, so it holds only the repaint's texts.
        Assert.Equal(new[] { "EAT!\nAn IGDA Game Jam Production", "Press Space To Start", "Instructions: Press Space To Enter Restaurant As You Pass.", "Try To Satisfy Everyone's Desires." }, Engine.Drawn);
        Frames(1, KeyCode.Space);
        Frames(1);
        // A scene requested during a frame loads at the start of the next one, so the menu is gone
        // only after the second call.
        Assert.Empty(Engine.Live<MenuScript>());
        One<Satisfaction>().total = 7;
        One<SpeedControl>().levelTimer = 60f;
        // With levelTimer set to 60, two frames end the round, and the final score is the total
        // set above.
        Frames(2);
        Assert.Contains("Final Score: 7", Engine.Drawn);
        Assert.Empty(Engine.Live<EndState>());
        Frames(1, KeyCode.Escape);
        Assert.True(Engine.HasQuit);
    }

    [Fact]
    public void RoundScrollsCountsDownQuitsOnEscAndEndsAtTheMenu() {
        StartRound();
        Assert.Equal(new[] { "Satisfaction: 0", "Timer: 60.0" }, Engine.Drawn);
        Transform level = One<LevelScript>().transform;
        float x = level.position.x;
        Frames(60);
        // Expects 60 times offsetSpeed after 60 frames, which is one second, to three decimals.
        Assert.Equal(x + 60 * One<SpeedControl>().offsetSpeed, level.position.x, 3);
        Assert.Contains("Timer: 59.0", Engine.Drawn);
        Assert.False(Engine.HasQuit);
        Frames(1, KeyCode.Escape);
        Assert.True(Engine.HasQuit);
        // Frame never checks HasQuit, so play goes on; 3600 frames, 60 seconds, let the round end
        // and return to the menu.
        Frames(3600);
        Assert.Single(Engine.Live<MenuScript>());
        Assert.Contains("Final Score: 0", Engine.Drawn);
    }

    [Fact]
    public void BuildingsSpawnEveryThreeAndAHalfSecondsOfDrivingScrollAndGo() {
        StartRound();
        BuildingScript first = One<BuildingScript>();
        // The script shares the scene's objects: Instantiate remaps only references into the
        // prefab.
        Assert.Same(One<SpeedControl>(), first.speed);
        Assert.Same(One<Satisfaction>(), first.satisfaction);
        Building building = first.GetComponent<Building>();
        Assert.Contains(building.BuildingSprite.sprite.name, Building.BUILDINGS);
        string[] slots = new[] { building.FoodSprite1, building.FoodSprite2, building.FoodSprite3 }.Select(r => r.sprite?.name).ToArray();
        // One food fills the middle slot; two foods fill slots 1 and 3.
        string[] expected = building.numFoods == 1 ? new[] { null, building.FoodType1.FoodType, null } : new[] { building.FoodType1.FoodType, null, building.FoodType2.FoodType };
        Assert.Equal(expected, slots);

        Frames(100);
        One<SpeedControl>().Pause();
        // These 200 frames include the pause, so fewer than 3.5 s of driving pass before the first
        // count; the next 40 frames pass that mark.
        Frames(200);
        Assert.Single(Engine.Live<Building>());
        Frames(40);
        Assert.Equal(2, Engine.Live<Building>().Count());

        float x;
        do {
            x = first.transform.position.x;
            Frames(1);
        } while (Engine.Live<BuildingScript>().Contains(first));
        // Destroy only drops the object from the live list, so its transform keeps the last
        // position, about 0.05 past the one before.
        Assert.InRange(first.transform.position.x - x, 0.049f, 0.051f);
        Assert.InRange(first.transform.position.x, 20f, 20.06f);
    }

    [Fact]
    public void StoppingAtABuildingScoresEachPassengerForTwoSeconds() {
        StartRound();
        SpeedControl speed = One<SpeedControl>();
        Satisfaction satisfaction = One<Satisfaction>();
        // With no building overlapping the car, Space neither scores nor stops it.
        Frames(1, KeyCode.Space);
        Assert.Equal(0, satisfaction.total);
        Assert.NotEqual(0f, speed.offsetSpeed);

        DriveToCar(Engine.Live<Building>().First());
        float timer = speed.levelTimer;
        Transform bubble = satisfaction.people[0].BubbleSprite.transform;
        float y = bubble.position.y;
        Frames(1, KeyCode.Space);
        Assert.Equal(0f, speed.offsetSpeed);
        int sum = satisfaction.people.Sum(p => Value(p.BubbleSprite.sprite));
        Assert.Equal(sum, satisfaction.total);
        Assert.Equal(timer - sum, speed.levelTimer, 3);
        // The change is shown as its value and in seconds, such as +3 over +3s for a sum of 3.
        Assert.Contains(satisfaction.lastChange + "\n" + satisfaction.lastChange + "s", Engine.Drawn);
        Frames(110);
        Assert.True(bubble.position.y > y && bubble.localScale.x < 1f);
        Assert.Equal(0f, speed.offsetSpeed);
        Frames(15);
        // By 125 frames the car drives again and the bubbles are back at their first place and
        // size, showing cravings.
        Assert.NotEqual(0f, speed.offsetSpeed);
        Assert.DoesNotContain(satisfaction.lastChange + "\n" + satisfaction.lastChange + "s", Engine.Drawn);
        Assert.All(satisfaction.people, p => Assert.Equal(p.FoodType.FoodType, p.BubbleSprite.sprite.name));
        Assert.Equal(y, bubble.position.y);
        Assert.Equal(1f, bubble.localScale.x);
    }

    [Fact]
    public void CravingsChangeByThemselvesAfterThreeToFiveExits() {
        StartRound();
        Person[] people = One<Satisfaction>().people;
        Assert.All(people, p => Assert.Equal(p.FoodType.FoodType, p.BubbleSprite.sprite.name));
        Food[] cravings = people.Select(p => p.FoodType).ToArray();
        int[] changedAt = new int[people.Length];
        for (int exits = 0, frame = 0; exits < 5 && frame < 3000; frame++) {
            int count = people[0].hungerInt;
            Frames(1);
            // An exit is counted in each frame in which the first passenger's hungerInt changes;
            // the loop stops at five exits or 3000 frames.
            if (people[0].hungerInt != count) {
                exits++;
                for (int i = 0; i < people.Length; i++) {
                    if (changedAt[i] == 0 && people[i].FoodType != cravings[i]) {
                        changedAt[i] = exits;
                    }
                }
            }
        }
        // A craving that never changed leaves 0, which fails the range.
        Assert.All(changedAt, exits => Assert.InRange(exits, 3, 5));
        Assert.All(people, p => Assert.Equal(p.FoodType.FoodType, p.BubbleSprite.sprite.name));
    }

    [Fact]
    public void SatisfyScoresTheBetterFoodAndMovesScoreAndTimeBySameSum() {
        StartRound();
        Satisfaction satisfaction = One<Satisfaction>();
        SpeedControl speed = One<SpeedControl>();
        int[,] table = (int[,]) typeof(Satisfaction).GetField("satisfactions", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(satisfaction);
        bool loss = false, none = false, gain = false, twoFoods = false;
        // Buildings are tried until a loss, a zero sum, a gain and a two-food building have each
        // been seen, or 2000 tries pass.
        for (int i = 0; i < 2000 && !(loss && none && gain && twoFoods); i++) {
            Building building = Spawn();
            Food[] cravings = satisfaction.people.Select(p => p.FoodType).ToArray();
            int[] hunger = satisfaction.people.Select(p => p.hungerInt).ToArray();
            // The table is indexed by building food, then by craving; with two foods each
            // passenger takes the larger entry, such as 1 over -2.
            int[] amounts = cravings.Select(c => building.numFoods == 1 ? table[building.FoodType1.Index, c.Index] : System.Math.Max(table[building.FoodType1.Index, c.Index], table[building.FoodType2.Index, c.Index])).ToArray();
            int total = satisfaction.total;
            float timer = speed.levelTimer;
            satisfaction.Satisfy(building);
            int sum = amounts.Sum();
            Assert.Equal(total + sum, satisfaction.total);
            Assert.Equal(timer - sum, speed.levelTimer, 3);
            // A zero sum shows as +0, and a negative sum such as -2 keeps its own sign.
            Assert.Equal((sum < 0 ? "" : "+") + sum, satisfaction.lastChange);
            for (int p = 0; p < amounts.Length; p++) {
                Person person = satisfaction.people[p];
                Assert.Equal(amounts[p], Value(person.BubbleSprite.sprite));
                // Only an amount above Neutral replaces the craving and sets hungerInt to -1;
                // otherwise hunger is unchanged.
                Assert.Equal(amounts[p] > Satisfaction.Neutral, person.FoodType != cravings[p]);
                Assert.Equal(amounts[p] > Satisfaction.Neutral ? -1 : hunger[p], person.hungerInt);
            }
            loss |= sum < 0;
            none |= sum == 0;
            gain |= sum > 0;
            twoFoods |= building.numFoods == 2;
        }
        Assert.True(loss && none && gain && twoFoods);
    }

    [Fact]
    public void ReactionMapsTheFiveConstantsAndAnyOtherValueToNeutral() {
        // 3 and -7 stand for any value outside the five constants.
        int[] values = { Satisfaction.Depressed, Satisfaction.Sad, Satisfaction.Neutral, Satisfaction.Happy, Satisfaction.Overjoyed, 3, -7 };
        string[] names = values.Select(v => new Reaction(v).Sprite.name).ToArray();
        Assert.Equal(new[] { "Depressed", "Sad", "Neutral", "Happy", "Overjoyed", "Neutral", "Neutral" }, names);
    }

    [Fact]
    public void SpaceScoresOncePerOverlapAndAgainAtTheNextBuilding() {
        StartRound();
        SpeedControl speed = One<SpeedControl>();
        Satisfaction satisfaction = One<Satisfaction>();
        Building first = DriveToCar(Engine.Live<Building>().First());
        Frames(1, KeyCode.Space);
        Frames(125);
        // After the pause the building is still under x 3, so it still overlaps the car, and Space
        // neither stops nor scores again.
        Assert.True(first.transform.position.x < 3f);
        int total = satisfaction.total;
        float timer = speed.levelTimer;
        Frames(1, KeyCode.Space);
        Assert.NotEqual(0f, speed.offsetSpeed);
        Assert.Equal(total, satisfaction.total);

        // Overlap ends at x 3; waiting for 3.5 leaves the first building clearly past the car.
        while (first.transform.position.x < 3.5f) {
            Frames(1);
        }
        DriveToCar(Engine.Live<Building>().First(b => b != first && b.transform.position.x < 0f));
        Frames(1, KeyCode.Space);
        Assert.Equal(0f, speed.offsetSpeed);
    }

    [Fact]
    public void TwoFoodBuildingsOfferTwoDifferentFoods() {
        StartRound();
        // The loop places no cap on how many buildings it tries.
        for (int twoFoods = 0; twoFoods < 50;) {
            Building building = Spawn();
            if (building.numFoods == 2) {
                twoFoods++;
                Assert.NotEqual(building.FoodType1.Index, building.FoodType2.Index);
            }
        }
    }
}
