// Stand-in for the NGUI toolkit: only the members that the project calls. Not NGUI.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text;
}

/// <summary>
/// Sits on the camera that draws the UI and takes its input.
/// </summary>
public class UICamera : MonoBehaviour
{
	public static Camera mainCamera
	{
		get
		{
			UICamera uiCamera = FindObjectOfType<UICamera>();
			return uiCamera ? uiCamera.camera : null;
		}
	}
}
