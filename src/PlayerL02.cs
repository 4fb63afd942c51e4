/*
 * Level 2 player in 3D physics. A tap in the allowed screen area or the space key requests a jump,
 * and FixedUpdate turns it into an impulse only while on a platform and past the cooldown. While
 * standing, the player is pinned each step to its platform, half a unit up and at the z gap
 * measured at landing, so it rides moving platforms. Score lives directly in Prefs under
 * Level2Points. Falling below y = -1 sets isAlive false for GameManagerL02 to handle.
 */
using UnityEngine;

public class PlayerL02 : MonoBehaviour 
{
	// variables
	public tk2dSpriteAnimator sprite;
	private float upForce=390.0f;
	private float forwardForce=1320.0f;
	private float jumpDelay=0.1f;
	private float jumpTimer;
	private GameObject currentPlatform;
	private float relativeZ;
	private bool jump;
	[HideInInspector]
	public bool isAlive=true;
	private bool isReseting=true;

	[HideInInspector]
	public int score
	{
		// Creates the key at 0 on first read, so a fresh save reads as 0.
		get {
			if(!Prefs.HasKey(Prefs.Type.Level2Points))
				Prefs.Set(Prefs.Type.Level2Points, 0);
			
			return Prefs.Get(Prefs.Type.Level2Points);
		}
		set {
			Prefs.Set(Prefs.Type.Level2Points, value);
			// score-- and score++ each pass through this setter, so every change is saved at once.
			PlayerPrefs.Save();
		}
	}

	void Start()
	{
	
	}
	
	void Update()
	{
		// Check jump timer
		if(jumpTimer > 0.0f) {
			// The 0.1 second cooldown is also checked in OnCollisionEnter, so contact with the
			// platform just left is ignored during take-off.
			jumpTimer-=Time.deltaTime;
		}
		// Check player input
		if(Time.timeScale > 0) {
			Vector3 touch=Vector3.zero;
			if(Input.GetMouseButtonDown(0)) {
				touch=Camera.main.ScreenToWorldPoint(Input.mousePosition);
				// Only taps in the left or lower part of the screen count as jumps, so taps on
				// other on-screen controls in the top right corner do not jump.
				if(touch.x - Camera.main.transform.position.x < 8 || touch.y < 4) {
					// The request stays set until a jump uses it or a landing clears it, so a tap
					// made mid-air is dropped.
					jump=true;
				}
			}
			if(Input.GetKeyDown(KeyCode.Space)) {
				jump=true;
			}
		}
	}
	
	void FixedUpdate()
	{
		if(isAlive && Time.timeScale > 0) {
			// Check if the player is still alive
			if(rigidbody.position.y < -1.0f) {
				Analytics.gua.addItemName("Death: " + score + " magics at level 2");
				isAlive=false;
			}
			// Check for the input
			if(jump && currentPlatform!=null && jumpTimer <= 0.0f) {
				AudioManagerL02.Instance.playJump();
				sprite.Play("RalvovikJump");
				jumpTimer=jumpDelay;
				// Clearing the platform first keeps the pinning below from cancelling the impulse
				// in this same step.
				currentPlatform=null;
				rigidbody.AddForce(upForce*Vector3.up+forwardForce*Vector3.right,ForceMode.Impulse);
			}
			// Move to the current platform
			if(currentPlatform!=null) {
				Vector3 move=currentPlatform.rigidbody.position+0.5f*Vector3.up;
				// relativeZ is platform z minus player z at landing, so subtracting it keeps that
				// offset as the platform slides along z.
				move.z-=relativeZ;
				transform.position=move;
				// Zeroing velocity stops gravity from building up while pinned.
				rigidbody.velocity=Vector3.zero;
			}
		}
	}

	void OnCollisionEnter(Collision collision)
	{
		if(collision.collider.CompareTag("Platform") && jumpTimer <= 0.0f) {
			// Repeated contacts with the same platform are ignored; platforms are compared by
			// name, not by reference.
			if(currentPlatform==null || currentPlatform.name != collision.gameObject.name) {
				// isReseting mutes the landing sound for the first platform touch after reset.
				if(!isReseting) {
					AudioManagerL02.Instance.playLanding();
				}
				isReseting=false;
				jump=false;
				currentPlatform=collision.gameObject;
				relativeZ=currentPlatform.rigidbody.position.z - rigidbody.position.z;
				rigidbody.velocity=Vector3.zero;
			}

		}
	}

	void OnTriggerEnter(Collider other)
	{
		if(other.CompareTag("Enemy")) {
			// Enemy hits never take the score below 0.
			if(score > 0) {
				score--;
				AudioManagerL02.Instance.playLosingScore();
			}
		}
		else if(other.CompareTag("Coin")) {
			score++;
			CoinL02 coin = other.GetComponent<CoinL02>();
			coin.deactivate();
			AudioManagerL02.Instance.playScore();
		}
	}


	/// <summary>
	/// Reset the specified platform.
	/// </summary>
	/// <param name="position">Position.</param>
	public void reset(Vector3 position)
	{
		// The next platform contact sets currentPlatform and relativeZ again, since both are
		// cleared here.
		isReseting = true;
		sprite.SetFrame(0);
		sprite.Stop();
		transform.position=position+0.5f*Vector3.up;
		currentPlatform=null;
		relativeZ=0.0f;
		rigidbody.velocity=Vector3.zero;
		jump=false;
		isAlive=true;
		gameObject.SetActive(true);
	}
}
