using UnityEngine;
using System.Collections.Generic;

namespace SwimmyFish
{
	/// <summary>
	/// Swimmy fish/GamePanel
	/// The game panel controls all the animation for the background objects as well as controls 
	/// updating the player's score and best score.
	/// </summary>
	public class GamePanel : MonoBehaviour
	{
		public const string PREFS_HIGH_SCORE = "HighScore";
		private const float FISH_X_OFFSET = -250.0f;
		private const float FISH_Y_START = -50.0f;	
		private const float FISH_BOB_HEIGHT = 20.0f;	// bobbing height during start screen
		private const float FISH_BOB_SPEED = 4.0f;	// bobbing speed

		private const int STATE_TITLE = 0;
		private const int STATE_GAME = 1;
		private const int STATE_GAME_FISH_CRASH = 2;
		private const int STATE_GAME_OVER = 3;

		private const float SAND_SPEED = -250.0f;
		private const float PIPE_SPEED = -200.0f;
		
		private const float TAP_VELOCITY = 0.8f; 	// amount the fish moves at tap
		private const float GRAVITY = -2.0f;
		private const float TERMINAL_VELOCITY = -2.0f;
		private const float FISH_GROUND_Y_OFFSET = -500.0f;
		private const float BUBBLES_X_SPEED = -25.0f;

		public UILabel m_titleLabel;
		public UILabel m_gameOverLabel;
		public UILabel m_scoreLabel;
		public UILabel m_bestLabel;
		public UILabel m_finalScoreLabel;

		public PlayerFish m_fish;
		public ForegroundReef m_sand;
		public Pipes m_pipesPrefab;
		public Bubbles m_bubblesContainer;
		private List<Pipes> m_pipes; 	// list of pipes

		private int m_gameState;	// current state of the game (title, game, or gameover)
		private float m_fishHeight;	// y offset for fish
		private float m_timer; 		// timer for updating gameplay states

		private bool m_isTouching; // true if the player's finger is touching the screen
		private bool m_isNewTouch; // true if the player taps the screen

		private int m_score;
		private int m_bestScore;

		private int ipadShift = 0;

		/// <summary>
		/// Setup initial values and objects
		/// </summary>
		void Start()
		{
			// init some variables
			m_pipes = new List<Pipes>();
			m_titleLabel.text = PBProjectProperties.AppTitle;

			// reset to the start screen
			ResetGame();

			// if the player has played before, load the best score
			if (PlayerPrefs.HasKey(PREFS_HIGH_SCORE)) 
			{
				m_bestScore = PlayerPrefs.GetInt(PREFS_HIGH_SCORE);
				m_bestLabel.text = m_bestScore.ToString();
			}

			GameEventManager.FishCrash += FishCrashed;
			GameEventManager.UpdateScore += UpdateScore;
			
			// This step is skipped on the first run.
			if (!GameGlobal.firstRun)
			{
				AdManager.resetInterstitialTime();
			}
		}

		/// <summary>
		/// Reset the game to the start animation with no pipes.
		/// </summary>
		private void ResetGame()
		{
			m_titleLabel.gameObject.SetActive(true);
			m_gameOverLabel.gameObject.SetActive(false);	

			m_fish.transform.localPosition = 
				new Vector2(FISH_X_OFFSET, FISH_Y_START);
			m_fish.transform.rotation = Quaternion.identity;

			m_gameState = STATE_TITLE;
			// Physics2D.gravity is global, so zeroing it keeps the fish from falling while its
			// position is set by the bob.
			Physics2D.gravity = Vector2.zero;
			m_timer = 0.0f;

			// destroy all the pipes
			for (int i = 0; i < m_pipes.Count; i++) 
			{
				// Destroy takes effect at the end of the frame, so the pipe is deactivated first
				// to hide it at once.
				m_pipes[i].gameObject.SetActive(false);
				Destroy(m_pipes[i].gameObject);
			}

			m_score = 0;
			m_scoreLabel.text = m_score.ToString();
			// The list is cleared after the loop so the indices stay valid while destroying.
			m_pipes.Clear();
		}

		/// <summary>
		/// If the player tags the a pipe, crashes into the ground, or falls off the top of the 
		/// screen, the fish crashed and the game ends.
		/// </summary>
		private void FishCrashed()
		{
			// Crash can be reported both by the FishCrash event and by the ground check in
			// UpdateGame, so this guard makes the sound and the score report happen only once per
			// run.
			if (m_gameState == STATE_GAME_FISH_CRASH)
				return;
			
			m_gameState = STATE_GAME_FISH_CRASH;
			BB_AudioManager.PlaySFX(BB_AudioManager.SFX_DING);

			// Report to game center
			GameCenterManager.ReportHighscore(m_score, 0);
		}

		/// <summary>
		/// When the player successfully passes through the midpoint of a pipe, the score is
		/// incremented and a point sound is played.
		/// </summary>
		private void UpdateScore()
		{
			// Points count only while in STATE_GAME, so a pipe midpoint passed while diving after
			// a crash adds nothing.
			if (m_gameState != STATE_GAME)
				return;

			BB_AudioManager.PlaySFX(BB_AudioManager.SFX_HM_SCRAPE);

			m_score++;
			m_bestScore = Mathf.Max(m_bestScore, m_score);
			m_scoreLabel.text = m_score.ToString();
			m_bestLabel.text = m_bestScore.ToString();
		}

		/// <summary>
		/// Update the game. This involves: 
		/// - Checking if the player is touching the screen
		/// - Finding which state the game is in and calling the appropriate function.
		/// </summary>
		void Update()
		{
			// A new touch is flagged only on the frame the press begins, so holding the finger
			// down gives a single flap.
			m_isNewTouch = false;
			
			if(UICamera.mainCamera != null && Input.GetMouseButton(0))
			{				
				// Presses above the UI camera's viewport height are ignored and also clear the
				// touching state, so sliding back into the area counts as a new tap.
				if(Input.mousePosition.y < Screen.height * UICamera.mainCamera.rect.height)
				{					
					if (!m_isTouching)
					{
						m_isNewTouch = true;
						m_isTouching = true;
					}
				}
				else
				{
					m_isTouching = false;
				}
			}
			else
			{
				m_isTouching = false;
			}

			if (m_gameState == STATE_TITLE) 
			{
				UpdateTitleScreen();
			} 
			else if (m_gameState == STATE_GAME) 
			{
				UpdateGame();
			} 
			else if (m_gameState == STATE_GAME_FISH_CRASH) 
			{
				UpdateFishCrash();
			}
		}

		/// <summary>
		/// Return the player to the start screen when the user hits "Continue" in the
		/// game over screen by resetting the game and showing an interstitial ad.
		/// </summary>
		public void ReturnToStartScreen()
		{
			// Ignored unless the game-over screen is showing, so stray calls cannot reset a run in
			// progress.
			if (m_gameState == STATE_GAME_OVER) 
			{
				ResetGame();
				
				// Show full screen interstitial on restart
				AdManager.showInterstitial();
			}
		}

		/// <summary>
		/// Update the start screen. This involves updating:
		/// - The foreground reef/sand animation
		/// - Bubbles in the background
		/// - The fish sine wave animation
		/// </summary>
		private void UpdateTitleScreen()
		{
			m_sand.UpdateReefXOffset(SAND_SPEED * Time.deltaTime);
			m_bubblesContainer.UpdateBubbleXOffset(BUBBLES_X_SPEED * Time.deltaTime);

			// The bob swings ±20 around -50, so y stays between -70 and -30. One full cycle takes
			// about 1.57 units of m_timer (2π / 4).
			m_fishHeight = FISH_Y_START + 
				Mathf.Sin(m_timer * FISH_BOB_SPEED) * FISH_BOB_HEIGHT;

			m_fish.transform.localPosition = new Vector2(FISH_X_OFFSET, m_fishHeight);
			m_timer += Time.deltaTime;

		}

		/// <summary>
		/// Sets up the pipes and prepare to run the game
		/// </summary>
		public void StartGame()
		{
			m_gameState = STATE_GAME;
			m_titleLabel.gameObject.SetActive(false);
			// Gravity is switched on only here, when play begins.
			Physics2D.gravity = new Vector2(0, GRAVITY);
			GameGlobal.isPlaying = true;
			m_timer = 0;
		}

		/// <summary>
		/// Update the game. This involves updating:
		/// - The foreground reef/sand animation
		/// - The pipes animation; including spawning and despawning pipes
		/// - The background bubbles animation
		/// </summary>
		private void UpdateGame()
		{
			m_sand.UpdateReefXOffset(SAND_SPEED * Time.deltaTime);
			
			for (int i = 0; i < m_pipes.Count; i++) 
			{
				m_pipes[i].UpdatePipeXOffset(PIPE_SPEED * Time.deltaTime);
			}
			m_bubblesContainer.UpdateBubbleXOffset(BUBBLES_X_SPEED * Time.deltaTime);

			// spawn new pipes
			if (m_pipes.Count == 0 || 
			    m_pipes[m_pipes.Count - 1].GetPipeXOffset() < 0 + ipadShift)
			{
				Pipes pipeInstance = 
					(Pipes)Instantiate(m_pipesPrefab);
				pipeInstance.transform.parent = transform;
				pipeInstance.transform.localPosition = 
					new Vector2(400 + ipadShift, Random.Range(-200.0f, 200.0f));

				pipeInstance.transform.localScale = Vector3.one;
				pipeInstance.gameObject.SetActive(true);
				
				m_pipes.Add(pipeInstance);
			}

			// destroy pipes
			if (m_pipes[0].GetPipeXOffset() < -600) 
			{
				Pipes tempPipes = m_pipes[0];
				tempPipes.gameObject.SetActive(false);
				m_pipes.RemoveAt(0);
				Destroy(tempPipes.gameObject);
			}


			// player taps the screen
			if (m_isNewTouch) 
			{
				m_fish.rigidbody2D.velocity = new Vector2(0, TAP_VELOCITY);
				BB_AudioManager.PlaySFX(1);	
			}
			
			// adjust fish velocity and rotation
			float fishVelocity = m_fish.rigidbody2D.velocity.y;
			// Fall speed is clamped at TERMINAL_VELOCITY, which matches the -2 used for GRAVITY.
			if (fishVelocity < TERMINAL_VELOCITY) 
			{
				m_fish.rigidbody2D.velocity = new Vector2(0, TERMINAL_VELOCITY);
				fishVelocity = m_fish.rigidbody2D.velocity.y;
			}

			m_fish.transform.rotation = Quaternion.identity;
			
			// Rising, or falling slower than 0.5, uses a fixed 35 degree upward tilt. Below that
			// the angle scales with speed: -0.5 gives 0 degrees and -2 gives (-1.5 / 2) * 90 =
			// -67.5 degrees.
			if (fishVelocity > -0.5) 
			{
				m_fish.transform.Rotate(Vector3.forward, 35);
			} 
			else 
			{
				m_fish.transform.Rotate(Vector3.forward, 
			 	((fishVelocity + 0.5f) / 2.0f) * 90.0f);
			}

			// fish has touched the ground
			if (m_fish.transform.localPosition.y < FISH_GROUND_Y_OFFSET) 
			{
				FishCrashed();
			}
		}

		/// <summary>
		/// If the fish crashed, it will dive straight towards the floor and the game will eventually
		/// end. This saves the player's best score and shows the final score.
		/// </summary>
		private void UpdateFishCrash()
		{
			// fish has hit the ground
			if (m_fish.transform.localPosition.y < FISH_GROUND_Y_OFFSET) 
			{
				// The fish is snapped exactly to ground height and held there by zeroing velocity
				// and gravity.
				m_fish.transform.localPosition = 
					new Vector2(FISH_X_OFFSET, FISH_GROUND_Y_OFFSET);
				m_fish.rigidbody2D.velocity = Vector2.zero;
				Physics2D.gravity = Vector2.zero;
				
				m_gameState = STATE_GAME_OVER;
				m_timer = 0;
				GameGlobal.isPlaying = false;

				// The best score is saved only once the fish reaches the ground, not at the moment
				// of the crash.
				PlayerPrefs.SetInt(PREFS_HIGH_SCORE, m_bestScore);
				
				m_gameOverLabel.gameObject.SetActive(true);
				m_finalScoreLabel.text = "Final Score: " + m_score;
			} 
			else 
			{
				// update fish rotation and velocity
				float fishVelocity = m_fish.rigidbody2D.velocity.y;
				if (fishVelocity < TERMINAL_VELOCITY) 
				{
					m_fish.rigidbody2D.velocity = new Vector2(0, TERMINAL_VELOCITY);
					fishVelocity = m_fish.rigidbody2D.velocity.y;
				}

				m_fish.transform.rotation = Quaternion.identity;
				
				// There is no fixed 35 degree case while crashing, so a fish still rising after a
				// hit tilts proportionally. For example, 0.8 gives 29.25 degrees.
				m_fish.transform.Rotate(Vector3.forward, 
				       	((fishVelocity + 0.5f) / 2.0f) * 90.0f);
			}
		}
	}
}
