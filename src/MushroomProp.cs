/*
 * Background prop that sinks at speed units per second while bobbing on a sine wave. When it
 * touches a platform, it jumps to a random spot 4 to 6 units above Manager.CameraSize.y and gets
 * new bob values.
 */
using UnityEngine;

public class MushroomProp : MonoBehaviour
{
    private float oscillationSpeed;
    private float oscillationOffset;
    public float speed;

    float GetRandomOscillationSpeed
    {
        get
        {
            return Random.Range(1.5f, 2.5f);
        }
    }

    float GetRandomOscillationOffset
    {
        get
        {
            return Random.Range(0.6f, 0.8f);
        }
    }

    Vector2 GetNewRandomPosition
    {
        get
        {
			return new Vector2(Random.Range(-Manager.CameraSize.x*0.8f, Manager.CameraSize.x*0.8f), Manager.CameraSize.y + Random.Range(4f, 6f));
        }
    }
    void Start()
    {
        // Start only picks bob values and keeps the scene position; Reset is what moves it.
        oscillationSpeed = GetRandomOscillationSpeed;
        oscillationOffset = GetRandomOscillationOffset;
    }

    void Update()
    {
        // The sine term is a velocity, so the bob moves the prop at most offset / oscillationSpeed
        // either side of its path, e.g. 0.7 / 2 = 0.35 units.
        transform.Translate(0, Mathf.Sin(Time.time * oscillationSpeed) * oscillationOffset * Time.deltaTime, 0);
        transform.Translate(0, -speed * Time.deltaTime, 0);
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        switch (other.tag)
        {
            case "Platform":
                Reset();
                break;
        }
    }

    public void Reset()
    {
        transform.position = GetNewRandomPosition;
        oscillationSpeed = GetRandomOscillationSpeed;
        oscillationOffset = GetRandomOscillationOffset;
    }
}
