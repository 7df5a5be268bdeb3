/*
 * Walks the scenes a player goes through: title, countdown, play, pause, level complete and game
 * over. It types lines into Host.RunLine and checks the bracketed scene name and game state that
 * open each screen line, along with the HUD texts and GlobalLogicScript's statics.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class SceneTests
{
    [Fact]
    public void TitleShowsTheRecordsAndReturnStartsLevelOne()
    {
        Play.StartTitle();
        // The file is written after the title loads, yet the next step's status already shows it.
        // Its fields 4:500:7:3 appear as level 4, score 500, rescued 7, lost 3.
        File.WriteAllText(Path.Combine(Application.persistentDataPath, "records.dat"), "4:500:7:3");

        Assert.Contains("Status=RECORDS / SCORE: 500   LEVEL: 4   RESCUED: 7   LOST: 3", Host.RunLine("1"));
        Assert.StartsWith("[ReadySetGoScene", Host.RunLine("Return"));
        Assert.Equal(1, GlobalLogicScript.Level);
    }

    [Fact]
    public void StartButtonFallsIntoPlaceAndAClickStartsLevelOne()
    {
        Play.StartTitle();
        // After 60 steps the start button must have landed below y = -3 and turned kinematic.
        Host.RunLine("60");
        GameObject button = Play.Objects("StartButton").Single();
        Assert.True(button.GetComponent<Rigidbody2D>().isKinematic);
        Assert.True(button.transform.localPosition.y < -3f);

        // The pointer moves to 0,-3.1 and Mouse0 is pressed there; the test expects this to hit
        // the button and start the countdown.
        Assert.StartsWith("[ReadySetGoScene", Host.RunLine("0,-3.1 Mouse0"));
        Assert.Equal(1, GlobalLogicScript.Level);
    }

    [Fact]
    public void EscapeAtTheTitleQuits()
    {
        Play.StartTitle();
        Host.RunLine("Escape");
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void CountdownLeadsIntoLevelOne()
    {
        Play.StartTitle();
        Host.RunLine("Return");
        // One step shows Get Ready, 51 more show Get Set, and 51 after that reach PlayScene with
        // the text left at GO!.
        Assert.Contains("ReadySetGo=Get Ready", Host.RunLine("1"));
        TextMesh text = Play.Objects("ReadySetGo").Single().GetComponent<TextMesh>();
        Assert.Contains("ReadySetGo=Get Set", Host.RunLine("51"));

        Assert.StartsWith("[PlayScene", Host.RunLine("51"));
        Assert.Equal("GO!", text.text);
        string hud = Host.RunLine("2");
        Assert.Contains("LevelText=001", hud);
        Assert.Contains("AliensText=002", hud);
        Assert.Equal(2, Play.Aliens().Count);
    }

    [Fact]
    public void EscapePausesAndResumes()
    {
        Play.StartLevel(1);
        // Escape pressed on the first of 20 steps pauses. Arrows held afterwards must move neither
        // the aliens nor the cloud.
        Assert.StartsWith("[PlayScene Paused]", Host.RunLine("Escape 20"));
        GameObject cloud = Play.Objects("Cloud(Clone)")[0];
        string before = Positions(cloud);

        Host.RunLine("RightArrow 20");
        Assert.Equal(before, Positions(cloud));
        Assert.StartsWith("[PlayScene Running]", Host.RunLine("Escape 20"));
    }

    [Fact]
    public void LevelCompleteWhenEnoughAreSavedAndAnyKeyStartsTheNextLevel()
    {
        Play.StartLevel(1);
        BeamUpBothAliens();
        // With both aliens moved to x = 0 and the beam on, 200 steps must complete the level at 25
        // points each, 50.
        Assert.StartsWith("[PlayScene LevelComplete]", Host.RunLine("200"));
        Assert.Equal(50, GlobalLogicScript.Score);

        // Any key, here LeftArrow, leads to the next level's countdown.
        Assert.StartsWith("[ReadySetGoScene", Host.RunLine("LeftArrow"));
        Assert.Equal(2, GlobalLogicScript.Level);
    }

    [Fact]
    public void GameOverWhenTheLastIsLostAndAnyKeyGoesBackToTheTitle()
    {
        Play.StartLevel(1);
        BeamUpBothAliens();
        // The beam works for 100 steps and is then switched with LeftControl. Within 150 steps
        // both aliens count as lost, and the score ends at -10.
        Host.RunLine("100");
        Host.RunLine("LeftControl");
        string screen = Host.RunLine("150");
        Assert.StartsWith("[PlayScene GameOver]", screen);
        Assert.Contains("LostText=002", screen);
        Assert.Equal(-10, GlobalLogicScript.Score);

        Assert.StartsWith("[TitleScene", Host.RunLine("LeftArrow"));
    }

    static void BeamUpBothAliens()
    {
        foreach (AlienScript alien in Play.Aliens())
        {
            Play.MoveTo(alien, 0f);
        }
        Host.RunLine("LeftControl");
    }

    static string Positions(GameObject cloud)
    {
        // Joins the alien x positions, then the cloud's, into one string to compare before and
        // after.
        return string.Join(" ", Play.Aliens().Select(alien => alien.transform.localPosition.x).Append(cloud.transform.localPosition.x));
    }
}
