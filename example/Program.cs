// The start: a short console example that does Unity's part. It loads 0_MainMenu, then reads
// commands from standard input, one a line, until its end or a quit, and prints what they show.
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Runs one command per frame. In scaled time, frames still pass while timeScale is 0, but no game
/// time does, so coroutines and invokes stay waiting.
/// </summary>
public static class Example
{
    public static void Main()
    {
        // The first scene is loaded before any input is read. Engine.Load swaps in a fresh object
        // list and has Scenes build the objects.
        Engine.Load("0_MainMenu");
        string line;
        // The loop stops when Application.Quit sets Engine.quit or when standard input ends. A
        // closed input gives a null line, which also ends the loop.
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            try
            {
                Do(line);
            }
            catch (Exception e)
            {
                // A failing command prints its message and the loop goes on with the next line.
                // Examples are an unknown name from Engine.Get, a bad number, or a missing second
                // word.
                Console.WriteLine(e.Message);
            }
        }
    }

    /// <summary>Runs one command; a tap, a swipe, a key, an entry or a hit happens in a frame of its own.</summary>
    public static void Do(string line)
    {
        // Runs of spaces give no empty words. A blank line gives no words at all, so
        // FirstOrDefault returns null and the null case ignores the line.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words.FirstOrDefault())
        {
            case "wait":
                // Engine.Run rounds seconds times 60 to whole frames. For example, "wait 0.5" runs
                // 30 frames.
                Engine.Run(float.Parse(words[1]));
                return;
            case "key":
                // The key is held for exactly one frame, so Input.GetKey is true only during that
                // frame's Update calls.
                Input.held = Enum.Parse<KeyCode>(words[1]);
                Engine.Frame();
                Input.held = null;
                return;
            case "tap":
                Engine.Frame(() =>
                {
                    // The list is copied first because handlers may add, hide or show objects
                    // while the message is going round.
                    foreach (var target in Engine.objects.Where(o => o.activeInHierarchy).ToList())
                        target.SendMessage(words[1]);
                });
                return;
            case "page":
                // Find skips hidden objects. Outside 1_Levels it gives null, and the command fails
                // with that exception's message.
                Engine.Frame(() => GameObject.Find("Scroll Snap").GetComponent<ScrollSnapRect>()._currentPage = int.Parse(words[1]));
                return;
            case "enter":
                // The name is looked up before the frame, so an unknown name throws without
                // spending a frame.
                var trigger = Engine.Get(words[1]);
                Engine.Frame(() =>
                {
                    // Both sides hear the trigger, the truck first. Each side gets the other's
                    // Collider, which is null if that object has none.
                    Engine.Get("Truck").SendMessage("OnTriggerEnter", trigger.GetComponent<Collider>());
                    trigger.SendMessage("OnTriggerEnter", Engine.Get("Truck").GetComponent<Collider>());
                });
                return;
            case "hit":
                // The Collision carries only the other object.
                Engine.Frame(() => Engine.Get("Truck").SendMessage("OnCollisionEnter", new Collision(Engine.Get(words[1]))));
                return;
            case "show":
                foreach (var name in words.Skip(1))
                    Console.WriteLine(Show(Engine.Get(name)));
                return;
            case "state":
                var game = GameManager.Instance;
                // Each PlayerPrefs.GetInt reads the prefs file again, so the values shown are the
                // saved ones.
                Console.WriteLine($"scene {Engine.scene}, Level {PlayerPrefs.GetInt("Level")}, levelConditions {PlayerPrefs.GetInt("levelConditions")}, " +
                    $"gameover {game.gameover}, timeover {game.timeover}, win {game.win}, vehicleHandling {game.vehicleHandling}, " +
                    $"timeScale {Time.timeScale}, audio paused {AudioListener.pause}");
                return;
            case null:
                return;
            default:
                Console.WriteLine("commands: wait S, key Escape, tap METHOD, page N, enter NAME, hit NAME, show NAME..., state");
                return;
        }
    }

    /// <summary>What a screen would show of an object.</summary>
    static string Show(GameObject target)
    {
        // activeSelf is used rather than activeInHierarchy, so a child under a hidden parent still
        // shows as active.
        var shown = $"{target.name}: {(target.activeSelf ? "active" : "hidden")}, position {target.transform.localPosition}, scale {target.transform.localScale}";
        if (target.GetComponent<tk2dTextMesh>() is tk2dTextMesh mesh)
            shown += ", text " + mesh.text;
        if (target.GetComponent<UnityEngine.UI.Image>() is UnityEngine.UI.Image image)
            shown += ", alpha " + image.color.a;
        // Only disabled behaviours are named. An enabled one adds nothing to the text.
        foreach (var behaviour in target.components.OfType<Behaviour>().Where(b => !b.enabled))
            shown += $", {behaviour.GetType().Name} disabled";
        var children = target.transform.children;
        if (children.Count > 0)
            shown += ", children active: [" + string.Join(" ", Enumerable.Range(0, children.Count).Where(i => children[i].gameObject.activeSelf)) + "]";
        return shown;
    }
}
