/*
 * Runs the ground-based runner. Update records a jump press while the player is grounded and plays
 * the jump sound. FixedUpdate then drives constant rightward speed and applies the jump. Trigger
 * contacts handle coins, the level end and obstacles. The end and obstacle cases stop the player
 * and ask scoreManager to score the run. A crash also counts the death and shows interstitial ads.
 */
using UnityEngine;

public class player : MonoBehaviour
{
    public float MoveSpeed;
    public float jumpHeight;
    public float rocketHeight;
    public bool isGrounded;
    public Transform GroundCheck1;
    public LayerMask ground_layers;

    private Animator animator;
    private bool Player1JumpUp;
    private bool Player1JumpDown;
    private bool Crashed;
    public GameObject endMenu;
    public GameObject GameWonPanel;
    public SpriteRenderer spriteRenderer;
    public int playerSet;
    public int timesDied;
    public bool didJump;
    AudioSource audio;
    public AudioSource[] sounds;
    public AudioSource noise1;
    public AudioSource noise2;
    public int SoundControl;

    public int jumptaps;

    private void Awake()
    {
        animator = GetComponent<Animator>();
        playerSet = PlayerPrefs.GetInt("PlayerSet");
        timesDied = PlayerPrefs.GetInt("timesDied");
        spriteRenderer = GetComponent<SpriteRenderer>();
        // Both fields point to the same first AudioSource here. Start later reassigns them from
        // the component list.
        noise1 = GetComponent<AudioSource>();
        noise2 = GetComponent<AudioSource>();
        SoundControl = PlayerPrefs.GetInt("SoundControl");
    }
    // Use this for initialization
    void Start ()
    {
        QualitySettings.vSyncCount = 1;
        Application.targetFrameRate = 60;
        spriteRenderer = GetComponent<SpriteRenderer>();
        playerSet = PlayerPrefs.GetInt("PlayerSet");
        // SoundControl 1 mutes the sources and 0 enables them. Any other value leaves them as they
        // are.
        if (SoundControl == 1)
        {
            noise1.enabled = false;
            noise2.enabled = false;
        }
        else
        if (SoundControl == 0)
        {
            noise1.enabled = true;
            noise2.enabled = true;
        }
        // The object needs at least two AudioSources, or sounds[1] throws.
        sounds = GetComponents<AudioSource>();
        noise1 = sounds[0];
        noise2 = sounds[1];
        // PlayerSet 1 fires no trigger and keeps the Animator's default state. 0, a missing key,
        // or any value outside 1 to 4 fires "player1".
        if (playerSet == 1)
        {
            //player1
        }
        else if (playerSet == 2)
        {
            animator.SetTrigger("player2");
        }
        else if (playerSet == 3)
        {
            animator.SetTrigger("player3");
        }
        else if (playerSet == 4)
        {
            animator.SetTrigger("player4");
        }
        else
        {
            animator.SetTrigger("player1");
        }

    }
	
	// Update is called once per frame
	void Update ()
    {
        //Basic Jump
        if (Input.GetKeyDown(KeyCode.Space) && isGrounded || Input.GetMouseButtonDown(0) && isGrounded)
        {
            // && binds tighter than ||, so either input counts only while grounded. isGrounded is
            // the value from the last physics step.
            didJump = true;
            noise1.Play();
            
        }
    }

    //Fixed Update everytime theres physics
    void FixedUpdate()
    {
        // Any collider on ground_layers within 0.3 units of GroundCheck1 counts as ground.
        isGrounded = Physics2D.OverlapCircle(GroundCheck1.position, 0.3f, ground_layers);

        // Horizontal speed is rewritten every step and vertical speed is kept. Setting MoveSpeed
        // to 0 is therefore enough to stop the run.
        GetComponent<Rigidbody2D>().velocity = new Vector2(MoveSpeed, GetComponent<Rigidbody2D>().velocity.y);
        //basic jump
        if (didJump && isGrounded)
        {
            // The jump replaces vertical velocity with jumpHeight rather than adding to it.
            GetComponent<Rigidbody2D>().velocity = new Vector2(GetComponent<Rigidbody2D>().velocity.x, jumpHeight);
        }
        // A tap waits here for the next physics step, however many frames come before it.
        didJump = false;
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        // A coin is always counted through coinManager. Its sound plays only when SoundControl is
        // 0.
        if (other.gameObject.tag == "Money")
        {
            FindObjectOfType<coinManager>().addCoins();
            if (SoundControl == 0)
            {
                noise2.Play();
            }
        }
        else
        if (other.gameObject.tag == "End")
        {
            animator.SetBool("End", true);
            // Zeroing MoveSpeed and jumpHeight freezes the finished player, because FixedUpdate
            // keeps applying both values.
            MoveSpeed = 0;
            jumpHeight = 0;
            GameWonPanel.SetActive(true);
            FindObjectOfType<scoreManager>().ScoreCalc();

            noise1.enabled = false;
            noise2.enabled = false;

        }
        else
        if (other.gameObject.tag == "Obstacle")
        {
            noise1.enabled = false;
            noise2.enabled = false;
            animator.SetBool("CrashedAnim", true);
            // Making the body kinematic and stopping it freezes it in place after the crash.
            GetComponent<Rigidbody2D>().isKinematic = true;
            GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
            // The death count is saved at once, so the ad cadence continues across scenes and
            // sessions.
            timesDied += 1;
            PlayerPrefs.SetInt("timesDied", timesDied);
            MoveSpeed = 0;
            jumpHeight = 0;
            endMenu.SetActive(true);
            FindObjectOfType<scoreManager>().ScoreCalc();
            noise1.enabled = false;

            // Together the two checks show an ad on two deaths out of every three. Deaths 1, 3 and
            // 4 show one (remainders 1, 0 and 1), and death 2 (remainder 2) does not.
            if (timesDied % 3 == 1)
            {
                admob.Admob.Instance().showInterstitial();
            }
            if (timesDied % 3 == 0)
            {
                admob.Admob.Instance().showInterstitial();
            }
        }
    }
}
