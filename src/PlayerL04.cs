/*
 * Moves the level 4 player in physics steps. It drifts right at constant speed and moves up or
 * down toward a held pointer or the arrow keys, clamped between -8 and 5. Touching an obstacle
 * marks it dead for GameManagerL04 to handle. Touching a coin raises a score kept in saved prefs
 * and returns the coin to its pool.
 */
using UnityEngine;

public class PlayerL04 : MonoBehaviour
{
    public Camera cameraGameplay;
    [HideInInspector]
    public bool isAlive;

    float upperLimit = 5f;
    float lowerLimit = -8f;

    float verticalVelocity = 20f;
    float horizontalVelocity = 10f;

    [HideInInspector]
    public int score
    {
        set
        {
            Prefs.Set(Prefs.Type.Level4Points, value);
			PlayerPrefs.Save();
        }

        get
        {
            if (!Prefs.HasKey(Prefs.Type.Level4Points))
            {
                Prefs.Set(Prefs.Type.Level4Points, 0);
            }
            return Prefs.Get(Prefs.Type.Level4Points);
        }
    }
	
    void Start()
    {

    }

    void FixedUpdate()
    {
        if (isAlive && Time.timeScale > 0)
        {
            Vector3 newPosition = rigidbody.position;
            Vector3 inputTouchWorldPos = Vector3.zero;

            if (Input.GetMouseButton(0))
            {
                inputTouchWorldPos = cameraGameplay.ScreenToWorldPoint(Input.mousePosition);
                
                // A dead zone of 0.5 units keeps the player from jittering when the pointer is
                // level with it.
                if (Mathf.Abs(inputTouchWorldPos.y - transform.position.y) > 0.5f)
                {
					// Upward moves are refused for a press that is both 14 or more units right of
					// the camera and at y 8 or above.
					if (inputTouchWorldPos.y > transform.position.y && (inputTouchWorldPos.x - cameraGameplay.transform.position.x < 14f || inputTouchWorldPos.y < 8f))
                    {
                        // In FixedUpdate, Time.deltaTime is the fixed step; at 0.02 seconds this
                        // moves 0.4 units, and the rightward drift is 0.2.
                        newPosition.y += verticalVelocity * Time.deltaTime;
                        if (newPosition.y > upperLimit)
                        {
                            newPosition.y = upperLimit;
                        }
                    }
                    else if(inputTouchWorldPos.y < transform.position.y)
                    {
                        newPosition.y -= verticalVelocity * Time.deltaTime;
                        if (newPosition.y < lowerLimit)
                        {
                            newPosition.y = lowerLimit;
                        }
                    }
                }
            }

            // The keys are checked after the pointer, so both together can move twice the distance
            // in one step before the clamp.
            if (Input.GetKey(KeyCode.UpArrow))
            {
                newPosition.y += verticalVelocity * Time.deltaTime;
                if (newPosition.y > upperLimit)
                {
                    newPosition.y = upperLimit;
                }
            }
            else if (Input.GetKey(KeyCode.DownArrow))
            {
                newPosition.y -= verticalVelocity * Time.deltaTime;
                if (newPosition.y < lowerLimit)
                {
                    newPosition.y = lowerLimit;
                }
            }

            newPosition.x += horizontalVelocity * Time.deltaTime;

            rigidbody.MovePosition(newPosition);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Enemy"))
        {
            Analytics.gua.addItemName("Death: " + score + " magics at level 4");
            // GameManagerL04 polls this flag to stop time and show the popup.
            isAlive = false;
        }
        else if (other.CompareTag("Coin"))
        {
            score++;
            CoinL04 coin = other.GetComponent<CoinL04>();
            coin.deactivate();
            AudioManagerL04.Instance.playScore();
        }
    }

    public void reset()
    {
        // The score is left as stored; only life and position are reset.
        isAlive = true;
        transform.position = Vector3.zero;
    }
}
