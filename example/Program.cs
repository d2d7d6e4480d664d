// The host's part, standing in for what Unity's scene files, player loop, keyboard and screen do: it builds the
// four scenes (objects, children, inspector fields, prefabs, blank placeholder art), runs frames of 1/60 s with
// the keys that each line of standard input holds ("SECONDS KEY..."), and prints the screen after each line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the game's four scenes from code, registers them with Engine by name, and drives the game
/// from standard input. Register must run before Engine.Start, because scenes are loaded by name
/// from that registry. Main starts at the logo scene and reads one line at a time. Each line holds
/// a duration and the keys held for it; Run turns it into frames, and Screen lists what is visible
/// afterwards. The battle scene keeps its prefabs out of the scene and hands them to the managers,
/// which copy them with Instantiate.
/// </summary>
public static class Scenes
{
    public const float FrameTime = 1.0f / 60.0f;

    public static void Register()
    {
        Engine.AddScene("Scene/Logo", Logo);
        Engine.AddScene("Scene/Menu", Menu);
        Engine.AddScene("Scene/BattleScene", Battle);
        Engine.AddScene("Scene/over", Over);
    }

    // Holds the keys for that long, a frame at a time.
    public static void Run(float seconds, params KeyCode[] keys)
    {
        // Rounds to whole frames, so 0.5 s gives 30 frames; a duration under half a frame, or a
        // negative one, runs no frames at all.
        for (int frame = (int)Math.Round(seconds / FrameTime); frame > 0; --frame) Engine.Frame(FrameTime, keys);
    }

    static GameObject Child(string name, Transform parent)
    {
        GameObject go = new(name);
        // A null parent makes a root object. A parent that is a prefab takes the child out of the
        // scene with it.
        go.transform.parent = parent;
        return go;
    }

    static GameObject Picture(string name, Transform parent, Color color)
    {
        GameObject go = Child(name, parent);
        go.AddComponent<Image>().color = color;
        return go;
    }

    static Text Label(string name, Transform parent, string text)
    {
        Text label = Child(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static void Logo()
    {
        new GameObject("GameManager").AddComponent<GameManager>();
        GameObject logo = Picture("logo", null, Color.white);
        logo.AddComponent<Animator>();
        logo.AddComponent<Anima_Logo>();
        Picture("mask", logo.transform, Color.black);
    }

    static void Menu()
    {
        GameObject menu = Picture("menu", null, Color.white);
        // The two arrows are children of the menu, so they are drawn and woken with it.
        menu.AddComponent<Anima_Menu>().masks = new[] { Picture("arrow_1", menu.transform, Color.black), Picture("arrow_2", menu.transform, Color.black) };
        GameObject sparks = Child("sparks", menu.transform);
        sparks.AddComponent<Animator>();
        // The sparks start disabled, so Screen leaves them out until a script enables them.
        foreach (string name in new[] { "spark_1", "spark_2" }) Picture(name, sparks.transform, Color.yellow).GetComponent<Image>().enabled = false;
    }

    static void Over()
    {
        GameObject over = Picture("over", null, Color.white);
        Anima_Over anima = over.AddComponent<Anima_Over>();
        anima.player_1_score = Label("player_1_score", over.transform, "000");
        anima.player_2_score = Label("player_2_score", over.transform, "000");
        anima.winner = Label("winner", over.transform, "nobody");
        // The mask starts fully transparent, with alpha 0.
        Picture("mask", over.transform, new Color(0, 0, 0, 0));
    }

    static void Battle()
    {
        Color colour1 = Color.red, colour2 = Color.blue;
        EffectManager effects = new GameObject("EffectManager").AddComponent<EffectManager>();
        effects.m_BornEffect1 = Effect<BornEffect>("born_1", colour1, 1.0f, "DestorySelf");
        effects.m_BornEffect2 = Effect<BornEffect>("born_2", colour2, 1.0f, "DestorySelf");
        effects.m_DieEffect1 = Effect<DieEffectCtrl>("die_1", colour1, 0.5f, "TimeToDestory");
        effects.m_DieEffect2 = Effect<DieEffectCtrl>("die_2", colour2, 0.5f, "TimeToDestory");

        LineFactory lines = new GameObject("LineFactory").AddComponent<LineFactory>();
        lines.LineInstance1_l = Line("line_1_l", colour1);
        lines.LineInstance1_t = Line("line_1_t", colour1);
        lines.LineInstance2_l = Line("line_2_l", colour2);
        lines.LineInstance2_t = Line("line_2_t", colour2);

        PlayerManager players = new GameObject("PlayerManager").AddComponent<PlayerManager>();
        // Array order is player order. PlayerManager.CreatePlayers gives prefab i the player index
        // i and the born node i.
        players.m_PlayerPrefabs = new[] { Player("player_1", colour1, 0), Player("player_2", colour2, 1) };

        new GameObject("OnLoadBattleScene").AddComponent<OnLoadBattleScene>();
    }

    static GameObject Prefab(string name, Color color)
    {
        // Engine.Prefab takes the object out of the scene, so its scripts get no Awake or Update
        // until Instantiate copies it in.
        GameObject prefab = Engine.Prefab(name);
        prefab.AddComponent<SpriteRenderer>().color = color;
        return prefab;
    }

    // The clip's event calls the script's method when the animation ends.
    static GameObject Effect<T>(string name, Color color, float clipLength, string functionName) where T : Component, new()
    {
        GameObject effect = Prefab(name, color);
        effect.AddComponent<T>();
        // Animator.Update sends the named method once, in the first frame whose elapsed time
        // passes clipLength. With 1/60 s frames and a length of 1.0, that is about frame 60.
        effect.AddComponent<Animator>().events.Add((clipLength, functionName));
        return effect;
    }

    // With a collider smaller than a cell.
    static GameObject Body(string name, Color color, bool isTrigger)
    {
        GameObject body = Prefab(name, color);
        BoxCollider2D box = body.AddComponent<BoxCollider2D>();
        // Two boxes touch when the distance between their centres, doubled, is under the sum of
        // their sizes. Neighbouring cells give 2 < 1.6, which is false; the same cell gives 0 <
        // 1.6, which is true.
        box.size = new Vector2(0.8f, 0.8f);
        // Engine.Triggers needs at least one of the two boxes to be a trigger. Players are not
        // triggers, so two players never trigger each other; a player on a line piece does.
        box.isTrigger = isTrigger;
        return body;
    }

    // Straight ("_l") and corner ("_t") pieces, inactive until LineFactory has turned them.
    static GameObject Line(string name, Color color)
    {
        GameObject line = Body(name, color, true);
        line.AddComponent<ShineLine>();
        // Instantiate copies the inactive state, so every copy also starts hidden.
        line.SetActive(false);
        return line;
    }

    static GameObject Player(string name, Color color, int controllerType)
    {
        GameObject player = Body(name, color, false);
        player.AddComponent<PlayerCtrl>();
        // Set as a public field, because Instantiate copies public fields into the new copy.
        player.AddComponent<PlayerController>().ControllerType = controllerType;
        return player;
    }

    // The scene's name and time, and a line for each object that shows something.
    public static IEnumerable<string> Screen()
    {
        yield return $"{Engine.SceneName}  t={Time.time:F2}";
        foreach (GameObject go in Engine.Objects)
        {
            List<string> shown = new();
            Image image = go.GetComponent<Image>();
            Text text = go.GetComponent<Text>();
            SpriteRenderer sprite = go.GetComponent<SpriteRenderer>();
            Animator animator = go.GetComponent<Animator>();
            AudioSource audio = go.GetComponent<AudioSource>();
            // A disabled Image is skipped, but a SpriteRenderer is always listed.
            if (image && image.enabled) shown.Add(image.color.ToString());
            if (sprite) shown.Add(sprite.color.ToString());
            if (text) shown.Add($"{text.color} \"{text.text}\"");
            // The animator is shown only while at least one of its bools is true.
            if (animator && animator.ToString() != "") shown.Add($"[{animator}]");
            if (audio && audio.isPlaying) shown.Add($"plays {audio.clip.name}{(audio.loop ? " (loop)" : "")}");
            // Objects with nothing visible are left out. The rotation shown is only the local z
            // angle.
            if (shown.Count > 0) yield return $"  {go.name} {go.transform.position} rot {go.transform.localEulerAngles.z} {string.Join(" ", shown)}";
        }
    }

    public static void Main()
    {
        Register();
        Engine.Start("Scene/Logo");
        string input;
        // The loop ends when input ends and ReadLine returns null.
        while ((input = Console.ReadLine()) != null)
        {
            string[] words = input.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // The invariant culture makes "0.5" parse the same under any locale. One key name that
            // fails to parse rejects the whole line. Key names are case-insensitive, so "1.5 d
            // return" holds D and Return for 90 frames.
            if (words.Length == 0 || !float.TryParse(words[0], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds)
                || !words.Skip(1).All(word => Enum.TryParse(word, true, out KeyCode _)))
            {
                Console.WriteLine($"Type SECONDS and then the keys held that long: {string.Join(" ", Enum.GetNames<KeyCode>())}");
                continue;
            }
            // Each word was already checked above, so this parse cannot fail.
            Run(seconds, words.Skip(1).Select(word => Enum.Parse<KeyCode>(word, true)).ToArray());
            foreach (string line in Screen()) Console.WriteLine(line);
        }
    }
}
