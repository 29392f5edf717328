/*
 * Runs the game's scripts on the example levels by sending Program.Run commands, and checks
 * Global's statics, GUI.drawn and the captured console output. Start puts the statics back to
 * their startup values before building a level, because they outlive each test; for the same
 * reason, the tests are not run in parallel. Run sends the console to a fresh writer for one
 * command and returns what it printed, status line included. Probe, added after the level's
 * behaviours, runs its Update after theirs but before any OnGUI, so it sees isFire before the GUI
 * pass changes it.
 */
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// isFire as Update leaves it, before OnGUI.
public class Probe : MonoBehaviour
{
    public static bool fire;

    private void Update() => fire = Global.isFire;
}

// The game's jobs, on the example's levels.
public class JobTests
{
    private static string Drawn => string.Join(" ", GUI.drawn);

    // The statics as the program starts with them.
    private static EnemyController Start(int level)
    {
        Global.isleveleClear = Global.isPause = Global.attack = Global.isSucess = Global.isZoom = Global.isFire = false;
        Global.playerHealth = 100;
        // With time at 0, -2 keeps the hit overlay off, since it shows only within about half a
        // second of this value.
        mainGame.hitedtime = -2;
        // Time.time is frameCount times deltaTime, so zeroing it restarts the clock.
        Time.frameCount = 0;
        Engine.running = true;
        Program.Load(level);
        return Program.enemy;
    }

    private static string Run(string command)
    {
        var output = new StringWriter();
        Console.SetOut(output);
        Program.Run(command);
        return output.ToString();
    }

    [Fact]
    public void AdOnStart()
    {
        Start(0);
        Assert.StartsWith("ad loaded\nad shown\nad loaded\n", Run("wait 0.02"));
    }

    [Fact]
    public void PlayLoadsTheGame()
    {
        Start(0);
        // The click lands on the play button. LoadLevel takes effect only at the end of the frame,
        // so Drawn still lists that frame's menu while loadedLevel is already 1.
        Run("click 560 254");
        Assert.Equal("bg play rate", Drawn);
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void RateOpensTheStorePage()
    {
        Start(0);
        Assert.Contains("open https://play.google.com/store/apps/details?id=com.example.game&hl=en", Run("click 560 370"));
    }

    [Fact]
    public void EscapeOpensTheExitDialog()
    {
        Start(0);
        Run("key Escape");
        Assert.Equal("bg exit quit cancel", Drawn);
        // With the dialog open, the play and rate spots and a point near the top right open
        // nothing.
        Assert.DoesNotContain("open", Run("click 560 370") + Run("click 620 220"));
        Assert.Equal(0, Application.loadedLevel);
    }

    [Fact]
    public void QuitEndsTheProgram()
    {
        Start(0);
        Run("key Escape");
        Assert.Contains("quit", Run("click 280 288"));
        Assert.False(Engine.running);
    }

    [Fact]
    public void CancelClosesTheDialog()
    {
        Start(0);
        Run("key Escape");
        Run("click 520 288");
        // One more frame redraws the menu with the dialog closed.
        Run("wait 0.02");
        Assert.Equal("bg play rate", Drawn);
    }

    [Fact]
    public void HitOverlayForHalfASecond()
    {
        Start(1);
        Run("wait 0.02");
        Assert.DoesNotContain("Playerhited", Drawn);
        mainGame.hitedtime = Time.time;
        // 0.45 s is 27 frames, still within half a second of the hit. The 6 frames that follow
        // bring it to 0.55 s, and the overlay is gone.
        Run("wait 0.45");
        Assert.StartsWith("Playerhited", Drawn);
        Run("wait 0.1");
        Assert.DoesNotContain("Playerhited", Drawn);
    }

    [Fact]
    public void Panels()
    {
        Start(1);
        Global.isSucess = true;
        Run("wait 0.02");
        Assert.Equal("0 1 6 zoom fire", Drawn);
        Global.isSucess = false;
        Global.isPause = true;
        Run("wait 0.02");
        Assert.Equal("2 0 3 6 zoom fire", Drawn);
        Global.isPause = false;
        Global.attack = true;
        Run("wait 0.02");
        Assert.Equal("0 3 6 zoom fire", Drawn);
    }

    [Fact]
    public void ZoomForThePassClicked()
    {
        Start(1);
        // The click lands on the zoom button. A later frame with no click clears isZoom again.
        Run("click 712 240");
        Assert.True(Global.isZoom);
        Run("wait 0.02");
        Assert.False(Global.isZoom);
    }

    [Fact]
    public void FireButtonAndKeyN()
    {
        Start(1);
        new GameObject("probe").AddComponent<Probe>();
        Run("click 712 432");
        Assert.True(Global.isFire);
        Run("wait 0.02");
        Assert.True(Probe.fire);
        Assert.Contains("B\n", Run("key N"));
        Assert.True(Probe.fire);
    }

    [Fact]
    public void AttackInRange()
    {
        var enemy = Start(1);
        // The player is 15 units from the enemy in z and 10 in y, about 18 units away.
        GameObject.FindGameObjectWithTag("Player").transform.position = new Vector3(0, 10, 15);
        Run("wait 1");
        Assert.True(enemy.flame.activeSelf);
        Assert.False(enemy.patrolBehavior.enabled);
        Assert.Equal("(0.0, 0.0, -1.0)", (enemy.transform.rotation * new Vector3(0, 0, 1)).ToString());
        // There are 60 frames, each taking 0.09 health, so 5.4 is lost; the check is to 2
        // decimals.
        Assert.Equal(100 - 60 * 0.09f, Global.playerHealth, 2);
        Assert.Equal("fire", enemy.animation.playing);
    }

    [Fact]
    public void FireEveryFiveSeconds()
    {
        Start(1);
        Run("player 0 15");
        // 4.9 s is 294 frames, before t = 5. The next 12 frames cross it, and the one shot lands
        // at 5.00, as hitedtime shows. The 4.8 s after that stops short of the next shot at 10.
        Assert.DoesNotContain("plays", Run("wait 4.9"));
        Assert.Contains("enemySound plays", Run("wait 0.2"));
        Assert.Equal(5, mainGame.hitedtime, 2);
        Assert.StartsWith("Playerhited", Drawn);
        Assert.DoesNotContain("plays", Run("wait 4.8"));
    }

    [Fact]
    public void OutOfRangePatrols()
    {
        var enemy = Start(1);
        Run("player 0 15");
        Run("player 0 -30");
        Assert.False(enemy.flame.activeSelf);
        Run("wait 3");
        // At 5 units a second the enemy reaches -5 in about 1 s and 5 about 2 s later, then comes
        // back near -5.
        Assert.InRange(enemy.transform.position.x, 4.5f, 5);
        Run("wait 2");
        Assert.InRange(enemy.transform.position.x, -5, -4.5f);
        Assert.Equal("walk", enemy.animation.playing);
        enemy.patrolBehavior.enabled = false;
        enemy.patrolBehavior = null;
        Run("wait 0.02");
        Assert.Equal("idle", enemy.animation.playing);
    }

    [Fact]
    public void HeldStill()
    {
        // States 0 to 4 each should keep the enemy from firing: level clear, pause, attack,
        // success and an enemy at 0 hp.
        for (int state = 0; state < 5; state++)
        {
            var enemy = Start(1);
            Global.isleveleClear = state == 0;
            Global.isPause = state == 1;
            Global.attack = state == 2;
            Global.isSucess = state == 3;
            enemy.GetComponent<Status>().hp = state == 4 ? 0 : 100;
            Run("player 0 15");
            Assert.Equal(100, Global.playerHealth);
            Assert.False(enemy.flame.activeSelf);
        }
    }

    [Fact]
    public void SoundLookup()
    {
        // Clears the static clip table through reflection so that GetClip runs before any manager
        // has filled it.
        typeof(GameSoundManager).GetField("_clips", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        Assert.Null(GameSoundManager.GetClip("fire"));
        Start(1);
        var first = new AudioClip { name = "shot" };
        new GameObject("Sounds").AddComponent<GameSoundManager>().clips = new[] { first, new AudioClip { name = "shot" } };
        Run("wait 0.02");
        // When two clips share a name, the first one listed is the one kept.
        Assert.Same(first, GameSoundManager.GetClip("shot"));
        Assert.Null(GameSoundManager.GetClip("fire"));
    }

    [Fact]
    public void IgnoreCollisionAtStart()
    {
        var enemy = Start(1);
        Run("wait 0.02");
        Assert.True(Physics.GetIgnoreCollision(GameObject.FindGameObjectWithTag("Player").transform.collider, enemy.collider));
    }
}
