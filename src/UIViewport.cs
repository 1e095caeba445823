using UnityEngine;

/// <summary>
/// Attaching this script to a camera will make it inherit the viewport from the specified source camera.
/// </summary>

[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
[ExecuteInEditMode]
public class UIViewport : MonoBehaviour
{
	public Camera sourceCamera;
	public Transform topLeft;
	public Transform bottomRight;
	public float fullSize = 1f;

	private Camera mCam;

	void Start()
	{
		mCam = camera;
		if (sourceCamera == null) sourceCamera = Camera.main;
	}

	void LateUpdate()
	{
		if (topLeft != null && bottomRight != null)
		{
			Vector3 tl = sourceCamera.WorldToScreenPoint(topLeft.position);
			Vector3 br = sourceCamera.WorldToScreenPoint(bottomRight.position);

			// Viewport rect in 0–1 screen units; screen y grows upward, so br.y is the bottom
			// edge. E.g. tl (100,400) and br (300,200) on 800x600 give (0.125, 0.33, 0.25, 0.33).
			Rect rect = new Rect(tl.x / Screen.width, br.y / Screen.height,
				(br.x - tl.x) / Screen.width, (tl.y - br.y) / Screen.height);

			float size = fullSize * rect.height;

			if (rect != mCam.rect) mCam.rect = rect;
			if (mCam.orthographicSize != size) mCam.orthographicSize = size;
		}
	}
}
