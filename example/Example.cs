// The start: does the host's part, as the Unity engine would. It builds the game's scene in code
// (no scene files; art is blank), then reads commands from standard input, one a line, runs them
// and prints one status line after each.
using System;
using System.Linq;
using SwimmyFish;
using UnityEngine;

public static class Example
{
	/// <summary>
	/// Run returns this instead of a status line for any line it cannot parse, such as an empty
	/// line, "wait" with no number or "start 3".
	/// </summary>
	const string COMMANDS = "commands: wait N | start | tap [Y] | continue";
	/// <summary>
	/// Each pipe is 1000 tall and sits 500 beyond its edge of the gap, so the Upper Pipe starts at
	/// +125 and the Lower Pipe ends at -125, leaving exactly this gap.
	/// </summary>
	const float PIPE_GAP = 250f;

	/// <summary>
	/// Static so Run and the tests can reach the scene; each Build replaces both.
	/// </summary>
	public static GamePanel panel;
	public static Cloud cloud;

	static void Main()
	{
		Build();
		// ReadLine returns null at the end of input, which ends the program.
		for (string line; (line = Console.ReadLine()) != null; ) Console.WriteLine(Run(line));
	}

	/// <summary>
	/// Drops the last scene and builds a new one, positions in NGUI pixels under a UI root scaled
	/// to world units, then runs its first frame.
	/// </summary>
	public static GamePanel Build()
	{
		Engine.NewScene();
		// Without this the panels of earlier scenes would still get game events, as
		// ANewSceneDropsTheListenersOfTheLast checks.
		GameEventManager.ClearEvents();

		string[] clips = { "SFX_HM_SCRAPE", "SFX_1", "SFX_DING", "SFX_WS_CLICK" };
		// A clip's index is its place in this list; with four clips, index 4 plays nothing.
		new GameObject("Audio").AddComponent<BB_AudioManager>().m_sfxList = clips.Select(n => new AudioClip { name = n }).ToList();
		new GameObject("Main Camera").AddComponent<Camera>().orthographicSize = 1f;

		Transform root = Add("UI Root", null);
		// With a height of 1136 this scale maps 1136 pixels to 2 world units, the full height of
		// the cameras' orthographicSize of 1, so y 568 is the top of the screen.
		root.localScale = Vector3.one * (2f / Screen.height);
		Transform uiCamera = Add("UI Camera", root);
		uiCamera.gameObject.AddComponent<Camera>().orthographicSize = 1f;
		uiCamera.gameObject.AddComponent<UICamera>();
		UIViewport viewport = uiCamera.gameObject.AddComponent<UIViewport>();
		// the play area leaves a strip of 100 pixels at the top of the screen
		viewport.topLeft = Add("Top Left", root, -320f, 468f);
		viewport.bottomRight = Add("Bottom Right", root, 320f, -568f);
		Add("Background", root).gameObject.AddComponent<FixStaticBackground>();
		cloud = Add("Cloud", root, 300f, 400f).gameObject.AddComponent<Cloud>();

		panel = Add("Game Panel", root).gameObject.AddComponent<GamePanel>();
		Transform p = panel.transform;
		panel.m_titleLabel = Label("Title", p, null);
		panel.m_scoreLabel = Label("Score", p, null);
		panel.m_bestLabel = Label("Best", p, "0");
		panel.m_gameOverLabel = Label("Game Over", p, "Game Over");
		panel.m_finalScoreLabel = Label("Final Score", panel.m_gameOverLabel.transform, null);

		// The Rigidbody2D lets gravity move the fish, and Physics2D only checks a pair of boxes
		// when one of them has a body.
		panel.m_fish = Add("Fish", p).gameObject.AddComponent<PlayerFish>();
		panel.m_fish.gameObject.AddComponent<Rigidbody2D>();
		Box(panel.m_fish.transform, 60f, 40f, false);
		// This box spans y 570 to 670, just above the screen's top edge at 568, so the fish's
		// 40-pixel box touches it once the fish's centre passes y 550.
		Box(Add("Top", p, 0f, 620f), 2000f, 100f, false);

		panel.m_sand = Add("Reef", p).gameObject.AddComponent<ForegroundReef>();
		panel.m_sand.m_reef1 = Add("Reef 1", panel.m_sand.transform, 0f, -600f).gameObject;
		// The second reef starts 1670 to the right of the first.
		panel.m_sand.m_reef2 = Add("Reef 2", panel.m_sand.transform, 1670f, -600f).gameObject;
		panel.m_bubblesContainer = Add("Bubbles", p).gameObject.AddComponent<Bubbles>();
		panel.m_bubblesContainer.m_bubblePrefab = new GameObject("Bubble");

		Transform pipes = Add("Pipes", p);
		panel.m_pipesPrefab = pipes.gameObject.AddComponent<Pipes>();
		Box(Add("Upper Pipe", pipes, 0f, PIPE_GAP / 2f + 500f), 100f, 1000f, false);
		Box(Add("Lower Pipe", pipes, 0f, -PIPE_GAP / 2f - 500f), 100f, 1000f, false);
		// Only the midpoint is a trigger, so crossing the gap gives OnTriggerEnter2D while
		// touching a pipe gives OnCollisionEnter2D.
		Box(Add("Midpoint", pipes), 10f, PIPE_GAP, true);
		// While inactive, the template gets no messages and FindObjectsOfType skips it.
		pipes.gameObject.SetActive(false);

		// The first frame runs Awake and Start on every active script.
		Engine.Frame();
		return panel;
	}

	/// <summary>
	/// Runs one command and gives the status line after it, or the list of commands.
	/// </summary>
	public static string Run(string command)
	{
		string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		int number = 0;
		bool hasNumber = words.Length == 2 && int.TryParse(words[1], out number);
		// The verb stays empty unless the line is one word, or two words whose second is an
		// integer, so "tap x" returns the command list.
		string verb = words.Length == 1 || hasNumber ? words[0] : "";
		if (verb == "wait" && hasNumber)
		{
			// A count of zero or less runs no frame but still prints the status line.
			for (int i = 0; i < number; i++) Engine.Frame();
		}
		else if (verb == "tap")
		{
			// The press is at the horizontal centre; Y is in screen pixels from the bottom, and
			// 568 if none is given.
			Input.mousePosition = new Vector2(Screen.width / 2, hasNumber ? number : Screen.height / 2);
			// The button is down for one frame and up for the next, so each tap is one fresh press
			// and always takes two frames.
			Input.mouseHeld = true;
			Engine.Frame();
			Input.mouseHeld = false;
			Engine.Frame();
		}
		else if (verb == "start" && !hasNumber) panel.StartGame();
		else if (verb == "continue" && !hasNumber) panel.ReturnToStartScreen();
		else return COMMANDS;

		Transform fish = panel.m_fish.transform;
		return "title " + Shown(panel.m_titleLabel) + " | score " + Shown(panel.m_scoreLabel) + " | best " + Shown(panel.m_bestLabel)
			+ " | game over " + Shown(panel.m_gameOverLabel) + " | final " + Shown(panel.m_finalScoreLabel)
			+ " | fish " + Point(fish.localPosition) + " tilt " + fish.rotation.eulerAngles.z.ToString("0.#")
			+ " | pipes" + string.Concat(UnityEngine.Object.FindObjectsOfType<Pipes>().Select(pipes => " " + Point(pipes.transform.localPosition)))
			+ " | reef " + panel.m_sand.m_reef1.transform.localPosition.x.ToString("0") + " " + panel.m_sand.m_reef2.transform.localPosition.x.ToString("0")
			+ " | cloud " + cloud.transform.localPosition.x.ToString("0.#") + " | bubbles " + panel.m_bubblesContainer.transform.childCount;
	}

	static Transform Add(string name, Transform parent, float x = 0f, float y = 0f)
	{
		Transform transform = new GameObject(name).transform;
		transform.parent = parent;
		transform.localPosition = new Vector2(x, y);
		return transform;
	}

	static UILabel Label(string name, Transform parent, string text)
	{
		UILabel label = Add(name, parent).gameObject.AddComponent<UILabel>();
		label.text = text;
		return label;
	}

	/// <summary>
	/// Width and height are in the object's own units; Physics2D scales them by lossyScale.
	/// </summary>
	static void Box(Transform transform, float width, float height, bool isTrigger)
	{
		BoxCollider2D box = transform.gameObject.AddComponent<BoxCollider2D>();
		box.size = new Vector2(width, height);
		box.isTrigger = isTrigger;
	}

	/// <summary>
	/// A hidden label shows as "-", so the status line tells which labels are on screen.
	/// </summary>
	static string Shown(UILabel label) { return label.gameObject.activeInHierarchy ? "\"" + label.text + "\"" : "-"; }
	static string Point(Vector3 p) { return "(" + p.x.ToString("0.#") + ", " + p.y.ToString("0.#") + ")"; }
}
