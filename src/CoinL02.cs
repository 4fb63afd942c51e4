/*
 * Keeps a coin at height 4, riding its platform's body each physics step when one is set, and
 * hides it once the player is 40 units past.
 */
using UnityEngine;

public class CoinL02 : MonoBehaviour {
	public PlayerL02 player;
	public Transform platform;
	
	void Start () {
	}

	void Update () {
		if(player.transform.position.x > transform.position.x + 40){
			gameObject.SetActive(false);
		}
	}

	void FixedUpdate() {
		if(platform != null) {
			Vector3 pos = platform.rigidbody.position;
			pos.y = 4;
			this.transform.position = pos;
		}
	}

	public void activate(Vector3 position) {
		position.y = 4;
		this.transform.position = position;
		gameObject.SetActive(true);
	}

	public void deactivate() {
		gameObject.SetActive(false);
	}
}
