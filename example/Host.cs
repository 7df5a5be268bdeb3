using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;

// The host: loads TitleScene, runs typed lines and prints what the screen shows
public static class Host
{
    static readonly List<KeyCode> _NoKeys = new List<KeyCode>();
    static Vector2? _Pointer;

    public static void Main()
    {
        Scenes.Register();
        Engine.Load("TitleScene");
        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            Console.WriteLine(RunLine(line));
        }
    }

    // A line holds keys (pressed on its first step), may move the pointer to x,y and may give a step count
    public static string RunLine(string line)
    {
        List<KeyCode> held = new List<KeyCode>();
        int steps = 1;
        foreach (string word in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
        {
            string[] point = word.Split(',');
            if (int.TryParse(word, out int count))
            {
                steps = count;
            }
            else if (point.Length == 2
                && float.TryParse(point[0], NumberStyles.Float, CultureInfo.InvariantCulture, out float x)
                && float.TryParse(point[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float y))
            {
                _Pointer = new Vector2(x, y);
            }
            else if (Enum.TryParse(word, out KeyCode key) && Enum.IsDefined(key))
            {
                held.Add(key);
            }
            else
            {
                Console.Error.WriteLine("Not a key, point or step count: {0}", word);
            }
        }

        for (int i = 0; i < steps && !Engine.QuitRequested; i++)
        {
            Engine.Step(held, i == 0 ? held : _NoKeys, _Pointer);
        }
        return Screen();
    }

    // The scene, the game state and every text in the scene
    static string Screen()
    {
        StringBuilder screen = new StringBuilder(string.Format("[{0} {1}]", Engine.SceneName, GlobalLogicScript.GameState));
        foreach (GameObject go in Engine.Objects)
        {
            TextMesh text = go.GetComponent<TextMesh>();
            if (text != null)
            {
                screen.AppendFormat(" {0}={1}", go.name, text.text.Replace("\r\n", " / ").Replace("\n", " / "));
            }
        }
        return screen.ToString();
    }
}
