/*
 * Drives PlayScene by typing lines into Host.RunLine (keys, a pointer point, a step count) and
 * checks objects found by name in Engine.Objects. Each test starts through Play.StartLevel or
 * Play.StartTitle, which point the records at a new temporary folder and load TitleScene. Most
 * tests then force a case by moving objects with Play.MoveTo or by setting fields on a script.
 * They read positions, hit points, colours and HUD text back.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayTests
{
    [Fact]
    public void ArrowsScrollAndWrapTheWorldButNotWhileTheBeamIsOut()
    {
        // The default of two PlayScene steps after the countdown means the clones looked up below
        // already exist.
        Play.StartLevel(1);
        GameObject mountain = Play.Objects("Mountain(Clone)")[0];
        GameObject cloud = Play.Objects("Cloud(Clone)")[0];
        AlienScript alien = Play.Aliens()[0];
        float cloudX = cloud.transform.localPosition.x;
        float alienX = alien.transform.localPosition.x;

        // RightArrow is held for all ten steps but pressed only on the first. The test expects the
        // alien to move 2.2 to 2.8 units left over the ten steps, about 0.25 a step, while the
        // cloud stays within 0.03 of where it was.
        Host.RunLine("RightArrow 10");
        // The first mountain stood at MinWorldX and wraps to the other edge
        Assert.Equal(GlobalLogicScript.MaxWorldX - 1f, mountain.transform.localPosition.x, 3);
        Assert.InRange(alienX - alien.transform.localPosition.x, 2.2f, 2.8f);
        Assert.InRange(cloud.transform.localPosition.x - cloudX, -0.03f, 0.03f);
        Assert.Equal(-10f, Play.Objects("UFO").Single().transform.localRotation.w);

        // The test takes one step with LeftControl pressed as putting the beam out. After that,
        // the second RightArrow run must leave the mountain's x exactly as it was.
        Host.RunLine("LeftControl");
        // Standing still, the UFO stands upright
        Assert.Equal(new Quaternion(0f, 0f, 0f, 1f), Play.Objects("UFO").Single().transform.localRotation);
        float mountainX = mountain.transform.localPosition.x;
        Host.RunLine("RightArrow 10");
        Assert.Equal(mountainX, mountain.transform.localPosition.x);
    }

    [Fact]
    public void AnAlienNearTheUfoWalksIntoTheBeamAndIsRescued()
    {
        Play.StartLevel(1);
        // Picks the alien nearest x = 0 and scrolls toward it one step per line until it is within
        // 3 units. An alien at x = 5 gets RightArrow, which the first test shows moves aliens
        // left.
        AlienScript alien = Play.Aliens().OrderBy(a => Mathf.Abs(a.transform.localPosition.x)).First();
        string key = alien.transform.localPosition.x > 0f ? "RightArrow" : "LeftArrow";
        while (Mathf.Abs(alien.transform.localPosition.x) > 3f)
        {
            Host.RunLine(key);
        }

        Host.RunLine("LeftControl");
        // 300 steps give the alien time to walk in and be lifted. The expected HUD shows a score
        // of 25 for one rescue, 001/001 rescued in green, and one alien left.
        string screen = Host.RunLine("300");
        Assert.Contains("ScoreText=000000025", screen);
        Assert.Contains("RescuedText=001/001", screen);
        Assert.Contains("AliensText=001", screen);
        Assert.Equal(new Color(0f, 1f, 0f, 1f), Play.Objects("RescuedText").Single().GetComponent<TextMesh>().color);
    }

    [Fact]
    public void AnAgentShootsAnAlienItSees()
    {
        // The level is started with 300 steps so that the agent is already out when Single looks
        // it up.
        Play.StartLevel(2, 300);
        GameObject agent = Play.Objects("Agent(Clone)").Single();
        AlienScript alien = Play.Aliens()[0];
        // The alien stands 1.5 units right of the agent. The loop stops as soon as its hit points
        // leave the starting 20, or after 300 steps, and a single shot must take exactly
        // AgentsGunDamage.
        Play.MoveTo(alien, agent.transform.localPosition.x + 1.5f);

        for (int i = 0; i < 300 && alien.HitPoints == 20; i++)
        {
            Host.RunLine("1");
        }
        Assert.Equal(20 - GlobalLogicScript.AgentsGunDamage, alien.HitPoints);
    }

    [Fact]
    public void AnAlienDroppedEarlyTakesFallDamageAndLives()
    {
        Play.StartLevel(1);
        AlienScript alien = Play.Aliens()[0];
        Play.MoveTo(alien, 0f);
        // Only the first alien is left under the beam; the second is sent to x = 100 so it is not
        // lifted too.
        Play.MoveTo(Play.Aliens()[1], 100f);
        Host.RunLine("LeftControl");
        Host.RunLine("60");
        // After 60 beam steps the alien must be off the ground, which the test takes to be y =
        // -3.8.
        Assert.True(alien.transform.localPosition.y > -3.8f);

        // A second LeftControl drops it. After 150 steps it rests at -3.8, having lost some but
        // not all of its 20 hit points.
        Host.RunLine("LeftControl");
        Host.RunLine("150");
        Assert.Equal(-3.8f, alien.transform.localPosition.y);
        int hitPoints = alien.HitPoints;
        Assert.InRange(hitPoints, 0, 19);

        // A second rise costs only its own height
        Host.RunLine("LeftControl");
        Host.RunLine("60");
        Host.RunLine("LeftControl");
        Host.RunLine("150");
        // The second loss must be at least 1 and less than what remains. If the first fall left 12
        // hit points, the range is 1 to 8, so the alien lives.
        Assert.InRange(hitPoints - alien.HitPoints, 1, 20 - hitPoints);
        Assert.Equal(2, Play.Aliens().Count);
        Assert.Equal(0, GlobalLogicScript.AliensLost);
    }

    [Fact]
    public void EachLevelSendsOutAtMostItsAgents()
    {
        // After 150 steps of level 2, exactly one agent is out.
        Play.StartLevel(2, 150);
        Assert.Single(Play.Objects("Agent(Clone)"));

        // Level 3 has one agent again, however many the last level sent
        Play.NextLevel(400);
        // NextLevel runs the countdown and then 400 steps of level 3 before the count is checked.
        Assert.Equal(3, GlobalLogicScript.Level);
        Assert.Single(Play.Objects("Agent(Clone)"));
    }

    [Fact]
    public void LinearAndSnakeBackgroundsPickTheirSpritesInOrder()
    {
        Play.StartLevel(1);
        // PlayScript sits on the Main Camera; its Middleground and Foreground fields are the
        // templates that Sprites clones.
        PlayScript play = Play.Objects("Main Camera").Single().GetComponent<PlayScript>();

        // Middleground cycles 0, 1, 2 and starts over. Foreground runs up to 2 and back down,
        // repeating each end sprite: 0, 1, 2, 2, 1, 0, 0.
        Assert.Equal(new[] { 0, 1, 2, 0, 1 }.Select(i => "Middleground" + i), Sprites(play.Middleground, 5));
        Assert.Equal(new[] { 0, 1, 2, 2, 1, 0, 0 }.Select(i => "Foreground" + i), Sprites(play.Foreground, 7));
    }

    /// <summary>
    /// Each row gives a rotation mode, start and end rotations, and the w the frame must show after
    /// nine steps.
    /// </summary>
    [Theory]
    [InlineData(GlobalLogicScript.RotationAnimations.Never, 0f, 0f, 0f)]
    [InlineData(GlobalLogicScript.RotationAnimations.Once, 0.75f, 0.25f, 0.25f)]
    [InlineData(GlobalLogicScript.RotationAnimations.Repeat, 0.75f, 0.25f, 0.25f)]
    [InlineData(GlobalLogicScript.RotationAnimations.Reverse, 0f, 0.25f, -0.375f)]
    public void Frame01MovesToItsEndAndTurnsByItsMode(GlobalLogicScript.RotationAnimations mode, float start, float end, float w)
    {
        Play.StartTitle();
        // Return at the title opens ReadySetGoScene, where the ReadySetGo object carries a
        // Frame01.
        Host.RunLine("Return");
        Frame01 frame = Play.Objects("ReadySetGo").Single().GetComponent<Frame01>();
        // These fields replace the scene's values so the move and turn are fixed: x goes from 4
        // toward 2 by 0.5 per step.
        frame.AnimationSpeed = 0f;
        frame.RotationAnimation = mode;
        frame.StartRotation = start;
        frame.EndRotation = end;
        frame.RotationDelta = 0.125f;
        frame.MaxRotations = 2;
        frame.StartX = 4f;
        frame.EndX = 2f;
        frame.TransformDeltaX = 0.5f;

        // An end nearer zero than the start is reached step by step
        Host.RunLine("1");
        // After one step, 4 − 0.5 = 3.5.
        Assert.Equal(3.5f, frame.transform.localPosition.x);
        // Three more steps reach 2. The remaining five must not move past the end, so x stays at
        // 2.
        Host.RunLine("8");
        Assert.Equal(2f, frame.transform.localPosition.x);
        Assert.Equal(w, frame.transform.localRotation.w);
        // Never leaves the rotation as it was
        Assert.Equal(mode == GlobalLogicScript.RotationAnimations.Never ? 0f : 1f, frame.transform.localRotation.z);
    }

    [Fact]
    public void TheMoonSetsTheSkyAndTurnsBackAtItsTop()
    {
        // 100 steps let the moon, sky and sun settle to values the assertions can relate.
        Play.StartLevel(1, 100);
        Transform moon = Play.Objects("Moon").Single().transform;
        // SkyAlpha follows the moon's height as (8 − y) / 16, so y = 0 gives 0.5 and y = 8 gives
        // 0.
        Assert.Equal((8f - moon.localPosition.y) / 16f, GlobalLogicScript.SkyAlpha, 4);
        Assert.Equal(GlobalLogicScript.SkyAlpha, Play.Objects("Sky").Single().GetComponent<SpriteRenderer>().color.a, 2);
        // The sky's alpha equals SkyAlpha, and the ground's red channel is SkyAlpha + 0.5.
        Assert.Equal(GlobalLogicScript.SkyAlpha + 0.5f, Play.Objects("Ground(Clone)")[0].GetComponent<SpriteRenderer>().color.r, 4);
        Vector3 sun = Play.Objects("Sun").Single().transform.localPosition;
        Assert.True(sun.y > 0f);
        // The sun must stand above y = 0 on a circle of radius 6 about the origin.
        Assert.Equal(6f, (float)System.Math.Sqrt(sun.x * sun.x + sun.y * sun.y), 3);

        // Placed just under the top at 8, the moon must come back below 8 within ten steps rather
        // than pass it.
        moon.localPosition = new Vector3(0f, 7.97f, 0f);
        Host.RunLine("10");
        Assert.True(moon.localPosition.y < 8f);
    }

    [Fact]
    public void CameraTestModeFollowsTheArrows()
    {
        // No steps run after the countdown, so test mode is on before the camera has moved.
        Play.StartLevel(1, 0);
        GameObject camera = Play.Objects("Main Camera").Single();
        camera.GetComponent<PlayScript>().CameraTestMode = true;

        Host.RunLine("RightArrow 5");
        // Five RightArrow steps must leave both the camera and its CenterLine clone at x = 5.
        Assert.Equal(5f, camera.transform.localPosition.x);
        Assert.Equal(5f, Play.Objects("CenterLine(Clone)").Single().transform.localPosition.x);
    }

    /// <summary>
    /// Clones the template count times and runs one step so each clone picks a sprite. It returns
    /// the sprite names in clone order.
    /// </summary>
    static List<string> Sprites(GameObject template, int count)
    {
        // Setting these statics first makes both calls start at sprite 0 going upward, whatever
        // the level's own backgrounds left there.
        GlobalLogicScript.LastBackgroundIndex = 0;
        GlobalLogicScript.BackgroundDelta = 1;
        List<GameObject> backgrounds = new List<GameObject>();
        for (int i = 0; i < count; i++)
        {
            backgrounds.Add((GameObject)Object.Instantiate(template, new Vector3(), new Quaternion()));
        }
        Host.RunLine("1");
        return backgrounds.Select(background => background.GetComponent<SpriteRenderer>().sprite.name).ToList();
    }
}
