/*
 * Clicking this object resets the game through GameController.
 */
using UnityEngine;

public class ResetButton : MonoBehaviour {

	void OnClick () 
	{
		GameController.ResetGame();
	}
}
