/*
 * Drives the player shape and reports its position to the GameController every frame. Horizontal
 * speed comes from the axis input, and Up arrow adds an upward push while the player is grounded.
 * A "Finish" trigger advances the level, saves the incremented lives and level count, and
 * publishes the new lives. A "fall" or "death" trigger restarts level1.
 */
using UniRx;
using UnityEngine;

public class Movement : MonoBehaviour
{

    Rigidbody2D rb;
    public bool isGrounded;
    int floors;

    public float force = 400;
    public float horSpeed = 5;
    public GameController ctl;
    public int lives;
    public int levelcount=0;

    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        ctl = GameObject.Find("GameController").GetComponent<GameController>();
       // A saved 0 or a missing key counts as 1 life.
       lives=(PlayerPrefs.GetInt("lives") != 0 ) ? PlayerPrefs.GetInt("lives") : 1;
       levelcount=PlayerPrefs.GetInt("levelcount");
    }
    private void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.tag == "floor")
            isGrounded = ++floors > 0;
    }


    private void OnCollisionExit2D(Collision2D col)
    {
        if (col.gameObject.tag == "floor")
            isGrounded = --floors > 0;
    }
    void Update()
    {
        ctl.PlayerPos = transform.position;

        // Jumps only while touching a floor-tagged collider.
        if (Input.GetKeyDown(KeyCode.UpArrow) && isGrounded)
        {
            rb.AddForce(Vector2.up * force);
        }

        float x = Input.GetAxis("Horizontal");

        Vector2 velocity = rb.velocity;
        // Only x is overwritten, so the vertical velocity from gravity and jumps is kept.
        velocity.x = x * horSpeed;
        rb.velocity = velocity;
    }
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "Finish")
        {
            Destroy(gameObject);
            ctl.NextLevel();
            lives++;
            PlayerPrefs.SetInt("lives", lives);
            MessageBroker.Default.Publish(new LivesPublisher { id = 0, lives = lives });
            PlayerPrefs.SetInt("levelcount", ++levelcount);
            Debug.Log("Lives after update:" + lives);
        }
        if (col.tag == "fall" || col.tag == "death")
        {
            Application.LoadLevel("level1");
           
        }

    }
}
