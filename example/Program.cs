// The example plays the engine's part: it builds the level, runs frames of 0.02 s from typed
// commands, and prints a line of what the screen would show after each.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Holds the objects of the level last built; build reassigns them on each scene load, and screen
/// and the tests read them from here.
/// </summary>
public static class Program
{
    /// <summary>
    /// run turns seconds into Math.Round(seconds / frame) frames. So 0.3 s gives 15 frames, while
    /// 0.01 s gives 0.5, which rounds to even, so no frame runs.
    /// </summary>
    public const float frame = 0.02f;
    public static playercontrol player;
    public static sliderbar slider;
    public static levelnum level;
    public static UiController ui;
    public static GameObject[] enemies;

    static GameObject place(string name, float x, float z)
    {
        var g = new GameObject(name);
        g.transform.position = new Vector3(x, -2.5f, z);
        return g;
    }

    /// <summary>
    /// Starts inactive, so GameObject.Find skips it and Engine.Step runs none of its scripts until
    /// something activates it; screen reports its activeSelf as on or off.
    /// </summary>
    static GameObject panel(string name)
    {
        var g = new GameObject(name);
        g.SetActive(false);
        return g;
    }

    static GameObject bot(string name, float x, float z)
    {
        var g = place(name, x, z);
        g.tag = "bots";
        g.AddComponent<Rigidbody>();
        g.AddComponent<Animator>();
        g.AddComponent<CapsuleCollider>();
        g.AddComponent<NavMeshAgent>();
        g.AddComponent<BotController>();
        return g;
    }

    // Builds the one layout that every scene index gets; the ground is at y = -2.5.
    public static void build(int index)
    {
        var body = place("player", 0, 0);
        body.AddComponent<Rigidbody>();
        body.AddComponent<Animator>();
        body.AddComponent<CapsuleCollider>();
        player = body.AddComponent<playercontrol>();
        player.playerdied = panel("deathpanel");
        var camera = new GameObject("camera");
        camera.transform.position = new Vector3(0, 7.5f, -10);
        camera.AddComponent<cameramovement>().player = body;
        // The name must stay "Slider": bladesender finds its counter by this name, and the tests
        // look it up the same way.
        var bar = new GameObject("Slider");
        bar.AddComponent<Slider>();
        slider = bar.AddComponent<sliderbar>();
        slider.winpanel = panel("winpanel");
        var sound = new GameObject("audio");
        sound.AddComponent<AudioSource>();
        var audio = sound.AddComponent<Audiomanager>();
        // The clip names are what the log shows, as "sound a" and "sound b".
        audio.attacka = new AudioClip { name = "a" };
        audio.attackb = new AudioClip { name = "b" };
        var canvas = new GameObject("ui");
        ui = canvas.AddComponent<UiController>();
        level = canvas.AddComponent<levelnum>();
        level.levelnum1 = new GameObject("level").AddComponent<Text>();
        level.levelnum2 = new GameObject("nextlevel").AddComponent<Text>();
        // The thrower has no Rigidbody and no NavMeshAgent, so nothing moves it; it shares the
        // "bots" tag with the chasers.
        var sender = place("sender", -15, 20);
        sender.tag = "bots";
        sender.AddComponent<Animator>();
        sender.AddComponent<CapsuleCollider>();
        // The blade is an inactive template: bladesender copies it each second at the thrower's
        // position, and only the copies are updated and collide.
        var blade = panel("blade");
        blade.tag = "blade";
        blade.AddComponent<CapsuleCollider>();
        blade.AddComponent<blade>();
        sender.AddComponent<bladesender>().bladeprefab = blade;
        // screen lists the enemies in this order.
        enemies = new[] { bot("bot1", 0, 12), bot("bot2", 8, 25), sender };
    }

    // Runs frames for the given time, the button held or not, the mouse moving dx, dy a frame.
    public static void run(float seconds, bool held = false, float dx = 0, float dy = 0)
    {
        (Input.held, Input.mousex, Input.mousey) = (held, dx, dy);
        for (int i = 0; i < Math.Round(seconds / frame); i++)
        {
            Engine.Step(frame);
        }
        (Input.held, Input.mousex, Input.mousey) = (false, 0, 0);
    }

    // One frame in which the button comes up.
    public static void release()
    {
        // Set for exactly one frame, so a script sees the button come up once.
        Input.released = true;
        Engine.Step(frame);
        Input.released = false;
    }

    static string screen()
    {
        var (p, bar) = (player.transform.position, slider.GetComponent<Slider>());
        // A destroyed enemy stays in the array but leaves Engine.objects, so it is shown as gone.
        var foes = enemies.Select(e => e.name + " " + (Engine.objects.Contains(e) ? e.transform.position.ToString() : "gone"));
        return $"level {level.levelnum1.text}/{level.levelnum2.text} scene {SceneManager.GetActiveScene().buildIndex}"
            + $" | player {p} {(player.alive ? "alive" : "dead")} deathpanel {(player.playerdied.activeSelf ? "on" : "off")} blades {player.blade}"
            + $" | slider {bar.value}/{bar.maxValue} winpanel {(slider.winpanel.activeSelf ? "on" : "off")}"
            + $" | {string.Join(", ", foes)} | {string.Join(", ", Engine.log)}";
    }

    static void Main()
    {
        // Must be set before the first LoadScene, which clears the engine and calls build.
        SceneManager.build = build;
        SceneManager.LoadScene(0);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // Invariant culture makes "0.5" parse the same everywhere. Text that isn't a number
            // throws FormatException, and a missing word throws IndexOutOfRangeException; both are
            // caught below.
            float number(int i) => float.Parse(words[i], CultureInfo.InvariantCulture);
            // The log is emptied for each command, so the printed line shows only that command's
            // events.
            Engine.log.Clear();
            try
            {
                // An empty line gives null here and falls to the default case.
                switch (words.FirstOrDefault())
                {
                    // Words are hold DX DY SECONDS, so the duration is the fourth word.
                    case "hold": run(number(3), true, number(1), number(2)); break;
                    case "release": release(); break;
                    case "wait": run(number(1)); break;
                    case "continue": ui.ContinueGame(); break;
                    // One frame runs after these so that the objects of a newly built level get
                    // their Start before the line is printed.
                    case "restart": ui.restartlevel(); run(frame); break;
                    case "next": ui.nextlevel(); run(frame); break;
                    default: throw new FormatException();
                }
            }
            catch (Exception e) when (e is FormatException or IndexOutOfRangeException)
            {
                // A bad command prints the usage and no screen line; other exceptions are not
                // caught here.
                Console.WriteLine("? hold DX DY SECONDS | release | wait SECONDS | continue | restart | next");
                continue;
            }
            Console.WriteLine(screen());
        }
    }
}
