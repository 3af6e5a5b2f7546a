/*
 * Runs the player right at a constant speed. While any touch is held and a small circle at
 * `groundCheck` overlaps the ground layers, it adds an upward jump force.
 */
using UnityEngine;

public class PlayerControl : MonoBehaviour {
    public float speed = 7f;
    public float jumpForce = 900f;
    public AudioClip jumpSound;
    [SerializeField]
    private LayerMask whatIsGround;
    public Transform groundCheck;
    float groundedRadius = 0.2f;
    private bool grounded;
    private float jumpCounter = 0;
    
    public GameObject back;
    public GameObject volume; 

    void Awake()
    {

    }

    void FixedUpdate()
    {
        
        grounded = Physics2D.OverlapCircle(groundCheck.position, groundedRadius, whatIsGround);
        jumpCounter += Time.deltaTime;
        rigidbody2D.velocity = new Vector2(speed, rigidbody2D.velocity.y);

        if (Input.touchCount > 0 && grounded == true)
        {
            rigidbody2D.AddForce(new Vector2(0, jumpForce));
            // The force is added on every grounded step that has a touch, but the sound is limited
            // to once per 0.25 seconds counted by `jumpCounter`.
            if (jumpCounter > 0.25) 
            {
                audio.PlayOneShot(jumpSound);
                jumpCounter = 0;
            }
        }
    }
}
