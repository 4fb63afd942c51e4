/*
 * Runs the enemy as a timed state machine. It idles, then charges while a random lane blinks, then
 * fires one reusable projectile at that lane; after a set number of shots it enters an exhausted
 * window and flashes. Only player projectiles that land during that window cost hit points, and
 * other hits show a shield for half a second. timeToNextState holds an absolute Time.time
 * deadline, and the state's integer value goes to the Animator every frame. Reaching zero hit
 * points calls Character5.Win through GameManager5.
 */
using UnityEngine;

public class Enemy5 : MonoBehaviour
{
    public GameObject projectile;
    public GameObject redGlobe;
    public GameObject shield;

	public int firesToExhaust;
	public float fireInterval;
	public float exhaustDuration;
	public float chargeDuration;
	public float fireDuration;
    public float hurtDuration;
    public int hp;

	private int fireCount;
	private Animator animator;
	private State state;
	private float timeToNextState;
    private float redGlobeTimer;
    private float shieldTimer;

	/// <summary>
	/// The numeric values are sent to the Animator's State parameter, so they must match its
	/// transitions.
	/// </summary>
	private enum State
	{
		Idle = 0,
		Charging = 1,
		Firing = 2,
		Exhausted = 3,
        Hurted = 4
	}

    public AudioClip attackSFX;
    public AudioClip hitSFX;
    public AudioClip shieldSFX;

	void Start() 
	{
		animator = GetComponent<Animator>();
		state = State.Idle;
		timeToNextState = Time.time + fireInterval;
	}
	
	void Update() 
	{
		// At most one transition happens per frame, however far the deadline has passed.
		if(Time.time > timeToNextState) {
			switch(state) {
				case State.Idle:
					state = State.Charging;

                    // Random.Range with ints excludes the upper bound, so the lane is 0, 1 or 2.
                    GameManager5.instance.SelectBaseToShoot(Random.Range(0,3));
					timeToNextState = Time.time + chargeDuration;
				break;

				case State.Charging:
					state = State.Firing;
					timeToNextState = Time.time + fireDuration;

					projectile.SetActive(true);
					projectile.transform.position = transform.position;
                    // hp-1 picks the shot speed: with 3 hp it passes 2, and at 1 hp it passes 0.
                    // Projectile5 clamps the value to 0..2.
                    projectile.GetComponent<Projectile5>().Reset(GameManager5.instance.posByBase[GameManager5.instance.baseSelected], hp-1);

                    // Ends the blink started on leaving Idle, on the same baseSelected lane.
                    GameManager5.instance.StopBlinking();

					fireCount++;

                    GameManager5.instance.audio.PlayOneShot(attackSFX);
                    
				break;

				case State.Firing:
					// Example: with firesToExhaust 3, the count reaches 3 on the third shot. That
					// shot's Firing deadline then leads to Exhausted, and the count restarts at 0.
					if(fireCount >= firesToExhaust) {
						fireCount = 0;
						state = State.Exhausted;

                        StartFlash();
                        
						timeToNextState = Time.time + exhaustDuration;
					} else {
                        state = State.Idle;
                        timeToNextState = Time.time + fireInterval;
                    }
				break;

                case State.Exhausted:
                    StopFlash();
                    state = State.Idle;
                    timeToNextState = Time.time + fireInterval;
                break;

                // The flash started on Exhausted keeps running through the hurt period and is
                // stopped here.
                case State.Hurted:
                    StopFlash();
                    state = State.Idle;
                    timeToNextState = Time.time + fireInterval;
                break;
			}
		}

		animator.SetInteger("State", (int) state);

        UpdateRedGlobe();

        AnimateShield();
	}

    void UpdateRedGlobe()
    {
        if(state != State.Hurted) {
            redGlobe.SetActive(false);
            return;
        }

        // Toggles every 0.15 seconds while hurt, which makes the red overlay blink.
        if(Time.time > redGlobeTimer) {
            redGlobe.SetActive(!redGlobe.activeInHierarchy);
            redGlobeTimer = Time.time + 0.15f;
        }
    }

	void OnTriggerEnter2D(Collider2D other)
	{
		if(other.tag == "CharacterProjectile") {
            // The player projectile is consumed on any hit, shielded or not.
            other.gameObject.SetActive(false);

            if(state == State.Exhausted) {
                GameManager5.instance.audio.PlayOneShot(hitSFX);
                state = State.Hurted;
                timeToNextState = Time.time + hurtDuration;

                // Pre-decrement tests the new value: 1 hp becomes 0 and triggers the win.
                if(--hp <= 0)
                    GameManager5.instance.character.Win();
            } else {
                // Any hit outside the exhausted window only refreshes the shield deadline that
                // AnimateShield reads.
                shieldTimer = Time.time + 0.5f;
                GameManager5.instance.audio.PlayOneShot(shieldSFX);
            } 
           
		}
	}

	void OnMouseDown()
	{
        // Clicking or tapping the enemy fires the player's shot at the enemy's position.
        GameManager5.instance.character.Cast(transform.position);
	}


    void AnimateShield()
    {
        shield.SetActive(Time.time < shieldTimer);
    }

    void StartFlash()
    {
        iTween.ColorTo(gameObject, iTween.Hash("color", new Color(0.8f,0.8f, 0.8f), "time", 0.3f, "looptype", iTween.LoopType.pingPong));
    }

    void StopFlash()
    {
        // The looping flash is stopped first so that the tween back to white is not overridden.
        iTween.Stop(gameObject);
        iTween.ColorTo(gameObject, Color.white, 0.5f);
    }
}
