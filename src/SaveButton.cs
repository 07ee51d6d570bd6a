/*
 * Every click saves; with debug off, the sixth counted click turns in-game debug on and resets the
 * count, and any click while it is on turns it off.
 */
using UnityEngine;

public class SaveButton : MonoBehaviour {

	private int clickCounter;
	
	void OnClick () 
	{
		Life.SaveLoad.Save();

		if(!GameController.Instance.InGameDebug && clickCounter >= 5)
		{
			GameController.Instance.InGameDebug = true;
			clickCounter = 0;
		}
		else if(!GameController.Instance.InGameDebug && clickCounter < 5)
		{
			clickCounter += 1;
		}
		else if(GameController.Instance.InGameDebug)
		{
			GameController.Instance.InGameDebug = false;
		}

	}
}
