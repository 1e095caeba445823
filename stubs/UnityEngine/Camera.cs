// Stand-in for the Unity engine's camera, for orthographic cameras only. Not Unity.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public Rect rect = new Rect(0f, 0f, 1f, 1f);
		public float orthographicSize = 5f;

		/// <summary>
		/// The first camera of the scene.
		/// </summary>
		public static Camera main { get { return FindObjectOfType<Camera>(); } }

		/// <summary>
		/// Screen pixels, from the bottom left, of a world point seen by this camera in its rect.
		/// </summary>
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 offset = position - transform.position;
			float halfWidth = orthographicSize * rect.width * Screen.width / (rect.height * Screen.height);
			return new Vector3((rect.x + (offset.x / halfWidth + 1f) * 0.5f * rect.width) * Screen.width,
				(rect.y + (offset.y / orthographicSize + 1f) * 0.5f * rect.height) * Screen.height, offset.z);
		}
	}
}
