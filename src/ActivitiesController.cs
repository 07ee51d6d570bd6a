/*
 * Keeps a grid of rows for owned items of the business, job, skill and study types, each row
 * carrying a rich-text summary of its effects. The first pass removes rows whose item or count no
 * longer matches. The second pass refreshes the descriptions of rows that still exist and adds
 * rows for new items. Start builds the list once, and OnTurn rebuilds it each turn. Rows added
 * after that first build also flag the activities tab as new, and a placeholder label appears when
 * no row qualifies.
 */
using UnityEngine;
using System.Collections.Generic;
using Life;

public class ActivitiesController : MonoBehaviourSingleton<ActivitiesController> {
	[SerializeField]
	public GameObject grid, prefab;

    public Tab activitiesTab;
    public GameObject LabelNoActivities;

	/// <summary>
	/// False during the first build in Start, so rows created at startup are not flagged on the
	/// activities tab.
	/// </summary>
	private bool initialized = false;
	
	public void OnTurn() {       
		UpdateActivitiesList();
	}
	
	void Start() {
		UpdateActivitiesList();
		initialized = true;
	}

	public void UpdateActivitiesList() {

		List<Item> items = ItemWorkpieces.GetHaveItems();

		int count = 0;
		ItemObject[] itemObjects = grid.GetComponentsInChildren<ItemObject>(true);
		
		// A row is removed when no owned item of any type matches both its name and its count. A
		// count change therefore destroys the row, and the loop below recreates it with the new
		// suffix.
		foreach(ItemObject iObj in itemObjects) {

            if (items.Find(delegate(Item a)
                                                    {
                return a.ID==iObj.name && a.Count == iObj.Count; }
            ) == null)
			{

                // Destroyed rows stay in itemObjects but compare equal to null under Unity's
                // equality rules, which the null check in the next loop relies on.
                NGUITools.DestroyImmediate(iObj.gameObject);
			
			}
		}

		foreach(Item item in items) { 
			// Only business, job, skill and study items become rows; other items are skipped and
			// not counted.
			if ( 
				item.ItemType != Item.Type.business && 
			    item.ItemType != Item.Type.job &&
			    item.ItemType != Item.Type.skill &&
			    item.ItemType != Item.Type.study
			)
				continue;

            count++; //для подсчета пустых заданий
            bool isExist = false;
            foreach (ItemObject iObj in itemObjects)
            {
                if (iObj == null) continue;
                if (iObj.name == item.ID)
                {
                    // An existing row keeps its label, and only its description is rebuilt.
                    UILabel description = iObj.transform.FindChild("Description").GetComponent<UILabel>();
                    UpdateDescription(description, item);
                       isExist = true;
                    break;
                }                
            }

            if (isExist == true)
            {
                continue;
            }

			GameObject activityObject = NGUITools.AddChild(grid, prefab);
			ItemObject activity = activityObject.GetComponent<ItemObject>();
			
			string text = LanguageManager.GetString(item.ID);
			// An item with Count 3 shows as its localised name followed by " (3)", while a count
			// of 1 adds nothing.
			if (item.Count > 1) {
				text += " (" + item.Count + ")";
			}
			
			activity.SetText(text);
			activity.item = item;
			activity.Count = item.Count;
			// The row is named by item ID so later passes can match it.
			activity.name = item.ID;
			UILabel description1 = activityObject.transform.FindChild("Description").GetComponent<UILabel>();
			UpdateDescription(description1, item);
			
			if (initialized) {	
				// When a sprite is returned, it spans from the tab's left edge to 8 pixels right
				// of it, with its top 4 pixels below the tab's top.
				UISprite newSprite = activitiesTab.MarkNew();
				if (newSprite != null) {
					newSprite.leftAnchor.Set(activitiesTab.transform, 0, 0);
					newSprite.rightAnchor.Set(activitiesTab.transform, 0, 8);
					newSprite.topAnchor.Set(activitiesTab.transform, 1, -4);
					newSprite.updateAnchors = UIRect.AnchorUpdate.OnUpdate;
					newSprite.ResetAndUpdateAnchors();					
				}
			}
		}


        // count is zero when no owned item has an activity type, and then the placeholder is
        // shown; the placeholder label is optional.
        if (count == 0)
        {
            if (LabelNoActivities && !LabelNoActivities.activeSelf)
            {
                LabelNoActivities.SetActive(true);
            }
        }
        else 
        {
            if (LabelNoActivities && LabelNoActivities.activeSelf)
            {
                LabelNoActivities.SetActive(false);
            }
        }
	}

	/// <summary>
	/// Builds the description in two blocks: effects applied on acquisition, then a colour-tagged
	/// block of per-day effects. It does nothing when the label is null.
	/// </summary>
	private void UpdateDescription(UILabel lbl, Item item) {
        System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.InvariantCulture;
        
        
		
		//добавление описаний

		if (lbl != null) {
			string desc = string.Empty;
			desc += LanguageManager.GetString(item.DescriptionID);       //верхнее описание


		//немедленный эффект текст

			item.CheckGet();                                    //проверка для описания

                // A line starts with a newline only when text already precedes it. Money uses the
                // invariant culture, so 1500 renders as "+$1,500" and -2.5 as "-$2.5".
                if(item.requireMoney != 0)
				    desc += (desc != string.Empty?"\n":string.Empty)    + "     " + item.requireMoney.ToString("+$#,#.#;-$#,#.#",culture);

			
			// Stat changes use "+#;-#", so 3 renders as "+3" and -2 as "-2".
			if (item.requireEnergy != 0) 
				desc += (desc != string.Empty?"\n":string.Empty)    + "   • " + LanguageManager.GetString("Energy")     + " " + item.requireEnergy.ToString("+#;-#");
			
			if (item.valChangeMaxEnergy != 0) 
				desc += (desc != string.Empty?"\n":string.Empty)    + "   • " + LanguageManager.GetString("MaxEnergy")  + " " + item.valChangeMaxEnergy.ToString("+#;-#");
			
			if (item.requireFood != 0) 
				desc += (desc != string.Empty?"\n":string.Empty)    + "   • " + LanguageManager.GetString("Food")       + " " + item.requireFood.ToString("+#;-#");
			
			if (item.valChangeMaxFood != 0) 
				desc += (desc != string.Empty?"\n":string.Empty)    + "   • " + LanguageManager.GetString("MaxFood")    + " " + item.valChangeMaxFood.ToString("+#;-#");
			
			if (item.requireMood != 0) 
				desc += (desc != string.Empty?"\n":string.Empty)    + "   • " + LanguageManager.GetString("Mood")       + " " + item.requireMood.ToString("+#;-#");
			
			if (item.valChangeMaxMood != 0) 
				desc += (desc != string.Empty?"\n":string.Empty)    + "   • " + LanguageManager.GetString("MaxMood")    + " " + item.valChangeMaxMood.ToString("+#;-#");
			

		//фоновый эффект
			item.CheckDo();			                        //проверка для описания
			bool check = item.OnCheck(); //сделали проверку, чтобы не красить компонент без доп. проверки
			// This NGUI colour tag is red when OnCheck fails and green otherwise, and it tints
			// every per-day line that follows.
			if (!check) desc += "[CC000088]";
			else if (check) desc += "[00CC0088]";
			
			
			// The newline is skipped when desc holds only the colour tag. A daily income of 50
			// renders as "+$50 \ " followed by the localised word for day.
			if (item.changeDayIncomeVal != 0) 
				desc += (desc != string.Empty && desc != "[CC000088]" && desc != "[00CC0088]"?"\n":string.Empty) + "     " + item.changeDayIncomeVal.ToString("+$#,#.#;-$#,#.#",culture) + " \\ " + LanguageManager.GetString("day"); 

            // The same energy, food and mood fields listed above as immediate effects are repeated
            // per day with "+0.#", so 0.5 renders as "+0.5".
            if (item.requireEnergy != 0)
                desc += (desc != string.Empty && desc != "[CC000088]" && desc != "[00CC0088]" ? "\n" : string.Empty) + "   • " + LanguageManager.GetString("Energy") + " " + item.requireEnergy.ToString("+0.#;-0.#") + " \\ " + LanguageManager.GetString("day");
			
			if (item.valChangeMaxEnergy != 0) 
                desc += (desc != string.Empty && desc != "[CC000088]" && desc != "[00CC0088]" ? "\n" : string.Empty) + "   • " + LanguageManager.GetString("MaxEnergy") + " " + item.valChangeMaxEnergy.ToString("+0.#;-0.#") + " \\ " + LanguageManager.GetString("day");

            if (item.requireFood != 0)
                desc += (desc != string.Empty && desc != "[CC000088]" && desc != "[00CC0088]" ? "\n" : string.Empty) + "   • " + LanguageManager.GetString("Food") + " " + item.requireFood.ToString("+0.#;-0.#") + " \\ " + LanguageManager.GetString("day");

            if (item.valChangeMaxFood != 0)
                desc += (desc != string.Empty && desc != "[CC000088]" && desc != "[00CC0088]" ? "\n" : string.Empty) + "   • " + LanguageManager.GetString("MaxFood") + " " + item.valChangeMaxFood.ToString("+0.#;-0.#") + " \\ " + LanguageManager.GetString("day");

            if (item.requireMood != 0)
                desc += (desc != string.Empty && desc != "[CC000088]" && desc != "[00CC0088]" ? "\n" : string.Empty) + "   • " + LanguageManager.GetString("Mood") + " " + item.requireMood.ToString("+0.#;-0.#") + " \\ " + LanguageManager.GetString("day");

            if (item.valChangeMaxMood != 0)
                desc += (desc != string.Empty && desc != "[CC000088]" && desc != "[00CC0088]" ? "\n" : string.Empty) + "   • " + LanguageManager.GetString("MaxMood") + " " + item.valChangeMaxMood.ToString("+0.#;-0.#") + " \\ " + LanguageManager.GetString("day");

			
			// The label is hidden when nothing but a lone colour tag was produced.
			if (desc != string.Empty && desc != "[CC000088]" && desc != "[00CC0088]") {	
				lbl.gameObject.SetActive(true);
				lbl.text = desc;
			} else {
				lbl.gameObject.SetActive(false);
			}
		}
	}
}
