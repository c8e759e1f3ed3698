// Stand-in for the EasyTouch plugin: turns the host's taps and swipes into its static
// gesture events. The picked object is the one the host names; EasyTouch picks only an active
// object with an enabled 2D collider (CanPick). The finger's screen point is also the mouse point.
using System;
using UnityEngine;

public class Gesture
{
	public int fingerIndex;
	public GameObject pickedObject;
	public EasyTouch.SwipeDirection swipe;
	public Vector2 position;

	public Vector3 GetTouchToWorldPoint(float z)
	{
		var cam = Camera.main;
		var p = new Vector3(position.x, position.y, z);
		return cam ? cam.ScreenToWorldPoint(p) : p;
	}

	public Vector3 GetTouchToWorldPoint(Vector3 position3D) => GetTouchToWorldPoint(position3D.z);
}

public class EasyTouch : MonoBehaviour
{
	public enum SwipeDirection { None, Left, Right }

	public delegate void TouchStartHandler(Gesture gesture);
	public delegate void TouchDownHandler(Gesture gesture);
	public delegate void TouchUpHandler(Gesture gesture);
	public delegate void DoubleTapHandler(Gesture gesture);
	public delegate void DragStartHandler(Gesture gesture);
	public delegate void DragHandler(Gesture gesture);
	public delegate void SwipeStartHandler(Gesture gesture);
	public delegate void SwipeHandler(Gesture gesture);
	public delegate void SwipeEndHandler(Gesture gesture);

	public static event TouchStartHandler On_TouchStart;
	public static event TouchDownHandler On_TouchDown;
	public static event TouchUpHandler On_TouchUp;
	public static event DoubleTapHandler On_DoubleTap;
	public static event DragStartHandler On_DragStart;
	public static event DragHandler On_Drag;
	public static event SwipeStartHandler On_SwipeStart;
	public static event SwipeHandler On_Swipe;
	public static event SwipeEndHandler On_SwipeEnd;

	/// <summary>Whether a finger on this object would pick it: active, with an enabled 2D collider.</summary>
	public static bool CanPick(GameObject go)
	{
		if (!go || !go.activeInHierarchy) return false;
		var collider = go.GetComponent<Collider2D>();
		return collider != null && collider.enabled;
	}

	static Gesture At(GameObject picked, Vector2 screen, SwipeDirection swipe = SwipeDirection.None)
	{
		Input.mousePosition = screen;
		return new Gesture { pickedObject = CanPick(picked) ? picked : null, position = screen, swipe = swipe };
	}

	static void Raise(Delegate handlers, Gesture gesture, string what)
	{
		if (handlers == null) return;
		foreach (var h in handlers.GetInvocationList())
		{
			try { h.DynamicInvoke(gesture); }
			catch (Exception e) { Engine.Error("EasyTouch." + what, e); }
		}
	}

	/// <summary>A finger goes down on an object (its point on the screen's centre unless given).</summary>
	public static void TouchStart(GameObject picked, Vector2? screen = null)
	{
		var g = At(picked, screen ?? new Vector2(Screen.width / 2f, Screen.height / 2f));
		Raise(On_TouchStart, g, "On_TouchStart");
		Raise(On_TouchDown, g, "On_TouchDown");
	}

	/// <summary>The finger lifts from an object.</summary>
	public static void TouchUp(GameObject picked, Vector2? screen = null)
	{
		var g = At(picked, screen ?? new Vector2(Screen.width / 2f, Screen.height / 2f));
		Raise(On_TouchUp, g, "On_TouchUp");
	}

	/// <summary>A finger moves across the screen from one point to another with no object under it.</summary>
	public static void SwipeStep(Vector2 at, SwipeDirection direction, int phase)
	{
		var g = At(null, at, direction);
		if (phase == 0) Raise(On_SwipeStart, g, "On_SwipeStart");
		else if (phase == 1) Raise(On_Swipe, g, "On_Swipe");
		else Raise(On_SwipeEnd, g, "On_SwipeEnd");
	}
}
