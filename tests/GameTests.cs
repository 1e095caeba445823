/*
 * Each test deletes the saved settings file, sends console output into a log and builds a fresh
 * scene with Example.Build, then runs frames and commands and checks labels, positions and the
 * sound, ad and leaderboard lines printed to that log. Engine state, Physics2D.gravity, Screen
 * size and event listeners are static, so a test that changes them must reset them itself, as the
 * viewport test does for Screen.
 */
using System;
using System.IO;
using System.Linq;
using SwimmyFish;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// The engine stand-in's state is global, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test plays the scene that the example builds, as `dotnet run` does.
/// </summary>
public class GameTests
{
	/// <summary>
	/// Holds all printed output, so Count can tell how many times a sound, ad or report happened.
	/// </summary>
	readonly StringWriter m_log = new StringWriter();
	readonly GamePanel m_panel;

	public GameTests()
	{
		// PlayerPrefs keeps values in this file between runs; deleting it makes each test start
		// with no saved best.
		File.Delete(PlayerPrefs.FILE);
		Console.SetOut(m_log);
		m_panel = Example.Build();
	}

	float FishY { get { return m_panel.m_fish.transform.localPosition.y; } }
	static Pipes[] ActivePipes() { return Object.FindObjectsOfType<Pipes>(); }
	static void Wait(int frames) { Example.Run("wait " + frames); }
	/// <summary>
	/// Splitting on the text gives one more piece than it has matches: "a X b X" gives three
	/// pieces, so two.
	/// </summary>
	int Count(string text) { return m_log.ToString().Split(text).Length - 1; }

	[Fact]
	public void TheTitleScreenBobsTheFishAndScrollsTheBackground()
	{
		Transform bubble = Object.FindObjectsOfType<Transform>().First(t => t.parent == m_panel.m_bubblesContainer.transform);
		float reefX = m_panel.m_sand.m_reef1.transform.localPosition.x, bubbleX = bubble.localPosition.x;
		// These starting values are beaten by the first frame as long as the fish stays between
		// -100 and 0.
		float low = 0f, high = -100f;
		for (int i = 0; i < 120; i++)
		{
			Engine.Frame();
			Assert.Equal(-250f, m_panel.m_fish.transform.localPosition.x);
			low = Math.Min(low, FishY);
			high = Math.Max(high, FishY);
		}
		// Over 120 frames the fish moves between about -70 and -30.
		Assert.InRange(low, -70f, -69f);
		Assert.InRange(high, -31f, -30f);
		Assert.True(m_panel.m_titleLabel.gameObject.activeInHierarchy);
		Assert.Equal(PBProjectProperties.AppTitle, m_panel.m_titleLabel.text);
		// The reef moves 500 pixels in 120 frames, 250 pixels a second; the bubble moves 50.
		Assert.Equal(reefX - 500f, m_panel.m_sand.m_reef1.transform.localPosition.x, 2);
		Assert.Equal(bubbleX - 50f, bubble.localPosition.x, 2);
	}

	[Fact]
	public void StartDropsTheFishAndEachNewPressInThePlayAreaFlapsItUp()
	{
		Example.Run("start");
		Assert.False(m_panel.m_titleLabel.gameObject.activeInHierarchy);
		float y = FishY;
		Wait(10);
		Assert.True(FishY < y);
		y = FishY;
		Example.Run("tap");
		Assert.True(FishY > y);
		Assert.Equal(1, Count("Sound: SFX_1"));

		// Holding for five frames makes one more flap; the tap at screen y 1100 is in the top
		// 100-pixel strip, above 1036, and adds none, so the count is two.
		Input.mouseHeld = true;
		Wait(5);
		Input.mouseHeld = false;
		Example.Run("tap 1100");
		Assert.Equal(2, Count("Sound: SFX_1"));
	}

	[Fact]
	public void PipesComeAtTheRightAndGoPastMinus600()
	{
		Example.Run("start");
		// With no gravity and a trigger fish, touching a pipe cannot crash the fish, so pipes keep
		// coming.
		Physics2D.gravity = Vector2.zero;
		m_panel.m_fish.gameObject.GetComponent<BoxCollider2D>().isTrigger = true;
		Wait(1);
		Pipes first = ActivePipes().Single();
		Assert.Equal(400f, first.GetPipeXOffset());
		Assert.InRange(first.transform.localPosition.y, -200f, 200f);
		while (ActivePipes().Length == 1) Wait(1);
		// The next pipe pair appears when the first has reached x between -3.4 and 0, about 400
		// pixels behind the new one at 400.
		Assert.InRange(first.GetPipeXOffset(), -3.4f, 0f);
		Assert.Equal(400f, ActivePipes()[1].GetPipeXOffset());
		for (int i = 0; i < 400 && first.gameObject; i++)
		{
			Assert.True(first.GetPipeXOffset() >= -600f);
			Wait(1);
		}
		// The Object bool operator is false once an object is destroyed; its transform can still
		// be read.
		Assert.True(!first.gameObject);
		Assert.True(first.GetPipeXOffset() < -600f);
	}

	[Fact]
	public void PassingAGapScoresOnlyWhilePlaying()
	{
		Example.Run("start");
		Physics2D.gravity = Vector2.zero;
		Wait(1);
		// Centring the gap on the fish makes it pass the midpoint trigger and not a pipe.
		ActivePipes()[0].transform.localPosition = new Vector2(400f, FishY);
		Wait(240);
		Assert.Equal("1", m_panel.m_scoreLabel.text);
		Assert.Equal("1", m_panel.m_bestLabel.text);
		Assert.Equal(1, Count("Sound: SFX_HM_SCRAPE"));

		// After the crash ends the run, a score event leaves the score as it was.
		GameEventManager.TriggerFishCrash();
		GameEventManager.TriggerUpdateScore();
		Assert.Equal("1", m_panel.m_scoreLabel.text);
	}

	[Fact]
	public void HittingAPipeEndsTheRunOnceAndShowsTheFinalScore()
	{
		Example.Run("start");
		Wait(1);
		// The lower pipe's top is then 175 above the fish's centre, so the fish's box is inside it
		// on the next frame.
		ActivePipes()[0].transform.localPosition = new Vector2(-250f, FishY + 300f);
		Wait(1);
		Assert.Equal(1, Count("Sound: SFX_DING"));
		Assert.False(m_panel.m_gameOverLabel.gameObject.activeInHierarchy);
		Wait(120);
		Assert.Equal(1, Count("Sound: SFX_DING"));
		Assert.Equal(1, Count("Leaderboard 0: score 0 reported"));
		// The fish comes to rest at y -500.
		Assert.Equal(-500f, FishY);
		Assert.True(m_panel.m_gameOverLabel.gameObject.activeInHierarchy);
		Assert.Equal("Final Score: 0", m_panel.m_finalScoreLabel.text);
	}

	[Fact]
	public void TheGroundAndTheTopEndTheRun()
	{
		Example.Run("start");
		Wait(90);
		Assert.True(m_panel.m_gameOverLabel.gameObject.activeInHierarchy);

		Example.Run("continue");
		Example.Run("start");
		while (FishY < 540f) Example.Run("tap");
		Assert.Equal(1, Count("Sound: SFX_DING"));
		Example.Run("tap");
		Assert.Equal(2, Count("Sound: SFX_DING"));
	}

	[Fact]
	public void ContinueAtGameOverReturnsToTheTitleWithAnAd()
	{
		Example.Run("start");
		Wait(5);
		Example.Run("continue");
		Assert.False(m_panel.m_titleLabel.gameObject.activeInHierarchy);
		Wait(120);
		Example.Run("continue");
		Assert.True(m_panel.m_titleLabel.gameObject.activeInHierarchy);
		Assert.False(m_panel.m_gameOverLabel.gameObject.activeInHierarchy);
		Assert.Equal("0", m_panel.m_scoreLabel.text);
		Assert.Empty(ActivePipes());
		Assert.Equal(1, Count("Ads: interstitial shown"));
	}

	[Fact]
	public void TheBestScoreIsSavedAtGameOverAndShownOnTheNextLaunch()
	{
		// No reset on a first launch; after the best score is saved, the next Build shows one.
		Assert.Equal(0, Count("Ads: interstitial timer reset"));
		Example.Run("start");
		GameEventManager.TriggerUpdateScore();
		// The best score is saved only at game over, not when the score changes.
		Assert.False(PlayerPrefs.HasKey(GamePanel.PREFS_HIGH_SCORE));
		Wait(120);
		GamePanel next = Example.Build();
		Assert.Equal("1", next.m_bestLabel.text);
		Assert.Equal(1, Count("Ads: interstitial timer reset"));
	}

	[Fact]
	public void TheFirstAudioManagerLivesOnAndPlaysOnlyTheClipsItHas()
	{
		Example.Build();
		// After a second Build only one audio manager is active.
		Assert.Single(Object.FindObjectsOfType<BB_AudioManager>());
		BB_AudioManager.PlaySFX(BB_AudioManager.SFX_WS_CLICK);
		BB_AudioManager.PlaySFX(4);
		Assert.Equal(1, Count("Sound:"));
		Assert.Equal(1, Count("Sound: SFX_WS_CLICK"));
	}

	[Fact]
	public void TheUIViewportFollowsItsAnchors()
	{
		UIViewport viewport = Object.FindObjectOfType<UIViewport>();
		int width = Screen.width, height = Screen.height;
		Screen.width = 800;
		Screen.height = 600;
		try
		{
			// A camera at the origin with size 1 and a full rect at 800x600 has a half width of
			// 4/3, so x -1 maps to 0.125 and x -1/3 to 0.375 of the width; y 1/3 and -1/3 map to
			// 2/3 and 1/3 of the height, which gives the rect asserted below, and a size of 1/3 is
			// half the anchors' height of 2/3.
			viewport.topLeft.position = new Vector3(-1f, 1f / 3f, 0f);
			viewport.bottomRight.position = new Vector3(-1f / 3f, -1f / 3f, 0f);
			Engine.Frame();
			Rect rect = viewport.camera.rect;
			Assert.Equal(0.125f, rect.x, 3);
			Assert.Equal(1f / 3f, rect.y, 3);
			Assert.Equal(0.25f, rect.width, 3);
			Assert.Equal(1f / 3f, rect.height, 3);
			Assert.Equal(1f / 3f, viewport.camera.orthographicSize, 3);
		}
		finally
		{
			Screen.width = width;
			Screen.height = height;
		}
	}

	[Fact]
	public void ANewSceneDropsTheListenersOfTheLast()
	{
		m_panel.StartGame();
		// The old panel has started but was dropped with its scene, so only the new panel counts
		// the point.
		GamePanel next = Example.Build();
		next.StartGame();
		GameEventManager.TriggerUpdateScore();
		Assert.Equal("0", m_panel.m_scoreLabel.text);
		Assert.Equal("1", next.m_scoreLabel.text);

		GameEventManager.ClearEvents();
		GameEventManager.TriggerUpdateScore();
		Assert.Equal("1", next.m_scoreLabel.text);
	}

	[Fact]
	public void TheReefLeapfrogsTheCloudWrapsAndBubblesRiseAndGo()
	{
		GameObject reef1 = m_panel.m_sand.m_reef1, reef2 = m_panel.m_sand.m_reef2;
		float reef2X = reef2.transform.localPosition.x;
		// Moving by -10 takes reef 1 to -2530, so it comes back at 810, twice the 1670 spacing
		// further right, with y reset to -600.
		reef1.transform.localPosition = new Vector2(-2520f, 40f);
		m_panel.m_sand.UpdateReefXOffset(-10f);
		Assert.Equal(new Vector3(810f, -600f, 0f), reef1.transform.localPosition);
		Assert.Equal(new Vector3(reef2X - 10f, -600f, 0f), reef2.transform.localPosition);

		Transform bubbles = m_panel.m_bubblesContainer.transform;
		Transform first = Object.FindObjectsOfType<Transform>().First(t => t.parent == bubbles);
		float y = first.localPosition.y;
		int frames = 1;
		for (; bubbles.childCount == 1 && frames < 400; frames++) Engine.Frame();
		Assert.InRange(frames, 90, 181);
		// Each bubble rises 1.5 pixels a frame.
		Assert.Equal(y + 1.5f * (frames - 1), first.localPosition.y, 2);
		// On the next frame the bubble at 499 is removed and the cloud at -499.8 wraps to 500.
		first.localPosition = new Vector2(0f, 499f);
		Example.cloud.transform.localPosition = new Vector2(-499.8f, 400f);
		Engine.Frame();
		Assert.Equal(500f, Example.cloud.transform.localPosition.x);
		Assert.True(!first.gameObject);
		Assert.Equal(1, bubbles.childCount);
	}
}
