// The host's part: builds the scene that the scripts' fields name, runs the frames and gives the
// viewer's input. Art is left out: textures are blank placeholders and screens plain texts.
using System;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Game
{
    /// <summary>
    /// Set by Build to the main camera and read by Look, so Build has to run before Look. The
    /// slingshot hangs under it, and the shooter and the target's ScoreKeeper are given it.
    /// </summary>
    static Transform camera;

    /// <summary>
    /// The parent is set before the local position, so position counts from the parent, or is a
    /// world position when parent is null.
    /// </summary>
    static GameObject Make(string name, Transform parent = null, Vector3 position = default, bool active = true)
    {
        var o = new GameObject(name) { active = active };
        o.transform.parent = parent;
        o.transform.localPosition = position;
        return o;
    }

    static Transform Label(string name, Transform parent, string text, bool active = true)
    {
        GameObject o = Make(name, parent, default, active);
        o.AddComponent<Text>().text = text;
        return o.transform;
    }

    static Transform Sign(string name, Transform parent, string text, bool active = true)
    {
        GameObject o = Make(name, parent, default, active);
        o.AddComponent<TextMesh>().text = text;
        return o.transform;
    }

    static GameObject Box(string name, Transform parent, Vector3 position, Vector3 size, bool active = true)
    {
        GameObject o = Make(name, parent, position, active);
        // Each box is tagged with its own name, so it can be told apart by tag as well as by name.
        o.tag = name;
        o.AddComponent<Collider>().size = size;
        return o;
    }

    /// <summary>A new scene, with every field of GUIScript wired; its frames have not run yet.</summary>
    public static GUIScript Build()
    {
        // Reset first clears the scene and the shared static state, so a second Build does not
        // leave the first scene's objects live.
        Engine.Reset();
        GameObject head = Make("Head", Make("CardboardMain").transform);
        GameObject cam = Make("Main Camera", head.transform, new Vector3(0, 6, 0));
        camera = cam.transform;
        cam.AddComponent<Camera>();
        var gui = cam.AddComponent<GUIScript>();

        gui.title = Sign("Title", null, "title");
        gui.menu = Make("Menu").transform;
        // These names are also the boxes' tags. Angles run from -0.9 to 0.9 rad in steps of 0.45.
        // "play" (i = 2) lands at (0, 6, 12), straight ahead at the camera's height of 6.
        // "tutorial" (i = 0) lands at about (-9.4, 6, 7.5).
        string[] items = { "tutorial", "info", "play", "dart", "exit" };
        // On an arc in front of the camera, with room between them for the gaze to pass.
        for (int i = 0; i < items.Length; i++) Box(items[i], gui.menu, new Vector3(12 * (float)Math.Sin((i - 2) * 0.45), 6, 12 * (float)Math.Cos((i - 2) * 0.45)), new Vector3(2, 2, 2));
        gui.discount = Sign("Discount", gui.menu, "discount price");
        // Of the two price signs, only the discount one starts visible.
        gui.normalDart = Sign("Price", gui.menu, "full price", false);
        gui.timer = Sign("Timer", gui.menu, "");
        // These screens have no parent and start inactive, so Seen lists none of them until a
        // script activates one.
        gui.infoObj = Label("Info", null, "info", false);
        gui.tutObj = Label("Tutorial", null, "tutorial", false);
        gui.pauseObj = Label("Pause", null, "pause", false);

        // An object is live only when all its parents are active, so the score and hearts stay
        // hidden while this HUD is inactive.
        gui.gameObj = Make("HUD", null, default, false).transform;
        gui.scoreObj = Label("Score", gui.gameObj, "0");
        // Fills slots 0 to 4 of herzen. Seen counts these hearts rather than listing them, since
        // they carry no text.
        for (int i = 0; i < 5; i++) gui.herzen[i] = Make("Heart", gui.gameObj).transform;
        gui.dartObj = Make("Dart HUD", null, default, false).transform;
        gui.dartScoreObj = Label("Dart score", gui.dartObj, "0");
        gui.dartShotsObj = Label("Shots", gui.dartObj, "");
        // The image gets no texture here, so Seen prints nothing for Power until a texture is
        // assigned.
        gui.dartPowerObj = Make("Power", gui.dartObj).AddComponent<RawImage>().transform;
        // Eleven blank textures named "power 0" to "power 10". The name of the one showing is what
        // Seen prints for the power bar.
        for (int i = 0; i < 11; i++) gui.anzeige[i] = new Texture2D("power " + i);
        gui.highscoreObj = Make("Highscore", null, default, false).transform;
        gui.highscoreScore = Label("Result", gui.highscoreObj, "");
        gui.highscoreBest = Label("Best", gui.highscoreObj, "");
        gui.levelObj = Label("Level", null, "", false);
        // With no parent, (0, -1, 2) is a world position and does not follow the camera.
        gui.arrow = Make("Arrow", null, new Vector3(0, -1, 2), false).transform;

        // The explosion, enemy and bullet objects are inactive templates. Their scripts never run,
        // and they are handed on as prefab fields to be copied.
        GameObject explosion = Make("Explosion", null, default, false);
        explosion.AddComponent<Die>();
        GameObject enemy = Box("Enemy", null, default, new Vector3(2, 2, 2), false);
        enemy.AddComponent<Enemy>().prefab = explosion.transform;
        enemy.AddComponent<AudioSource>();
        GameObject spawner = Make("Spawner");
        var spawning = spawner.AddComponent<EnemieSpawner>();
        // Disabled, so the spawner script neither starts nor updates until something sets enabled.
        spawning.enabled = false;
        spawning.prefab = enemy.transform;
        spawning.arrow = gui.arrow;
        gui.spawner = spawner.transform;

        // As a child of the camera, the slingshot at local (0, -0.5, 1) turns with every Look. It
        // starts hidden.
        gui.schleuder = Make("Slingshot", camera, new Vector3(0, -0.5f, 1), false).transform;
        gui.schleuder.gameObject.AddComponent<Animator>();
        gui.schleuderstein = Make("Stone", gui.schleuder).transform;

        // Rings one behind another, the 12 in front: the first that a stone crosses scores.
        GameObject target = Make("Target", null, new Vector3(0, 3, -20), false);
        target.AddComponent<ScoreKeeper>().player = camera;
        target.AddComponent<AudioSource>();
        // Ring i sits at local z 5 - i and is 2 + i wide. The "12" ring is 2 by 2 at world z -15,
        // the "1" ring 7 by 7 at z -20, each 0.1 deep.
        int[] points = { 12, 8, 6, 4, 2, 1 };
        for (int i = 0; i < points.Length; i++) Box("" + points[i], target.transform, new Vector3(0, 0, 5 - i), new Vector3(2 + i, 2 + i, 0.1f));
        gui.scheibe = target.transform;

        // The frame loop raises OnCollisionEnter only for pairs where at least one side has a
        // Rigidbody. The bullet's makes it collide with the rings, which never collide with each
        // other.
        GameObject bullet = Box("Bullet", null, default, new Vector3(0.5f, 0.5f, 0.5f), false);
        bullet.AddComponent<Bullet>();
        bullet.AddComponent<AudioSource>();
        bullet.AddComponent<Rigidbody>();
        GameObject shooter = Make("Shooter");
        var shooting = shooter.AddComponent<Shooter>();
        shooting.prefab = bullet.transform;
        shooting.scheibe1 = target.transform;
        var follow = shooter.AddComponent<FollowTransform>();
        follow.targetTransform = camera;
        follow.faceForward = true;
        gui.shoot = shooter.transform;

        gui.music = Make("Music").AddComponent<AudioSource>().transform;
        // The ocean sound source starts disabled.
        var ocean = Make("Ocean").AddComponent<AudioSource>();
        ocean.enabled = false;
        gui.oceansounds = ocean.transform;
        gui.inapp = Make("Billing").AddComponent<OpenIABTest>().transform;
        Make("Analytics").AddComponent<GoogleAnalytics>();
        return gui;
    }

    /// <summary>Lets the game run that long, or until it quits.</summary>
    public static void Wait(float seconds)
    {
        // Counts frames, not game time: 2.5 s gives Round(2.5 × 60) = 150 frames. With a timeScale
        // below 1, the game clock advances less than the seconds asked.
        for (int i = 0; i < Math.Round(seconds / Engine.Step) && !Application.hasQuit; i++) Engine.Frame();
    }

    /// <summary>Turns the main camera to face the nearest live object of that name, as a head turns: over
    /// a quarter of a second, sweeping through what lies between.</summary>
    public static bool Look(string name)
    {
        // The eye is taken once, since only the rotation changes while turning. OrderBy is stable,
        // so objects at equal distance keep the order they were made in.
        Vector3 eye = camera.position;
        GameObject nearest = Engine.Live.Where(o => o.name == name).OrderBy(o => Vector3.Distance(o.transform.position, eye)).FirstOrDefault();
        // With no match, nothing turns and no frame runs.
        if (nearest == null) return false;
        Quaternion from = camera.rotation;
        // Setting forward yields the target rotation with world up and no roll. The loop below
        // starts again from the saved rotation.
        camera.forward = nearest.transform.position - eye;
        Quaternion to = camera.rotation;
        // Fifteen steps of 1/60 s, with one frame after each step, so scripts see every direction
        // in between. The last step, t = 1, lands exactly on the target.
        for (int i = 1; i <= 15; i++)
        {
            camera.rotation = Quaternion.Slerp(from, to, i / 15f);
            Engine.Frame();
        }
        return true;
    }

    /// <summary>Pulls the viewer's trigger for one frame.</summary>
    public static void Trigger()
    {
        // Only scripts running in this one frame see the flag set. Engine.Reset replaces
        // Cardboard.SDK, so this relies on Build having run.
        Cardboard.SDK.Triggered = true;
        Engine.Frame();
        Cardboard.SDK.Triggered = false;
    }

    /// <summary>Tilts the viewer for one frame.</summary>
    public static void Tilt()
    {
        Cardboard.SDK.Tilted = true;
        Engine.Frame();
        Cardboard.SDK.Tilted = false;
    }

    /// <summary>What the player sees: the live texts, the power texture showing and the hearts.</summary>
    public static string Seen()
    {
        var seen = new StringBuilder();
        foreach (GameObject o in Engine.Live)
        {
            // Text wins over TextMesh, and both win over the image's texture name. An object with
            // none of these is left out.
            string text = o.GetComponent<Text>()?.text ?? o.GetComponent<TextMesh>()?.text ?? o.GetComponent<RawImage>()?.texture?.name;
            if (text != null) seen.AppendLine($"  [{o.name}] {text}");
        }
        // If no heart is live, no hearts line is written.
        int hearts = Engine.Live.Count(o => o.name == "Heart");
        if (hearts > 0) seen.AppendLine("  hearts: " + hearts);
        return seen.ToString();
    }
}
