// The host's part that Unity's scene files play: the objects of each scene that the scripts look up by name
// or are handed in the inspector, with the project's own components and their public fields set.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Each private method builds one scene's objects and is run by SceneManager when that scene is
/// loaded; Describe reads the running scene back as one line of text for Program to print.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Lane directions in degrees, top to bottom; index 0 is the lane the selector first points at
    /// and the one SelectorLine first feeds.
    /// </summary>
    static readonly float[] LaneAngles = { 30, 0, -30 };

    // Registers the scenes in build order.
    public static void Register()
    {
        // Build indices follow this order, so MainMenu is 0, which Program loads first and the
        // HighScores back button loads by index.
        SceneManager.AddScene("MainMenu", MainMenu);
        SceneManager.AddScene("MainLevel", MainLevel);
        SceneManager.AddScene("Dead", Dead);
        SceneManager.AddScene("HighScores", HighScores);
        SceneManager.AddScene("CreditScene", CreditScene);
    }

    static void MainMenu()
    {
        Transform hud = Make("HUD").transform;
        var menu = Make("Menu", hud).AddComponent<Hud_MainMenu>();
        OnClick(Make("PlayButton", menu.transform), menu.LoadMainOnClick);
        // The credits and high-score buttons sit two screen widths right and left of the menu,
        // 1600 and -1600 with this width of 800, and move with Menu's transform.
        OnClick(Make("CreditsButton", menu.transform, 2 * Screen.width), menu.LoadCreditsOnClick);
        OnClick(Make("HighScoresButton", menu.transform, -2 * Screen.width), menu.LoadHSOnClick);
        // QuitButton hangs from HUD, not Menu, so moving Menu leaves it in place.
        OnClick(Make("QuitButton", hud), menu.quit);
        Backdrop();
    }

    static void MainLevel()
    {
        GameObject stats = Make("Stats");
        stats.AddComponent<Stats>();
        stats.AddComponent<AudioSource>();
        Backdrop();
        Make("Input").AddComponent<PlayerInput>();

        Transform hud = Make("HUD").transform;
        GameObject bar = Make("HealthBar", hud);
        bar.AddComponent<Hud_Health>();
        Make("FullHealthSound", bar.transform).AddComponent<AudioSource>();
        Make("ZeroHealthSound", bar.transform).AddComponent<AudioSource>();
        Make("HealthEffect", hud).AddComponent<Hud_Health_Effect>();
        // Zero scale in x and y keeps the death screen collapsed until its scale is changed.
        Make("DeathScreen", hud).transform.localScale = new Vector3(0, 0, 1);
        Display<Hud_Timer>(Make("Timer", hud));
        Display<Hud_HighDisplay>(Make("high", hud));
        Make("Controls", hud).AddComponent<Hud_ControlsLogic>();

        // The packet template sits at (100, 100), far from every lane and router, so its collider
        // overlaps nothing; every Line and the spawner get it as packet_archetype.
        GameObject packet = Make("Packet", null, 100, 100);
        packet.AddComponent<SpriteRenderer>();
        packet.AddComponent<Collider2D>().radius = 0.1f;
        packet.AddComponent<AudioSource>();
        packet.AddComponent<TakeRandomSound>();

        // Packets go along InLine, from (-4, 0) to the origin, then SelectorLine, which turns with
        // the selector, then one lane.
        Line inLine = MakeLine("InLine", null, new Vector3(-4, 0, 0), Vector3.zero, packet);
        GameObject selector = Make("Selector");
        selector.transform.localEulerAngles = new Vector3(0, 0, LaneAngles[0]);
        Line selectorLine = MakeLine("SelectorLine", selector.transform, Vector3.zero, new Vector3(1, 0, 0), packet);
        inLine.next = selectorLine;
        var lanes = new Line[3];
        var routers = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            // A unit vector along the lane: at 0 degrees it is (1, 0, 0), so Lane2 runs from (1,
            // 0) to (7, 0) and Router2 sits at (4, 0) on it.
            var toward = new Vector3(Mathf.Cos(LaneAngles[i] * Mathf.Deg2Rad), Mathf.Sin(LaneAngles[i] * Mathf.Deg2Rad), 0);
            lanes[i] = MakeLine("Lane" + (i + 1), null, toward, toward * 7, packet);
            routers[i] = Make("Router" + (i + 1), null, 4 * toward.x, 4 * toward.y);
            routers[i].AddComponent<BreakablePoint>();
            routers[i].AddComponent<SpriteRenderer>();
            routers[i].AddComponent<Collider2D>().radius = 0.3f;
            // Repair buttons carry an Image because Program refuses clicks on a disabled Image and
            // Describe lists the enabled ones.
            GameObject repair = Make("Repair" + (i + 1), hud);
            repair.AddComponent<Image>();
            var button = repair.AddComponent<RepairButton>();
            button.point = routers[i].GetComponent<BreakablePoint>();
            OnClick(repair, button.Repair);
        }
        // SelectorLine starts on lanes[0], matching the selector's starting rotation of
        // LaneAngles[0].
        selectorLine.next = lanes[0];
        var laneSwitch = Make("LaneSwitch", selector.transform).AddComponent<LineSwitch>();
        laneSwitch.Switch = selectorLine;
        laneSwitch.LinesVector = lanes;
        laneSwitch.BreakPoints = routers;

        var back = Make("BackButton", hud).AddComponent<Hud_Back>();
        OnClick(back.gameObject, back.loadmain);

        var spawner = Make("Spawner").AddComponent<PacketSpawner>();
        spawner.packet_archetype = packet;
        spawner.first_line = inLine;
    }

    static void Dead()
    {
        Transform hud = Make("HUD").transform;
        GameObject time = Make("DeadTime", hud);
        time.AddComponent<Text>();
        time.AddComponent<Hud_DeadDisplay>();
        Make("Intro", hud).AddComponent<Hud_Intro>();
        GameObject back = Make("BackButton", hud);
        var hudBack = back.AddComponent<Hud_Back>();
        hudBack.auto = true;
        OnClick(back, hudBack.loadmain);
    }

    static void HighScores()
    {
        Transform hud = Make("HUD").transform;
        GameObject scores = Make("Scores", hud);
        scores.AddComponent<Hud_HighScores>();
        for (int i = 1; i <= 9; i++)
            Make("score" + i, scores.transform).AddComponent<Text>();
        var back = Make("BackButton", hud);
        back.AddComponent<Hud_Back>();
        var load = back.AddComponent<LoadOnClick>();
        // Index 0 is MainMenu, by the order in Register.
        OnClick(back, () => load.LoadByIndex(0));
    }

    static void CreditScene()
    {
        GameObject back = Make("BackButton", Make("HUD").transform);
        back.AddComponent<Hud_Back>().auto = true;
        var change = back.AddComponent<LevelChange>();
        // LevelChange loads by name, so this must match the name given in Register.
        change.Destination = "MainMenu";
        OnClick(back, change.LoadScene);
    }

    /// <summary>
    /// The camera and coloured background shared by MainMenu and MainLevel.
    /// </summary>
    static void Backdrop()
    {
        GameObject camera = Make("Main Camera");
        camera.AddComponent<Camera>();
        camera.AddComponent<CameraEffects>();
        GameObject background = Make("Background");
        background.AddComponent<SpriteRenderer>();
        var colour = background.AddComponent<BackgroundColor>();
        colour.amplitude = 0.25f;
        colour.frequency = 0.1f;
    }

    static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0)
    {
        var made = new GameObject(name);
        // The parent is set before localPosition, so x and y are relative to the parent; a null
        // parent makes a root object, which SceneManager destroys on the next load unless
        // DontDestroyOnLoad keeps it.
        made.transform.parent = parent;
        made.transform.localPosition = new Vector3(x, y, 0);
        return made;
    }

    /// <summary>
    /// Each call adds a new Button, and Program's click reaches only the first Button on an object,
    /// through GetComponent.
    /// </summary>
    static void OnClick(GameObject target, Action call) => target.AddComponent<Button>().onClick.AddListener(call);

    // A Text with the script that writes it and its sound.
    static void Display<T>(GameObject target) where T : Component
    {
        target.AddComponent<Text>();
        target.AddComponent<T>();
        target.AddComponent<AudioSource>();
    }

    // A Line from one point to another: its length is localScale.x / 100.
    static Line MakeLine(string name, Transform parent, Vector3 from, Vector3 to, GameObject packet)
    {
        Vector3 middle = (from + to) * 0.5f, along = to - from;
        GameObject made = Make(name, parent, middle.x, middle.y);
        // For InLine, from (-4, 0) to the origin: middle (-2, 0), along (4, 0), angle 0 and
        // localScale.x 400.
        made.transform.localEulerAngles = new Vector3(0, 0, (float)(Math.Atan2(along.y, along.x) * 180 / Math.PI));
        made.transform.localScale = new Vector3(along.magnitude * 100, 1, 1);
        var line = made.AddComponent<Line>();
        line.packet_archetype = packet;
        return line;
    }

    // One line for the screen: the scene, each active Text, and on MainLevel the board.
    public static string Describe()
    {
        string scene = SceneManager.GetActiveScene().name;
        // Texts come oldest object first, after the scene name; only active objects are searched.
        var parts = Object.FindObjectsOfType<Text>().Select(t => t.gameObject.name + "=" + t.text).Prepend(scene).ToList();
        if (scene == "MainLevel")
        {
            // Health is the bar's x scale as a whole percent: 0.75 prints 75%.
            parts.Add($"health={GameObject.Find("HealthBar").transform.localScale.x * 100:0}%");
            parts.Add("routers=" + string.Join(",", Enumerable.Range(1, 3).Select(i => GameObject.Find("Router" + i).GetComponent<BreakablePoint>().health)));
            // The template keeps the tag Untagged that every new object gets, so it is counted
            // only if its tag is changed to one ending in PacketTag.
            parts.Add("packets=" + Object.FindObjectsOfType<SpriteRenderer>().Count(r => r.enabled && r.gameObject.tag.EndsWith("PacketTag")));
            // The lane is the object SelectorLine currently feeds, one of Lane1 to Lane3.
            parts.Add("lane=" + GameObject.Find("SelectorLine").GetComponent<Line>().next.gameObject.name);
            parts.Add("repair=" + string.Join(",", Object.FindObjectsOfType<Image>().Where(i => i.enabled).Select(i => i.gameObject.name)));
        }
        return string.Join(" | ", parts);
    }
}
