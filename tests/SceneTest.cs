// Each test starts with no saved progress and a new GameManager, and drives the scenes as the
// scene loader builds them through the start's own commands. The engine's state is static, so the
// tests run one at a time.
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class SceneTest
{
    readonly StringWriter output = new StringWriter();

    protected SceneTest()
    {
        File.Delete("PlayerPrefs.txt");
        typeof(GameManager).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        Time.timeScale = 1;
        AudioListener.pause = false;
        Engine.quit = false;
        Console.SetOut(output);
    }

    protected string Printed => output.ToString();

    protected static void Do(params string[] commands)
    {
        foreach (var command in commands)
            Example.Do(command);
    }

    protected static GameObject Get(string name) => Engine.Get(name);

    protected static string Clock => Get("Timer").GetComponent<tk2dTextMesh>().text;

    /// <summary>Opens 2_GamePlay on a level, with the levels up to unlocked open, and runs its first frame.</summary>
    protected static void Play(int level, int unlocked)
    {
        PlayerPrefs.SetInt("Level", unlocked);
        PlayerPrefs.SetInt("levelConditions", level);
        Engine.Load("2_GamePlay");
        Engine.Frame();
    }

    protected static void AssertAt(string name, float x, float y, float? z = null)
    {
        var at = Get(name).transform.localPosition;
        Assert.Equal(x, at.x, 2);
        Assert.Equal(y, at.y, 2);
        Assert.Equal(z ?? at.z, at.z, 2);
    }
}
