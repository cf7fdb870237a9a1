/*
 * Rate-us prompt: enabling zeroes GameController's rateUsLimitCount, accepting increments the
 * saved ratedCount and opens a store page, and declining decrements that limit count.
 */
using UnityEngine;
using UnityEngine.UI;

public class RateUsScreen : MonoBehaviour
{
	void OnEnable()
	{
		Singleton<GameController>.Instance.rateUsLimitCount = 0;
	}

	void Start ()
	{
	}
	public void RateUsPressed()
	{
		int ratedCount = PlayerPrefs.GetInt("ratedCount",0);
		ratedCount++;
		PlayerPrefs.SetInt("ratedCount",ratedCount);
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.app");
	}

	public void NoPressed()
	{
		Singleton<GameController>.Instance.rateUsLimitCount--;
		// Asks the UIScreensHandler found in the scene to switch to screen 0.
		FindObjectOfType<UIScreensHandler>().setScreen(0);
	}

}
