/*
 * Toggle handler: while the firing NGUI toggle is on, this object's UIButton is disabled, and it
 * is re-enabled when the toggle turns off, if DisableButton is set.
 */
using UnityEngine;

public class OnToggle : MonoBehaviour
{
    public bool DisableButton = true;
	public void Toggle ()
	{
		UIToggle toggleSource = UIToggle.current;

		if(toggleSource.value)
		{
			if(DisableButton)
			{
	        	UIButton button = GetComponent<UIButton>();
	        	if (button != null)
	        		button.isEnabled = false;
			}
		}
		else
		{
	        if(DisableButton)
	        {
		        UIButton button = GetComponent<UIButton>();
		        if (button != null)
		     		button.isEnabled = true;
	        }
		}
	}
}
