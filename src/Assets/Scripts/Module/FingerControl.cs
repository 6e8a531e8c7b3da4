/*
 * Maps FingerGestures input onto the selected model in EntityInfo. A tap raycasts to select a
 * Model_ object, a one-finger drag rotates it, a pinch scales it, a two-finger drag moves it, a
 * twist spins it around world Z, and a two-finger tap toggles UI hiding. Handlers are subscribed
 * only while the component is enabled. Taps and one-finger drags are ignored while
 * RuntimeInfo.isCancleFinger is set; pinch, two-finger drag and twist are not.
 */
using System;
using UnityEngine;

public class FingerControl : MonoBehaviour
{
	public float rotateSensitivity = 0.25f;

	public float pinchSensitivity = 0.05f;

	public float moveSensitivity = 0.00025f;

	public float zRotateSensitivity = 1f;

	/// <summary>
	/// Locks each one-finger drag to a single rotation axis. It is reset at every drag begin and
	/// chosen on the first move.
	/// </summary>
	private RotateDirectionEnum rotateDir = RotateDirectionEnum.Null;

	private void OnEnable()
	{
		FingerGestures.OnTap += new FingerGestures.TapEventHandler(this.FingerGestures_OnTap);
		FingerGestures.OnTwoFingerTap += new FingerGestures.TapEventHandler(this.FingerGestures_OnTwoFingerTap);
		FingerGestures.OnDragMove += new FingerGestures.DragMoveEventHandler(this.FingerGestures_OnDragMove);
		FingerGestures.OnPinchMove += new FingerGestures.PinchMoveEventHandler(this.FingerGestures_OnPinchMove);
		FingerGestures.OnTwoFingerDragMove += new FingerGestures.DragMoveEventHandler(this.FingerGestures_OnTwoFingerDragMove);
		FingerGestures.OnRotationMove += new FingerGestures.RotationMoveEventHandler(this.FingerGesture_OnRotationMove);
		FingerGestures.OnDragBegin += new FingerGestures.DragBeginEventHandler(this.FingerGestures_OnDragBegin);
	}

	private void OnDisable()
	{
		// Delegates with the same target and method compare equal, so a new instance removes the
		// one added in OnEnable.
		FingerGestures.OnTap -= new FingerGestures.TapEventHandler(this.FingerGestures_OnTap);
		FingerGestures.OnTwoFingerTap -= new FingerGestures.TapEventHandler(this.FingerGestures_OnTwoFingerTap);
		FingerGestures.OnDragMove -= new FingerGestures.DragMoveEventHandler(this.FingerGestures_OnDragMove);
		FingerGestures.OnPinchMove -= new FingerGestures.PinchMoveEventHandler(this.FingerGestures_OnPinchMove);
		FingerGestures.OnTwoFingerDragMove -= new FingerGestures.DragMoveEventHandler(this.FingerGestures_OnTwoFingerDragMove);
		FingerGestures.OnRotationMove -= new FingerGestures.RotationMoveEventHandler(this.FingerGesture_OnRotationMove);
		FingerGestures.OnDragBegin -= new FingerGestures.DragBeginEventHandler(this.FingerGestures_OnDragBegin);
	}

	private void FingerGestures_OnDragBegin(Vector2 fingerPos, Vector2 startPos)
	{
		this.rotateDir = RotateDirectionEnum.Null;
	}

	private void FingerGestures_OnTap(Vector2 fingerPos, int tapCount)
	{
		if (!Singleton<RuntimeInfo>.Instance.isCancleFinger)
		{
			Ray ray = Camera.main.ScreenPointToRay(fingerPos);
			RaycastHit raycastHit;
			if (Physics.Raycast(ray, out raycastHit))
			{
				GameObject gameObject = raycastHit.collider.gameObject;
				// Only objects named with the Model_ prefix from ModelControl.GenerateName can be
				// selected. Reselecting the current model is skipped.
				if (gameObject != null && gameObject.name.Contains("Model_") && Singleton<EntityInfo>.Instance.ModelSelecting != gameObject)
				{
					Singleton<EntityInfo>.Instance.ModelSelecting = raycastHit.collider.gameObject;
				}
			}
		}
	}

	private void FingerGestures_OnTwoFingerTap(Vector2 fingerPos, int tapCount)
	{
		if (!Singleton<RuntimeInfo>.Instance.isCancleFinger)
		{
			Singleton<RuntimeInfo>.Instance.isUIHide = !Singleton<RuntimeInfo>.Instance.isUIHide;
			// The event carries no value; listeners read the new isUIHide state.
			GamePublisher.Publish(EventConst.ARUI_ALL_HIDE, this);
		}
	}

	private void FingerGestures_OnDragMove(Vector2 fingerPos, Vector2 delta)
	{
		if (!Singleton<RuntimeInfo>.Instance.isCancleFinger)
		{
			if (Singleton<EntityInfo>.Instance.ModelSelecting != null)
			{
				if (this.rotateDir == RotateDirectionEnum.Null)
				{
					// Ties go to vertical. A first delta of (3,-5) locks the drag to vertical, and
					// later horizontal motion in the same drag is ignored.
					if (Mathf.Abs(delta.x) > Mathf.Abs(delta.y))
					{
						this.rotateDir = RotateDirectionEnum.Horizontal;
					}
					else
					{
						this.rotateDir = RotateDirectionEnum.Vertical;
					}
				}
				GameObject modelSelecting = Singleton<EntityInfo>.Instance.ModelSelecting;
				delta *= this.rotateSensitivity;
				switch (this.rotateDir)
				{
				case RotateDirectionEnum.Horizontal:
					// A horizontal swipe spins the model around world Y, with the sign of x
					// negated. A vertical swipe tilts it around world X.
					modelSelecting.transform.Rotate(new Vector3(0f, -delta.x, 0f), Space.World);
					break;
				case RotateDirectionEnum.Vertical:
					modelSelecting.transform.Rotate(new Vector3(delta.y, 0f, 0f), Space.World);
					break;
				}
			}
		}
	}

	private void FingerGestures_OnPinchMove(Vector2 fingerPos1, Vector2 fingerPos2, float delta)
	{
		if (Singleton<EntityInfo>.Instance.ModelSelecting != null)
		{
			GameObject modelSelecting = Singleton<EntityInfo>.Instance.ModelSelecting;
			// Only the x component is read, and the result is applied uniformly. At scale 1, a
			// delta of 3 is clamped to 1, giving 1.05; the total stays within 0.3 to 8.
			float scale = modelSelecting.transform.localScale.x + Mathf.Clamp(delta, -1f, 1f) * this.pinchSensitivity;
			scale = Mathf.Clamp(scale, 0.3f, 8f);
			modelSelecting.transform.localScale = new Vector3(scale, scale, scale);
		}
	}

	private void FingerGestures_OnTwoFingerDragMove(Vector2 fingerPos, Vector2 delta)
	{
		if (Singleton<EntityInfo>.Instance.ModelSelecting != null)
		{
			delta *= this.moveSensitivity;
			GameObject modelSelecting = Singleton<EntityInfo>.Instance.ModelSelecting;
			// The new world position is built from the current local x and y plus the scaled
			// delta, with z kept. A 100-pixel drag at 0.00025 moves 0.025 units.
			modelSelecting.transform.position = new Vector3(modelSelecting.transform.localPosition.x + delta.x, modelSelecting.transform.localPosition.y + delta.y, modelSelecting.transform.localPosition.z);
		}
	}

	private void FingerGesture_OnRotationMove(Vector2 fingerPos1, Vector2 fingerPos2, float rotationAngleDelta)
	{
		if (Singleton<EntityInfo>.Instance.ModelSelecting != null)
		{
			GameObject modelSelecting = Singleton<EntityInfo>.Instance.ModelSelecting;
			modelSelecting.transform.Rotate(Vector3.forward, rotationAngleDelta * this.zRotateSensitivity, Space.World);
		}
	}

	private void HighLightObject(bool _yes)
	{
		if (Singleton<EntityInfo>.Instance.ModelSelecting != null && _yes)
		{
		}
	}

	/// <summary>
	/// Shop uses ten times the per-pixel move of Game; other scene types leave the value unchanged.
	/// </summary>
	private void UpdateSceneType(SceneTypeEnum type)
	{
		switch (type)
		{
		case SceneTypeEnum.Game:
			this.moveSensitivity = 0.00025f;
			break;
		case SceneTypeEnum.Shop:
			this.moveSensitivity = 0.0025f;
			break;
		}
	}
}
