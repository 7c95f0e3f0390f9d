using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the game as the example host joins it: its scenes, its commands and their frames. The
/// engine stand-in's static state is reset before each test.
/// </summary>
public abstract class GameTest
{
    protected readonly StringWriter output = new StringWriter();

    protected GameTest()
    {
        PlayerPrefs.DeleteAll();
        Application.isQuitting = false;
        Application.openedURL = null;
        Console.SetOut(output);
    }

    protected static void Do(params string[] commands)
    {
        foreach (string command in commands)
            Game.Run(command);
    }

    protected static GameObject Find(string name) => GameObject.Find(name);

    protected static bool Shown(string name) => GameObject.Find(name).activeSelf;

    protected static bool Open(string button) => GameObject.Find(button).GetComponent<Button>().interactable;
}
