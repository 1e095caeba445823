using UnityEngine;


namespace SwimmyFish
{
	public static class GameEventManager
	{
		//The delegate
		public delegate void GameEvent ();
		
		//Define subscribe created events
		public static event GameEvent FishCrash;
		public static event GameEvent UpdateScore;
		
		//Actions
		public static void TriggerFishCrash()
		{
			//Only trigger the event if someone is listening
			if(FishCrash != null)
			{
				// Handlers run in turn on the caller's thread before this returns.
				FishCrash();
			}
		}

		public static void TriggerUpdateScore()
		{
			//Only trigger the event if someone is listening
			if(UpdateScore != null)
			{
				UpdateScore();
			}
		}
		
		/// <summary>
		/// Drops every subscriber. Triggers do nothing until listeners subscribe again.
		/// </summary>
		public static void ClearEvents()
		{
			FishCrash = null;
			UpdateScore = null;
		}
	}
}
