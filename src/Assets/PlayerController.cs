/*
 * Moves the player vertically only: a new single touch sets an upward speed of 5 and plays the
 * jump sound, and a Wall-tagged trigger shakes the camera, leaves debris and destroys the player,
 * which GameManager reads as game over.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    private Rigidbody2D rb;
    public float accFallSpeed;
    private float vY;
    public GameObject debris;
    public Animator cameraShake;

    private AudioSource jumpSound;

    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        jumpSound = GetComponent<AudioSource>();
    }
    void Update()
    {
        if (Input.touchCount == 1)
        {
            if (Input.touches[0].phase == TouchPhase.Began)
            {

                rb.velocity = new Vector2(0, 5f);
                jumpSound.Play();
            }
        }
        else
        {
            // accFallSpeed acts as acceleration; while one finger stays down after the tap this
            // branch is skipped, so speed holds.
            vY = rb.velocity.y + accFallSpeed * Time.deltaTime;
            rb.velocity = new Vector2(0, vY);
        }

    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Wall")
        {
            //trigger Animation: camera shake
            cameraShake.SetTrigger("shake");
            //debris東西生成
            Instantiate(debris, transform.position, Quaternion.identity);
            //自己除滅
            Destroy(gameObject);
        }
    }
}
