/*
 * Sets up the level: hides touch controls off mobile, fills the Magic1 pool, and builds two
 * mirrored columns of four border tiles. Each frame it moves the borders and two backgrounds at
 * fractions of the camera height for parallax. It also recycles the lowest border tile to the top
 * once it drops below view and pins the touch buttons near the screen edges.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameManager1 : MonoBehaviour {
	public GameObject magic1Prefab;
	public GameObject borderPrefab;
	public Transform leftBorderParent, rightBorderParent;
	private float tileSize;

	public Transform BG1, BG2;
	private float bg2offset;

    public Transform touchUI;
    public Transform touchLeft;
    public Transform touchRight;

	private Queue<Transform> leftBorder = new Queue<Transform>();
	private Queue<Transform> rightBorder = new Queue<Transform>();

	void Start () {
		if(!InputManager.IsMobile)
			touchUI.gameObject.SetActive(false);

		Magic1.Init(magic1Prefab);

		// BG2's starting height is kept so that its parallax offset is added on top of it.
		bg2offset = BG2.position.y;

		StartBorders();
	}

	void StartBorders() {
		tileSize = borderPrefab.renderer.bounds.size.y;
		for (int i = 0; i < 4; i++) {
			Transform border = (Instantiate(borderPrefab) as GameObject).transform;
			border.parent = leftBorderParent;
			border.localPosition = new Vector3(0, i * tileSize);
			leftBorder.Enqueue(border);

			border = (Instantiate(borderPrefab) as GameObject).transform;
			border.parent = rightBorderParent;
			border.localPosition = new Vector3(0, i * tileSize);
			// The negative scale mirrors the right-hand tiles against the left column.
			border.localScale *= -1;
			rightBorder.Enqueue(border);
		}

		leftBorderParent.position = new Vector2(-Manager.CameraSize.x, -6);
		rightBorderParent.position = new Vector2(Manager.CameraSize.x, -6);
	}

	void Update () {
		UpdateParalaxe();
		UpdateBorders();
        UpdateTouchUI();
	}

	void UpdateParalaxe() {
		leftBorderParent.position = new Vector2(-Manager.CameraSize.x, -6 + Camera.main.transform.position.y / 5);
		rightBorderParent.position = new Vector2(Manager.CameraSize.x, -6 + Camera.main.transform.position.y / 5);

		BG1.localPosition = new Vector2(0, -(Camera.main.transform.position.y * .055f));
		BG2.localPosition = new Vector2(0, -(Camera.main.transform.position.y * .06f) + bg2offset);
	}

	void UpdateBorders() {
		// Both queues are filled and recycled together, so the left head stands for both. A
		// dequeued tile moves up by Count (4) tile heights, landing just above the top one: with
		// tiles at 0..3 tile heights, the one at 0 moves to 4.
		if (leftBorder.Peek().position.y < Camera.main.transform.position.y - Manager.CameraSize.y - tileSize) {
			Transform border = leftBorder.Dequeue();
			leftBorder.Enqueue(border);

			border.position += new Vector3(0, leftBorder.Count * tileSize);

			border = rightBorder.Dequeue();
			rightBorder.Enqueue(border);

			border.position += new Vector3(0, rightBorder.Count * tileSize);
		}
	}

    void UpdateTouchUI() {
        touchLeft.position = new Vector2(-Manager.CameraSize.x + 4, touchLeft.position.y);
        touchRight.position = new Vector2(Manager.CameraSize.x - 4, touchLeft.position.y);
    }
}
