/*
 * With in-game debug off, the sixth click turns it on and resets the count; while it is on, any
 * click turns it off.
 */
using UnityEngine;

public class ToggleDebug : MonoBehaviour {

	int clickCounter;

    public void OnClick()
    {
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
