using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Gallanix;

/// <summary>
/// Does the engine's part: builds the scene, runs frames, and takes one typed command a line until
/// the game quits or the input ends. After each command it prints every active UI text, then each
/// enemy and health pickup that the main camera has a clear line to.
/// </summary>
public static class Program {
    public static void Main(string[] args) {
        // An optional seed makes a run repeatable.
        if (args.Length > 0) Nyx.Initialize(int.Parse(args[0]));
        Scene.Build();
        Frames(1);
        string line;
        while (!Application.quitRequested && (line = Console.ReadLine()) != null) {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            switch (words[0]) {
                case "hold":
                    Input.Hold(words[1], true);
                    Frames(words.Length > 2 ? int.Parse(words[2]) : 1);
                    Input.Hold(words[1], false);
                    break;
                case "wait":
                    Frames(words.Length > 1 ? int.Parse(words[1]) : 1);
                    break;
                case "goto":
                case "look":
                    if (Player.player == null) {
                        Console.WriteLine("no player");
                        break;
                    }
                    Vector3 point = new Vector3(Number(words[1]), Number(words[2]), Number(words[3]));
                    Transform body = Player.player.transform;
                    if (words[0] == "goto") body.position = point;
                    else body.rotation = Quaternion.LookRotation(point - body.position);
                    Frames(1);
                    break;
                default:
                    Click(words[0]);
                    Frames(1);
                    break;
            }
            foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>())
                Console.WriteLine(text.text);
            PrintSeen();
        }
    }

    // "Name at x y z" for each enemy and health pickup that the main camera sees past the walls,
    // with the mask the shotgun uses.
    static void PrintSeen() {
        Camera eye = Camera.main;
        if (eye == null) return;
        foreach (MonoBehaviour thing in UnityEngine.Object.FindObjectsOfType<Enemy>().Concat<MonoBehaviour>(UnityEngine.Object.FindObjectsOfType<HealthPickup>())) {
            Vector3 at = thing.transform.position;
            if (Physics.Linecast(eye.transform.position, at, out RaycastHit hit, ~(1 << 9)) && hit.transform != thing.transform) continue;
            Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0} at {1} {2} {3}", thing.name.Replace("(Clone)", ""),
                Math.Round(at.x, 1), Math.Round(at.y, 1), Math.Round(at.z, 1)));
        }
    }

    static float Number(string word) {
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    static void Frames(int count) {
        for (int i = 0; i < count && !Application.quitRequested; i++)
            Engine.Frame();
    }

    /// <summary>Clicks the button wired to the handler on an active screen.</summary>
    public static void Click(string handler) {
        foreach (Button button in UnityEngine.Object.FindObjectsOfType<Button>())
            if (button.handler == handler) {
                button.target.GetType().GetMethod(handler).Invoke(button.target, null);
                return;
            }
        Console.WriteLine("no active button: " + handler);
    }
}
