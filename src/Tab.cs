/*
 * Tab button that shows a blinking new-item mark, logs the opened tab to Google Analytics and
 * optionally disables its own button while selected. MarkNew creates the mark from a prefab once
 * and starts a looping blink with a sound. While the tab is selected, Update calls RemoveMarkNew,
 * which fades the mark out. Update also restarts the blink if it has stopped while still marked,
 * and zeroes the alpha of a stopped, unmarked mark.
 */
using UnityEngine;

public class Tab : MonoBehaviour {

	public GoogleAnalyticsV3 googleAnalytics;
	private bool toggleValue = false;
	public GameObject newMarkPrefab;
	public bool DisableButton = true;
	private static int  adTabsChanged = 5;
	private bool markedNewItems = false;
	private UISprite mark = null;
	private int AdPerTabs = 20;


	void Start()
	{
		googleAnalytics = GameObject.Find("GAv3").GetComponent<GoogleAnalyticsV3>();
	}

	public UISprite MarkNew()
	{
		// The flag makes repeated calls start the blink and sound only once until RemoveMarkNew
		// clears it; the existing mark is returned either way.
		if(!markedNewItems)
		{
			markedNewItems = true;
			if(mark == null)
			{
				GameObject newMark = NGUITools.AddChild(gameObject, newMarkPrefab);
				newMark.name = "Mark";
				mark = newMark.GetComponent<UISprite>();
			}
			mark.GetComponent<Animation>()["NewActionMarkBlink"].wrapMode = WrapMode.Loop;
			mark.GetComponent<Animation>().Play("NewActionMarkBlink");
			mark.GetComponent<AudioSource>().Play();
		}
		return mark;
	}
	
	public void RemoveMarkNew()
	{
		if(markedNewItems && mark != null)
		{
			mark.GetComponent<Animation>().Stop("NewActionMarkBlink");
			mark.GetComponent<Animation>().Play("NewActionMarkFadeout");
			markedNewItems = false;
		}
	}

	public void Update()
	{
		// toggleValue stays true while the tab is selected, so a mark raised during that time is
		// removed on the next frame.
		if(toggleValue)
			RemoveMarkNew();
		if(mark != null)
		{
			if(markedNewItems)
			{
				if(!mark.GetComponent<Animation>().isPlaying || mark.GetComponent<Animation>().IsPlaying("NewActionMarkFadeout"))
				{
					mark.GetComponent<Animation>().Stop("NewActionMarkFadeout");
					mark.GetComponent<Animation>().Play("NewActionMarkBlink");
				}
			}
			else
			{
				if(!mark.GetComponent<Animation>().isPlaying && mark.color.a != 0)
				{
					mark.color = new Color(mark.color.r, mark.color.g, mark.color.b, 0);
					mark.GetComponent<Animation>().PlayQueued("NewActionMarkFadeout", QueueMode.PlayNow);
				}
			}
		}
	}
	
	public void OnToggle()
	{	
		UIToggle toggleSource = UIToggle.current;
		toggleValue = toggleSource.value;

		if(toggleSource.value)
		{
			adTabsChanged += 1;
			if(googleAnalytics)
	            googleAnalytics.LogScreen(toggleSource.name);		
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
