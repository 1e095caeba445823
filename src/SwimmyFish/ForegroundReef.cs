/*
 * Scrolls two reef sprites sideways by a given amount and moves each one that passes the left
 * limit forward by two reef lengths, so the pair tiles endlessly.
 */
using UnityEngine;

namespace SwimmyFish
{
	public class ForegroundReef : MonoBehaviour 
	{
		public GameObject m_reef1;
		public GameObject m_reef2;
		const float REEF_LENGTH = 1670f;
		const float REEF_Y_OFFSET = -600f;
		const float REEF_MIN_X_OFFSET = -2520f;

		// Use this for initialization
		void Awake () 
		{
		}
		
		// Use this for initialization
		void Start () 
		{
		}

		public void UpdateReefXOffset(float xAdjust)
		{
			float newReef1XPosition = m_reef1.transform.localPosition.x + xAdjust;
			float newReef2XPosition = m_reef2.transform.localPosition.x + xAdjust;
			if(newReef1XPosition < REEF_MIN_X_OFFSET)
			{
				// Example: an x of -2530 becomes -2530 + 3340 = 810.
				newReef1XPosition += REEF_LENGTH * 2f;
			}
			if(newReef2XPosition < REEF_MIN_X_OFFSET)
			{
				newReef2XPosition += REEF_LENGTH * 2f;
			}

			// Y is reset to the fixed reef offset on every call.
			m_reef1.transform.localPosition = new Vector2(newReef1XPosition, REEF_Y_OFFSET);
			m_reef2.transform.localPosition = new Vector2(newReef2XPosition, REEF_Y_OFFSET);
		}


	}
}
