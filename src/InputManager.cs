using UnityEngine;

/// <summary>
/// Touch zones in viewport rectangles; off a phone the held mouse stands for the touch.
/// </summary>
public static class InputManager
{
	public static bool IsMobile
	{
		get { return Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer; }
	}

	public static bool Check(Rect area)
	{
		if (!IsMobile)
			return Input.GetMouseButton(0) && area.Contains(ToViewport(Input.mousePosition));

		foreach (Touch touch in Input.touches)
			if (area.Contains(ToViewport(touch.position)))
				return true;
		return false;
	}

	/// <summary>
	/// For the mouse, Began is the frame the button goes down.
	/// </summary>
	public static bool Check(Rect area, TouchPhase phase)
	{
		if (!IsMobile)
			return (phase == TouchPhase.Began ? Input.GetMouseButtonDown(0) : Input.GetMouseButton(0)) && area.Contains(ToViewport(Input.mousePosition));

		foreach (Touch touch in Input.touches)
			if (touch.phase == phase && area.Contains(ToViewport(touch.position)))
				return true;
		return false;
	}

	static Vector2 ToViewport(Vector2 screen)
	{
		return new Vector2(screen.x / Screen.width, screen.y / Screen.height);
	}
}
