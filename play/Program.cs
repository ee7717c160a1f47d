/*
 * Main first calls Begin, which installs Levels.Build as the engine's builder and resets time,
 * input and quit before loading. It then feeds each line of standard input to Run until input ends
 * or the game quits. Only wait, press and click advance frames; hold and release change input for
 * the frames to come. Look prints the time, each active object's position and clip, and what the
 * last frame's OnGUI drew.
 */
using System;
using System.Globalization;
using UnityEngine;

// The start: loads level 0 and runs frames from the commands read on standard input.
public static class Program
{
    public static void Main()
    {
        Begin(0);
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null) Run(line);
    }

    public static void Begin(int level)
    {
        Engine.levels = Levels.Build;
        Engine.Reset();
        Engine.Load(level);
    }

    // wait N, hold NAME [VALUE], release NAME, press NAME, click X Y, look.
    public static void Run(string line)
    {
        string[] words = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
        // Blank lines and lines whose first word starts with # are skipped.
        if (words.Length == 0 || words[0].StartsWith("#")) return;
        string name = string.Join(" ", words, 1, words.Length - 1);
        float value = 1;
        // A trailing number is a value only when at least two words follow the command. "hold
        // Horizontal -1" gives name "Horizontal" and value -1, while "hold 2" gives name "2" and
        // value 1. A failed TryParse sets value to 0, so the else branch restores it to 1.
        if (words.Length > 2 && float.TryParse(words[words.Length - 1], NumberStyles.Float, CultureInfo.InvariantCulture, out value))
            name = string.Join(" ", words, 1, words.Length - 2);
        else value = 1;

        switch (words[0])
        {
            case "wait":
                // With no count, wait runs one frame. A count that is not an integer makes
                // int.Parse throw.
                for (int i = words.Length > 1 ? int.Parse(words[1]) : 1; i > 0 && !Engine.quit; i--) Frame();
                break;
            case "hold":
                Engine.Hold(name, value);
                break;
            case "release":
                Engine.Release(name);
                break;
            case "press":
                Engine.Press(name);
                Frame();
                break;
            case "click":
                // Click needs two numbers after the command; with fewer, words[1] or words[2] is
                // out of range.
                Engine.Click(Number(words[1]), Number(words[2]));
                Frame();
                break;
            case "look":
                Look();
                break;
            default:
                Console.Error.WriteLine("unknown command: " + line);
                break;
        }
    }

    static float Number(string word)
    {
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    static string F(float v)
    {
        // Adding 0.0 turns a rounded -0 into 0, so -0.04 prints as "0.0" and not "-0.0".
        return (Math.Round(v, 1) + 0.0).ToString("0.0", CultureInfo.InvariantCulture);
    }

    static void Frame()
    {
        Engine.Frame();
        if (Engine.quit) Console.WriteLine("quit");
    }

    static void Look()
    {
        Console.WriteLine("level " + Engine.level + " at " + F(Time.time) + " s");
        foreach (GameObject o in Engine.objects)
        {
            if (!o.activeSelf) continue;
            Vector3 p = o.transform.position;
            string clip = Engine.Playing(o);
            Console.WriteLine("object " + o.name + " at (" + F(p.x) + ", " + F(p.y) + ", " + F(p.z) + ")" + (clip == null ? "" : " playing " + clip));
        }
        foreach (Drawn d in Engine.drawn)
            Console.WriteLine("gui " + d.kind + " " + d.label + " at " + F(d.rect.x) + " " + F(d.rect.y) + " " + F(d.rect.width) + " " + F(d.rect.height)
                + (d.turned == 0 ? "" : " turned " + F(d.turned)));
    }
}
