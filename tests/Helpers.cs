/*
 * Wraps the engine and the game's program so tests can start a level, feed it commands, step
 * frames and reach private fields; all of it is process-wide static state, so parallel runs are
 * switched off below.
 */
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays the start's levels the way the start does.
static class Play
{
    public static void Begin(int level)
    {
        // A fixed seed makes each test's random rolls the same every run.
        UnityEngine.Random.InitState(7);
        Program.Begin(level);
    }

    // Runs the start's commands; returns what they print.
    public static string Run(params string[] lines)
    {
        TextWriter before = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try
        {
            foreach (string line in lines) Program.Run(line);
        }
        finally
        {
            Console.SetOut(before);
        }
        return output.ToString();
    }

    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++) Engine.Frame();
    }

    // Runs frames until the condition holds, at most the given number.
    public static void Until(Func<bool> condition, int most = 5000)
    {
        for (int i = 0; i < most && !condition(); i++) Engine.Frame();
        // Checked once more after the loop, so reaching the limit fails the test; if it already
        // holds, no frame runs.
        Assert.True(condition());
    }

    public static GameObject Find(string name)
    {
        return GameObject.Find(name);
    }

    public static T Get<T>(object target, string field)
    {
        return (T)Field(target, field).GetValue(target);
    }

    public static void Set(object target, string field, object value)
    {
        Field(target, field).SetValue(target, value);
    }

    static FieldInfo Field(object target, string name)
    {
        // GetField doesn't return private fields declared on a base type, so each class up the
        // chain is tried.
        for (Type t = target.GetType(); t != null; t = t.BaseType)
        {
            FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
            if (f != null) return f;
        }
        throw new MissingFieldException(name);
    }
}
