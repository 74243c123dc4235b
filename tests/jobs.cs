/*
 * Checks the game's rules on the example level, end to end. xUnit makes a new instance for each
 * test, and its constructor resets the saved level and rebuilds scene 0. Each test then steps
 * frames through Program.run and Program.release and reads positions, the Engine log, the slider
 * and the panels. The scene and the log are static, so the tests must run one at a time.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The tests share the stand-in's static scene.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One test a job of JOBS.md on the example's level, driven as the example drives it.
public class jobs
{
    playercontrol player => Program.player;
    /// <summary>
    /// Looked up by name on each use, so after a restart it reads the newly built slider.
    /// </summary>
    Slider bar => find("Slider").GetComponent<Slider>();

    public jobs()
    {
        // PlayerPrefs outlive a test, so the level is reset before the scene is built.
        PlayerPrefs.SetInt("level", 0);
        SceneManager.build = Program.build;
        SceneManager.LoadScene(0);
        // LoadScene does not clear the log, so it is emptied here.
        Engine.log.Clear();
    }

    static GameObject find(string name) => GameObject.Find(name);

    // Puts the player 3 units before the target, facing it, then releases and lets the charge run.
    void charge(string target)
    {
        // Identity rotation faces +z, toward the target. The thrower at (-15, -2.5, 20) puts the
        // player at (-15, -2.5, 17).
        player.transform.position = find(target).transform.position + Vector3.back * 3;
        player.transform.rotation = Quaternion.identity;
        Program.release();
        Program.run(0.3f);
    }

    void kicked()
    {
        // Waits at most 500 frames, 10 s, for a kick to land and returns either way.
        for (int i = 0; i < 500 && !player.punch; i++)
        {
            Program.run(Program.frame);
        }
    }

    [Fact]
    public void run_and_steer()
    {
        Program.run(0.5f, true);
        Assert.Single(Engine.log, "player run");
        // 25 frames carry the player 7.5 units, 0.3 a frame.
        Assert.Equal(7.5f, player.transform.position.z, 3);
        Program.run(0.5f, true, 1, 0);
        Assert.True(player.transform.forward.x > 0.99f);
        var facing = player.transform.forward;
        Program.run(0.2f, true);
        Assert.Equal(facing, player.transform.forward);
    }

    [Fact]
    public void charge_lasts_and_combo_goes_round()
    {
        Program.release();
        // The release frame plus 13 more still charge; two frames later the charge has ended.
        Program.run(0.26f);
        Assert.True(player.killmove);
        Program.run(0.04f);
        Assert.False(player.killmove);
        for (int i = 0; i < 4; i++)
        {
            Program.release();
            Program.run(0.3f);
        }
        // Drops entries of bot1, bot2 and the thrower, which start with "b" or "se". The player's
        // moves go a to d and wrap, with the sounds alternating.
        var played = string.Join(",", Engine.log.Where(l => !l.StartsWith("b") && !l.StartsWith("se")));
        Assert.Equal("player a,sound a,player b,sound b,player c,sound a,player d,sound b,player a,sound a", played);
    }

    [Fact]
    public void a_touch_knocks_down_only_in_a_charge()
    {
        Program.run(4);
        Assert.DoesNotContain("bot1 falling", Engine.log);
        charge("sender");
        Assert.Contains("sender falling", Engine.log);
        Assert.Null(find("sender").GetComponent<CapsuleCollider>());
    }

    [Fact]
    public void each_kill_moves_the_slider_and_the_last_wins()
    {
        Program.run(0.2f);
        // By 0.2 s each of the three enemies has registered, after its 0.15 s delay.
        Assert.Equal(3, bar.maxValue);
        charge("bot1");
        charge("bot2");
        Assert.Equal(2, bar.value);
        Assert.False(Program.slider.winpanel.activeSelf);
        charge("sender");
        Assert.Equal(3, bar.value);
        Assert.True(Program.slider.winpanel.activeSelf);
    }

    [Fact]
    public void a_bot_chases_and_an_uncleared_kick_kills()
    {
        Program.run(0.1f);
        Assert.Contains("bot1 run", Engine.log);
        Assert.True(find("bot1").transform.position.z < 12);
        Assert.Equal(25, find("bot2").transform.position.z);
        kicked();
        Assert.Contains("bot1 kick", Engine.log);
        // Moving the player far back clears the pending kick in one frame.
        player.transform.position = new Vector3(0, -2.5f, -10);
        Program.run(Program.frame);
        Assert.False(player.punch);
        kicked();
        // The player survives 3.2 s after the second kick lands and dies within 0.12 s more.
        Program.run(3.2f);
        Assert.True(player.alive);
        Program.run(0.12f);
        Assert.False(player.alive);
        Assert.True(player.playerdied.activeSelf);
    }

    [Fact]
    public void a_knocked_down_bot_slides_back_and_goes()
    {
        Program.run(0.2f);
        var bot = find("bot1");
        var before = bot.transform.position;
        charge("bot1");
        Assert.Contains("bot1 falling", Engine.log);
        Assert.Null(bot.GetComponent<CapsuleCollider>());
        Assert.Null(bot.GetComponent<NavMeshAgent>());
        Program.run(0.5f);
        var after = bot.transform.position;
        // The body ends 10.5 to 14 units from where it stood, then stays put, and is removed
        // between 3.6 and 4 s later.
        Assert.InRange(Vector3.Distance(before, after), 10.5f, 14);
        Program.run(3.6f);
        Assert.Equal(after, bot.transform.position);
        Assert.Contains(bot, Engine.objects);
        Program.run(0.4f);
        Assert.DoesNotContain(bot, Engine.objects);
    }

    [Fact]
    public void blades_fly_at_the_player_and_the_sixteenth_kills()
    {
        Program.run(1.1f);
        // The template is inactive, so the one active blade is the copy thrown at 1 s.
        var blade = Engine.objects.Single(g => g.tag == "blade" && g.activeSelf);
        var at = blade.transform.position;
        // Level, on the line from the thrower to the player.
        Assert.Equal(25, Vector3.Distance(find("sender").transform.position, at) + Vector3.Distance(at, player.transform.position), 2);
        Program.run(1);
        Assert.Equal(1, player.blade);
        player.blade = 14;
        Program.run(1);
        Assert.Equal(15, player.blade);
        Assert.True(player.alive);
        Program.run(1);
        Assert.False(player.alive);
        Assert.DoesNotContain(blade, Engine.objects);
    }

    [Fact]
    public void continue_revives_and_keeps_the_counts()
    {
        Program.run(5.6f);
        Assert.False(player.alive);
        var (blades, timer) = (player.blade, player.puchtime);
        Program.ui.ContinueGame();
        Assert.True(player.alive);
        Assert.False(player.playerdied.activeSelf);
        Assert.Equal((blades, timer), (player.blade, player.puchtime));
    }

    [Fact]
    public void holding_revives_with_a_knock_back()
    {
        Program.run(5.6f);
        var z = player.transform.position.z;
        // 49 frames of holding are not yet enough; up to three more revive the player.
        Program.run(0.98f, true);
        Assert.False(player.alive);
        for (int i = 0; i < 3 && !player.alive; i++)
        {
            Program.run(Program.frame, true);
        }
        Assert.True(player.alive);
        Assert.True(player.transform.position.z < z);
    }

    [Fact]
    public void restart_builds_the_level_anew()
    {
        Program.run(0.2f);
        charge("bot1");
        Program.ui.restartlevel();
        Program.run(0.2f);
        Assert.Equal((0, 3), (bar.value, bar.maxValue));
    }

    [Fact]
    public void next_level_follows_the_scene_then_keeps_rising()
    {
        Program.ui.nextlevel();
        Assert.Equal((1, 1), (PlayerPrefs.GetInt("level"), SceneManager.GetActiveScene().buildIndex));
        // Past scene 29 the scene index stays within 1 to 30, while the saved level rises to 32
        // after three more steps.
        SceneManager.LoadScene(29);
        Program.ui.nextlevel();
        Program.ui.nextlevel();
        Assert.InRange(SceneManager.GetActiveScene().buildIndex, 1, 30);
        Program.ui.nextlevel();
        Assert.Equal(32, PlayerPrefs.GetInt("level"));
        Assert.InRange(SceneManager.GetActiveScene().buildIndex, 1, 30);
    }

    [Fact]
    public void level_texts_show_the_level_and_the_next()
    {
        PlayerPrefs.SetInt("level", 7);
        // One frame lets the level texts read the saved level 7 and show 8 as the next.
        Program.run(Program.frame);
        Assert.Equal(("7", "8"), (Program.level.levelnum1.text, Program.level.levelnum2.text));
    }

    [Fact]
    public void camera_keeps_its_offset()
    {
        Program.run(0.5f, true, 1, 0);
        var offset = find("camera").transform.position - player.transform.position;
        // Camera (0, 7.5, -10) less player (0, -2.5, 0) gives the starting offset (0, 10, -10),
        // which must survive turning.
        Assert.True(Vector3.Distance(offset, new Vector3(0, 10, -10)) < 0.001f);
    }
}
