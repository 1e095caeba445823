using UnityEngine;

namespace SwimmyFish
{
	public class Cloud : MonoBehaviour 
	{
		const float MOVE_SPEED = -0.3f;

		// Use this for initialization
		void Start () 
		{
		
		}
		
		// Update is called once per frame
		void Update () 
		{
			Vector3 adjust = this.transform.localPosition + new Vector3(MOVE_SPEED, 0f, 0f);
			// Drifts 0.3 units left per frame and wraps from -500 to 500, a 1000-unit loop.
			if(adjust.x < -500f)
			{
				adjust = new Vector3(500f, adjust.y, adjust.z);
			}
			this.transform.localPosition = adjust;
		}
	}
}
