/*
 * Registers a builder for each of three scenes with Engine; when Engine loads one, the builder
 * fills the emptied scene with objects, components and field values. Objects made with new
 * GameObject enter the scene at once and receive messages from the next Step. Engine.Template
 * objects stay outside the scene and are only handed to scripts through fields such as Bullet,
 * Alien or Cloud. Each builder makes its templates before the scripts that hold them. The helpers
 * at the end repeat common setups: numbered sprite lists, text objects, boxes, backgrounds,
 * scoreboards and UFOs.
 */
using System.Collections.Generic;
using UnityEngine;

// The three scenes with their objects and templates, as Unity's scene and prefab assets would hold them
public static class Scenes
{
    public static void Register()
    {
        // These names must match those passed to Engine.Load and Application.LoadLevel. An
        // unregistered name only logs an error and keeps the current scene, and registering a name
        // again replaces its builder.
        Engine.AddScene("TitleScene", BuildTitle);
        Engine.AddScene("ReadySetGoScene", BuildReadySetGo);
        Engine.AddScene("PlayScene", BuildPlay);
    }

    static void BuildTitle()
    {
        // This is a template, so no UFO shows in the title scene; TitleTitleScript gets the
        // template, not a scene object, as its UFO.
        GameObject ufo = Engine.Template("TitleUFO");
        ufo.AddComponent<SpriteRenderer>();
        TitleUFOScript ufoScript = ufo.AddComponent<TitleUFOScript>();
        ufoScript.Sprites = Sprites("TitleUFO", 4);
        ufoScript.SpinRate = 0.1f;

        // The title slides in from up and to the left
        GameObject title = new GameObject("Title");
        title.transform.localPosition = new Vector3(-10f, 8f, -1f);
        title.AddComponent<TitleTitleScript>().UFO = ufo;

        // The button falls into place below y = -3
        GameObject button = new GameObject("StartButton");
        button.transform.localPosition = new Vector3(0f, 2f, -1f);
        button.AddComponent<SpriteRenderer>();
        // With the default gravityScale of 1, each 0.02 s step lowers velocity.y by 0.1962 before
        // moving, so the first step takes the button from y = 2 to about 1.996.
        button.AddComponent<Rigidbody2D>();
        // The box is not a trigger, so trigger messages reach it only from trigger boxes, but the
        // pointer checks cover every box. With the pointer within 1.5 of its x and 0.5 of its y,
        // OnMouseEnter reaches StartButtonScript, and so does OnMouseDown on a Mouse0 press.
        Box(button, 3f, 1f, false);
        StartButtonScript start = button.AddComponent<StartButtonScript>();
        start.OnSprite = new Sprite("StartOn");
        start.OffSprite = new Sprite("StartOff");

        // Host prints every TextMesh, so this shows as Status= followed by whatever the script
        // writes.
        Text("Status").AddComponent<StatusScript>();
    }

    static void BuildReadySetGo()
    {
        GameObject readySetGo = Text("ReadySetGo");
        readySetGo.AddComponent<ReadySetGoScript>().Delay = 1f;
        Frame01 slide = readySetGo.AddComponent<Frame01>();
        slide.EndY = 2f;
        slide.TransformDeltaY = 0.1f;
        slide.AnimationSpeed = 0.02f;
    }

    static void BuildPlay()
    {
        GameObject radar = Engine.Template("RadarImage");
        radar.AddComponent<SpriteRenderer>();

        // Clones copy gravityScale 0, so MoveBodies leaves a bullet's velocity as set. Its small
        // trigger box raises OnTriggerEnter2D on both objects on the step it first overlaps
        // another box.
        GameObject bullet = Engine.Template("Bullet");
        bullet.AddComponent<BulletScript>();
        bullet.AddComponent<Rigidbody2D>().gravityScale = 0f;
        Box(bullet, 0.2f, 0.2f, true);

        GameObject agent = Engine.Template("Agent");
        agent.AddComponent<SpriteRenderer>();
        agent.AddComponent<AudioSource>();
        Box(agent, 0.8f, 1f, false);
        AgentManScript agentScript = agent.AddComponent<AgentManScript>();
        agentScript.Sprites = Sprites("Agent", 12);
        agentScript.SuperSprites = Sprites("SuperAgent", 12);
        agentScript.RadarImage = radar;
        agentScript.Bullet = bullet;
        agentScript.GunShotClip = new AudioClip("GunShot");

        GameObject agency = Engine.Template("Agency");
        agency.AddComponent<AgencyScript>().Agent = agent;

        GameObject alien = Engine.Template("Alien");
        alien.AddComponent<SpriteRenderer>();
        alien.AddComponent<AudioSource>();
        Box(alien, 1f, 1f, false);
        AlienScript alienScript = alien.AddComponent<AlienScript>();
        alienScript.AlienSprites = Sprites("Alien", 19);
        alienScript.HitPoints = 20;
        alienScript.RadarImage = radar;
        alienScript.DeadClip = new AudioClip("Dead");
        alienScript.HitGroundClip = new AudioClip("HitGround");
        alienScript.ShotClip = new AudioClip("Shot");
        alienScript.FallingClip = new AudioClip("Falling");
        alienScript.WaveClip = new AudioClip("Wave");
        alienScript.WalkClip = new AudioClip("Walk");
        alienScript.BeamingClip = new AudioClip("Beaming");

        GameObject centerLine = Engine.Template("CenterLine");
        centerLine.AddComponent<SpriteRenderer>();

        // The camera object carries PlayScript, which receives the templates built above and
        // below.
        GameObject camera = new GameObject("Main Camera");
        PlayScript play = camera.AddComponent<PlayScript>();
        // The four background templates each have sprites Name0 to Name2 and differ only in
        // creation mode and in a move speed rising from 0.2 to 0.5.
        play.Mountain = Background("Mountain", BackgroundScript.CreationModes.Random, 0.2f);
        play.Middleground = Background("Middleground", BackgroundScript.CreationModes.Linear, 0.3f);
        play.Foreground = Background("Foreground", BackgroundScript.CreationModes.Snake, 0.4f);
        play.Ground = Background("Ground", BackgroundScript.CreationModes.Random, 0.5f);
        play.Cloud = Engine.Template("Cloud");
        play.Cloud.AddComponent<CloudScript>();
        play.Alien = alien;
        play.Agency = agency;
        play.CenterLine = centerLine;
        // Cancel is read every 20 steps
        play.SpinRate = 0.19f;
        play.ColorCycleRate = 0.1f;

        new GameObject("Screen").AddComponent<AudioSource>();
        new GameObject("LevelCompleteSprite").AddComponent<SpriteRenderer>();
        new GameObject("GameOverSprite").AddComponent<SpriteRenderer>();
        new GameObject("Paused").AddComponent<SpriteRenderer>();

        // Each call adds two texts: one driven by ScoreboardScript, and a bare one ending in
        // Shadow that Host prints with empty text unless something fills it.
        Scoreboard("ScoreText", GlobalLogicScript.ScoreboardItems.Score);
        Scoreboard("RescuedText", GlobalLogicScript.ScoreboardItems.Rescued);
        Scoreboard("LostText", GlobalLogicScript.ScoreboardItems.Lost);
        Scoreboard("AliensText", GlobalLogicScript.ScoreboardItems.Remaining);
        Scoreboard("LevelText", GlobalLogicScript.ScoreboardItems.Coins);

        // These are scene objects, not templates, both at z -8; the shadow sits at y -4.5, below
        // the UFO at 2.
        Ufo("UFO", false, 2f);
        Ufo("UFOShadow", true, -4.5f);

        // Extended, the beam reaches down to the aliens' ground line
        GameObject beam = new GameObject("AbductionBeam");
        beam.transform.localPosition = new Vector3(0f, 1f, -7f);
        // Collider2D multiplies size by scale, so at y scale 0 the box has no height (top and
        // bottom both at y = 1) and Overlaps, with its strict comparisons, never reports it. At
        // scale 1 the box spans y -1.8 to 3.8.
        beam.transform.localScale = new Vector3(1f, 0f, 1f);
        beam.AddComponent<SpriteRenderer>();
        beam.AddComponent<AudioSource>();
        Box(beam, 1f, 5.6f, true);
        BeamScript beamScript = beam.AddComponent<BeamScript>();
        beamScript.Sprites = Sprites("Beam", 3);
        beamScript.SpinRate = 0.1f;

        GameObject sky = new GameObject("Sky");
        sky.AddComponent<SpriteRenderer>();
        sky.AddComponent<SkyScript>();

        NaturalSatelliteScript moon = new GameObject("Moon").AddComponent<NaturalSatelliteScript>();
        moon.SatelliteMode = GlobalLogicScript.SatelliteModes.Vertical;
        moon.IsMoon = true;
        moon.Speed = 0.01f;
        moon.StartingDelta = 1f;

        GameObject sun = new GameObject("Sun");
        sun.transform.localPosition = new Vector3(6f, 0f, -1f);
        sun.AddComponent<NaturalSatelliteScript>().SatelliteMode = GlobalLogicScript.SatelliteModes.Circular;
    }

    /// <summary>
    /// Names run from name0 to name(count - 1): Sprites("Beam", 3) gives Beam0, Beam1 and Beam2,
    /// and a count of 0 gives an empty list.
    /// </summary>
    static List<Sprite> Sprites(string name, int count)
    {
        List<Sprite> sprites = new List<Sprite>();
        for (int i = 0; i < count; i++)
        {
            sprites.Add(new Sprite(name + i));
        }
        return sprites;
    }

    /// <summary>
    /// The object is in the scene at once, with an empty TextMesh that Host prints as name= until a
    /// script sets its text.
    /// </summary>
    static GameObject Text(string name)
    {
        GameObject text = new GameObject(name);
        text.AddComponent<TextMesh>();
        return text;
    }

    /// <summary>
    /// Width and height are given before scaling, because Collider2D multiplies them by the
    /// transform's scale on every check. With isTrigger false, SendTriggers pairs the box only with
    /// trigger boxes.
    /// </summary>
    static void Box(GameObject go, float width, float height, bool isTrigger)
    {
        Collider2D box = go.AddComponent<Collider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = isTrigger;
    }

    static GameObject Background(string name, BackgroundScript.CreationModes mode, float moveSpeed)
    {
        GameObject template = Engine.Template(name);
        template.AddComponent<SpriteRenderer>();
        BackgroundScript background = template.AddComponent<BackgroundScript>();
        background.Images = Sprites(name, 3);
        background.CreationMode = mode;
        background.MoveSpeed = moveSpeed;
        return template;
    }

    static void Scoreboard(string name, GlobalLogicScript.ScoreboardItems item)
    {
        Text(name).AddComponent<ScoreboardScript>().ScoreboardItem = item;
        Text(name + "Shadow");
    }

    /// <summary>
    /// Unlike the title UFO, this one is built straight into the scene, with four frames in each
    /// list: name0 to name3 and nameBeaming0 to nameBeaming3.
    /// </summary>
    static void Ufo(string name, bool isShadow, float y)
    {
        GameObject ufo = new GameObject(name);
        ufo.transform.localPosition = new Vector3(0f, y, -8f);
        ufo.AddComponent<SpriteRenderer>();
        ufo.AddComponent<AudioSource>();
        UFOScript ufoScript = ufo.AddComponent<UFOScript>();
        ufoScript.UFONormal = Sprites(name, 4);
        ufoScript.UFOBeaming = Sprites(name + "Beaming", 4);
        ufoScript.SpinRate = 0.1f;
        ufoScript.IsShadow = isShadow;
    }
}
