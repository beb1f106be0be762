/*
 * Keeps the camera 3 units above the "Player"-tagged object and dist units back along z. The field
 * of view starts at 150 and narrows toward 60.
 */
using System.Collections;
using UnityEngine;

public class followPlayer : MonoBehaviour
{
    GameObject Player;
    public float dist;
    // Start is called before the first frame update
    void Start()
    {
        Camera.main.fieldOfView = 150; 
    }

    // Update is called once per frame
    void Update()
    {
        // A coroutine starts every frame, and each one moves the field of view 1% of the way to 60
        // after two seconds.
        StartCoroutine(zoom());
        Player = GameObject.FindWithTag("Player");
        if (Player == null) return;
        transform.position = new Vector3(
            Player.transform.position.x,
            Player.transform.position.y + 3f,
            Player.transform.position.z - dist);

    }
    IEnumerator zoom()
    {
        yield return new WaitForSeconds(2f);
                Camera.main.fieldOfView = Mathf.Lerp (Camera.main.fieldOfView, 60 , 0.01f);

    }
}
