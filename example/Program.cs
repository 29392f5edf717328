// The example host: does the engine's part. It builds the objects of the two scenes, with blank
// placeholder art, and runs frames on commands read from standard input.
using System;
using System.Linq;
using UnityEngine;

public static class Program
{
    public static GameObject enemy;

    public static void Main()
    {
        Load(0);
        string line;
        while (Engine.running && (line = Console.ReadLine()) != null)
        {
            Run(line);
        }
    }

    public static void Load(int level)
    {
        Engine.levels = new Action[] { Level0, Level1 };
        Engine.Load(level);
    }

    /// <summary>
    /// Runs one command (click X Y, key NAME, player X Z, wait S) and prints the status line.
    /// </summary>
    public static void Run(string command)
    {
        var words = command.Split(' ');
        switch (words[0])
        {
            case "click":
                Engine.Frame(null, new Vector3(float.Parse(words[1]), float.Parse(words[2]), 0));
                break;
            case "key":
                Engine.Frame(Enum.Parse<KeyCode>(words[1]));
                break;
            case "player":
                GameObject.FindGameObjectWithTag("Player").transform.position = new Vector3(float.Parse(words[1]), 0, float.Parse(words[2]));
                Engine.Frame();
                break;
            case "wait":
                for (int frames = (int)MathF.Round(float.Parse(words[1]) * 60); frames > 0 && Engine.running; frames--)
                {
                    Engine.Frame();
                }
                break;
        }
        var status = $"t={Time.time:F2} level={Application.loadedLevel} health={Global.playerHealth:F2} drew=[{string.Join(" ", GUI.drawn)}]";
        if (Application.loadedLevel == 1)
        {
            var controller = enemy.GetComponent<EnemyController>();
            status += $" enemy={enemy.transform.position} facing={enemy.transform.rotation * new Vector3(0, 0, 1)} flame={(controller.flame.activeSelf ? "on" : "off")} clip={enemy.GetComponent<Animation>().playing} zoom={Global.isZoom} fire={Global.isFire}";
        }
        Console.WriteLine(status);
    }

    private static GUISkin Skin(params string[] styles)
    {
        return new GUISkin { customStyles = styles.Select(name => new GUIStyle { name = name }).ToArray() };
    }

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

        enemy = new GameObject("Enemy");
        enemy.transform.position = new Vector3(0, 0, 30);
        enemy.AddComponent<Rigidbody>();
        enemy.AddComponent<Animation>();
        enemy.AddComponent<Status>();
        var flame = new GameObject("flame");
        flame.SetActive(false);
        var patrol = enemy.AddComponent<PatrolBehavior>();
        patrol.waypoints = new[] { new Vector3(-5, 0, 30), new Vector3(5, 0, 30) };
        patrol.animWalk = new AnimationClip { name = "walk" };
        var controller = enemy.AddComponent<EnemyController>();
        controller.animIdle = new AnimationClip { name = "idle" };
        controller.animFire = new AnimationClip { name = "fire" };
        controller.patrolBehavior = patrol;
        controller.flame = flame;

        var screen = new GameObject("HUD").AddComponent<mainGame>();
        screen.Playerhited = new Texture2D { name = "Playerhited" };
        screen.skin = Skin("0", "1", "2", "3", "zoom", "fire", "6");
        new GameObject("Sounds").AddComponent<GameSoundManager>().clips = new[] { new AudioClip { name = "fire" }, new AudioClip { name = "hit" } };
        player.AddComponent<IgnoreCollider>().otherCollider = enemy.AddComponent<Collider>();
    }
}
