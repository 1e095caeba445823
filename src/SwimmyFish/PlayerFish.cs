using UnityEngine;

namespace SwimmyFish
{
	/// <summary>
	/// The player's fish. It reports what it hits; GamePanel moves it.
	/// </summary>
	public class PlayerFish : MonoBehaviour 
	{
		// hitting a pipe or the top of the screen
		void OnCollisionEnter2D(Collision2D collision)
		{
			GameEventManager.TriggerFishCrash();
		}

		// passing the midpoint of a pipe's gap
		void OnTriggerEnter2D(Collider2D other)
		{
			GameEventManager.TriggerUpdateScore();
		}
	}
}
