using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The game keeps its state in statics
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the example's scenes as the host does, with the records in a temporary folder
static class Play
{
    public static void StartTitle()
    {
        // A fresh temporary folder per start keeps records written by one test from reaching the
        // next.
        Application.persistentDataPath = Directory.CreateTempSubdirectory("ufo").FullName;
        Scenes.Register();
        Engine.Load("TitleScene");
    }

    // Starts a level as the title does, runs the countdown, then the given steps of PlayScene
    public static void StartLevel(int level, int steps = 2)
    {
        StartTitle();
        Host.RunLine("1");
        // One below the wanted level, since NextLevel steps it up by one; level 2 followed by
        // NextLevel gives 3.
        GlobalLogicScript.Level = level - 1;
        NextLevel(steps);
    }

    // The next level as level complete starts it
    public static void NextLevel(int steps = 2)
    {
        GlobalLogicScript.NextLevel();
        // Runs the countdown frame by frame; this never ends if PlayScene is never reached.
        while (Engine.SceneName != "PlayScene")
        {
            Host.RunLine("1");
        }
        // A few frames of play so the level has spawned its objects before the test looks.
        Host.RunLine(steps.ToString());
    }

    public static List<GameObject> Objects(string name)
    {
        return Engine.Objects.Where(go => go.name == name).ToList();
    }

    public static List<AlienScript> Aliens()
    {
        // Matches spawned clones only, not the alien template itself.
        return Objects("Alien(Clone)").Select(go => go.GetComponent<AlienScript>()).ToList();
    }

    public static void MoveTo(Component component, float x)
    {
        Vector3 position = component.transform.localPosition;
        component.transform.localPosition = new Vector3(x, position.y, position.z);
    }
}
