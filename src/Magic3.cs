/*
 * Collectible for level 3 that appears 2 to 4 units above Manager.CameraSize.y, within 70% of
 * CameraSize.x either side. Touching the player awards a point through AddPoint, and touching a
 * platform or the player respawns it.
 */
using UnityEngine;

public class Magic3 : MonoBehaviour
{
    private Vector2 GetNewRandomPosition
    {
        get
        {
            return new Vector2(Random.Range(-Manager.CameraSize.x*0.7f, Manager.CameraSize.x*0.7f), Manager.CameraSize.y + Random.Range(2f, 4f));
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
                Reset();
                other.GetComponent<Character3>().AddPoint();
                break;
        }
    }

    void Reset()
    {
        transform.position = GetNewRandomPosition;
        // Velocity is zeroed on respawn, so each fall starts from rest.
        rigidbody2D.velocity = Vector2.zero;
    }
}
