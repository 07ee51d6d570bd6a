/*
 * On click, shares the stored description and text through GameController.
 */
using UnityEngine;

public class FacebookButton : MonoBehaviour {
	public string Text;
	public string Desc;

	void OnClick() {
		GameController.ShareToFacebook(Desc, Text);
	}
}
