// The start: loads the menu scene, then reads one command a line from standard input and runs one
// frame after each: a handler's name (with one optional word) is a button click, "wait SECONDS" lets
// time pass, "escape" presses the Escape key. After each it prints what a player would see.
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    static GameObject manager;

    public static void Main()
    {
        Start();
        Print();
        string line;
        while (!PlayerLoop.Ended && (line = Console.ReadLine()) != null)
        {
            Do(line);
            if (!PlayerLoop.Ended) Print();
        }
    }

    /// <summary>Loads the menu scene and runs its first frame.</summary>
    public static GameObject Start()
    {
        manager = MenuScene.Load();
        PlayerLoop.Frame();
        return manager;
    }

    /// <summary>Runs one typed command, and the frames it takes.</summary>
    public static void Do(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 2 && words[0] == "wait" && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
        {
            for (float t = 0; t < seconds && !PlayerLoop.Ended; t += PlayerLoop.FrameTime)
                PlayerLoop.Frame();
            return;
        }
        if (line.Trim() == "escape")
        {
            PlayerLoop.Frame(KeyCode.Escape);
            return;
        }
        if (!Click(words))
            Console.WriteLine($"There is no button \"{line.Trim()}\"");
        PlayerLoop.Frame();
    }

    static bool Click(string[] words)
    {
        if (words.Length == 0 || words.Length > 2) return false;
        foreach (Component script in new Component[] { manager.GetComponent<UIHandler>(), manager.GetComponent<UnityAds>(), manager.GetComponent<UnityAvertisement>() })
        {
            MethodInfo handler = script.GetType().GetMethod(words[0], BindingFlags.Instance | BindingFlags.Public);
            if (handler == null || handler.GetParameters().Length != words.Length - 1) continue;
            try
            {
                handler.Invoke(script, words.Length == 2 ? new object[] { words[1] } : null);
            }
            catch (TargetInvocationException e)
            {
                Debug.Log(e.InnerException);
            }
            return true;
        }
        return false;
    }

    static void Print()
    {
        Console.WriteLine("----");
        Print(null, "");
        Console.WriteLine($"volume {AudioListener.volume}");
    }

    static void Print(GameObject parent, string indent)
    {
        foreach (GameObject o in PlayerLoop.Objects)
        {
            RectTransform rect = o.GetComponent<RectTransform>();
            if (o.parent != parent || !o.activeSelf || o.GetComponent<MonoBehaviour>() != null || rect != null && rect.localScale.x == 0 && rect.localScale.y == 0) continue;
            Text label = o.GetComponent<Text>();
            Slider slider = o.GetComponent<Slider>();
            Console.WriteLine(indent + o.name + (label != null ? ": " + label.text : "") + (slider != null ? $" [{slider.value:0.00}]" : ""));
            Print(o, indent + "  ");
        }
    }
}
