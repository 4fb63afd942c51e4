/*
 * Builds and scrolls the level 3 scenery. Three border tiles per side are stacked and moved
 * downward, and the lowest pair wraps to the top once it falls below the view. Background layers
 * slide down at different rates. In replay, two extra magic pickups are spawned at start.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameManager3 : MonoBehaviour 
{
	// variables
	public GameObject borderPrefab;
	public Transform leftBorderParent;
	public Transform rightBorderParent;
	private float tileSize;
	public float borderSpeed;
	public Transform BG1;
	public Transform BG2;
	public Transform clouds;
	private float speed;
	private Queue<Transform> leftBorder = new Queue<Transform>();
	private Queue<Transform> rightBorder = new Queue<Transform>();
	public GameObject magicPrefab;

	// Use this for initialization
	void Start()
	{
		// Keeps the screen from dimming during play.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		StartBorders();
		if(Prefs.IsReplay) {
			GameObject.Instantiate(magicPrefab);
			GameObject.Instantiate(magicPrefab);
		}

	}

	
	// Update is called once per frame
	void Update()
	{
		UpdateBorders();
		UpdateBG();
	}

	void StartBorders()
	{
		// The prefab's renderer height sets both the stacking distance and the wrap step.
		tileSize = borderPrefab.renderer.bounds.size.y;
		
		for(int i=0; i<3; ++i)
		{
			Transform border = (GameObject.Instantiate(borderPrefab) as GameObject).transform;
			border.parent = leftBorderParent;
			border.localPosition = new Vector3(0,i*tileSize);
			leftBorder.Enqueue(border);
			
			border = (GameObject.Instantiate(borderPrefab) as GameObject).transform;
            border.parent = rightBorderParent;
			border.localPosition = new Vector3(0, i * tileSize);
			// Negative scale mirrors the right-hand tiles.
			border.localScale *= -1;
			rightBorder.Enqueue(border);
		}
		leftBorderParent.position = new Vector2(-Manager.CameraSize.x,-6);
		rightBorderParent.position = new Vector2(Manager.CameraSize.x,-6);
	}

	void UpdateBorders()
	{
		leftBorderParent.Translate(0, -borderSpeed*Time.deltaTime, 0);
		rightBorderParent.Translate(0, -borderSpeed*Time.deltaTime, 0);
		
		// Only the left queue's front tile is tested, and both sides wrap together since their
		// parents move in step. At most one pair wraps per frame.
		if(leftBorder.Peek().position.y < Camera.main.transform.position.y - Manager.CameraSize.y - tileSize)
		{
			Transform border = leftBorder.Dequeue();
			leftBorder.Enqueue(border);
			// The tile was re-enqueued at the back, so moving it up by Count tiles (3 × tileSize)
			// places it just above the highest tile.
			border.position += new Vector3(0,leftBorder.Count * tileSize);
			
			border = rightBorder.Dequeue();
			rightBorder.Enqueue(border);
			border.position += new Vector3(0, rightBorder.Count * tileSize);
		}
	}

    void UpdateBG()
    {
		// Clouds, BG1 and BG2 drift down at 0.15, 0.25 and 0.35 units per second.
		speed = -Time.deltaTime * 0.5f;
		clouds.localPosition += new Vector3(0, speed * 0.3f);
		BG1.localPosition += new Vector3(0, speed * 0.5f);
		BG2.localPosition += new Vector3(0, speed * 0.7f);
    }
}
