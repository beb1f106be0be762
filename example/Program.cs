// Plays the engine's part: builds each scene in code and plays one fixed sequence as a player would.
using System;
using UnityEngine;
using UnityEngine.UI;

// Scenes.Build has to be installed before the first Load, because Load builds a scene only through
// OnLoad.
Host.OnLoad = Scenes.Build;
Host.Load("menu");
var menu = GameObject.Find("Menu").GetComponent<Changin_scene>();
Step("menu, panel opened", menu.panelikchanger);
// ContinueScene only requests the next scene; Step's first frame ends by loading it, and the two
// frames after that start its behaviours.
Step("continue", menu.ContinueScene);
Step("land on the floor", () => Host.Touch(Player(), GameObject.FindWithTag("floor")));
// Host.Frame never clears axis values, so this Horizontal value of 1 holds for every later step.
Input.axes["Horizontal"] = 1;
// Host.Frame clears pressed keys after each frame, so this counts as a single UpArrow press in the
// first of Step's three frames.
Step("hold right and jump", () => Input.down.Add(KeyCode.UpArrow));
Step("swap to the square", () => Controller().SpawnSquare());
Step("hit the block", () => Host.Touch(Player(), GameObject.Find("Block")));
Step("touch Finish", () => Host.Touch(Player(), GameObject.FindWithTag("Finish"), "OnTriggerEnter2D"));
Step("touch death", () => Host.Touch(Player(), GameObject.FindWithTag("death"), "OnTriggerEnter2D"));
Step("reset", () => Controller().LevelReset());
Step("swap to the triangle", () => Controller().SpawnTriangle());

static GameObject Player() => GameObject.FindWithTag("Player");
static GameController Controller() => GameObject.Find("GameController").GetComponent<GameController>();
// Each step acts, then runs three frames so that a load requested by the act and the Start of
// anything it spawns both happen before the state line is printed.
static void Step(string name, Action act)
{
    act();
    for (int i = 0; i < 3; i++) Host.Frame();
    var p = Player();
    // The null-conditionals keep the line printing in scenes with no player, lives label or
    // camera, such as the menu.
    Console.WriteLine($"{name}: {Application.loadedLevelName} {p?.name} {p?.GetComponent<Rigidbody2D>().velocity} "
        + $"{GameObject.Find("Lives")?.GetComponent<Text>().text} {Camera.main?.transform.position} fov {Camera.main?.fieldOfView} block {GameObject.Find("Block") != null}");
}

// The scenes Unity would load from files: the menu, and level1 to level7 in one layout.
public static class Scenes
{
    /// <summary>
    /// Shapes are made as prefabs outside the scene, so Find and FindWithTag only ever see their
    /// Instantiate clones.
    /// </summary>
    static GameObject Shape(string name)
    {
        var g = new GameObject(name, "Player", true);
        g.AddComponent<Rigidbody2D>();
        g.AddComponent<Movement>();
        return g;
    }
    public static void Build(string level)
    {
        var ball = Shape("BallPlayer");
        if (level == "menu")
        {
            var menu = new GameObject("Menu").AddComponent<Changin_scene>();
            menu.panelik = new GameObject("Panel");
            menu.panelik.SetActive(false);
            menu.mvm = ball.GetComponent<Movement>();
            return;
        }
        var ctl = new GameObject("GameController").AddComponent<GameController>();
        ctl.ball = ctl.startingShape = ball;
        ctl.Square = Shape("SquarePlayer");
        ctl.triangle = Shape("TrianglePlayer");
        new GameObject("Spawn", "Spawn").transform.position = new Vector3(1, 2, 0);
        new GameObject("Floor", "floor");
        new GameObject("Block").AddComponent<breakable>();
        new GameObject("Finish", "Finish").AddComponent<Collider2D>();
        new GameObject("Death", "death").AddComponent<Collider2D>();
        var camera = new GameObject("Camera", "MainCamera");
        camera.AddComponent<Camera>();
        camera.AddComponent<followPlayer>().dist = 10;
        var label = new GameObject("Lives");
        label.AddComponent<Text>().text = "Lives:1";
        label.AddComponent<UpdateUI>();
    }
}
