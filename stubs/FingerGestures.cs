// Stand-in for FingerGestures (outside code, the touch input): its static events and handler types.
// The player raises them from the user's typed gestures.
using UnityEngine;

public static class FingerGestures
{
	public delegate void TapEventHandler(Vector2 fingerPos, int tapCount);
	public delegate void DragBeginEventHandler(Vector2 fingerPos, Vector2 startPos);
	public delegate void DragMoveEventHandler(Vector2 fingerPos, Vector2 delta);
	public delegate void PinchMoveEventHandler(Vector2 fingerPos1, Vector2 fingerPos2, float delta);
	public delegate void RotationMoveEventHandler(Vector2 fingerPos1, Vector2 fingerPos2, float rotationAngleDelta);

	public static event TapEventHandler OnTap;
	public static event TapEventHandler OnTwoFingerTap;
	public static event DragBeginEventHandler OnDragBegin;
	public static event DragMoveEventHandler OnDragMove;
	public static event PinchMoveEventHandler OnPinchMove;
	public static event DragMoveEventHandler OnTwoFingerDragMove;
	public static event RotationMoveEventHandler OnRotationMove;

	internal static void Tap(Vector2 at) { OnTap?.Invoke(at, 1); }

	internal static void TwoFingerTap(Vector2 at) { OnTwoFingerTap?.Invoke(at, 1); }

	/// <summary>
	/// Here the begin and a single move fire together; in the library, move events follow over
	/// later frames as the finger slides.
	/// </summary>
	internal static void Drag(Vector2 from, Vector2 delta)
	{
		OnDragBegin?.Invoke(from, from);
		OnDragMove?.Invoke(new Vector2(from.x + delta.x, from.y + delta.y), delta);
	}

	internal static void Pinch(Vector2 finger1, Vector2 finger2, float delta) { OnPinchMove?.Invoke(finger1, finger2, delta); }

	internal static void TwoFingerDrag(Vector2 at, Vector2 delta) { OnTwoFingerDragMove?.Invoke(at, delta); }

	internal static void Twist(Vector2 finger1, Vector2 finger2, float angle) { OnRotationMove?.Invoke(finger1, finger2, angle); }
}
