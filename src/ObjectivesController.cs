/*
 * Builds one list row per objective from a prefab, then shows, hides and restyles those rows to
 * match the currently shown objectives. Start creates every row hidden and named after its
 * objective ID, fills its title and reward text, and reads the undone colours from the prefab.
 * UpdateObjectiveList pairs rows with shown objectives by that name and flags newly shown rows on
 * the objectives tab. OnTurn advances the objectives and then refreshes.
 */
using UnityEngine;
using Life;
using System;
using System.Globalization;

public class ObjectivesController : MonoBehaviourSingleton<ObjectivesController>
{
	[SerializeField]
	public GameObject prefab;
	[SerializeField]
	public GameObject grid;
    /// <summary>
    /// The three undone colours are overwritten in Start with the colours read from the
    /// instantiated prefab, so inspector values for them are not used.
    /// </summary>
    public Color backgroundUndoneColor;
	[SerializeField]
	public Color backgroundDoneColor = Color.green;
    public Color	   textUndoneColor;
	[SerializeField]
	public Color	   textDoneColor   = Color.green;
	public Color	   descUndoneColor;
	[SerializeField]
	public Color	   descDoneColor   = Color.green;
	public GameObject labelNoObjectives;
	public Tab objectivesTab;

	private bool initialized = false;
	
	void Start ()
	{
		var objectivesList = ObjectiveWorkpieces.GetAllObjectives ();

		foreach(var obj in objectivesList)
		{
			var item = NGUITools.AddChild(grid, prefab);
			// Rows are navigated by the child names Text, DoneText, Description and Background,
			// and UpdateObjectiveList relies on the same names.
			var label = item.transform.FindChild("Text").GetComponent<UILabel>();
			textUndoneColor = label.color;
			label.text = LanguageManager.GetString(obj.ID);
			item.transform.FindChild("DoneText").GetComponent<UILabel>().text = LanguageManager.GetString("Done").ToUpper();
			obj.CheckDo();
			var desc = item.transform.FindChild("Description").GetComponent<UILabel>();
			descUndoneColor = desc.color;
			
			// A reward block is written only when an item list or some money, stat or max-stat
			// value is non-zero; otherwise the description is emptied.
			if(obj.addItemsIDs.Count > 0 || 
			   obj.requireMoney != 0 ||
			   obj.requireMood != 0 ||
			   obj.requireFood != 0 ||
			   obj.requireEnergy != 0 ||
			   obj.valChangeMaxEnergy != 0 ||
			   obj.valChangeMaxFood != 0 ||
			   obj.valChangeMaxMood != 0)
			{
				var visText = LanguageManager.GetString("Reward");
				
				if(obj.requireMoney != 0)
					visText += "\n     " + obj.requireMoney.ToString ("+$#,#.#;-$#,#.#", CultureInfo.InvariantCulture);
				if(obj.requireEnergy != 0)
					visText += "\n   • " + LanguageManager.GetString("Energy") + " " + obj.requireEnergy.ToString("+#;-#");
				if(obj.valChangeMaxEnergy != 0)
					visText += "\n   • " + LanguageManager.GetString("MaxEnergy") + " " + obj.valChangeMaxEnergy.ToString("+#;-#");
				if(obj.requireFood != 0)
					visText += "\n   • " + LanguageManager.GetString("Food") + " " + obj.requireFood.ToString("+#;-#");
				if(obj.valChangeMaxFood != 0)
					visText += "\n   • " + LanguageManager.GetString("MaxFood") + " " + obj.valChangeMaxFood.ToString("+#;-#");
				if(obj.requireMood != 0)
					visText += "\n   • " + LanguageManager.GetString("Mood") + " " + obj.requireMood.ToString("+#;-#");
				if(obj.valChangeMaxMood != 0)
					visText += "\n   • " + LanguageManager.GetString("MaxMood") + " " + obj.valChangeMaxMood.ToString("+#;-#");
				foreach(var item_id in obj.addItemsIDs)
					visText += "\n   • " + LanguageManager.GetString(item_id);
				desc.text = visText;
			}
			else
				desc.text = string.Empty;
			
			backgroundUndoneColor = item.transform.FindChild("Background").GetComponent<UISprite>().color;
			// UpdateObjectiveList finds this row again by matching this name against objective
			// IDs.
			item.name = obj.ID;
			item.SetActive(false);
		}
		// The first refresh runs while initialized is still false, so rows shown at startup do not
		// raise the tab's new mark.
		UpdateObjectiveList ();
		initialized = true;
	}

	public void UpdateObjectiveList()
	{		
		var showedObjectives = ObjectiveWorkpieces.GetShowedObjectives ();

		if(showedObjectives.Count == 0)
		{
			if(labelNoObjectives && !labelNoObjectives.activeSelf)
				labelNoObjectives.SetActive(true);
		}
		else
			if(labelNoObjectives && labelNoObjectives.activeSelf)
				labelNoObjectives.SetActive(false);

		// Each row is looked up by name among the shown objectives; rows with no match are hidden.
		foreach(Transform item in grid.transform)
		{
			var element = showedObjectives.Find (a => {return a.ID == item.gameObject.name;});
			if(element == null)
				item.gameObject.SetActive(false);
			else
			{
				// A row that was hidden and becomes visible after startup counts as new, so the
				// tab's blinking mark is requested.
				if(initialized && !item.gameObject.activeSelf)
				{
					UISprite markObj = objectivesTab.MarkNew();

					if(markObj != null)
					{
						// The mark's left edge sits on the tab's left edge, its right edge 8 units
						// right of that, and its top 4 units below the tab's top, with anchors
						// updated every frame.
						markObj.leftAnchor.Set(objectivesTab.transform, 0, 0);
						markObj.rightAnchor.Set(objectivesTab.transform, 0, 8);
						markObj.topAnchor.Set(objectivesTab.transform, 1, -4);
						markObj.updateAnchors = UIRect.AnchorUpdate.OnUpdate;
						markObj.ResetAndUpdateAnchors();
					}
				}
				item.gameObject.SetActive(true);
				var done = item.FindChild("DoneText").gameObject;
				// Done styling runs only on the undone-to-done change, detected by DoneText still
				// being inactive, so the strike-through tags are added once.
				if(element.Done && !done.activeSelf)
				{
					done.SetActive(true);
					var back = item.FindChild("Background").GetComponent<UISprite>();
					back.color = backgroundDoneColor;		
					var text = item.FindChild("Text").GetComponent<UILabel>();
					text.color = textDoneColor;
					// [s] and [/s] are NGUI strike-through markup.
					text.text = "[s]" + text.text + "[/s]";
					var desc = item.FindChild("Description").GetComponent<UILabel>();	
					desc.color = descDoneColor;
					if(desc.text.Length > 0)
					{
						desc.text = "[s]" + desc.text + "[/s]";
					}
				}
				else if(!element.Done && done.activeSelf)
				{
					// Reverting moves the row to sibling index 1 and rebuilds title and reward
					// text from the objective, because the stored text holds strike-through tags.
					item.SetSiblingIndex(1);
					done.SetActive(false);
					var back = item.FindChild("Background").GetComponent<UISprite>();
					back.color = backgroundUndoneColor;
					var text = item.FindChild("Text").GetComponent<UILabel>();
					text.color = textUndoneColor;
					text.text = LanguageManager.GetString(element.ID);
					var desc = item.FindChild("Description").GetComponent<UILabel>();
					desc.color = descUndoneColor;

					// This repeats Start's reward text construction, so a change to the reward
					// format has to be made in both places.
					element.CheckDo();
					if(element.addItemsIDs.Count > 0 || 
					   element.requireMoney != 0 ||
					   element.requireMood != 0 ||
					   element.requireFood != 0 ||
					   element.requireEnergy != 0 ||
					   element.valChangeMaxEnergy != 0 ||
					   element.valChangeMaxFood != 0 ||
					   element.valChangeMaxMood != 0)
					{
						var visText = LanguageManager.GetString("Reward");
						
						if(element.requireMoney != 0)
							visText += "\n     " + element.requireMoney.ToString ("+$#,#.#;-$#,#.#", CultureInfo.InvariantCulture);
						if(element.requireEnergy != 0)
							visText += "\n   • " + LanguageManager.GetString("Energy") + " " + element.requireEnergy.ToString("+#;-#");
						if(element.valChangeMaxEnergy != 0)
							visText += "\n   • " + LanguageManager.GetString("MaxEnergy") + " " + element.valChangeMaxEnergy.ToString("+#;-#");
						if(element.requireFood != 0)
							visText += "\n   • " + LanguageManager.GetString("Food") + " " + element.requireFood.ToString("+#;-#");
						if(element.valChangeMaxFood != 0)
							visText += "\n   • " + LanguageManager.GetString("MaxFood") + " " + element.valChangeMaxFood.ToString("+#;-#");
						if(element.requireMood != 0)
							visText += "\n   • " + LanguageManager.GetString("Mood") + " " + element.requireMood.ToString("+#;-#");
						if(element.valChangeMaxMood != 0)
							visText += "\n   • " + LanguageManager.GetString("MaxMood") + " " + element.valChangeMaxMood.ToString("+#;-#");
						foreach(var item_id in element.addItemsIDs)
							visText += "\n   • " + LanguageManager.GetString(item_id);
						desc.text = visText;
					}
					else
						desc.text = string.Empty;
				}
			}
		
		}
	}

	public void OnTurn ()
	{
		// Objectives are advanced first so the refresh sees their new state.
		ObjectiveWorkpieces.DoShowedObjectives ();
		UpdateObjectiveList ();
	}
}
