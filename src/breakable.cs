using UnityEngine;

public class breakable : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    /// <summary>
    /// Only the instantiated square shape breaks this block; the match is on the exact clone name,
    /// so renaming the prefab stops blocks breaking.
    /// </summary>
    void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.name == "SquarePlayer(Clone)")
            Destroy(gameObject);
    }
}
