using UnityEngine;

// The lost screen: a rewarded video revives the player, otherwise the game is over.
public class LostScript : MonoBehaviour
{
	public GameObject gameOverScreen;

	public void Revive()
	{
		// Only a video watched to its end lets play go on.
		AdsIAPSettings.Instance.ShowRewardedAd(() => gameObject.SetActive(false), PrepareGameOver);
	}

	public void PrepareGameOver()
	{
		gameObject.SetActive(false);
		gameOverScreen.SetActive(true);
	}
}
