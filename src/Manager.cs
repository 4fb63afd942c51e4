using UnityEngine;

public static class Manager
{
	/// <summary>
	/// Half width and half height of the main orthographic camera's view, in world units.
	/// </summary>
	public static Vector2 CameraSize
	{
		get { return new Vector2(Camera.main.orthographicSize * Camera.main.aspect, Camera.main.orthographicSize); }
	}
}
