/*
 * Shared base for the scene tests. Each test clears the host, PlayerPrefs and UI culture, captures
 * console output for counting, and builds the menu scene afresh. Tests run one at a time because
 * this state is static.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test gets the start's menu scene, built anew on the engine stand-in with empty PlayerPrefs.
/// </summary>
public abstract class SceneTest
{
    protected readonly StringWriter log = new StringWriter();
    protected readonly OrderedDictionary<string, GameObject> scene;

    protected SceneTest()
    {
        Host.Clear();
        PlayerPrefs.DeleteAll();
        CultureInfo.CurrentUICulture = CultureInfo.InvariantCulture;
        Console.SetOut(log);
        scene = MenuScene.Build();
    }

    protected void Start(float seconds = 0f)
    {
        MenuScene.Activate(scene);
        Run(seconds);
    }

    protected static void Run(float seconds)
    {
        // Frames are 0.05 s each and the count is rounded, so 1.05 s gives 21 steps and 0.01 s
        // gives none.
        for (int i = 0; i < Math.Round(seconds / 0.05f); i++)
            Host.Step(0.05f);
    }

    protected T Get<T>(string name) where T : Component
    {
        GameObject root;
        // A name that is not a scene root is looked up as a child of Canvas.
        return (scene.TryGetValue(name, out root) ? root : scene["Canvas"].transform.FindChild(name).gameObject).GetComponent<T>();
    }

    protected Core_InAppControlSc InApp
    {
        get { return Get<Core_InAppControlSc>("InAppControl"); }
    }

    protected int Count(string text)
    {
        // Counts literal occurrences of the text in everything logged so far.
        return Regex.Matches(log.ToString(), Regex.Escape(text)).Count;
    }
}
