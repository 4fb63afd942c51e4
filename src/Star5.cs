/*
 * Tappable falling star. It appears above the camera view, waits 1 to 2 seconds, falls 7 units
 * over 7 seconds and then restarts. A tap gives Character5 a point and restarts it at once.
 */
using UnityEngine;
using System.Collections;

public class Star5 : MonoBehaviour
{
    Vector2 GetNewRandomPosition  {
        get {
            return new Vector2(Random.Range(-2f, 6f), Manager.CameraSize.y + Random.Range(2, 4f));
        }
    }

    void Start()
    {
        Reset();
    }
    
	IEnumerator ResetCoroutine()
	{
		// Stopping the tween and the pending Reset keeps a tap from leaving a second fall or
		// restart running.
		iTween.Stop(gameObject);
		CancelInvoke("Reset");
		transform.position = GetNewRandomPosition;
		yield return new WaitForSeconds(Random.Range(1f, 2f));

		Invoke("Reset", 7f);
		iTween.MoveBy(gameObject, new Vector2(0, -7f), 7f);
	}

	void Reset()
	{
		StartCoroutine( ResetCoroutine ());
	}
	

	void OnMouseDown()
	{
        GameManager5.instance.character.AddPoint();
        Reset();
    }
}
