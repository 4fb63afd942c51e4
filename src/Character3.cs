/*
 * Drives the level 3 player. Device tilt picks the sprite and tilts the parent transform. Magic3
 * pickups call AddPoint to raise the magic count, and Hazard3 calls Die. The count starts from the
 * saved Level3Points value and is written back to Prefs when the level ends, either when Update
 * sees pointsToWin reached or when Die runs.
 */
using UnityEngine;

public class Character3 : MonoBehaviour 
{
	// variables
	public GameObject negativeFeedbackPopUp;
	public GameObject pauseButton;
	public TextMesh pointsDisplay;
	public Transform pendulum;
	public float speed;
	private float deadZone=0.1f;
	private float maxPos=10f;
	public int pointsToWin;
	int magics;
	bool isFacingRight;
	SpriteRenderer sr;
	public Sprite left1Sprite, left2Sprite, right1Sprite, right2Sprite;
	float changeSpriteDuration = 0.07f;
	float changeSpriteTimer = 0.0f;
	public AudioClip magicSFX;
	// Use this for initialization
	void Start () 
	{
		// Sets maxPos two units inside Manager.CameraSize.x.
		maxPos = Manager.CameraSize.x-2;
		sr = GetComponent<SpriteRenderer>();
		magics = Prefs.Get(Prefs.Type.Level3Points);
		pointsDisplay.text = magics.ToString();
		// isFacingRight starts false, so this call gets past the early return in ChangeSide and
		// shows right1Sprite.
		ChangeSide(true);	
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Check if the level did finish
		if(!Prefs.IsReplay && magics >= pointsToWin) {
			// In replay this check is skipped, so reaching the target leads to LevelComplete only
			// once Die runs.
			Prefs.Set(Prefs.Type.Level3Points, magics);
			Analytics.gua.addItemName("Level complete: " + magics + " magics at level 3");
			Application.LoadLevel("LevelComplete");
		}
	}

    void ChangeSide(bool isRight)
    {
		if (isFacingRight == isRight) return;

		isFacingRight = isRight;
		changeSpriteTimer = Time.time + changeSpriteDuration;
		sr.sprite = isRight ? right1Sprite : left1Sprite;
    }

	void FixedUpdate()
	{
		// Tilt is doubled and clamped to the range -1 to 1; e.g. acceleration.x of 0.3 gives 0.6,
		// and 0.7 gives 1.
		float horizontal = Input.acceleration.x * 2f;
		if (horizontal > 1f)
			horizontal = 1f;
		else if (horizontal < -1f)
			horizontal = -1f;

		if (horizontal > 0)
		{
			// This acts as a hysteresis. Below 0.4, or when the sprite is still a left one, the
			// first right frame is shown. Above 0.6 the second right frame is shown. Between 0.4
			// and 0.6 the current right sprite is kept. Zero tilt falls into the left branch.
			if (horizontal < 0.4f || sr.sprite == left1Sprite || sr.sprite == left2Sprite)
			{
				sr.sprite = right1Sprite;
			}
			else if (horizontal > 0.6f)
			{
				sr.sprite = right2Sprite;
			}
		}
		else
		{
			if (horizontal > -0.4f || sr.sprite == right1Sprite || sr.sprite == right2Sprite)
			{
				sr.sprite = left1Sprite;
			}
			else if (horizontal < -0.6f)
			{
				sr.sprite = left2Sprite;
			}
		}
		// Eases the parent's z rotation toward horizontal × 21 degrees (0.5 targets 10.5) at an
		// interpolation rate of 3 per second.
		transform.parent.eulerAngles = new Vector3(0, 0, Mathf.LerpAngle(transform.parent.eulerAngles.z, horizontal * 21f, Time.deltaTime*3.0f));
	}

	public void AddPoint()
	{
		audio.PlayOneShot(magicSFX);
		// Pre-increment, so the display shows the new count.
		pointsDisplay.text = (++magics).ToString();
	}

	public void Die()
	{
		// Check if the player completed the level or is just losing
		Prefs.Set(Prefs.Type.Level3Points, magics);
		// Points are saved before branching, so a losing run still keeps its count.
		if(magics >= pointsToWin) {
			Analytics.gua.addItemName("Death: " + magics + " magics at level 3");
			Application.LoadLevel("LevelComplete");
		}
		else {
			Analytics.gua.addItemName("Negative death: " + magics + " magics at level 3");
			// On a loss the scene stays loaded; only the pop-up is shown and the pause button
			// hidden.
			negativeFeedbackPopUp.SetActive(true);
			pauseButton.SetActive(false);
		}
	}
}
