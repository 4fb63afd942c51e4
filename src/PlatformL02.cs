using UnityEngine;

/// <summary>
/// A platform over the water; odd slots slide along z between minLimit and maxLimit, pausing at
/// each end.
/// </summary>
public class PlatformL02 : MonoBehaviour 
{
	// variables
	public float maxLimit;
	public float minLimit;
	public float waitDelay;
	public GameObject subPlatform;
	[HideInInspector]
	public PlayerL02 player;
	private float velocity;
	private float waitTimer;
	private int direction = 1;


	void Start()
	{


	}
	
	void Update()
	{
		// Check if the platform is too far and can be recycled
		if(player.transform.position.x > transform.position.x+40.0f) {
			resetPlatform();
		}
	}
	
	void FixedUpdate()
	{
		// Zero velocity marks a static platform; it never moves.
		if(velocity > 0) {
			if(waitTimer <= 0.0f) {
				Vector3 pos=rigidbody.position;
				Vector3 velocityVector=direction*Vector3.forward;
				rigidbody.MovePosition(pos+velocityVector*velocity*Time.deltaTime);
				// Clamps to the limit and reverses, then waits waitDelay before moving again.
				if(rigidbody.position.z < minLimit) {
					pos.z=minLimit;
					rigidbody.MovePosition(pos);
					direction=-direction;
					waitTimer=waitDelay;
				}
				if(rigidbody.position.z > maxLimit) {
					pos.z=maxLimit;
					rigidbody.MovePosition(pos);
					direction=-direction;
					waitTimer=waitDelay;
				}
			}
			else {
				waitTimer-=Time.deltaTime;
			}
		}
	}

	
	/// <summary>
	/// Activate the specified position and shouldMove.
	/// </summary>
	/// <param name="position">Position.</param>
	/// <param name="shouldMove">If set to <c>true</c> should move.</param>
	public void activate(float position, bool shouldMove)
	{
		// Set the platform movement attributes
		velocity=(shouldMove)?Random.Range(6.0f,10.0f):0.0f;
		// Moving platforms hold still for one second after they appear.
		waitTimer=(shouldMove)?1.0f:0.0f;
		// Values 0 to 50 give -1, so the chance is a little above half.
		direction=(Random.Range(0,100)>50)?1:-1;
		// Set the platform position and reactivate it
		transform.position=new Vector3(position,0.0f,Random.Range(minLimit,maxLimit));
		gameObject.SetActive(true);
		subPlatform.SetActive(false);
	}


	/// <summary>
	/// Activates the sub platform.
	/// </summary>
	public void activateSubPlatform()
	{
		// Check that the subPlatform is on a different position from the player
		float avoidPosition=transform.position.z;
		float newPosition=0.0f;
		int detected=0;
		do {
			newPosition=Random.Range(minLimit,maxLimit);
			detected++;
		} while(Mathf.Abs(newPosition-avoidPosition) < 12.0f && detected < 100.0f);
		if(detected < 100.0f) {
			subPlatform.transform.position=new Vector3(transform.position.x,0.0f,newPosition);
			subPlatform.SetActive(true);
		}
	}

	/// <summary>
	/// Handled by GameManagerL02.resetPlatform on the parent object, so platforms must stay
	/// children of the manager.
	/// </summary>
	private void resetPlatform()
	{
        // Send a message to the GameManager that this platform is available for being reset
		transform.parent.gameObject.SendMessage("resetPlatform",this);
	}
}
