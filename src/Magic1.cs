/*
 * Pools collectibles. Init creates five inactive copies of the prefab under the Magics object, and
 * CreateMagic activates the first inactive one at a position. Each copy hides itself once it falls
 * below the camera view, which returns it to the pool.
 */
using UnityEngine;
using System.Collections.Generic;

public class Magic1 : MonoBehaviour {
	static List<GameObject> magics; 

	private static int maxMagicsOnScreen = 5;

	void Update () {
		if(transform.position.y < Camera.main.transform.position.y - Manager.CameraSize.y){
			gameObject.SetActive(false);
		}
	}

	public static void Init(GameObject magic1Prefab){
		Transform parent = GameObject.Find("Magics").transform;
		magics = new List<GameObject>(maxMagicsOnScreen);
		for (int i = 0; i < maxMagicsOnScreen; i++) {
			GameObject instance = Instantiate(magic1Prefab) as GameObject;
			instance.transform.parent = parent;
			instance.SetActive(false);
			magics.Add(instance);
		}
	}
	
	public static void CreateMagic(Vector2 pos){
		// With all five copies active, the request is dropped.
		foreach (GameObject magic1 in magics) {
			if(!magic1.activeInHierarchy){
				magic1.SetActive(true);
				magic1.transform.position = pos;
				return;
			}
		}
	}
}
