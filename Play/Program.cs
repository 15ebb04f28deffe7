// Play: the start of the game. It builds the scenes on the stand-in engine, reads typed commands a line at a time,
// applies them between frames and prints what the screen would show.
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

Host.Start();
Console.WriteLine(Host.Status());
// Reads until end of input, when ReadLine returns null; only "wait" advances time, so every other
// command takes effect at the next step.
for (string line; (line = Console.ReadLine()) != null;)
{
    try
    {
        string output = Host.Run(line);
        if (output != null) Console.WriteLine(output);
    }
    catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException || e is OverflowException)
    {
        // Parse failures end up here and reading goes on: a missing word indexes past the array, a
        // bad or too large number fails parsing, and an unknown key name fails Enum.Parse. Other
        // exceptions are not caught.
        Console.WriteLine("can't read: " + line);
    }
}

public static class Host
{
    /// <summary>
    /// Start sets it to 1 and each step of "wait" adds one, so "wait 3" from frame 1 reports frame
    /// 4.
    /// </summary>
    public static int Frame;

    /// <summary>Registers the scenes, loads the title and runs its first frame.</summary>
    public static void Start()
    {
        // Makes float.Parse accept "1.5" and makes the "0.00" formats print a dot, whatever the
        // machine's locale.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Scenes.Register();
        SceneManager.LoadScene(0);
        // As in the tests' Load, one step lets the load take effect and the next runs the title's
        // first frame.
        Engine.Step();
        Engine.Step();
        Frame = 1;
    }

    /// <summary>One command; returns what it prints, or null.</summary>
    public static string Run(string line)
    {
        // Runs of spaces collapse, and a blank line returns null, so nothing prints.
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return null;
        switch (w[0])
        {
            case "mouse":
                Input.SetMouse(float.Parse(w[1]), float.Parse(w[2]));
                return null;
            case "press":
            case "release":
                int button = int.Parse(w[1]);
                // Buttons 0-2 map to the consecutive KeyCodes Mouse0-Mouse2; any other number goes
                // to the read loop as a format error.
                if (button < 0 || button > 2) throw new FormatException();
                Input.SetKey(KeyCode.Mouse0 + button, w[0] == "press");
                return null;
            case "key":
            case "keyup":
                Input.SetKey(Enum.Parse<KeyCode>(w[1]), w[0] == "key");
                return null;
            case "wheel":
                Input.SetWheel(float.Parse(w[1]));
                return null;
            case "wait":
                // A count of zero or less steps nothing but still prints the status.
                for (int i = int.Parse(w[1]); i > 0; i--, Frame++) Engine.Step();
                return Status();
            case "stars":
                return string.Join("\n", Object.FindObjectsOfType<Ball>().Select(b =>
                    $"star {Pos(b.transform.position)} v {Pos(b.GetComponent<Rigidbody2D>().velocity)} {(b.GetCanGoal() ? "scores" : "can't score")}"));
            case "click":
                return Click(w[1], w.Length > 2 ? int.Parse(w[2]) : 0) ? null : line + ": nothing to click";
            case "hover":
            case "leave":
                // Pointer enter or exit goes straight to the stage window, as the event system
                // would send it when the cursor crosses the window.
                var gui = Object.FindObjectsOfType<GUIProcess>().FirstOrDefault();
                if (!gui) return line + ": no stage window";
                if (w[0] == "hover") gui.OnPointerEnter(new PointerEventData());
                else gui.OnPointerExit(new PointerEventData());
                return null;
        }
        throw new FormatException();
    }

    /// <summary>A UI click, delivered only where the event system would.</summary>
    static bool Click(string what, int stageNumber)
    {
        var title = Object.FindObjectsOfType<Title>().FirstOrDefault();
        var stage = Object.FindObjectsOfType<StageMain>().FirstOrDefault();
        // Clicks reach a group only while its CanvasGroup blocks raycasts, so a hidden or fading
        // group refuses them.
        bool Shown(int group) => title && title.ButtonGroup[group].GetComponent<CanvasGroup>().blocksRaycasts;
        switch (what)
        {
            case "stage":
                if (stageNumber < 1 || stageNumber > Constant.ALL.INT_STAGES) throw new FormatException();
                // Stages 1-15 are group 0 and 16-30 are group 1: stage 17 gives 16/15 = 1, and
                // stage 3 gives 0.
                if (!Shown((stageNumber - 1) / 15)) return false;
                title.SelectButton(stageNumber);
                return true;
            case "next":
            case "back":
                // The right arrow sits in group 0 and the left arrow in group 1, so "next" needs
                // group 0 to be clickable and turns to group 1.
                int from = what == "next" ? 0 : 1;
                if (!Shown(from)) return false;
                title.SetButtonGroup(1 - from);
                return true;
            case "retry":
            case "title":
                if (!stage) return false;
                if (what == "retry") stage.ReloadScene();
                else stage.NextScene();
                return true;
        }
        throw new FormatException();
    }

    static string Pos(Vector3 p) => $"({p.x:0.0}, {p.y:0.0})";

    static string Alpha(Image image) => Math.Clamp(image.color.a, 0, 1).ToString("0.00");

    /// <summary>
    /// Names each public AudioSource field of the owner whose source is playing, each with a
    /// leading space; Scenes.Sounds fills those same fields.
    /// </summary>
    static string Playing(Component owner) => string.Concat(owner.GetType().GetFields()
        .Where(f => f.FieldType == typeof(AudioSource) && ((AudioSource)f.GetValue(owner)).isPlaying).Select(f => " " + f.Name));

    /// <summary>One line of what the screen shows, and the sounds playing.</summary>
    public static string Status()
    {
        string s = $"frame {Frame} scene {SceneManager.GetActiveScene().buildIndex} fade {Alpha(GameObject.FindGameObjectWithTag("Fade").GetComponent<Image>())}";
        var title = Object.FindObjectsOfType<Title>().FirstOrDefault();
        if (title)
        {
            var groups = title.ButtonGroup.Select(g => g.GetComponent<CanvasGroup>())
                .Select(g => g.alpha.ToString("0.00") + (g.blocksRaycasts ? " clickable" : ""));
            // A stage counts as cleared when its button shows ClearedImage, compared by reference;
            // stages are numbered from 1.
            var cleared = Enumerable.Range(1, Constant.ALL.INT_STAGES).Where(n => title.Button_C[n - 1].GetComponent<Image>().sprite == title.ClearedImage);
            s += $" | start button {Alpha(title.Button_S.GetComponent<Image>())} | stages 1-15 {string.Join(" | stages 16-30 ", groups)}"
                + $" | cleared [{string.Join(",", cleared)}] | sounds{Playing(title)}";
        }
        s += $" | music{string.Concat(Object.FindObjectsOfType<BGMMain>().Select(Playing))}";
        var main = Object.FindObjectsOfType<StageMain>().FirstOrDefault();
        // The title's line ends here; every stage builds the GUI, the goal and the sub camera, so
        // the First() calls below find them.
        if (!main) return s;
        var gui = Object.FindObjectsOfType<GUIProcess>().First();
        var goal = Object.FindObjectsOfType<Goal>().First();
        // Rich-text tags such as "<color=...>" are stripped, and a null text prints as empty.
        var hud = new[] { gui.StageMsg }.Concat(gui.Gim_text).Select(t => Regex.Replace(t.GetComponent<Text>().text ?? "", "<[^>]+>", ""));
        var pips = new[] { gui.Gim_img_1, gui.Gim_img_2, gui.Gim_img_3 }.Select(row => row.Count(p => p.GetComponent<Image>().enabled));
        var tutorial = Object.FindObjectsOfType<Tutorial>().FirstOrDefault();
        string messages = tutorial ? " | tutorial messages [" + string.Join(",", Enumerable.Range(0, 4).Where(i => tutorial.Msg[i].GetComponent<MeshRenderer>().enabled)) + "]" : "";
        // A piece that is neither installed nor set by the stage is the cursor's preview; the
        // "(Clone)" suffix from Instantiate is cut from the name.
        var pieces = Object.FindObjectsOfType<GimmicProcess>().Select(p =>
            $" {(p.Installed || p.InitialSetting ? "" : "preview ")}{p.gameObject.name.Replace("(Clone)", "")} {Pos(p.transform.position)} {p.transform.eulerAngles.z:0}°{Tint(p.GetComponent<SpriteRenderer>().color)}");
        var camera = Camera.main;
        bool sub = Object.FindObjectsOfType<SubCameraController>().First().GetComponent<Camera>().enabled;
        return s + $" | {string.Join(" ", hud)} | pips {string.Join("/", pips)}{(gui.ClearMsg.GetComponent<Image>().enabled ? " | CLEAR" : "")}"
            + $" | window {(gui.WindowObj.GetComponent<Image>().color.a > 0.5f ? "lit" : "dim")} | stars {Object.FindObjectsOfType<Ball>().Length}"
            + $" | score {goal.Point:0.00} gauge {goal.Gage.transform.localScale.x:0.00}{(main.ifClear ? " cleared" : "")}"
            + $" | camera {Pos(camera.transform.position)} size {camera.orthographicSize:0.0}{(sub ? " sub camera" : "")}{messages}"
            + $" | pieces{string.Concat(pieces)}"
            + $" | sounds{Playing(main.SoundObj.GetComponent<SEMain>())}";
    }

    /// <summary>
    /// The checks run in order, so any alpha below 1 reads "see-through" whatever the other
    /// channels are; opaque white gets no label.
    /// </summary>
    static string Tint(Color c) => c.a < 1 ? " see-through" : c.g < 0.9f ? " hover" : c.r < 1 ? " stage-set" : "";
}
