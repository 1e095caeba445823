// Stand-ins for the ad service (AdManager) and the leaderboard service (GameCenterManager): each
// prints what it is asked to do, and nothing more.
using System;

public static class AdManager
{
	public static void resetInterstitialTime() { Console.WriteLine("Ads: interstitial timer reset"); }
	public static void showInterstitial() { Console.WriteLine("Ads: interstitial shown"); }
}

public static class GameCenterManager
{
	public static void ReportHighscore(int score, int board) { Console.WriteLine("Leaderboard " + board + ": score " + score + " reported"); }
}
