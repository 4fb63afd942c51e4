/*
 * Moves right at 15 units per second while behind the player and never moves back; reset restores
 * the Awake position.
 */
using UnityEngine;

public class FollowPlayerL02 : MonoBehaviour {
	public PlayerL02 player;

	private Vector3 startPosition;

	private float velocity = 15;

	void Awake () {
		startPosition = transform.position;
	}

	void Update () {
		if(transform.position.x < player.transform.position.x) {
			transform.position += velocity * Vector3.right * Time.deltaTime;
		}
	}

	public void reset() {
		transform.position = startPosition;
	}
}
