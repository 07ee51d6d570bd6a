/*
 * Keeps the item grid in step with the items ItemWorkpieces reports as owned. Each update destroys
 * rows whose ID and count no longer match an owned item, refreshes descriptions of the rows that
 * remain, and creates a prefab row for each newly owned pet, item, house or transport. Once Start
 * has built the first list, new rows also mark the items tab. OnTurn lets checked items improve,
 * then applies each one's effect, then rebuilds the list.
 */
using UnityEngine;
using Life;
using System.Collections.Generic;
using System.Globalization;
using Jboy;

public class ItemController : MonoBehaviourSingleton<ItemController>
{
    [SerializeField]
    public GameObject prefab;
    [SerializeField]
    public GameObject grid;
    public GameObject labelNoItems;

    public Tab itemsTab;

    /// <summary>
    /// Stays false during the first build in Start, so items owned at startup don't mark the tab as
    /// new.
    /// </summary>
    bool initialized;

    void Start()
    {
        UpdateItemList();
        initialized = true;
    }
    
    public void UpdateItemList()
    {
        int itemsCounter = 0;
        List<Item> listOfItems = ItemWorkpieces.GetHaveItems();
        // Passing true includes inactive rows, so hidden rows are matched and cleaned up too.
        ItemObject[] itemObjs = grid.GetComponentsInChildren<ItemObject>(true);

        foreach (ItemObject iObj in itemObjs)
        {
            // A row survives only if an owned item has the same ID and count. For example, a row
            // built with Count 1 is destroyed once 2 are owned, and is recreated below with a
            // "(2)" suffix.
            if (listOfItems.Find((Item a) => { return a.ID == iObj.gameObject.name && a.Count == iObj.Count; }) == null)
            {
                NGUITools.DestroyImmediate(iObj.gameObject);
            }
        }

        foreach (Item item in listOfItems)
        {
            // Only these four types are shown and counted toward itemsCounter; any other owned
            // type gets no row.
            if (item.ItemType != Item.Type.pet &&
                item.ItemType != Item.Type.item &&
                item.ItemType != Item.Type.house &&
                item.ItemType != Item.Type.transport)
                continue;
            itemsCounter++;

            bool isExist = false;
            foreach (var go in itemObjs)
            {
                // DestroyImmediate above leaves destroyed rows in itemObjs, and Unity makes them
                // compare equal to null, so they are skipped here.
                if (go == null)
                    continue;
                // A surviving row with the same ID only gets its description refreshed; its text
                // and Count already match.
                if(go.gameObject.name == item.ID)
                {
                    UILabel lblD = go.transform.FindChild("Description").GetComponent<UILabel>();
                    UpdateDescription(lblD, item);
                    isExist = true;
                    break;
                }
            }
            if (isExist)
                continue;


            GameObject child = NGUITools.AddChild(grid, prefab);
            ItemObject iObj = child.GetComponent<ItemObject>();

            string text = Life.LanguageManager.GetString(item.ID);
            // The count suffix appears only above 1, so "Car (3)" but plain "Car" for one.
            if (item.Count > 1)
                text += " (" + item.Count + ")";
            iObj.SetText(text);
            iObj.item = item;
            iObj.Count = item.Count;
            iObj.gameObject.name = item.ID;

            UILabel lbl = child.transform.FindChild("Description").GetComponent<UILabel>();
            UpdateDescription(lbl, item);

            if (initialized)
            {
                // The returned dot is anchored as an 8-pixel-wide strip at the tab's left edge, 4
                // pixels below its top; a null result is skipped.
                var dot = itemsTab.MarkNew();
                if (dot != null)
                {
                    dot.leftAnchor.Set(itemsTab.transform, 0f, 0f);
                    dot.rightAnchor.Set(itemsTab.transform, 0f, 8f);
                    dot.topAnchor.Set(itemsTab.transform, 1f, -4f);
                    dot.updateAnchors = UIRect.AnchorUpdate.OnUpdate;
                    dot.ResetAndUpdateAnchors();
                }
            }
        }
        

        // The no-items label is switched only when its state differs, so a list with no shown
        // types displays it.
        if (itemsCounter == 0)
        {
            if (labelNoItems && !labelNoItems.activeSelf)
                labelNoItems.SetActive(true);
        }
        else
        {
            if (labelNoItems && labelNoItems.activeSelf)
                labelNoItems.SetActive(false);
        }
    }

    /// <summary>
    /// Each line is prefixed with a newline only if text came before it. Money uses
    /// "+$#,#.#;-$#,#.#", so 1500 shows "+$1,500" and -2.5 shows "-$2.5".
    /// </summary>
    void UpdateDescription(UILabel lbl, Item item)
    {
        if (lbl != null)
        {
            string unRequireStr = string.Empty;

            unRequireStr += LanguageManager.GetString(item.DescriptionID);
            // The same require and valChange fields are read after CheckGet here and after CheckDo
            // below. Each block therefore shows the values the preceding call leaves in them.
            item.CheckGet();
           
            if (item.requireMoney != 0)
                unRequireStr += (unRequireStr != string.Empty ? "\n" : string.Empty) + "     " +
                                item.requireMoney.ToString("+$#,#.#;-$#,#.#", CultureInfo.InvariantCulture);

            if (item.requireEnergy != 0)
                unRequireStr += (unRequireStr != string.Empty ? "\n" : string.Empty) + "   • " +
                                LanguageManager.GetString("Energy") + " " + item.requireEnergy.ToString("+#;-#");
            if (item.valChangeMaxEnergy != 0)
                unRequireStr += (unRequireStr != string.Empty ? "\n" : string.Empty) + "   • " +
                                LanguageManager.GetString("MaxEnergy") + " " + item.valChangeMaxEnergy.ToString("+#;-#");

            if (item.requireFood != 0)
                unRequireStr += (unRequireStr != string.Empty ? "\n" : string.Empty) + "   • " +
                                LanguageManager.GetString("Food") + " " + item.requireFood.ToString("+#;-#");
            if (item.valChangeMaxFood != 0)
                unRequireStr += (unRequireStr != string.Empty ? "\n" : string.Empty) + "   • " +
                                LanguageManager.GetString("MaxFood") + " " + item.valChangeMaxFood.ToString("+#;-#");

            if (item.requireMood != 0)
                unRequireStr += (unRequireStr != string.Empty ? "\n" : string.Empty) + "   • " +
                                LanguageManager.GetString("Mood") + " " + item.requireMood.ToString("+#;-#");
            if (item.valChangeMaxMood != 0)
                unRequireStr += (unRequireStr != string.Empty ? "\n" : string.Empty) + "   • " +
                                LanguageManager.GetString("MaxMood") + " " + item.valChangeMaxMood.ToString("+#;-#");

            // OnCheck chooses an NGUI color tag, red with alpha when false and green when true. It
            // tints only the per-day lines added after it.
            item.CheckDo();
            bool check = item.OnCheck();

            if (!check)
            {
                unRequireStr += "[CC000088]";
            }
            else if (check)
            {
                unRequireStr += "[00CC0088]";
            }

            // A string that is only the color tag counts as empty here, so with nothing before it
            // the first per-day line gets no leading newline, giving "[00CC0088]     +$10 \ day".
            if (item.changeDayIncomeVal != 0)
                unRequireStr += (unRequireStr != string.Empty && unRequireStr != "[CC000088]" && unRequireStr != "[00CC0088]" ? "\n" : string.Empty) + "     " +
                    item.changeDayIncomeVal.ToString("+$#,#.#;-$#,#.#", CultureInfo.InvariantCulture) + " \\ " + LanguageManager.GetString("day");

            // "+0.#" keeps a leading zero and one decimal, so 0.5 shows "+0.5" and 3 shows "+3".
            if (item.requireEnergy != 0)
                unRequireStr += (unRequireStr != string.Empty && unRequireStr != "[CC000088]" && unRequireStr != "[00CC0088]" ? "\n" : string.Empty) + "   • " +
                                    LanguageManager.GetString("Energy") + " " + item.requireEnergy.ToString("+0.#;-0.#") + " \\ " + LanguageManager.GetString("day");
            if (item.valChangeMaxEnergy != 0)
                unRequireStr += (unRequireStr != string.Empty && unRequireStr != "[CC000088]" && unRequireStr != "[00CC0088]" ? "\n" : string.Empty) + "   • " +
                                    LanguageManager.GetString("MaxEnergy") + " " + item.valChangeMaxEnergy.ToString("+0.#;-0.#") + " \\ " + LanguageManager.GetString("day");

            if (item.requireFood != 0)
                unRequireStr += (unRequireStr != string.Empty && unRequireStr != "[CC000088]" && unRequireStr != "[00CC0088]" ? "\n" : string.Empty) + "   • " +
                                    LanguageManager.GetString("Food") + " " + item.requireFood.ToString("+0.#;-0.#") + " \\ " + LanguageManager.GetString("day");
            if (item.valChangeMaxFood != 0)
                unRequireStr += (unRequireStr != string.Empty && unRequireStr != "[CC000088]" && unRequireStr != "[00CC0088]" ? "\n" : string.Empty) + "   • " +
                                    LanguageManager.GetString("MaxFood") + " " + item.valChangeMaxFood.ToString("+0.#;-0.#") + " \\ " + LanguageManager.GetString("day");

            if (item.requireMood != 0)
                unRequireStr += (unRequireStr != string.Empty && unRequireStr != "[CC000088]" && unRequireStr != "[00CC0088]" ? "\n" : string.Empty) + "   • " +
                                LanguageManager.GetString("Mood") + " " + item.requireMood.ToString("+0.#;-0.#") + " \\ " + LanguageManager.GetString("day");
            if (item.valChangeMaxMood != 0)
                unRequireStr += (unRequireStr != string.Empty && unRequireStr != "[CC000088]" && unRequireStr != "[00CC0088]" ? "\n" : string.Empty) + "   • " +
                                LanguageManager.GetString("MaxMood") + " " + item.valChangeMaxMood.ToString("+0.#;-0.#") + " \\ " + LanguageManager.GetString("day");

            // The label is hidden when nothing but the color tag was produced.
            if (unRequireStr != string.Empty && unRequireStr != "[CC000088]" && unRequireStr != "[00CC0088]")
            {
                lbl.gameObject.SetActive(true);
                lbl.text = unRequireStr;
            }
            else
            {
                lbl.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// The checked list is fetched again after TryImprove, so OnDo runs over the state left by the
    /// improvements.
    /// </summary>
    public void OnTurn()
    {
        List<Item> improv = ItemWorkpieces.GetCheckedItems();
        foreach (var item in improv)
        {
            item.TryImprove();
        }

        List<Item> items = ItemWorkpieces.GetCheckedItems();
        foreach (var item in items)
        {
            item.OnDo();
        }

        UpdateItemList();
    }
}
