/*
 * Drives the player in a vertical jumper. Each frame it sets horizontal velocity from keyboard or
 * touch input, clamps x inside the screen, and moves the camera up to follow but never down. Magic
 * triggers raise a points counter that starts from the saved Level1Points value. Falling a camera
 * height below the camera calls Die, which saves the points and either loads LevelComplete or
 * shows the negative pop-up. While that pop-up is active, the body is frozen with zero velocity
 * and gravity. Jump is triggered by the Foot1 child.
 */
using UnityEngine;

public class Character1 : MonoBehaviour {
	public float jumpForce;
	public float horizontalSpeed;
    public int magicsToWin;
	public int magics;

    public GameObject pauseButton;
    public GameObject negativeFeedbackPopUp;
    public TextMesh negativeFeedbackPopUpText;

    public TextMesh pointsDisplay;

    private Rect leftTouchPad = new Rect(0,0,.5f,.35f);
    private Rect rightTouchPad = new Rect(.5f,0,.5f,.35f);

	private SpriteRenderer spriteRenderer;
	public Sprite cUp, cDown;

    public AudioClip magicSFX;
    public AudioClip jumpSFX;

	void Start () {
        magics = Prefs.Get(Prefs.Type.Level1Points);

        pointsDisplay.text = magics.ToString();
		spriteRenderer = GetComponent<SpriteRenderer>();
	}
	
	void Update () {
        if (!Prefs.IsReplay)
        {
            // Outside replay, reaching magicsToWin ends the level: demo builds go to PlayMore with
            // the level tally reset, while others store the tally and load LevelComplete.
            if (magics >= magicsToWin)
            {
                if (Prefs.isDemo)
                {
                    Application.LoadLevel("PlayMore");
                    Prefs.CurrentLevelMagics = 0;
                    return;
                }
                else
                {
                    Prefs.CurrentLevelMagics = magics;
                    Analytics.gua.addItemName("Level Complete");
                    Application.LoadLevel("LevelComplete");
                }
            }
        }

		spriteRenderer.sprite = rigidbody2D.velocity.y > 0 ? cUp : cDown;
        if (!negativeFeedbackPopUp.activeInHierarchy)
        {
            rigidbody2D.velocity = new Vector2(horizontalSpeed * GetInput(), rigidbody2D.velocity.y);

            if (transform.position.y < Camera.main.transform.position.y - Manager.CameraSize.y)
                Die();

            Vector3 pos = transform.position;
            // Keeps the sprite's edges 2 units inside the camera half-width on both sides.
            pos.x = Mathf.Clamp(pos.x, -Manager.CameraSize.x + renderer.bounds.size.x / 2 + 2, Manager.CameraSize.x - renderer.bounds.size.x / 2 - 2);

            transform.position = pos;

            UpdateCamera();
        }
        else
        {
            rigidbody2D.velocity = new Vector2(0, 0);
            rigidbody2D.gravityScale = 0;
        }
    }

    int GetInput()
    {
        if (!InputManager.IsMobile)
            return Mathf.CeilToInt(Input.GetAxis("Horizontal"));

        // The right pad is tested first, so touching both pads moves right.
        if (InputManager.Check(rightTouchPad))
            return 1;
        if (InputManager.Check(leftTouchPad))
            return -1;

        return 0;
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if(other.tag == "Magic")
        {
            audio.PlayOneShot(magicSFX);
            pointsDisplay.text = ++magics + "";
            other.gameObject.SetActive(false);
        }
    }

    public void Jump()
    {
        audio.PlayOneShot(jumpSFX);
        rigidbody2D.velocity = new Vector2(rigidbody2D.velocity.x, jumpForce);
    }

    public void Die()
    {
        Prefs.Set(Prefs.Type.Level1Points, magics);
        if (magics >= magicsToWin)
        {
            Analytics.gua.addItemName("Positive death: " + magics + " magics at level 1");
            Application.LoadLevel("LevelComplete");
        }
        else
        {
            Analytics.gua.addItemName("Negative death: " + magics + " magics at level 1");
            negativeFeedbackPopUp.SetActive(true);
            pauseButton.SetActive(false);
        }
    }

    void UpdateCamera()
    {
        if (Camera.main.transform.position.y < transform.position.y)
        {
            Camera.main.transform.position = new Vector3(Camera.main.transform.position.x, transform.position.y, Camera.main.transform.position.z);
        }
    }
}
