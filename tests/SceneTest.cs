using System;
using System.IO;
using Microsoft.MixedReality.Toolkit.Utilities;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the program on a new scene and feeds it the lines a user types.
public abstract class SceneTest
{
    private readonly StringWriter _output = new StringWriter();

    protected SceneTest()
    {
        Console.SetOut(_output);
        ValveScene.Start();
    }

    protected static void Run(params string[] lines)
    {
        foreach (string line in lines)
        {
            Host.Execute(line);
        }
    }

    protected static void Tap(string path)
    {
        Run("focus " + path, "press " + path, "release " + path, "unfocus " + path, "wait 0.3");
    }

    protected static bool Shown(string path)
    {
        return Host.Find(path).activeSelf;
    }

    protected static Vector3 Position(string path)
    {
        return Host.Find(path).transform.localPosition;
    }

    protected static bool Outlined(string part)
    {
        return Host.Find("Valve/" + part).GetComponent<MeshOutline>().enabled;
    }

    // The lines printed since the last call.
    protected string[] Output()
    {
        string[] lines = _output.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);
        _output.GetStringBuilder().Clear();
        return lines;
    }
}
