// The host: plays the part of the engine's player for the scripts in src/, on the stand-in in
// stubs/UnityEngine. It makes the scenes "Menu" and "Level", runs 60 frames a second with the keys
// typed (Space, Esc) and prints the screen as text whenever it changes.
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading;
using UnityEngine;

public static class Program {
    public static GameObject[] Menu() {
        GameObject menu = new GameObject("Menu");
        menu.AddComponent<MenuScript>().BackgroundTexture = new Texture2D();
        return new[] { menu };
    }

    /// <summary>The round, wired as the scene's inspector would be.</summary>
    public static GameObject[] Level() {
        GameObject game = new GameObject("Game"), end = new GameObject("EndState"), level = new GameObject("Level"), car = new GameObject("Car");
        SpeedControl speed = game.AddComponent<SpeedControl>();
        Satisfaction satisfaction = game.AddComponent<Satisfaction>();
        speed.satisfaction = satisfaction;
        speed.end = end.AddComponent<EndState>();
        satisfaction.speedControl = speed;
        satisfaction.people = new Person[4];
        for (int i = 0; i < 4; i++) {
            GameObject person = new GameObject("Person");
            person.transform.position = new Vector3(2f * i - 3f, 4f);
            satisfaction.people[i] = person.AddComponent<Person>();
            satisfaction.people[i].BubbleSprite = person.AddComponent<SpriteRenderer>();
            satisfaction.people[i].speedControl = speed;
        }
        level.AddComponent<LevelScript>().speed = speed;
        car.tag = "Player";
        car.transform.position = new Vector3(0f, -6.5f);
        car.AddComponent<Collider2D>().size = new Vector3(2f, 2f);
        BuildingSpawnScript spawn = game.AddComponent<BuildingSpawnScript>();
        spawn.buildingPrefab = BuildingPrefab();
        spawn.speedControl = speed;
        spawn.satisfaction = satisfaction;
        return new[] { game, end, level, car }.Concat(satisfaction.people.Select(p => p.gameObject)).ToArray();
    }

    // Kept out of the scene. With the car's, its box overlaps for 6 units: 2 s at 0.05 a frame.
    static GameObject BuildingPrefab() {
        GameObject prefab = new GameObject("Building");
        Building building = prefab.AddComponent<Building>();
        building.BuildingSprite = prefab.AddComponent<SpriteRenderer>();
        building.FoodSprite1 = prefab.AddComponent<SpriteRenderer>();
        building.FoodSprite2 = prefab.AddComponent<SpriteRenderer>();
        building.FoodSprite3 = prefab.AddComponent<SpriteRenderer>();
        prefab.AddComponent<BuildingScript>();
        prefab.AddComponent<Collider2D>().size = new Vector3(4f, 4f);
        return prefab;
    }

    /// <summary>Registers the scenes and starts the player at the menu.</summary>
    public static void Boot() {
        Engine.Scenes["Menu"] = Menu;
        Engine.Scenes["Level"] = Level;
        Engine.Boot("Menu");
    }

    public static void Main() {
        ConcurrentQueue<char> typed = new ConcurrentQueue<char>();
        new Thread(() => {
            for (int c; (c = Console.IsInputRedirected ? Console.Read() : Console.ReadKey(true).KeyChar) >= 0;) {
                typed.Enqueue((char) c);
            }
        }) { IsBackground = true }.Start();
        Boot();
        string last = null;
        while (!Engine.HasQuit) {
            typed.TryDequeue(out char key);
            Engine.Frame(1f / 60, key == ' ' ? new[] { KeyCode.Space } : key == '\u001b' ? new[] { KeyCode.Escape } : new KeyCode[0]);
            string line = string.Join(" | ", Engine.Drawn.Distinct().Select(t => t.Replace("\n", " / ")))
                + "  " + string.Join(" ", Engine.Live<SpriteRenderer>().Where(r => r.sprite != null).Select(r => r.sprite.name + "@" + (int) Math.Round(r.transform.position.x)));
            if (line != last) {
                Console.WriteLine(last = line);
            }
            Thread.Sleep(1000 / 60);
        }
    }
}
