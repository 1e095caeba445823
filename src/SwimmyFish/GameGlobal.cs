using UnityEngine;

namespace SwimmyFish
{
	/// <summary>
	/// State that the whole game shares.
	/// </summary>
	public static class GameGlobal
	{
		// true from the start of a run until its game over
		public static bool isPlaying;

		/// <summary>
		/// True only while the player has no saved best score yet.
		/// </summary>
		public static bool firstRun
		{
			get { return !PlayerPrefs.HasKey(GamePanel.PREFS_HIGH_SCORE); }
		}
	}
}
