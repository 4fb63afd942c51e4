/*
 * Keeps three strips of background tiles under the camera by leapfrogging. When the camera passes
 * a tile by a set margin, that tile jumps ahead by the strip's full length, and the strip's index
 * moves to the next tile, wrapping to 0. It also slides the water texture. reset lines the tiles
 * up again from fixed starting x values.
 */
using UnityEngine;

public class ScrollL02 : MonoBehaviour 
{
	// variables
	public Transform cameraGameplay;
	public Transform[] grassUp;
	public Transform[] water;
	public Transform[] grassBottom;
	public float grassUpWidth;
	public float waterWidth;
	public float grassBottomWidth;
	private int grassUpIndex;
	private int waterIndex;
	private int grassBottomIndex;
	private float waterOffset;

	void Start()
	{
		// Initialitation is made in the reset method
	}

	void Update()
	{
		// Grass tiles move once the camera passes x + width + 24; water moves with no margin.
		if(cameraGameplay.position.x > grassUp[grassUpIndex].position.x+grassUpWidth+24.0f) {
			Vector3 position=grassUp[grassUpIndex].position;
			// Jumping by Length × width places the tile right after the last one; with 4 tiles of
			// width 10, a tile at 0 moves to 40.
			position.x+=grassUp.Length*grassUpWidth;
			grassUp[grassUpIndex].position=position;
			// Only one tile per strip moves per frame, checked in index order.
			grassUpIndex++;
			if(grassUpIndex > grassUp.Length-1) {
				grassUpIndex=0;
			}
		}
		if(cameraGameplay.position.x > water[waterIndex].position.x+waterWidth) {
			Vector3 position=water[waterIndex].position;
			position.x+=water.Length*waterWidth;
			water[waterIndex].position=position;
			waterIndex++;
			if(waterIndex > water.Length-1) {
				waterIndex=0;
			}
		}
		if(cameraGameplay.position.x > grassBottom[grassBottomIndex].position.x+grassBottomWidth+24.0f) {
			Vector3 position=grassBottom[grassBottomIndex].position;
			position.x+=grassBottom.Length*grassBottomWidth;
			grassBottom[grassBottomIndex].position=position;
			grassBottomIndex++;
			if(grassBottomIndex > grassBottom.Length-1) {
				grassBottomIndex=0;
			}
		}
	}
	
	void FixedUpdate()
	{
		// The offset is added once per step, and all tiles share the same value.
		waterOffset+=0.01f*Time.deltaTime;
		if(waterOffset > 1.0f) {
			waterOffset--;
		}
		for(int i=0; i<water.Length; i++) {
			water[i].renderer.material.mainTextureOffset=new Vector2(waterOffset,0.0f);
		}
	}


	/// <summary>
	/// Reset this instance.
	/// </summary>
	public void reset()
	{
		// Grass strips start at x = -10 and water at 12, each tile one width after the one before,
		// so the leapfrog step in Update lands tiles end to end.
		grassUpIndex=0;
		waterIndex=0;
		grassBottomIndex=0;
		for(int i=0; i<grassUp.Length; i++) {
			Vector3 newPosition=grassUp[i].position;;
			newPosition.x=-10.0f+i*grassUpWidth;
			grassUp[i].position=newPosition;
		}
		for(int i=0; i<water.Length; i++) {
			Vector3 newPosition=water[i].position;;
			newPosition.x=12.0f+i*waterWidth;
			water[i].position=newPosition;
		}
		for(int i=0; i<grassBottom.Length; i++) {
			Vector3 newPosition=grassBottom[i].position;;
			newPosition.x=-10.0f+i*grassBottomWidth;
			grassBottom[i].position=newPosition;
		}
	}
}
