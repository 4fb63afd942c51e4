/*
 * Clicking sets Time.timeScale back to 1 and hides the pop-up.
 */
using UnityEngine;

public class SnifferButton : MonoBehaviour {

	public GameObject popUp;

	void OnMouseUpAsButton() {
		Time.timeScale = 1.0f;
		popUp.SetActive(false);
	}
}
