/*
 * Drives the game through the scenes that Scenes builds: each test loads a scene, sets keys,
 * cursor or wheel through Input, steps frames with Engine.Step and checks component fields,
 * colours, positions and scene indices. The constructor resets what outlives a scene load: objects
 * tagged Data and BGMMain, held keys, PlayerPrefs and the static intro flag of Title. Load repeats
 * until the wanted scene is active, MouseAt turns a world point into screen coordinates for the
 * current camera, and Drop copies the spawner's star template to any spot. Some tests click
 * buttons through Host.Run, as the event system would.
 */
using System;
using System.Linq;
using System.Reflection;
using Constant;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

// The stand-in keeps one engine state for the process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The jobs of the game, run in the scenes that Play builds: load, set input, step frames, read.</summary>
public class JobTests : IDisposable
{
    public JobTests()
    {
        Scenes.Register();
        // These objects are kept across loads, so without this step one test's save data or music
        // would still be there in the next; Where drops tags that have no object.
        foreach (var kept in new[] { "Data", "BGMMain" }.Select(GameObject.FindGameObjectWithTag).Where(o => o)) Object.Destroy(kept);
        foreach (var key in Enum.GetValues<KeyCode>()) Input.SetKey(key, false);
        PlayerPrefs.DeleteAll();
        // Title keeps whether the intro has run in a private static field that survives reloads;
        // clearing it lets the intro play again.
        IntroDone(false);
    }

    public void Dispose() => PlayerPrefs.DeleteAll();

    static void IntroDone(bool done) =>
        typeof(Title).GetField("Scroll_end", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, done);

    static int Scene => SceneManager.GetActiveScene().buildIndex;

    static void Step(int frames = 1)
    {
        for (; frames > 0; frames--) Engine.Step();
    }

    /// <summary>Loads the scene, even over a load that the last scene's fade asked for, and runs its first frame.</summary>
    static void Load(int scene)
    {
        // A transition requested by the previous scene's fade can replace this load on the first
        // step, so the load repeats until the active scene index is the one wanted.
        do
        {
            SceneManager.LoadScene(scene);
            Step();
        } while (Scene != scene);
        Step();
    }

    static StageMain Stage(int n)
    {
        Load(n);
        return Find<StageMain>();
    }

    static T Find<T>() where T : Component => Object.FindObjectsOfType<T>().FirstOrDefault();

    static void Press(KeyCode key)
    {
        Input.SetKey(key, true);
        Step();
    }

    static void Release(KeyCode key)
    {
        Input.SetKey(key, false);
        Step();
    }

    static void Click(KeyCode key)
    {
        // Each press and each release costs a frame, so the key is down for exactly one frame.
        Press(key);
        Release(key);
    }

    /// <summary>Puts the cursor over a world point of the main camera's view.</summary>
    static void MouseAt(float x, float y)
    {
        var cam = Camera.main;
        // The centre of the view maps to the centre of the screen, and a point halfWidth to the
        // right of it maps to Screen.width; halfWidth comes from the screen's aspect, so zooming
        // changes the mapping.
        float halfHeight = cam.orthographicSize, halfWidth = halfHeight * Screen.width / Screen.height;
        Input.SetMouse(Screen.width / 2f * (1 + (x - cam.transform.position.x) / halfWidth),
            Screen.height / 2f * (1 + (y - cam.transform.position.y) / halfHeight));
    }

    static void AssertAt(float x, float y, Component c)
    {
        Assert.Equal(x, c.transform.position.x, 1);
        Assert.Equal(y, c.transform.position.y, 1);
    }

    /// <summary>Holds the left button down from one screen x to another, on the middle row.</summary>
    static void LeftDrag(float fromX, float toX, int frames)
    {
        Input.SetMouse(fromX, 280);
        Press(KeyCode.Mouse0);
        Input.SetMouse(toX, 280);
        Step(frames);
    }

    static GimmicProcess PlaceAccelerator(float x, float y)
    {
        MouseAt(x, y);
        // E picks an accelerator preview at the cursor, and the left click places it there.
        Click(KeyCode.E);
        var piece = Object.FindObjectsOfType<GimmicProcess>().Last();
        Click(KeyCode.Mouse0);
        return piece;
    }

    static Ball Drop(float x, float y, float vy = 0, bool weightless = false)
    {
        var star = Object.Instantiate(Find<BallCreater>().BallPrefab, new Vector3(x, y, 0), Quaternion.identity);
        var body = star.GetComponent<Rigidbody2D>();
        body.velocity = new Vector2(0, vy);
        if (weightless) body.gravityScale = 0;
        return star.GetComponent<Ball>();
    }

    static bool Shown(GameObject image) => image.GetComponent<Image>().enabled;

    [Fact]
    public void TitleIntroPlaysOnceAndShowsTheLastPlayedGroupAndAStageButtonFadesToItsStage()
    {
        Load(0);
        // With stage 20 as the last one played, the reloaded title should open on the second
        // group.
        Find<Data>().lastPlayStage = 20;
        Load(0);
        var title = Find<Title>();
        float flash = title.Button_S.GetComponent<Image>().color.a;
        Step(10);
        Assert.NotEqual(flash, title.Button_S.GetComponent<Image>().color.a);
        // A click after the start button starts flashing runs the intro; 199 frames later group 1
        // is at full alpha and clickable.
        Click(KeyCode.Mouse0);
        Step(199);
        var groups = title.ButtonGroup.Select(g => g.GetComponent<CanvasGroup>()).ToArray();
        Assert.Equal(new[] { 0f, 1f }, groups.Select(g => g.alpha));
        Assert.True(groups[1].blocksRaycasts);
        Assert.Equal(1f, title.Image_C.GetComponent<Image>().color.a);

        Load(0);
        // The intro flag stays set, so this load skips the intro; stage 3 is in the hidden group
        // and is refused, while stage 17 fades into its scene.
        Assert.Equal(0f, Find<Title>().Button_S.GetComponent<Image>().color.a);
        Assert.Equal("click stage 3: nothing to click", Host.Run("click stage 3"));
        Host.Run("click stage 17");
        Step(40);
        Assert.Equal(17, Scene);
    }

    [Fact]
    public void ArrowsSwapTheGroupsOverEightyFramesAndAGroupStillFadingTakesNoClicks()
    {
        IntroDone(true);
        Load(0);
        var groups = Find<Title>().ButtonGroup.Select(g => g.GetComponent<CanvasGroup>()).ToArray();
        Assert.True(groups[0].blocksRaycasts);
        Assert.False(groups[1].blocksRaycasts);
        Host.Run("click next");
        // Ten frames in, the swap is under way, and neither arrow takes a click until the groups
        // finish fading, by frame 80.
        Step(10);
        Assert.NotNull(Host.Run("click next"));
        Step(50);
        Assert.False(groups[0].blocksRaycasts || groups[1].blocksRaycasts);
        Assert.NotNull(Host.Run("click back"));
        Step(20);
        Assert.True(groups[1].blocksRaycasts);
        Assert.InRange(groups[0].alpha, 0f, 0.05f);
        Assert.False(groups[0].blocksRaycasts);
    }

    [Fact]
    public void AClearIsSavedAndReadBackOutOfRangeStagesAreIgnoredAndHoldingIOPWipesTheSave()
    {
        Load(0);
        var data = Find<Data>();
        // Stage numbers run from 1 to 30 but the keys start at 0, so stage 4 is stored as "3";
        // stages 0 and 31 store nothing, as the scan of keys -1 to 30 confirms.
        data.StageClear(4);
        data.StageClear(0);
        data.StageClear(31);
        Assert.Equal(new[] { 3 }, Enumerable.Range(-1, 32).Where(i => PlayerPrefs.GetInt(i.ToString(), 0) == 1));
        Object.Destroy(data.gameObject);
        // With the old save object destroyed and the private static prefs field of PlayerPrefs set
        // to null, the reload must make a new save object and still mark stage 4 (index 3) as
        // cleared.
        typeof(PlayerPrefs).GetField("prefs", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        Load(0);
        Assert.NotSame(data, Assert.Single(Object.FindObjectsOfType<Data>()));
        var title = Find<Title>();
        Assert.Equal(new[] { 3 }, Enumerable.Range(0, Constant.ALL.INT_STAGES).Where(s => title.Button_C[s].GetComponent<Image>().sprite == title.ClearedImage));

        // Holding I, O and P together for one frame erases the clear at once; 40 frames later a
        // new title shows no cleared sprite.
        foreach (var key in new[] { KeyCode.I, KeyCode.O, KeyCode.P }) Input.SetKey(key, true);
        Step();
        foreach (var key in new[] { KeyCode.I, KeyCode.O, KeyCode.P }) Input.SetKey(key, false);
        Assert.Equal(0, PlayerPrefs.GetInt("3", 0));
        Step(40);
        var reloaded = Find<Title>();
        Assert.NotSame(title, reloaded);
        Assert.Null(reloaded.Button_C[3].GetComponent<Image>().sprite);
    }

    [Fact]
    public void ASceneFadesInAndATransitionFadesOutIgnoringASecondRequestThenLoadsItsScene()
    {
        Load(1);
        var image = GameObject.FindGameObjectWithTag("Fade").GetComponent<Image>();
        Assert.True(image.color.a > 0.95f);
        Step(60);
        Assert.True(image.color.a < 0.45f);
        // The second request, for stage 7, is ignored: 20 frames in, the fade is partway through
        // and scene 1 is still active, and by frame 40 stage 5 has loaded.
        Find<Fade>().TransitionScene(5);
        Find<Fade>().TransitionScene(7);
        Step(20);
        Assert.Equal(1, Scene);
        Assert.InRange(image.color.a, 0.4f, 0.7f);
        Step(20);
        Assert.Equal(5, Scene);
    }

    [Fact]
    public void MusicIsKeptWithinAGroupOfFiveSwappedAtANewGroupAndStoppedOnTheTitle()
    {
        // Stages 2 to 5 share one music object; stage 6 starts a new group with a new object
        // playing BGM_02, and the title removes it.
        Load(2);
        var first = Find<BGMMain>();
        Assert.True(first.BGM_01.isPlaying);
        Load(5);
        Assert.Same(first, Assert.Single(Object.FindObjectsOfType<BGMMain>()));
        Load(6);
        var second = Assert.Single(Object.FindObjectsOfType<BGMMain>());
        Assert.NotSame(first, second);
        Assert.True(second.BGM_02.isPlaying);
        Load(0);
        Assert.Empty(Object.FindObjectsOfType<BGMMain>());
    }

    [Fact]
    public void EPicksAnAcceleratorWhosePreviewFollowsTheCursorAndALeftClickPlacesItFromStock()
    {
        var main = Stage(10);
        MouseAt(0, 0);
        Click(KeyCode.E);
        var piece = Find<GimmicProcess>();
        Assert.Equal(GIM.COL_PUTTING, piece.GetComponent<SpriteRenderer>().color);
        MouseAt(2, 3);
        Step();
        AssertAt(2, 3, piece);
        // Placing keeps the piece where the preview was, takes the stock from 3 to 2 and turns its
        // collider on.
        Press(KeyCode.Mouse0);
        Assert.Equal(2, main.Gim_num[3]);
        Assert.True(piece.Installed);
        Assert.True(piece.GetComponent<Collider2D>().enabled);
        Assert.Equal(GIM.COL_DEFAULT, piece.GetComponent<SpriteRenderer>().color);
        AssertAt(2, 3, piece);
    }

    [Fact]
    public void TheSameKeyCancelsAnEmptyStockPicksNothingAndARightDragPast33TurnsThePiece()
    {
        var main = Stage(10);
        // With no blocks left, Q makes no preview; pressing W twice picks a sphere and then
        // cancels it, leaving its stock at 3.
        main.Gim_num[1] = 0;
        MouseAt(0, 0);
        Click(KeyCode.Q);
        Assert.Empty(Object.FindObjectsOfType<GimmicProcess>());
        Click(KeyCode.W);
        Click(KeyCode.W);
        Assert.Empty(Object.FindObjectsOfType<GimmicProcess>());
        Assert.Equal(3, main.Gim_num[2]);

        Click(KeyCode.E);
        var piece = Find<GimmicProcess>();
        Press(KeyCode.Mouse1);
        // The right drag turns the preview only once the cursor has moved far enough: 3 world
        // units up leaves it at 0 degrees, 4 units turn it to 90, and the preview does not move.
        MouseAt(0, 3);
        Step();
        Assert.Equal(0f, piece.transform.eulerAngles.z, 1);
        MouseAt(0, 4);
        Step();
        Release(KeyCode.Mouse1);
        Assert.Equal(90f, piece.transform.eulerAngles.z, 1);
        AssertAt(0, 0, piece);
        Assert.Equal(2, main.Gim_num[3]);
    }

    [Fact]
    public void APlacedPieceTintsOnHoverMovesByLeftDragTurnsByRightDragAndAQuickSecondRightClickReturnsIt()
    {
        var main = Stage(10);
        var piece = PlaceAccelerator(0, 0);
        Step();
        Assert.Equal(GIM.COL_OVER, piece.GetComponent<SpriteRenderer>().color);
        Press(KeyCode.Mouse0);
        MouseAt(4, 2);
        Step(3);
        Release(KeyCode.Mouse0);
        AssertAt(4, 2, piece);
        Press(KeyCode.Mouse1);
        MouseAt(4, 6);
        Step();
        Release(KeyCode.Mouse1);
        Assert.Equal(90f, piece.transform.eulerAngles.z, 1);
        AssertAt(4, 2, piece);

        MouseAt(4, 2);
        // Fifteen quiet frames keep the drag's right release from pairing with the clicks that
        // follow; the two quick right clicks then return the piece and bring the stock back to 3.
        Step(15);
        Click(KeyCode.Mouse1);
        Click(KeyCode.Mouse1);
        Assert.False(piece);
        Assert.Equal(3, main.Gim_num[3]);
    }

    [Fact]
    public void ASecondRightClickAfterElevenFramesKeepsThePieceAndAPieceSetByTheStageStaysPut()
    {
        var main = Stage(3);
        Find<BallCreater>().enabled = false;
        var setByStage = Find<GimmicProcess>();
        var piece = PlaceAccelerator(0, 0);
        // With twelve frames between the right clicks, the second click no longer returns the
        // piece.
        Click(KeyCode.Mouse1);
        Step(12);
        Click(KeyCode.Mouse1);
        Assert.True(piece);
        Assert.Equal(2, main.Gim_num[3]);

        // The stage's own accelerator at (5, 4) ignores a left drag and keeps its initial-setting
        // colour.
        MouseAt(5, 4);
        Step();
        Press(KeyCode.Mouse0);
        MouseAt(8, 8);
        Step(3);
        Release(KeyCode.Mouse0);
        AssertAt(5, 4, setByStage);
        Assert.Equal(GIM.COL_INITIAL_SETTING, setByStage.GetComponent<SpriteRenderer>().color);
    }

    [Fact]
    public void TheSpawnerSpinsAndSendsAStarAbout20FramesAndStarsShrinkAndVanishSoonerWithSpace()
    {
        Stage(10);
        var spawner = Find<BallCreater>();
        Step(100);
        Assert.Equal(5, Object.FindObjectsOfType<Ball>().Length);
        Assert.NotEqual(0f, spawner.transform.eulerAngles.z);
        spawner.enabled = false;
        // Far to the left, at x -500, the star meets no piece; after 960 frames it has shrunk to
        // about 0.6, and holding Space removes it within 400 more.
        var star = Drop(-500, 0);
        Step(960);
        Assert.Equal(0.6f, star.transform.localScale.x, 1);
        Input.SetKey(KeyCode.Space, true);
        Step(400);
        Assert.False(star);
    }

    [Fact]
    public void AcceleratorGravityAndGalaxyPushStars()
    {
        Stage(3);
        // The accelerator of stage 3 at (5, 4) drives a star placed on it downward, faster than 3,
        // within five frames.
        var star = Drop(5, 4);
        Step(5);
        Assert.True(star.GetComponent<Rigidbody2D>().velocity.y < -3f);

        Stage(4);
        // The pull of stage 4 at (1, 0) draws a weightless star at (4, 0) toward negative x.
        star = Drop(4, 0, weightless: true);
        Step(3);
        Assert.True(star.GetComponent<Rigidbody2D>().velocity.x < 0);

        Stage(5);
        // The galaxy of stage 5 at (5, 2) pushes a star 2 units above its centre sideways with
        // almost no vertical speed, and the galaxy turns.
        star = Drop(5, 4, weightless: true);
        Step(3);
        var velocity = star.GetComponent<Rigidbody2D>().velocity;
        Assert.True(velocity.x < 0);
        Assert.True(Math.Abs(velocity.y) < 0.1f);
        Assert.True(Find<Galaxy>().transform.eulerAngles.z > 0);
    }

    [Fact]
    public void AuroraTakesGravityAwayHoleInMovesStarsToItsExitVanishRemovesThem()
    {
        Stage(6);
        var body = Drop(5, 5).GetComponent<Rigidbody2D>();
        Step(2);
        // Gravity is off inside the aurora; at 30 units per second downward the star leaves the
        // box within 15 frames and gravity comes back.
        Assert.Equal(0f, body.gravityScale);
        body.velocity = new Vector2(0, -30);
        Step(15);
        Assert.Equal(1f, body.gravityScale);

        Stage(8);
        var star = Drop(5, 6, weightless: true);
        Step(2);
        AssertAt(3, -8, star);
        var entrance = new GameObject("Hole_In").AddComponent<Hole_In>();
        Step(2);
        Assert.False(entrance);

        Stage(9);
        star = Drop(5, 0);
        Step(2);
        Assert.False(star);
    }

    [Fact]
    public void SaturnSparklesAndDarkSaturnKeeps60PercentOfAStarsSpeedOnContact()
    {
        Stage(7);
        // Falling at 10 from y -2.3, the star hits DarkSaturn at (5, -4) and keeps 60 percent of
        // its speed: -10 becomes -6.
        var body = Drop(5, -2.3f, -10, true).GetComponent<Rigidbody2D>();
        Step(2);
        Assert.Equal(-6f, body.velocity.y, 2);
        Assert.True(Find<DarkSaturn>().Part.isPlaying);
        Assert.False(Find<Saturn>().Part.isPlaying);
        // From y 7.7 the star falls onto Saturn at (5, 6) and starts its sparkle.
        Drop(5, 7.7f, -10, true);
        Step(2);
        Assert.True(Find<Saturn>().Part.isPlaying);
    }

    [Fact]
    public void OnACircleStageStarsScoreOnlyAfterTheCircleWhichBoostsThemAndGlowsWhileTheGoalHintsPlay()
    {
        Stage(2);
        var spawner = Find<BallCreater>();
        Assert.Equal(new Color(0.1f, 0.85f, 1f, 1f), spawner.GetComponent<SpriteRenderer>().color);
        spawner.enabled = false;
        var circle = Find<Circle>();
        var hint = Find<Goal>().PartObj_DotL.GetComponent<ParticleSystem>();
        // From (5, 7) at 5 downward, the star takes a few frames to enter the circle, which covers
        // y 2 to 6. After that it can score, moves faster than 15 downward, the wait particle is
        // gone, and the goal's hint plays for less than 250 frames.
        var star = Drop(5, 7, -5, true);
        Step();
        Assert.False(star.GetCanGoal());
        Assert.False(hint.isPlaying);
        Step(10);
        Assert.True(star.GetCanGoal());
        Assert.True(star.GetComponent<Rigidbody2D>().velocity.y < -15);
        Assert.False(circle.WaitParticle);
        Assert.True(hint.isPlaying);
        Step(250);
        Assert.False(hint.isPlaying);
    }

    [Fact]
    public void ScoringStarsFillTheGaugeAndHoldingItClearsTheStageOnceThenTheNextStageLoads()
    {
        Load(0);
        var main = Stage(10);
        var goal = Find<Goal>();
        for (int i = 0; i < 1200 && !main.ifClear; i++) Step();
        Assert.True(main.ifClear);
        Assert.True(goal.Point > GOAL.FLO_GOALLINE);
        Assert.Equal(goal.Point / 10, goal.Gage.transform.localScale.x, 3);
        var data = Find<Data>();
        Assert.True(data.StageCleared[9]);
        Assert.True(main.SoundObj.GetComponent<SEMain>().SE_Clear.isPlaying);
        Assert.True(Shown(Find<GUIProcess>().ClearMsg));
        // The flag is reset and stays false, so the clear is saved only once; the next stage, 11,
        // loads between 100 and 180 frames later.
        data.StageCleared[9] = false;
        Step(100);
        Assert.False(data.StageCleared[9]);
        Assert.Equal(10, Scene);
        Step(80);
        Assert.Equal(11, Scene);
    }

    [Fact]
    public void AStarAdds125Plus3OverTheScoreWhichDecaysWithin0To10AndMustStayAbove75ForMoreThan96Frames()
    {
        var main = Stage(10);
        Find<BallCreater>().enabled = false;
        var goal = Find<Goal>();
        Drop(5, -16, 0, true);
        Step(2);
        Assert.InRange(goal.Point, 3.65f - 0.13f, 3.65f - 0.05f);
        Step(70);
        Assert.Equal(0f, goal.Point);
        goal.Point = 12;
        Step();
        // The score is kept within 0 to 10, so 12 reads back as 10.
        Assert.Equal(10f, goal.Point);
        // Holding the score at 10 for 95 frames is not enough; the 96th frame clears the stage.
        for (int i = 0; i < 95; i++, Step()) goal.Point = 10;
        Assert.False(main.ifClear);
        goal.Point = 10;
        Step();
        Assert.True(main.ifClear);
    }

    [Fact]
    public void AfterStage30TheClearLeadsToTheTitle()
    {
        Stage(30).StageClear();
        Step(160);
        Assert.Equal(0, Scene);
    }

    [Fact]
    public void TheStageScreenShowsLabelCountsPipsAndWindowTintAndRetryAndTitleWork()
    {
        var main = Stage(12);
        var gui = Find<GUIProcess>();
        // One accelerator left shows as ">1<" in the rich text of the third counter and as one pip
        // in the third row.
        main.Gim_num[3] = 1;
        Step();
        Assert.Equal("Stage 12", gui.StageMsg.GetComponent<Text>().text);
        Assert.Contains(">1<", gui.Gim_text[2].GetComponent<Text>().text);
        Assert.Equal(new[] { true, true, true }, gui.Gim_img_2.Select(Shown));
        Assert.Equal(new[] { true, false, false }, gui.Gim_img_3.Select(Shown));
        Assert.False(Shown(gui.ClearMsg));
        Host.Run("hover");
        Assert.Equal(Constant.GUI.COL_MOUSEOVER, gui.WindowObj.GetComponent<Image>().color);
        Host.Run("leave");
        Assert.Equal(Constant.GUI.COL_DEFAULT, gui.WindowObj.GetComponent<Image>().color);

        Host.Run("click retry");
        Step(40);
        Assert.Equal(12, Scene);
        Assert.NotSame(main, Find<StageMain>());
        Host.Run("click title");
        Step(40);
        Assert.Equal(0, Scene);
    }

    [Fact]
    public void ADragPansTheWheelZoomsWithinItsLimitsAndTheViewFollows()
    {
        Stage(10);
        var cam = Camera.main;
        // The expected x starts from the camera at 5 and uses the drag's 20 pixels and its 30
        // frames.
        LeftDrag(420, 400, 30);
        Release(KeyCode.Mouse0);
        Assert.Equal(5f + 20f / 420 * 30, cam.transform.position.x, 1);
        // Each wheel step of 1 takes one off the size, to 9 and then to 8, the limit, where the
        // sub camera turns on.
        Input.SetWheel(1);
        Step();
        Assert.Equal(9f, cam.orthographicSize);
        Input.SetWheel(1);
        Step();
        Assert.Equal(8f, cam.orthographicSize);
        Assert.True(Find<SubCameraController>().GetComponent<Camera>().enabled);
        Assert.Equal(8f * CAMERA.FLO_REDTARGET_SCALING, Find<RedTarget>().transform.localScale.x, 3);
        Assert.Equal(cam.transform.position.x * BG.FLO_BACK_SPEED, Find<BackGround>().transform.position.x, 3);
        Assert.Equal(cam.ScreenToWorldPoint(Input.mousePosition).x, Find<MouseEffect>().transform.position.x, 3);
        Input.SetWheel(-5);
        Step();
        Assert.Equal(20f, cam.orthographicSize);
        Assert.False(Find<SubCameraController>().GetComponent<Camera>().enabled);
    }

    [Fact]
    public void PanningIsClampedWiderWhenZoomedInAndTheSubCameraHidesDuringAFade()
    {
        Stage(10);
        var cam = Camera.main;
        // An 800-pixel drag over 60 frames stops at x 10; after zooming in, the camera can pan
        // past x 11.
        LeftDrag(800, 0, 60);
        Assert.Equal(10f, cam.transform.position.x, 2);
        Input.SetWheel(2);
        Step(60);
        Assert.True(cam.transform.position.x > 11);
        Find<Fade>().TransitionScene(10);
        Step();
        Assert.False(Find<SubCameraController>().GetComponent<Camera>().enabled);
    }

    [Fact]
    public void TheTutorialStepsOnQRightPressAndRightReleaseAndItsCursorMessageStaysInView()
    {
        Stage(1);
        var messages = Find<Tutorial>().Msg;
        bool[] shown() => messages.Select(m => m.GetComponent<MeshRenderer>().enabled).ToArray();
        Assert.Equal(new[] { true, false, false, false }, shown());
        Click(KeyCode.Q);
        Assert.Equal(new[] { true, true, false, false }, shown());
        // With the cursor far to the right, at x 100, message 1 is held at x 16, inside the view.
        MouseAt(100, 0);
        Step();
        Assert.Equal(16f, messages[1].transform.position.x);
        // A right press shows message 2 in place of message 1; the right release then shows
        // message 3 alone.
        Press(KeyCode.Mouse1);
        Assert.Equal(new[] { true, false, true, false }, shown());
        Release(KeyCode.Mouse1);
        Step();
        Assert.Equal(new[] { false, false, false, true }, shown());
    }
}
