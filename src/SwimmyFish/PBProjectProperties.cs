namespace SwimmyFish
{
	/// <summary>
	/// Settings of this build of the game.
	/// </summary>
	public static class PBProjectProperties
	{
		public const string AppTitle = "Swimmy Fish";
	}
}
