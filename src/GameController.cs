/*
 * Spawns the starting shape at the "Spawn"-tagged object and looks up the current "Player"-tagged
 * object every frame. It swaps that object for a ball, square or triangle at PlayerPos, which
 * Movement writes every frame. It also reloads the current scene and steps through a fixed level1
 * to level7 chain that ends at the menu.
 */
using UnityEngine;

public class GameController : MonoBehaviour
{
    public GameObject ball;
    public GameObject Square;
    public GameObject triangle;
    public Vector3 PlayerPos;
    GameObject Player;
    public GameObject Camera;
    GameObject Spawn;
    public GameObject startingShape;
    void Start()
    {  Spawn=GameObject.FindWithTag("Spawn");
        Instantiate(startingShape,Spawn.transform.position,default(Quaternion));
    }

    // Update is called once per frame
    void Update()
    {
        // This lookup runs every frame so the spawn methods destroy whichever shape is current.
        Player = GameObject.FindWithTag("Player");

    }

    public void SpawnBall()
    {
        Destroy(Player);
        Instantiate(ball, PlayerPos, default(Quaternion));
    }
    public void SpawnSquare()
    {
        Destroy(Player);
        Instantiate(Square, PlayerPos, default(Quaternion));
    }
    public void SpawnTriangle()
    {
        Destroy(Player);
        Instantiate(triangle, PlayerPos, default(Quaternion));
    }
    public void LevelReset()
    {
        // Reloads the scene by its current name, so the scene restarts from its initial state.
        Application.LoadLevel(Application.loadedLevelName);
    }
    public void NextLevel()
    {
        // Scene names outside level1 to level7 load nothing.
        if (Application.loadedLevelName == "level1")
            {Application.LoadLevel("level2");}
        if (Application.loadedLevelName == "level2")
                  {Application.LoadLevel("level3");}
        if (Application.loadedLevelName == "level3")
            {Application.LoadLevel("level4");}
        if (Application.loadedLevelName == "level4")
            {Application.LoadLevel("level5");}
        if (Application.loadedLevelName == "level5")
            {Application.LoadLevel("level6");}
        if (Application.loadedLevelName == "level6")
            {Application.LoadLevel("level7");}
        if (Application.loadedLevelName == "level7")
            {Application.LoadLevel("menu");}
    }
}
