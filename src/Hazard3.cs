/*
 * Falling obstacle for level 3. When it hits a platform it respawns above the view at a random x
 * within 80% of Manager.CameraSize.x either side, with a new random spin. Touching the player
 * calls Die.
 */
using UnityEngine;

public class Hazard3 : MonoBehaviour
{
    float GetNewRandomAngularVelociy
    {
        get
        {
            // Random sign times 50 to 199 degrees per second; the int overload of Random.Range
            // excludes 200.
            return Mathf.Sign(Random.value - 0.5f) * Random.Range(50, 200);
        }
    }

    Vector2 GetNewRandomPosition
    {
        get
        {
			return new Vector2(Random.Range(-Manager.CameraSize.x*0.8f, Manager.CameraSize.x*0.8f), Manager.CameraSize.y + Random.Range(1f, 7f));
        }
    }

    void Start()
    {
        Reset();
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        switch (other.tag)
        {
            case "Platform":
                Reset();
                break;
            case "Player":
                other.GetComponent<Character3>().Die();
                break;
        }
    }
    public void Reset()
    {
        transform.position = GetNewRandomPosition;
        rigidbody2D.angularVelocity = GetNewRandomAngularVelociy;
        rigidbody2D.velocity = Vector2.zero;
    }
}
