/*
 * Each frame after normal updates, projects the two corner transforms through the source camera
 * into screen space. It then sets this camera's normalized viewport rect and orthographic size so
 * that it renders only the screen area between the corners.
 */
using UnityEngine;

[ExecuteInEditMode]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
[RequireComponent(typeof(Camera))]
public class UIViewport : MonoBehaviour
{
	public Camera sourceCamera;
	public Transform topLeft;
	public Transform bottomRight;
	public float fullSize = 1f;
	private Camera mCam;

	private void Start()
	{
		this.mCam = base.GetComponent<Camera>();
		// The Camera.main fallback is applied only once, in Start.
		if (this.sourceCamera == null)
		{
			this.sourceCamera = Camera.main;
		}
	}

	private void LateUpdate()
	{
		if (this.topLeft != null && this.bottomRight != null)
		{
			Vector3 topLeftPoint = this.sourceCamera.WorldToScreenPoint(this.topLeft.position);
			Vector3 bottomRightPoint = this.sourceCamera.WorldToScreenPoint(this.bottomRight.position);
			// Screen y grows upward, so bottomRight gives the rect's bottom edge. On a 1000x500
			// screen, with corners at (100,400) and (300,100), the rect is x 0.1, y 0.2, w 0.2, h
			// 0.6.
			Rect viewRect = new Rect(topLeftPoint.x / Screen.width, bottomRightPoint.y / Screen.height, (bottomRightPoint.x - topLeftPoint.x) / Screen.width, (topLeftPoint.y - bottomRightPoint.y) / Screen.height);
			// Scaling by the rect height keeps world units per pixel the same as fullSize gives at
			// full screen height.
			float size = this.fullSize * viewRect.height;
			if (viewRect != this.mCam.rect)
			{
				this.mCam.rect = viewRect;
			}
			if (this.mCam.orthographicSize != size)
			{
				this.mCam.orthographicSize = size;
			}
		}
	}
}
