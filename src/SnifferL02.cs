/*
 * Pooled level 2 enemy that alternates a 5 second wait with a 2 second attack. During the attack,
 * areaAttack is enabled and a dust sprite fades in, shrinks and moves along z. The attack sound
 * plays only while the sniffer is on screen. It disables itself once the player is 40 units past
 * it.
 */
using UnityEngine;

public class SnifferL02 : MonoBehaviour 
{
	// variables
	public PlayerL02 player;
	public tk2dSpriteAnimator sprite;
	public tk2dSprite dust;
	public GameObject areaAttack;
	private float attackDelay=5.0f;
	private float attackDuration=2.0f;
	private float waitTimer;
	private float attackTimer;
	private bool isVisible;
	private float dustAlpha;
    private float dustScale;

	void Start()
	{
	}
	
	void Update()
	{
		// Check if the sniffer is too far and can be recycled
		if(player.transform.position.x > transform.position.x+40.0f) {
			gameObject.SetActive(false);
		}
		// Check for the attack
		if(waitTimer > 0.0f) {
			waitTimer-=Time.deltaTime;
			// The attack starts on the frame the wait crosses zero; the wait stays at or below 0
			// until the attack ends and refills it.
			if(waitTimer <= 0.0f) {
				if(isVisible) {
					AudioManagerL02.Instance.playSnifferAttack();
				}
				sprite.Play("SnifferAttack");
				areaAttack.SetActive(true);
				attackTimer=attackDuration;
				dust.transform.localPosition=new Vector3(-0.8f,-0.3f,-35.0f);
				dust.transform.localScale=new Vector3(3.0f,3.0f,3.0f);
				dust.color=new Color(1.0f,1.0f,1.0f,0.0f);
                dustAlpha = 0.0f;
                dustScale = 3.0f;
				dust.gameObject.SetActive(true);
			}
		}
		if(attackTimer > 0.0f) {
			attackTimer-=Time.deltaTime;
			// Each step is divided by attackDuration, so over the full 2 seconds alpha rises by 2
			// (reaching 1 after one second), scale falls by 2.5 from 3 to 0.5, and the dust
			// travels 32.3 units along z.
			dustAlpha+=2.0f*Time.deltaTime/attackDuration;
			dust.color=new Color(1.0f,1.0f,1.0f,dustAlpha);
			dust.transform.position+=32.3f*Vector3.forward*Time.deltaTime/attackDuration;
			dustScale-=2.5f*Time.deltaTime/attackDuration;
			dust.transform.localScale=new Vector3(dustScale,dustScale,dustScale);
			if(attackTimer <= 0.0f) {
				dust.gameObject.SetActive(false);
				areaAttack.SetActive(false);
				waitTimer=attackDelay;
			}
		}
	}

	void OnBecameVisible()
	{
		isVisible=true;
	}

	void OnBecameInvisible()
	{
		isVisible=false;
	}


	public void activate(Vector3 position)
	{
		// Fixed y and z put the sniffer at a set height and depth whatever the platform's z.
		position.y=3.2f;
		position.z=12.0f;
		transform.position=position;
		waitTimer=attackDelay;
		attackTimer=0.0f;
		sprite.SetFrame(0);
		sprite.Stop();
		gameObject.SetActive(true);
		areaAttack.SetActive(false);
		dust.gameObject.SetActive(false);
	}

	public void deactivate()
	{
		gameObject.SetActive(false);
	}
}
