// The example host: builds the two scenes, with blank placeholder art, and runs frames on commands.
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Each command runs some frames and then prints one status line; the tests drive the game through
/// Run alone.
/// </summary>
public static class Program
{
    /// <summary>
    /// Level1 sets this each time it builds level 1. Run reads it only while level 1 is loaded, so
    /// the earlier scene's enemy, or null, is never shown.
    /// </summary>
    public static EnemyController enemy;

    public static void Main()
    {
        Load(0);
        string line;
        // The loop ends when input runs out or a frame sets Engine.running to false, as
        // Application.Quit does.
        while (Engine.running && (line = Console.ReadLine()) != null)
        {
            Run(line);
        }
    }

    public static void Load(int level)
    {
        // The array index is the level number, so Application.LoadLevel(1) makes the engine
        // rebuild the scene with Level1.
        Engine.levels = new Action[] { Level0, Level1 };
        Engine.Load(level);
    }

    public static void Run(string command)
    {
        var words = command.Split(' ');
        // A command word that matches no case runs no frame but still prints the status line. A
        // missing argument throws at words[1] or words[2].
        switch (words[0])
        {
            case "click":
                Engine.Frame(null, new Vector3(float.Parse(words[1]), float.Parse(words[2]), 0));
                break;
            case "key":
                Engine.Frame(Enum.Parse<KeyCode>(words[1]));
                break;
            case "player":
                // The two numbers are x and z on the ground, and y stays 0. One frame then runs so
                // the scripts see the new position.
                GameObject.FindGameObjectWithTag("Player").transform.position = new Vector3(float.Parse(words[1]), 0, float.Parse(words[2]));
                Engine.Frame();
                break;
            case "wait":
                // Seconds are turned into whole frames: at 1/60 s a frame, "wait 0.02" is
                // round(1.2) = 1 frame and "wait 1" is 60 frames. The loop stops early if a frame
                // quits.
                for (int frames = (int)MathF.Round(float.Parse(words[1]) / Time.deltaTime); frames > 0 && Engine.running; frames--)
                {
                    Engine.Frame();
                }
                break;
        }
        var status = $"t={Time.time:F2} level={Application.loadedLevel} health={Global.playerHealth:F2} drew=[{string.Join(" ", GUI.drawn)}]";
        if (Application.loadedLevel == 1)
        {
            // Facing is the forward axis (0,0,1) turned by the enemy's rotation. An enemy that
            // looks toward lower z prints (0.0, 0.0, -1.0).
            status += $" enemy={enemy.transform.position} facing={enemy.transform.rotation * new Vector3(0, 0, 1)} flame={enemy.flame.activeSelf} clip={enemy.animation.playing} zoom={Global.isZoom} fire={Global.isFire}";
        }
        Console.WriteLine(status);
    }

    /// <summary>
    /// Each style is named after its string, in the given order, so a button drawn with it shows
    /// under that name in GUI.drawn.
    /// </summary>
    private static GUISkin Skin(params string[] styles) =>
        new GUISkin { customStyles = styles.Select(name => new GUIStyle { name = name }).ToArray() };

    private static void Level0()
    {
        var menu = new GameObject("Menu").AddComponent<mainMenu>();
        menu.bg = new Texture2D { name = "bg" };
        menu.exit = new Texture2D { name = "exit" };
        menu.skin = Skin("play", "rate", "quit", "cancel");
    }

    private static void Level1()
    {
        var player = new GameObject("Player") { tag = "Player" };
        player.AddComponent<Collider>();
        new GameObject("enemySound") { tag = "enemySound" }.AddComponent<AudioSource>();
        var body = new GameObject("Enemy");
        body.transform.position = new Vector3(0, 0, 30);
        body.AddComponent<Rigidbody>();
        body.AddComponent<Animation>();
        body.AddComponent<Status>();
        var patrol = body.AddComponent<PatrolBehavior>();
        patrol.waypoints = new[] { new Vector3(-5, 0, 30), new Vector3(5, 0, 30) };
        patrol.animWalk = new AnimationClip { name = "walk" };
        enemy = body.AddComponent<EnemyController>();
        enemy.animIdle = new AnimationClip { name = "idle" };
        enemy.animFire = new AnimationClip { name = "fire" };
        enemy.patrolBehavior = patrol;
        enemy.flame = new GameObject("flame");
        enemy.flame.SetActive(false);
        var screen = new GameObject("HUD").AddComponent<mainGame>();
        screen.Playerhited = new Texture2D { name = "Playerhited" };
        screen.skin = Skin("0", "1", "2", "3", "zoom", "fire", "6");
        new GameObject("Sounds").AddComponent<GameSoundManager>().clips = new[] { new AudioClip { name = "fire" }, new AudioClip { name = "hit" } };
        // The enemy's Collider is added here, after its other components, and handed to the
        // player's IgnoreCollider.
        player.AddComponent<IgnoreCollider>().otherCollider = body.AddComponent<Collider>();
    }
}
