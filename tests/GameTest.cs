using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Gallanix;
using Xunit;

// The engine stand-in and the game keep static state: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty engine, a seeded Nyx and full volumes.
/// </summary>
public abstract class GameTest {
    protected GameTest() {
        Engine.Clear();
        Nyx.Initialize(1);
        AudioManager.sfxVolume = AudioManager.musicVolume = 1;
    }

    protected static void Frames(int count) {
        for (int i = 0; i < count; i++) Engine.Frame();
    }

    // The example's scene with a game started from the menu's play button.
    protected static GameManager StartGame() {
        GameManager manager = Scene.Build();
        Engine.Frame();
        Program.Click("StartGame");
        Engine.Frame();
        return manager;
    }

    protected static string[] Texts() {
        return Object.FindObjectsOfType<Text>().Select(t => t.text).ToArray();
    }

    protected static T[] Live<T>() where T : Object {
        return Object.FindObjectsOfType<T>();
    }

    // An enemy from the level's prefab, placed distance (at most 3) in front of the player in the
    // start room's open inside; the player is first moved back to one cell from the room's back wall.
    protected static T Spawn<T>(float distance) where T : Enemy {
        T prefab = Level.level.enemyPrefabs.OfType<T>().First();
        Player.player.transform.position = Level.level.GetStart() - new Vector3(0, 0, 2);
        Vector3 at = Player.player.transform.position + new Vector3(0, 0, distance);
        return Object.Instantiate(prefab, at, Quaternion.identity, Level.level.transform);
    }

    protected static AudioSource Sound(string clip) {
        return Live<AudioSource>().LastOrDefault(s => s.clip.name == clip);
    }
}
