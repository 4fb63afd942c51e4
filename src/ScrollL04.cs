/*
 * Recycles a row of ground tiles. When the camera is 24 units past the right edge of the leftmost
 * tile, that tile jumps ahead by the row's total width, and the next tile becomes the leftmost.
 */
using UnityEngine;

public class ScrollL04 : MonoBehaviour 
{
    public Transform cameraGameplay;
    public Transform[] ground;
    public float groundWidth;

    private int groundIndex;

	void Start () 
    {
        
	}
	
	void Update () 
    {
        if (cameraGameplay.position.x > ground[groundIndex].position.x + groundWidth + 24)
        {
            Vector3 newGroundPosition = ground[groundIndex].position;
            // Example: three 20-unit tiles at -10, 10 and 30; the first one moves once camera x
            // exceeds 34, to 50.
            newGroundPosition.x += ground.Length * groundWidth;
            ground[groundIndex].position = newGroundPosition;
            groundIndex++;
            if (groundIndex > ground.Length - 1)
            {
                groundIndex = 0;
            }
        }
	}
	
    public void reset()
    {
        groundIndex = 0;

        for (int i = 0; i < ground.Length; i++)
        {
            Vector3 newGroundPosition = ground[i].position;
            // Lays the tiles edge to edge from x -10 in array order, which Update relies on.
            newGroundPosition.x = -10 + i * groundWidth;
            ground[i].position = newGroundPosition;
        }
    }
}
