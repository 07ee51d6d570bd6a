/*
 * Lists every log message as a row with its day, newest first, and adds share buttons to shareable
 * entries. A placeholder row appears when the log is empty. The grid is rebuilt on enable and in
 * LateUpdate whenever the log holds more entries than there are event rows.
 */
using UnityEngine;

using System.Collections.Generic;
using Life;

public class EventGrid : MonoBehaviour {
	
	[SerializeField]
	public GameObject prefab;

	/// <summary>
	/// True when the only child is the "no events" row, which LateUpdate does not count as an
	/// entry.
	/// </summary>
	private bool m_placeholder = false;

	void OnEnable() {
		UpdateGrid();
	}

	/// <summary>
	/// Rebuilds when the log has more entries than event rows; the placeholder row is not one.
	/// </summary>
	void LateUpdate() {
		List<Life.EventLog.LogMessage> log = Life.EventLog.GetAll();
		if (log.Count > transform.childCount - (m_placeholder ? 1 : 0)) {
			UpdateGrid();
		}
	}
	
	void UpdateGrid() {
		foreach (Transform child in transform) {
			// Destroy is deferred to the end of the frame, so the old rows still exist until then.
			Destroy(child.gameObject);
		}
		
		List<Life.EventLog.LogMessage> log = Life.EventLog.GetAll();

		m_placeholder = log.Count == 0;
		if (log.Count == 0) {
			// The placeholder row clears its day label and hides both share buttons.
			GameObject noEventButton = NGUITools.AddChild(gameObject, prefab);
			
			UILabel label = noEventButton.transform.FindChild("Text").GetComponent<UILabel>();
			
			label.text = LanguageManager.GetString("Label_no_events");
		

            UILabel dayLabel = noEventButton.transform.FindChild("Day").GetComponent<UILabel>();
            if (dayLabel != null)
            {
                dayLabel.text = string.Empty;
            }

            FacebookButton fb = noEventButton.transform.FindChild("ShareFacebook").GetComponent<FacebookButton>();
            if (fb != null && fb.gameObject.activeSelf) fb.gameObject.SetActive(false);
		    TweetButton tt = noEventButton.transform.FindChild("ShareTwitter").GetComponent<TweetButton>();
            if (tt != null && tt.gameObject.activeSelf) tt.gameObject.SetActive(false);
		}
		
		bool repos = false;
		// Walks the log from its last entry to its first, so the newest message is added first.
		for (int i=log.Count;i>0;i--) {
			
			Life.EventLog.LogMessage item = log[i-1];
			
			GameObject eventButton = NGUITools.AddChild(gameObject, prefab);
			
			UILabel label = eventButton.transform.FindChild("Text").GetComponent<UILabel>();

			string text = LanguageManager.GetString(item.eventID);
			label.text = text;

            UILabel dayLabel = eventButton.transform.FindChild("Day").GetComponent<UILabel>();
            if (dayLabel != null)
            {
                dayLabel.text = LanguageManager.GetString("Day")+": " + item.day;
            }

			// Share buttons are switched on only for shareable entries; otherwise they keep the
			// prefab's state.
			if (item.share) {
                FacebookButton fb = eventButton.transform.FindChild("ShareFacebook").GetComponent<FacebookButton>();
				if (fb != null) {
                    fb.gameObject.SetActive(true);
					fb.Desc = LanguageManager.GetString("NoTimeToExplain");
					fb.Text = text;
				}
                TweetButton tt = eventButton.transform.FindChild("ShareTwitter").GetComponent<TweetButton>();
				if (tt != null)	{
                    tt.gameObject.SetActive(true);
					tt.Text = text;
				}
			}
			
			repos = true;
			
		}
		
		// Layout is reset only when log rows were added, not for the placeholder alone.
		if (repos) {
			GetComponent<UITable>().Reposition();
			transform.parent.GetComponent<UIScrollView>().ResetPosition();
		}
	}
}
