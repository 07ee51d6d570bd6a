/*
 * Clicking shares the localized string keyed by Text to Twitter.
 */
using UnityEngine;

public class TweetButton : MonoBehaviour 
{
	public string Text;

	void OnClick () 
	{
		GameController.ShareToTwitter(Life.LanguageManager.GetString(Text));
	}
}
