/*
 * Update shows new log messages one at a time in an animated label, playing a sound for each. When
 * nothing is pending, it returns the label to its default caption. OnTurn rolls each checked event
 * against its Chance and runs those that pass OnCheck. Do100PercentEvents runs events whose Chance
 * is exactly 1.
 */
using UnityEngine;
using System.Collections.Generic;
using Life;

public class EventController : MonoBehaviourSingleton<EventController> {
	[SerializeField]
	private AudioClip sound;
	
	[SerializeField]
	private UILabel eventLabel = null;

	/// <summary>
	/// True while the label shows the default caption.
	/// </summary>
	private bool isDefault = true;
	
	// Use this for initialization
	void Start () {
		eventLabel.text = LanguageManager.GetString("Label_events");
	}
	
	// Update is called once per frame
	void Update () {
       
		List<EventLog.LogMessage> log = Life.EventLog.GetNew();
		if (log.Count > 0 && !eventLabel.GetComponent<Animation>().isPlaying) {
			// The first new message only plays the out animation, and it is shown on a later frame
			// once that animation ends.
			if (isDefault) {
				eventLabel.GetComponent<Animation>().Play("Event_out");
				isDefault = false;
				return;
			}
			
			string text = LanguageManager.GetString(log[0].eventID);
			
			bool italic = text.EndsWith("[/i]");
			
			// A 70-character text becomes its first 55 characters plus "...", and the closing
			// italic tag is restored if the original ended with one.
			if (text.Length > 55) {
				text = text.Substring(0,55);
				text += "...";
				if (italic) text += "[/i]";
			}
			
			eventLabel.text = text;
			
			eventLabel.GetComponent<Animation>().Play("Event_show");
			
			GetComponent<AudioSource>().PlayOneShot(sound);
			
			log.Remove(log[0]);
			
		} else if (!eventLabel.GetComponent<Animation>().isPlaying && !isDefault) {
			eventLabel.GetComponent<Animation>().Play("Event_in");
			eventLabel.text = LanguageManager.GetString("Label_events");
			isDefault = true;
		}
	}

    public void Do100PercentEvents()
    {
        List<Life.Event> events = Life.EventWorkpieces.GetCheckedEvents();
        // The count is re-read on each pass and each pass picks a random index. An event may
        // therefore run several times while others are never picked, and OnCheck is not consulted.
        for (int i = 0; i < events.Count; i++)
        {
            Life.Event e = events[Random.Range(0, events.Count)];
            if (e.Chance == 1)
            {
                if (!(e.Occured && e.Once))
                {
                    e.OnDo();
                    events = Life.EventWorkpieces.GetCheckedEvents(); // обновили список после e.ondo()
                }
            }
        }
    }

	public void OnTurn() {
        
		List<Life.Event> events = Life.EventWorkpieces.GetCheckedEvents();
        

		for (int i=0;i<events.Count;i++) {
            

			Life.Event e = events[Random.Range(0,events.Count)]; 
			
			if (e.Occured && e.Once || e.Chance == 0) continue; 
			
			float probability = Random.value;
            
			// The accepted window is centred on 0.5 and is as wide as Chance, so Chance 0.3
			// accepts values from 0.35 to 0.65, roughly a 30% hit.
			if ((0.5f-e.Chance/2 <= probability) && (probability <= 0.5f+e.Chance/2)) {
				if (e.Occured && e.Once) continue;
				
				if (e.OnCheck()) { 
					e.OnDo(); 
					events = Life.EventWorkpieces.GetCheckedEvents(); // обновили список после e.ondo()
				}
			}
        
	        

		}
	}
}
