/*
 * Xunit facts drive the game through Host by hand: each one loads a scene, steps frames and feeds
 * in input or contacts, then asserts on scene objects, Application.next, PlayerPrefs or the lives
 * label. Host, Input and PlayerPrefs keep static state that carries over from test to test, which
 * is why the assembly turns off parallel runs. Game code that asks for a load only sets
 * Application.next, so tests that run no frame afterwards read that field instead of the loaded
 * level.
 */
using System.Linq;
using UniRx;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests
{
    /// <summary>
    /// Xunit makes a new instance for every test, so each one reinstalls Scenes.Build before its
    /// first Load.
    /// </summary>
    public JobTests() => Host.OnLoad = Scenes.Build;

    /// <summary>
    /// Anything instantiated during the first frame is missing from that frame's list of live
    /// behaviours, so the second frame is the one that runs its Start.
    /// </summary>
    static GameObject Level(string name = "level1") { Host.Load(name); Host.Frame(); Host.Frame(); return GameObject.FindWithTag("Player"); }
    static GameController Controller => GameObject.Find("GameController").GetComponent<GameController>();
    static string Label => GameObject.Find("Lives").GetComponent<Text>().text;

    [Fact]
    public void LevelStartPutsTheStartingShapeAtTheSpawn()
    {
        var player = Level();
        Assert.Equal("BallPlayer(Clone)", player.name);
        Assert.Equal(GameObject.FindWithTag("Spawn").transform.position, player.transform.position);
    }

    [Fact]
    public void ShapeSwapLeavesOneSquareWhereTheOldShapeWas()
    {
        Level().transform.position = new Vector3(4, 5, 0);
        Host.Frame();
        Controller.SpawnSquare();
        Host.Frame();
        // Host.scene also holds inactive objects, so Assert.Single fails if the old shape was only
        // deactivated rather than destroyed.
        var square = Assert.Single(Host.scene, g => g.tag == "Player");
        Assert.Equal("SquarePlayer(Clone)", square.name);
        Assert.Equal(new Vector3(4, 5, 0), square.transform.position);
    }

    [Fact]
    public void AxisSetsSpeedAndUpJumpsOnlyWhileOnTheFloor()
    {
        var player = Level();
        var body = player.GetComponent<Rigidbody2D>();
        var floor = GameObject.FindWithTag("floor");
        body.velocity.y = 1;
        Input.axes["Horizontal"] = -0.5f;
        // An axis value of -0.5 gives -2.5 across every time. UpArrow off the floor leaves y at 1,
        // and each press on the floor adds 8 (9, 17, 25). After two enters, the first exit still
        // lets a jump through and only the second stops it.
        foreach (var (touch, y) in new[] { ("", 1f), ("OnCollisionEnter2D", 9f), ("OnCollisionEnter2D", 17f), ("OnCollisionExit2D", 25f), ("OnCollisionExit2D", 25f) })
        {
            if (touch != "") Host.Touch(player, floor, touch);
            Input.down.Add(KeyCode.UpArrow);
            Host.Frame();
            Assert.Equal(-2.5f, body.velocity.x);
            Assert.Equal(y, body.velocity.y, 3);
        }
    }

    [Theory, InlineData("level1", "level2"), InlineData("level7", "menu")]
    public void NextLevelLoadsOnlyTheFollowingScene(string from, string to)
    {
        Level(from);
        Controller.NextLevel();
        Host.Frame();
        Assert.Equal(to, Application.loadedLevelName);
    }

    [Theory, InlineData("fall"), InlineData("death")]
    public void FallOrDeathLoadsLevel1(string tag)
    {
        var player = Level("level3");
        Host.Touch(player, new GameObject(tag, tag).AddComponent<Collider2D>().gameObject, "OnTriggerEnter2D");
        Assert.Equal("level1", Application.next);
    }

    [Fact]
    public void LevelResetReloadsTheLoadedLevel()
    {
        Level("level4");
        Controller.LevelReset();
        Assert.Equal("level4", Application.next);
    }

    [Fact]
    public void MenuLoadsContinuesAndTogglesThePanel()
    {
        Host.Load("menu");
        var menu = GameObject.Find("Menu").GetComponent<Changin_scene>();
        menu.LoadScene("level5");
        Assert.Equal("level5", Application.next);
        foreach (var (count, scene) in new[] { (0, "level1"), (3, "level4"), (6, null) })
        {
            // Clearing next first lets the levelcount 6 case show that ContinueScene requests no
            // load at all.
            Application.next = null;
            PlayerPrefs.SetInt("levelcount", count);
            menu.ContinueScene();
            Assert.Equal(scene, Application.next);
        }
        Assert.Equal(1, PlayerPrefs.GetInt("lives"));
        Assert.Equal(new[] { true, false, true }, new[] { 1, 2, 3 }.Select(_ => { menu.panelikchanger(); return menu.panelik.active; }));
    }

    [Fact]
    public void LivesLabelShowsSavedAndPublishedLives()
    {
        PlayerPrefs.SetInt("lives", 3);
        Level();
        Assert.Equal("Lives:3", Label);
        // A saved count of 0 still shows Lives:1.
        PlayerPrefs.SetInt("lives", 0);
        Level();
        Assert.Equal("Lives:1", Label);
        // A message with id 1 leaves the label alone, while the next one, with the default id 0,
        // sets it.
        MessageBroker.Default.Publish(new LivesPublisher { id = 1, lives = 7 });
        Assert.Equal("Lives:1", Label);
        MessageBroker.Default.Publish(new LivesPublisher { lives = 7 });
        Assert.Equal("Lives:7", Label);
        var label = GameObject.Find("Lives");
        label.SetActive(false);
        MessageBroker.Default.Publish(new LivesPublisher { lives = 9 });
        Assert.Equal("Lives:7", label.GetComponent<Text>().text);
    }

    [Fact]
    public void FinishSavesAndShowsTheNewLives()
    {
        PlayerPrefs.SetInt("lives", 2);
        PlayerPrefs.SetInt("levelcount", 2);
        Host.Touch(Level(), GameObject.FindWithTag("Finish"), "OnTriggerEnter2D");
        Assert.Equal("Lives:3", Label);
        Assert.Equal(3, PlayerPrefs.GetInt("lives"));
        Assert.Equal(3, PlayerPrefs.GetInt("levelcount"));
    }

    [Fact]
    public void OnlyTheSquareBreaksTheBlock()
    {
        var ball = Level();
        var block = GameObject.Find("Block");
        Host.Touch(ball, block);
        Host.Frame();
        Assert.NotNull(GameObject.Find("Block"));
        Controller.SpawnSquare();
        Host.Frame();
        Host.Touch(GameObject.FindWithTag("Player"), block);
        // Destroy only queues the object, and Host removes it at the end of the next frame, so a
        // frame must run before Find.
        Host.Frame();
        Assert.Null(GameObject.Find("Block"));
    }

    [Fact]
    public void CameraFollowsThePlayerAndZoomsInAfterTwoSeconds()
    {
        var player = Level();
        var camera = Camera.main;
        player.transform.position = new Vector3(1, 2, 3);
        Host.Frame();
        // The camera sits 3 above the player and dist 10 behind it: (1, 2, 3) becomes (1, 5, -7).
        Assert.Equal(new Vector3(1, 5, -7), camera.transform.position);
        Object.Destroy(player);
        // Each frame adds 0.1 s, and these 17 bring the count since the load to 20 frames, or 2.0
        // s. With no player left, the camera stays put.
        for (int i = 0; i < 17; i++) Host.Frame();
        Assert.Equal(new Vector3(1, 5, -7), camera.transform.position);
        Assert.Equal(150, camera.fieldOfView);
        // Two more frames pass the two-second mark, and the field of view leaves 150 but stays at
        // or above 60.
        Host.Frame();
        Host.Frame();
        Assert.InRange(camera.fieldOfView, 60, 149.9f);
    }
}
