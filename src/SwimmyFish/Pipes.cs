using UnityEngine;

namespace SwimmyFish
{
	/// <summary>
	/// A pair of pipes that scrolls past the fish.
	/// </summary>
	public class Pipes : MonoBehaviour 
	{
		public void UpdatePipeXOffset(float xAdjust)
		{
			this.transform.localPosition = new Vector2(this.transform.localPosition.x + xAdjust, this.transform.localPosition.y);
		}

		public float GetPipeXOffset()
		{
			return this.transform.localPosition.x;
		}
	}
}
