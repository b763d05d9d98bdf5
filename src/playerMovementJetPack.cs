/*
 * Runs the jetpack version of the runner. It moves right at constant speed and boosts upward with
 * rocketHeight on every press, with no grounded check. Update turns input into didJump and sets
 * the "Rocket" animation while airborne. FixedUpdate reads the ground state, applies speed and
 * consumes the boost. Triggers handle coins, the level end, the spaceship cue and obstacles. The
 * end and obstacle cases call scoreManager.ScoreCalc, and a crash saves the death count and may
 * show an ad.
 */
using UnityEngine;

public class playerMovementJetPack : MonoBehaviour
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
    public bool didJump;

    public SpriteRenderer spriteRenderer;

    public int timesDied;
    public int playerSet;

    AudioSource audio;
    public AudioSource[] sounds;
    public AudioSource noise1;
    public AudioSource noise2;
    public int SoundControl;

    public int jumptaps;
    float LerpSpeed = 1f;

    private void Awake()
    {
        animator = GetComponent<Animator>();
        playerSet = PlayerPrefs.GetInt("PlayerSet");
        timesDied = PlayerPrefs.GetInt("timesDied");
        spriteRenderer = GetComponent<SpriteRenderer>();
        // Both fields start on the first AudioSource. Start replaces them from GetComponents after
        // the mute check.
        noise1 = GetComponent<AudioSource>();
        noise2 = GetComponent<AudioSource>();
        SoundControl = PlayerPrefs.GetInt("SoundControl");
    }

    // Use this for initialization
    void Start()
    {
        QualitySettings.vSyncCount = 1;
        Application.targetFrameRate = 60;
        spriteRenderer = GetComponent<SpriteRenderer>();
        playerSet = PlayerPrefs.GetInt("PlayerSet");
        // SoundControl 1 disables the sources and 0 enables them. Other values leave them alone.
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
        // At least two AudioSources must be on this object for sounds[1] to exist.
        sounds = GetComponents<AudioSource>();
        noise1 = sounds[0];
        noise2 = sounds[1];
        // Values outside 1 to 4, including a missing key read as 0, fall back to "player1".
        if (playerSet == 1)
        {
            animator.SetTrigger("player1");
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
    void Update()
    {
        //Basic Jump
        if (Input.GetKeyDown(KeyCode.Space) || Input.GetMouseButtonDown(0))
        {
            // Unlike the ground runner, a press counts even in the air, so each tap during flight
            // sets up another boost.
            didJump = true;
            noise1.Play();
        }

        // Uses the isGrounded computed in the last FixedUpdate, so the animation can lag one
        // physics step behind contact.
        if (!isGrounded)
        {
            animator.SetBool("Rocket", true);
        }
        else
        {
            animator.SetBool("Rocket", false);
        }
    }

    //Fixed Update everytime theres physics
    void FixedUpdate()
    {
        // Counts as grounded when a ground_layers collider lies within 0.3 units of GroundCheck1.
        isGrounded = Physics2D.OverlapCircle(GroundCheck1.position, 0.3f, ground_layers);

        // Horizontal speed is forced to MoveSpeed each step while vertical speed is kept.
        GetComponent<Rigidbody2D>().velocity = new Vector2(MoveSpeed, GetComponent<Rigidbody2D>().velocity.y);
        //basic jump
        if (didJump)
        {
            // The boost sets vertical speed outright. For example, falling at -5 with rocketHeight
            // 7 becomes +7, not +2.
            GetComponent<Rigidbody2D>().velocity = new Vector2(GetComponent<Rigidbody2D>().velocity.x, rocketHeight);
        }
        // A tap waits here for the next physics step, however many frames come before it.
        didJump = false;
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Money")
        {
            FindObjectOfType<coinManager>().addCoins();
            // The coin sound plays only when SoundControl is 0. The coin is counted in either
            // case.
            if (SoundControl == 0)
            {
                noise2.Play();
            }
        }
        else
        if (other.gameObject.tag == "End")
        {
            animator.SetBool("End", true);
            // Zeroing MoveSpeed and rocketHeight stops both the run and any further boosts.
            MoveSpeed = 0;
            rocketHeight = 0;
            GameWonPanel.SetActive(true);
            noise1.enabled = false;
            noise2.enabled = false;

            FindObjectOfType<scoreManager>().ScoreCalc();
        }
        else
        if (other.gameObject.tag == "spaceshipTrigger")
        {
            // FindObjectOfType returns a single instance, so only one spaceships object gets Fly
            // per contact.
            FindObjectOfType<spaceships>().Fly();
        }
        else
        if (other.gameObject.tag == "Obstacle")
        {
            animator.SetBool("CrashedAnim", true);
            // Making the body kinematic and setting zero velocity holds it in place after the
            // crash.
            GetComponent<Rigidbody2D>().isKinematic = true;
            GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
            timesDied += 1;
            PlayerPrefs.SetInt("timesDied", timesDied);
            MoveSpeed = 0;
            rocketHeight = 0;
            endMenu.SetActive(true);
            FindObjectOfType<scoreManager>().ScoreCalc();
            noise1.enabled = false;
            noise2.enabled = false;

            // Ads appear when timesDied modulo 3 is 1 or 0. Deaths 1, 3 and 4 show one, and death
            // 2 does not.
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
