using UnityEngine;

public class CoinL04 : MonoBehaviour 
{
	// variables
	public PlayerL04 player;

	void Start()
	{
	}
	
	void Update()
	{
		// Check if it's too far and can be reused
		if(player.transform.position.x > transform.position.x+10.0f) {
			gameObject.SetActive(false);
		}
	}
	
	public void activate(Vector3 position)
	{
		transform.position=position;
		gameObject.SetActive(true);
	}
	
	public void deactivate()
	{
		gameObject.SetActive(false);
	}	
}
