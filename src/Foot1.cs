/*
 * Landing on a platform while falling bounces the parent character and folds that platform.
 */
using UnityEngine;

public class Foot1 : MonoBehaviour {
	void OnTriggerEnter2D(Collider2D other){
			if(other.tag == "Platform"){
			if(transform.parent.rigidbody2D.velocity.y < 0){
				transform.parent.GetComponent<Character1>().Jump();
				other.GetComponent<Platform1>().Fold();
			}
		}
	}
}
