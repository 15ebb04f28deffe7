// The host's part of the scenes: where Unity would load scene and prefab files, this builds in code the objects and
// the field settings that the game's scripts look up. Art and sound are blank placeholders.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Indexed by piece type as Piece reads it: 1 block, 2 sphere, 3 accelerator; the loop in Stage
    /// starts at type 1.
    /// </summary>
    static readonly string[] PieceNames = { "", "Block", "Sphere", "Accelerator" };

    /// <summary>Scene 0 is the title, scenes 1-30 the stages.</summary>
    public static void Register()
    {
        Engine.Scenes[0] = Title;
        for (int i = 1; i <= Constant.ALL.INT_STAGES; i++)
        {
            // A for loop has one variable for the whole loop, so lambdas capturing i would all see
            // its final value, one past the last stage; this copy gives each scene its own number.
            int stage = i;
            Engine.Scenes[i] = () => Stage(stage);
        }
    }

    static GameObject New(string name, float x = 0, float y = 0, string tag = "Untagged")
    {
        var g = new GameObject(name) { tag = tag };
        g.transform.position = new Vector3(x, y, 0);
        return g;
    }

    /// <summary>
    /// Adds a component and hands back the object, not the component, so calls chain; where the
    /// component needs settings, the code calls AddComponent instead.
    /// </summary>
    static GameObject With<T>(this GameObject g) where T : Component, new()
    {
        g.AddComponent<T>();
        return g;
    }

    static GameObject Child(GameObject g, GameObject parent)
    {
        g.transform.parent = parent.transform;
        return g;
    }

    static GameObject Ui(string name) => New(name).With<Image>();

    static GameObject Particle(string name) => New(name).With<ParticleSystem>();

    static T Trigger<T>(GameObject g) where T : Collider2D, new()
    {
        var c = g.AddComponent<T>();
        c.isTrigger = true;
        return c;
    }

    /// <summary>A source with a clip for each AudioSource field of the script.</summary>
    static void Sounds(Component owner)
    {
        // Each public AudioSource field gets its own source with a blank clip; Host.Playing and
        // the tests read the same fields back.
        foreach (var f in owner.GetType().GetFields().Where(f => f.FieldType == typeof(AudioSource)))
        {
            var source = owner.gameObject.AddComponent<AudioSource>();
            source.clip = new AudioClip();
            f.SetValue(owner, source);
        }
    }

    static GameObject MakeFade() => New("Fade", tag: "Fade").With<Image>().With<Fade>();

    static void Title()
    {
        var saveData = Engine.Prefab("SaveData");
        // The tests destroy objects tagged "Data" before each run, because this save object is
        // kept across scene loads.
        saveData.tag = "Data";
        saveData.AddComponent<Data>();
        New("DataMNG").AddComponent<DataMNG>().SaveData = saveData;
        MakeFade();
        var title = New("Title").AddComponent<Title>();
        title.BackGround = New("BackGround");
        title.Image_S = Ui("Image_S");
        title.Image_C = Ui("Image_C");
        title.Button_S = Ui("Button_S");
        for (int g = 0; g < 2; g++) title.ButtonGroup[g] = New("ButtonGroup" + g, 20 * g).With<CanvasGroup>();
        // Button s+1 goes into group s/15, so buttons 1-15 go into group 0 and 16-30 into group 1,
        // matching Host.Click.
        for (int s = 0; s < Constant.ALL.INT_STAGES; s++) title.Button_C[s] = Child(Ui("Button_C" + (s + 1)), title.ButtonGroup[s / 15]);
        // The arrows sit in opposite groups, so "next" and "back" each work only from their own
        // group.
        title.Arrow_R = Child(Ui("Arrow_R"), title.ButtonGroup[0]);
        title.Arrow_L = Child(Ui("Arrow_L"), title.ButtonGroup[1]);
        title.ClearedImage = new Sprite();
        Sounds(title);
    }

    /// <summary>Stars fall from the spawner at (5, 14) into the goal at (5, -16), past the stage's field piece.</summary>
    static void Stage(int n)
    {
        var fade = MakeFade();
        var camObj = New("Main Camera", tag: "MainCamera").With<Camera>();
        var cam = camObj.AddComponent<MainCameraController>();
        // The tests find the wheel zoom stopping at these sizes: 8 zoomed in and 20 zoomed out.
        cam.ClipMinSize = 8;
        cam.ClipMaxSize = 20;
        cam.ClipRect = new Vector2(10, 8);
        var sub = New("Sub Camera").With<Camera>().AddComponent<SubCameraController>();
        sub.MainCamObj = camObj;
        sub.FadeObj = fade;
        Sounds(New("BGMMain", tag: "BGMMain").AddComponent<BGMMain>());
        var se = New("SEMain").AddComponent<SEMain>();
        Sounds(se);

        // A template star: the spawner copies it, the tests copy it through Drop, and Aurora gets
        // it too.
        var ball = Engine.Prefab("Ball");
        ball.tag = "Ball";
        ball.With<Rigidbody2D>().With<CircleCollider2D>().With<SpriteRenderer>().With<ParticleSystem>();
        var star = ball.AddComponent<Ball>();
        star.Star0 = new Sprite();
        star.Star1 = new Sprite();

        var main = New("StageMain", tag: "StageMain").AddComponent<StageMain>();
        // Slot 0 matches no piece; types 1-3 start with three each, and in the tests placing an
        // accelerator takes its stock from 3 to 2.
        main.Gim_num = new[] { 0, 3, 3, 3 };
        main.Gim_Parent = New("Gimmicks");
        for (int type = 1; type < StageMain.Gim_Types; type++) main.Gim_Prefab[type] = Piece(Engine.Prefab(PieceNames[type]), type);
        main.camObj = camObj;
        main.SoundObj = se.gameObject;

        // The spawner sits above the goal on the same x, so falling stars pass near x 5, where
        // most stages put their piece.
        var spawner = New("BallCreater", 5, 14).With<SpriteRenderer>().With<ParticleSystem>().AddComponent<BallCreater>();
        spawner.BallPrefab = ball;
        spawner.BallParent = New("Balls");

        var goal = New("Goal", 5, -16).With<SpriteRenderer>().AddComponent<Goal>();
        // An 8 by 2 trigger centred on (5, -16) spans x 1 to 9 and y -17 to -15.
        Trigger<BoxCollider2D>(goal.gameObject).size = new Vector2(8, 2);
        goal.StageMNG = main.gameObject;
        // The gauge bar sits under the goal; the tests expect its x scale to be the score divided
        // by 10.
        goal.Gage = New("Gage", 5, -18).With<SpriteRenderer>();
        goal.Part_goal = Engine.Prefab("GoalParticle").With<ParticleSystem>();
        goal.PartObj_DotL = Particle("DotL");
        goal.PartObj_DotR = Particle("DotR");
        goal.PartObj_Arrow = Particle("Arrow");
        goal.SoundObj = se.gameObject;

        var gui = New("GUI").AddComponent<GUIProcess>();
        gui.WindowObj = Ui("Window");
        gui.StageMNG = main.gameObject;
        gui.StageMsg = New("StageMsg").With<Text>();
        gui.ClearMsg = Ui("ClearMsg").With<ParticleSystem>();
        // Three counter texts and three rows of three pips; Status counts the enabled pips row by
        // row.
        for (int i = 0; i < 3; i++)
        {
            gui.Gim_text[i] = New("Gim_text" + i).With<Text>();
            gui.Gim_img_1[i] = Ui("Gim_img_1_" + i);
            gui.Gim_img_2[i] = Ui("Gim_img_2_" + i);
            gui.Gim_img_3[i] = Ui("Gim_img_3_" + i);
        }

        New("RedTarget").AddComponent<RedTarget>().MainCamObj = camObj;
        var background = New("BackGround").AddComponent<BackGround>();
        background.earth = New("Earth");
        background.mainCam = camObj;
        New("MouseEffect").AddComponent<MouseEffect>();
        FieldPieces(n, main, ball);
    }

    /// <summary>A block (solid box), sphere (solid circle) or accelerator (trigger box), each a GimmicProcess.</summary>
    static GameObject Piece(GameObject g, int type)
    {
        g.AddComponent<SpriteRenderer>();
        // A sphere is a solid circle of radius 1; a block or accelerator is a 3 by 1.5 box, which
        // is a trigger only for the accelerator, so stars pass through it.
        if (type == 2) g.AddComponent<CircleCollider2D>().radius = 1;
        else
        {
            var box = g.AddComponent<BoxCollider2D>();
            box.size = new Vector2(3, 1.5f);
            box.isTrigger = type == 3;
        }
        if (type == 3) g.AddComponent<Accelerator>().power = 1;
        g.AddComponent<GimmicProcess>();
        return g;
    }

    static void FieldPieces(int n, StageMain main, GameObject ball)
    {
        // Stages 1-9 each get one feature; higher stages get none, leaving only the pieces the
        // player places.
        switch (n)
        {
            case 1:
                var tutorial = New("Tutorial").AddComponent<Tutorial>();
                for (int i = 0; i < 4; i++) tutorial.Msg[i] = New("Msg" + i).With<MeshRenderer>().With<TextMesh>();
                break;
            case 2:
                var circle = New("Circle", 5, 4).With<SpriteRenderer>().With<ParticleSystem>();
                // A circle of radius 2 at (5, 4) covers y 2 to 6 on the stars' line at x 5.
                Trigger<CircleCollider2D>(circle).radius = 2;
                circle.AddComponent<Circle>().WaitParticle = Particle("WaitParticle");
                main.CircleObj = circle;
                break;
            case 3:
                // Built like a player's accelerator but turned -90 degrees and marked
                // InitialSetting, so it counts as set by the stage: it is not a preview, and the
                // tests find it stays put when dragged.
                var accelerator = Piece(New("Accelerator", 5, 4), 3);
                accelerator.transform.rotation = Quaternion.Euler(0, 0, -90);
                accelerator.GetComponent<GimmicProcess>().InitialSetting = true;
                break;
            case 4:
                var gravity = New("Gravity", 1, 0);
                // The pull reaches 5 units around (1, 0), so a star at (4, 0) is inside it.
                Trigger<CircleCollider2D>(gravity).radius = 5;
                gravity.AddComponent<Gravity>().power = 0.03f;
                break;
            case 5:
                var galaxy = New("Galaxy", 5, 2);
                Trigger<CircleCollider2D>(galaxy).radius = 4;
                galaxy.AddComponent<Galaxy>().speed = 0.2f;
                break;
            case 6:
                var aurora = New("Aurora", 5, 4);
                // A 10 by 6 box centred on (5, 4) spans x 0 to 10 and y 1 to 7.
                Trigger<BoxCollider2D>(aurora).size = new Vector2(10, 6);
                aurora.AddComponent<Aurora>().BallPrefab = ball;
                break;
            case 7:
                // Saturn is a solid circle at (5, 6) and the dark one sits at (5, -4); each keeps
                // its own particle system in Part.
                var saturn = New("Saturn", 5, 6).With<ParticleSystem>();
                saturn.AddComponent<CircleCollider2D>().radius = 1;
                saturn.AddComponent<Saturn>().Part = saturn.GetComponent<ParticleSystem>();
                var dark = New("DarkSaturn", 5, -4).With<ParticleSystem>();
                dark.AddComponent<CircleCollider2D>().radius = 1;
                dark.AddComponent<DarkSaturn>().Part = dark.GetComponent<ParticleSystem>();
                break;
            case 8:
                var hole = New("Hole_In", 5, 6);
                Trigger<CircleCollider2D>(hole).radius = 1;
                // The exit is a plain object at (3, -8); in the tests, stars that enter at (5, 6)
                // reappear there.
                hole.AddComponent<Hole_In>().hole_Out = New("Hole_Out", 3, -8);
                break;
            case 9:
                var vanish = New("Vanish", 5, 0);
                Trigger<BoxCollider2D>(vanish).size = new Vector2(4, 1);
                vanish.AddComponent<Vanish>();
                break;
        }
    }
}
