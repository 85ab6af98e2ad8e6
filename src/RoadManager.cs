using UnityEngine;

public class RoadManager : MonoBehaviour {

	/// <summary>
	/// The _instance.
	/// </summary>
	private static RoadManager _instance;
	/// <summary>
	/// True while the round runs.
	/// </summary>
	public static bool running;
	/// <summary>
	/// The start difficulty (0-based), set by the test screen.
	/// </summary>
	public static int startDiff;
	/// <summary>
	/// The highest start difficulty in test mode.
	/// </summary>
	public static int maxDifficultyInTestMode = 9;
	/// <summary>
	/// True until the first tutorial is passed.
	/// </summary>
	public static bool tutorialModeFirstStart = true;
	/// <summary>
	/// True when the tutorial is opened from the help button.
	/// </summary>
	public static bool tutorialModeHelpScreen;

	/// <summary>
	/// Return instance
	/// </summary>
	public static RoadManager instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType(typeof(RoadManager)) as RoadManager;
			}
			return _instance;
		}
	}
	/// <summary>
	/// Starts a new round.
	/// </summary>
	public void startGame(){
		reset();
		running = true;
	}
	/// <summary>
	/// Stops and resets the round: score and continue counter, and the score label.
	/// </summary>
	public void reset(){
		running = false;
		GameData.instance.ResetScore();
		GameData.instance.resetContinue();
		InGameUI.instance.UpdateScore();
	}
	/// <summary>
	/// Pauses the round.
	/// </summary>
	public void pause(){
		running = false;
	}
	/// <summary>
	/// Resumes the round.
	/// </summary>
	public void unpause(){
		running = true;
	}
	/// <summary>
	/// A paid continue: the round stays stopped until again().
	/// </summary>
	public void continueGame(){
		running = false;
	}
	/// <summary>
	/// Runs the round again after a continue.
	/// </summary>
	public void again(){
		running = true;
	}
	/// <summary>
	/// Stops the round when leaving the game.
	/// </summary>
	public void exit(){
		running = false;
	}
}
