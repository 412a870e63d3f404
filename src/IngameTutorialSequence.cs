using UnityEngine.SceneManagement;

/// <summary>
/// Active while the player has not finished the tutorial; the tutorial starts the game.
/// </summary>
public class IngameTutorialSequence
{
	public bool IsActive { get; private set; }

	public void EventOccurred(string eventName)
	{
		if (eventName != "TE_GameStarted") return;

		IsActive = !Singleton<GameController>.Instance.GameData.GetBoolean("tutorialFinished");
		if (IsActive)
		{
			SceneManager.LoadScene("ingame");
		}
	}
}
