/*
 * Drives the game's registered scenes through Engine.Frame as a player would, and checks what
 * keys, button clicks and elapsed time do to them. A scene load or key press takes effect only
 * inside a later frame, so each helper pairs one with a frame. A change that a frame's Updates
 * request needs one more frame before Scene shows it. WithScores opens a first game with no
 * earlier Stats; Play also passes the controls screen and disables the spawner; Spawn sets the
 * three static packet probabilities before asking for one packet, and Dispose puts them back.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

// Each test loads the example's scenes and drives frames and keys as a player would.
public class GameTests : IDisposable
{
    /// <summary>
    /// Run counts sixty frames a second, so its durations hold only while Frame is 1/60. Always and
    /// Never are passed to Spawn as probabilities, which the tests expect to force or forbid a
    /// special packet.
    /// </summary>
    const float Frame = 1 / 60f, Always = 100, Never = -1;
    /// <summary>
    /// AddScene appends to a static list, so registering here happens once for the class rather
    /// than once per test.
    /// </summary>
    static GameTests() => Scenes.Register();

    /// <summary>
    /// xUnit builds a new instance for each test, so these initializers capture the probabilities
    /// as they stand before that test.
    /// </summary>
    readonly float quick = QuickPacket.SpawnProbability, destroyer = LineDestroyerPacket.SpawnProbability, healer = HealingPacket.SpawnProbability;

    /// <summary>
    /// Runs after each test to restore the probabilities that Spawn and some tests overwrite.
    /// </summary>
    public void Dispose()
    {
        QuickPacket.SpawnProbability = quick;
        LineDestroyerPacket.SpawnProbability = destroyer;
        HealingPacket.SpawnProbability = healer;
    }

    static void Run(float seconds)
    {
        // The loop runs while i is below seconds times 60, so Run(2) gives 120 frames and
        // Run(1.5f) gives 90.
        for (int i = 0; i < seconds * 60; i++)
            Engine.Frame(Frame);
    }

    static void Press(KeyCode key)
    {
        // The key waits in Input's pressed set until this frame's NextFrame moves it to down, and
        // GetKeyDown sees it only during this frame.
        Input.Press(key);
        Engine.Frame(Frame);
    }

    static void Load(string scene)
    {
        // LoadScene only sets a pending index; this frame's Apply replaces the objects, and the
        // new ones start in the same frame because Apply runs before the scripts are gathered.
        SceneManager.LoadScene(scene);
        Engine.Frame(Frame);
    }

    static string Scene => SceneManager.GetActiveScene().name;
    static T Get<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();
    /// <summary>
    /// Reads the bar's x scale as a percentage: a scale of 0.51 gives 51.
    /// </summary>
    static float Bar => GameObject.Find("HealthBar").transform.localScale.x * 100;
    /// <summary>
    /// The tag suffix covers the standard, quick, line destroyer and healing tags checked below.
    /// </summary>
    static int Packets => Object.FindObjectsOfType<SpriteRenderer>().Count(r => r.gameObject.tag.EndsWith("PacketTag"));

    // A first game, with no Stats kept from before; the scores then go into its list.
    static Stats WithScores(params float[] scores)
    {
        // A Stats object can outlive scene loads, carrying scores and Best_time from an earlier
        // test, so every one is removed first.
        while (GameObject.Find("Stats") is GameObject old)
            Object.Destroy(old);
        Load("MainLevel");
        var stats = Get<Stats>("Stats");
        // Each TimeString is "T" and the value, so score 12 shows as "T12" and the tests can tell
        // entries apart.
        foreach (float score in scores)
            stats.BestScores.Add(new Points { TimeValue = score, TimeString = "T" + score });
        return stats;
    }

    // A first game past the controls screen, its spawner idle so that only the test's packets run.
    static PacketSpawner Play()
    {
        WithScores();
        Press(KeyCode.A);
        // The spawner is made during the key's frame, after that frame gathered its scripts, so
        // its Start runs only in this extra frame; disabling it earlier would mean Start never
        // runs, since Runs skips disabled scripts.
        Engine.Frame(Frame);
        var spawner = Get<PacketSpawner>("Spawner");
        // With the spawner disabled, no Update spawns packets, but Spawn can still call
        // spawn_packet directly.
        spawner.enabled = false;
        return spawner;
    }

    static GameObject Spawn(PacketSpawner spawner, float quickChance, float destroyerChance, float healerChance)
    {
        QuickPacket.SpawnProbability = quickChance;
        LineDestroyerPacket.SpawnProbability = destroyerChance;
        HealingPacket.SpawnProbability = healerChance;
        return spawner.spawn_packet();
    }

    // The selector's pivot stands at the origin.
    static bool Toward(Vector3 point, float degrees) =>
        Vector2.Angle(point, new Vector2(Mathf.Cos(degrees * Mathf.Deg2Rad), Mathf.Sin(degrees * Mathf.Deg2Rad))) < 0.5f;

    static void AssertOn(GameObject packet, float nearest, float farthest, float degrees)
    {
        // The packet's x and y give its distance from the pivot; Toward accepts a direction within
        // half a degree, and 180 means straight along negative x.
        Assert.InRange(((Vector2)packet.transform.position).magnitude, nearest, farthest);
        Assert.True(Toward(packet.transform.position, degrees));
    }

    [Fact]
    public void MainMenuSlidesBetweenButtonsAndOpensTheOneShown()
    {
        Load("MainMenu");
        // A starts the menu sliding, and the test expects a W pressed during the slide to open
        // nothing.
        Press(KeyCode.A);
        Press(KeyCode.W);
        Engine.Frame(Frame);
        Assert.Equal("MainMenu", Scene);
        // Two seconds let the slide finish, so this W opens the button now shown.
        Run(2);
        Press(KeyCode.W);
        // The load requested by W's Update waits for the next frame's Apply, so this frame must
        // run before Scene is read.
        Engine.Frame(Frame);
        Assert.Equal("CreditScene", Scene);

        Load("MainMenu");
        Press(KeyCode.RightArrow);
        Run(2);
        Press(KeyCode.UpArrow);
        Engine.Frame(Frame);
        Assert.Equal("HighScores", Scene);

        Load("MainMenu");
        Press(KeyCode.W);
        Engine.Frame(Frame);
        Assert.Equal("MainLevel", Scene);

        Load("MainMenu");
        Get<Button>("QuitButton").onClick.Invoke();
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void ControlsScreenWaitsForAKeyOnlyInTheFirstGame()
    {
        Stats stats = WithScores();
        // Before any key, only the controls screen is shown: there is no timer, spawner or
        // best-time text, and the full-health sound is silent.
        Assert.Null(GameObject.Find("Timer"));
        Assert.Null(GameObject.Find("Spawner"));
        Assert.Null(GameObject.Find("high"));
        Assert.False(Get<AudioSource>("FullHealthSound").isPlaying);
        Press(KeyCode.D);
        // Press runs a single frame, and the key dismisses the controls and makes these objects
        // within it.
        Assert.NotNull(GameObject.Find("Timer"));
        Assert.NotNull(GameObject.Find("Spawner"));
        Assert.NotNull(GameObject.Find("high"));
        Assert.True(Get<AudioSource>("FullHealthSound").isPlaying);

        // The kept Stats carries this score into the next load, so that game starts without the
        // controls screen.
        stats.BestScores.Add(new Points { TimeValue = 5, TimeString = "T5" });
        Load("MainLevel");
        Assert.NotNull(GameObject.Find("Timer"));
        Assert.Null(GameObject.Find("Controls"));
        Assert.True(Get<AudioSource>("FullHealthSound").isPlaying);
    }

    [Fact]
    public void SpawnRateGrowsUpToItsMaximum()
    {
        PacketSpawner spawner = Play();
        spawner.enabled = true;
        QuickPacket.SpawnProbability = Never;
        Run(8);
        Assert.True(spawner.packets_per_second > spawner.initial_packets_per_second);
        // At the starting rate, the test expects one packet alive after eight seconds.
        Assert.Equal(1, Packets);

        // At 100 per second the rate reaches max_packet_per_second within two seconds and must
        // stop there.
        spawner.packet_per_second_increase_per_second = 100;
        Run(2);
        Assert.Equal(spawner.max_packet_per_second, spawner.packets_per_second);
        Assert.InRange(Packets, 8, 10);
    }

    [Fact]
    public void SpecialPacketsSpawnByProbabilityButNotAgainTooSoon()
    {
        PacketSpawner spawner = Play();
        GameObject first = Spawn(spawner, Always, Never, Never);
        Assert.Equal("QuickPacketTag", first.tag);
        Assert.Equal(new Color(1, 0, 1, 1), first.GetComponent<SpriteRenderer>().color);
        GameObject second = Spawn(spawner, Always, Never, Never);
        // Right after a quick spawn the same roll gives a standard packet, with spawned_in_last
        // finding the quick one among the last two spawns; the fourth spawn is quick again.
        Assert.Equal("StandardPacketTag", second.tag);
        Assert.True(spawner.spawned_in_last(Packet.Type.Quick, 2));
        Assert.Equal("StandardPacketTag", Spawn(spawner, Always, Never, Never).tag);
        Assert.Equal("QuickPacketTag", Spawn(spawner, Always, Never, Never).tag);
        // Within 0.2 s the earlier quick packet has passed x -2.5 while the later standard one is
        // still left of -3, so quick packets move faster.
        Run(0.2f);
        Assert.True(first.transform.position.x > -2.5f);
        Assert.True(second.transform.position.x < -3f);

        GameObject breaker = Spawn(spawner, Never, Always, Never);
        Assert.Equal("LineDestroyerPacketTag", breaker.tag);
        Assert.Equal(new Color(.2f, .2f, .2f, 1), breaker.GetComponent<SpriteRenderer>().color);
        GameObject healing = Spawn(spawner, Never, Never, Always);
        Assert.Equal("HealingPacketTag", healing.tag);
        Assert.Equal(new Color(0, 1, 0, 1), healing.GetComponent<SpriteRenderer>().color);
    }

    [Fact]
    public void EachStageKeepsTheProbabilitiesWithinOneAndTheirMaximum()
    {
        PacketSpawner spawner = Play();
        spawner.enabled = true;
        // Half a frame to the next stage makes the next frame change stage.
        spawner.TimeForNextStage = Frame / 2;
        QuickPacket.SpawnProbability = 1000;
        LineDestroyerPacket.SpawnProbability = -1000;
        HealingPacket.SpawnProbability = 1000;
        // The stage change clamps the probabilities: 1000 falls to each maximum and -1000 rises to
        // 1.
        Engine.Frame(Frame);
        Assert.Equal(spawner.max_quick_packet_probability, QuickPacket.SpawnProbability);
        Assert.Equal(1, LineDestroyerPacket.SpawnProbability);
        Assert.Equal(spawner.max_healer_packet_probability, HealingPacket.SpawnProbability);
    }

    [Fact]
    public void PacketsRunAlongTheLinesAndGoAtTheEnd()
    {
        PacketSpawner spawner = Play();
        GameObject packet = Spawn(spawner, Never, Never, Never);
        Run(0.5f);
        // A standard packet nears the pivot from the left, at about 2.5 after 0.5 s and within 1
        // after 1.5 s, then runs out along the 30 degree line and is destroyed by four seconds.
        AssertOn(packet, 2.4f, 2.6f, 180);
        Run(1);
        AssertOn(packet, 0, 1, 30);
        Run(1);
        AssertOn(packet, 1, 7, 30);
        Run(1.5f);
        Assert.True(packet == null);

        // A Packet added straight to a lane gets its object by the next frame and runs along Lane3
        // at -30 degrees.
        var added = new Packet();
        Get<Line>("Lane3").AddPacket(added);
        Engine.Frame(Frame);
        Assert.Equal("Packet(Clone)", added.packet_object.name);
        AssertOn(added.packet_object, 1, 7, -30);
    }

    [Fact]
    public void LaneSwitchWrapsAndTurnsTheSelectorToTheRouter()
    {
        Play();
        // Lanes wrap: S and DownArrow go from 1 to 2 to 3 and back to 1, while W and UpArrow go
        // from 1 to 3 and then to 2.
        foreach (var (key, lane) in new[] { (KeyCode.S, 2), (KeyCode.DownArrow, 3), (KeyCode.S, 1), (KeyCode.W, 3), (KeyCode.UpArrow, 2) })
        {
            Press(key);
            Assert.Equal("Lane" + lane, Get<Line>("SelectorLine").next.gameObject.name);
            Assert.True(Toward(GameObject.Find("Router" + lane).transform.position, GameObject.Find("Selector").transform.rotation.eulerAngles.z));
        }
    }

    [Fact]
    public void RoutersWearBreakHealAndCostHealthWhenBroken()
    {
        PacketSpawner spawner = Play();
        var router = Get<BreakablePoint>("Router1");
        Spawn(spawner, Never, Never, Never);
        Run(3);
        // One standard packet wears Router1 to between 8 and 10, and a line destroyer breaks it
        // outright.
        Assert.InRange(router.health, 8, 10);

        Spawn(spawner, Never, Always, Never);
        Run(3);
        Assert.Equal(0, router.health);

        GameObject packet = Spawn(spawner, Never, Never, Never);
        Run(3);
        // A packet that reaches the broken router leaves the bar between 80 and 91, then stays
        // hidden and without a collider while its sound plays, and is gone three seconds later.
        Assert.InRange(Bar, 80, 91);
        Assert.False(packet.GetComponent<SpriteRenderer>().enabled);
        Assert.False(packet.GetComponent<Collider2D>().enabled);
        Assert.True(packet.GetComponent<AudioSource>().isPlaying);
        Run(3);
        Assert.True(packet == null);

        Spawn(spawner, Never, Never, Always);
        Run(3);
        Assert.Equal(router.max_health, router.health);
    }

    [Fact]
    public void RepairShowsForABrokenRouterAndRestoresIt()
    {
        Play();
        // The damage leaves room in the bar for the repair's five points.
        Get<Hud_Health>("HealthBar").take_damage(30);
        Get<BreakablePoint>("Router2").health = 0;
        Engine.Frame(Frame);
        // The repair image shows on the frame after the break, and only for the broken router.
        Assert.True(Get<Image>("Repair2").enabled);
        Assert.False(Get<Image>("Repair1").enabled);
        float before = Bar;
        Get<Button>("Repair2").onClick.Invoke();
        Engine.Frame(Frame);
        // The click sets health to 10, adds five points to the bar and hides the image again.
        Assert.Equal(10, Get<BreakablePoint>("Router2").health);
        Assert.InRange(Bar, before + 5, before + 5.1f);
        Assert.False(Get<Image>("Repair2").enabled);
    }

    [Fact]
    public void HealthBarRegeneratesDrainsAndEndsTheGame()
    {
        Stats stats = WithScores();
        Press(KeyCode.A);
        var health = Get<Hud_Health>("HealthBar");
        health.take_damage(50);
        Run(1);
        // From 50 the bar regains about a point a second, and then loses about one with Lose_Mode;
        // precision 1 compares after rounding to one decimal.
        Assert.Equal(51, Bar, 1);
        health.Lose_Mode = true;
        Run(1);
        Assert.Equal(50, Bar, 1);

        health.take_damage(100);
        Run(0.2f);
        // Within 0.2 s of reaching zero the death screen grows and Stats plays "boom", but Dead
        // loads only about a second later.
        Assert.InRange(GameObject.Find("DeathScreen").transform.localScale.y, 0.1f, 2);
        Assert.Equal("boom", stats.GetComponent<AudioSource>().clip.name);
        Assert.Equal("MainLevel", Scene);
        Run(1);
        Assert.Equal("Dead", Scene);
    }

    [Fact]
    public void TimerShowsSecondsAndFlashesEveryTenSeconds()
    {
        Play();
        var timer = Get<Hud_Timer>("Timer");
        Text text = Get<Text>("Timer");
        Run(1.5f);
        // The text shows seconds and hundredths, so 1.5 s reads "01:50"; the pattern allows frame
        // drift.
        Assert.Matches("^01:[45][0-9]$", text.text);
        // Frames run until the timer itself passes 10.05, so float sums of frame lengths cannot
        // stop short of the mark.
        while (timer.Timer < 10.05f)
            Engine.Frame(Frame);
        // At each ten seconds the text takes ColorOnEffect and plays a clip named by the count of
        // tens; 1.1 s later it is white again at size 14.
        Assert.Equal(timer.ColorOnEffect, text.color);
        Assert.Equal("1", Get<AudioSource>("Timer").clip.name);
        Run(1.1f);
        Assert.Equal(Color.white, text.color);
        Assert.Equal(14, text.fontSize);
        while (timer.Timer < 20.05f)
            Engine.Frame(Frame);
        Assert.Equal("2", Get<AudioSource>("Timer").clip.name);
    }

    [Fact]
    public void BestTimeShowsAndTurnsIntoARecord()
    {
        Play();
        Assert.Equal("--:--", Get<Text>("high").text);

        // WithScores opens a first game before adding scores, so MainLevel is loaded again to
        // start a game that sees them.
        WithScores(5, 12);
        Load("MainLevel");
        // The best entry is the largest time, 12; passing it switches the text to RECORD and plays
        // the sound.
        Assert.Equal("T12", Get<Text>("high").text);
        Assert.False(Get<AudioSource>("high").isPlaying);
        Run(12.1f);
        Assert.Equal("RECORD", Get<Text>("high").text);
        Assert.True(Get<AudioSource>("high").isPlaying);

        WithScores(3);
        Load("MainLevel");
        Run(4);
        Assert.Equal("T3", Get<Text>("high").text);
    }

    [Fact]
    public void DeadScreenShowsTheTimeAndKeepsTheTenBest()
    {
        Stats stats = WithScores();
        stats.Best_time = 65.5f;
        Load("Dead");
        // Dead shows Best_time, so 65.5 reads "65:50" and becomes the only score.
        Assert.Equal("65:50", Get<Text>("DeadTime").text);
        Assert.Equal(65.5f, stats.BestScores.Single().TimeValue);

        stats = WithScores(2, 1, 3, 4, 5, 6, 7, 8, 9, 10);
        stats.Best_time = 5.5f;
        Load("Dead");
        // Ten scores are kept: 5.5 displaces the lowest, 1, and 1.5 is refused because it is below
        // all ten.
        Assert.Equal(new[] { 2, 3, 4, 5, 5.5f, 6, 7, 8, 9, 10 }, stats.BestScores.Select(p => p.TimeValue).OrderBy(v => v));
        stats.Best_time = 1.5f;
        Load("Dead");
        Assert.DoesNotContain(1.5f, stats.BestScores.Select(p => p.TimeValue));
    }

    [Fact]
    public void HighScoresListTheBestFirst()
    {
        WithScores(3, 1, 10, 4, 5, 6, 7, 8, 9, 2);
        Load("HighScores");
        // The list runs from the largest down, with score1 showing T10; only nine lines are
        // checked.
        Assert.Equal(new[] { "T10", "T9", "T8", "T7", "T6", "T5", "T4", "T3", "T2" }, Enumerable.Range(1, 9).Select(i => Get<Text>("score" + i).text));

        Object.Destroy(GameObject.Find("Stats"));
        Load("HighScores");
        Assert.Equal("", Get<Text>("score1").text);
    }

    [Fact]
    public void DeadScreenRestartsOnAKeyOnceTheOverlayHasShrunk()
    {
        Stats stats = WithScores();
        stats.Best_time = 30;
        Load("Dead");
        // A key pressed right after the load is ignored, because the overlay has not shrunk yet.
        Press(KeyCode.A);
        Engine.Frame(Frame);
        Assert.Equal("Dead", Scene);
        Run(0.5f);
        Press(KeyCode.A);
        // Half a second later the key resets Best_time and plays "repeat" in its own frame, and
        // MainLevel loads on the next frame.
        Assert.Equal(0, stats.Best_time);
        Assert.Equal("repeat", stats.GetComponent<AudioSource>().clip.name);
        Engine.Frame(Frame);
        Assert.Equal("MainLevel", Scene);
    }

    [Fact]
    public void BackButtonsAndKeysReturnToTheMainMenu()
    {
        Load("HighScores");
        Press(KeyCode.S);
        Engine.Frame(Frame);
        Assert.Equal("MainMenu", Scene);

        Play();
        // In a game the arrows switch lanes, so only the back button leaves.
        Press(KeyCode.DownArrow);
        Engine.Frame(Frame);
        Assert.Equal("MainLevel", Scene);
        Get<Button>("BackButton").onClick.Invoke();
        Engine.Frame(Frame);
        Assert.Equal("MainMenu", Scene);

        Load("CreditScene");
        // The credits return to the menu on their own: they are still there at 9.9 s and gone by
        // 10.1 s.
        Run(9.9f);
        Assert.Equal("CreditScene", Scene);
        Run(0.2f);
        Assert.Equal("MainMenu", Scene);

        foreach (string scene in new[] { "CreditScene", "HighScores" })
        {
            Load(scene);
            Get<Button>("BackButton").onClick.Invoke();
            Engine.Frame(Frame);
            Assert.Equal("MainMenu", Scene);
        }
    }

    [Fact]
    public void BackgroundColourCyclesAndCameraSizeSwings()
    {
        Load("MainMenu");
        var background = Get<SpriteRenderer>("Background");
        var camera = Get<Camera>("Main Camera");
        Run(1);
        Color first = background.color;
        Assert.NotEqual(5, camera.orthographicSize);
        // The camera's size moves off 5 but stays within 0.02 of it.
        Assert.InRange(camera.orthographicSize, 4.98f, 5.02f);
        Run(5);
        // Red differs after six seconds, and red and blue match again ten seconds after the first
        // reading; precision 2 compares after rounding to two decimals.
        Assert.NotEqual(first.r, background.color.r, 2);
        Run(5);
        Assert.Equal(first.r, background.color.r, 2);
        Assert.Equal(first.b, background.color.b, 2);
    }
}
