/*
 * A single item row: SetText fills its Text label, and each frame an improvable item's Progress
 * slider is shown and set to item.Progress. Count holds the count the row was built with, which
 * ItemController compares.
 */
using UnityEngine;
using Life;

public class ItemObject : MonoBehaviour
{
    public Item item;
    public int Count;
    
    public void SetText(string text)
    {
        UILabel lbl = transform.FindChild("Text").GetComponent<UILabel>();
        lbl.text = text;
    }

    public void Update()
    {
        if (item != null && item.Improvable)
        {
            UISlider progress = transform.FindChild("Progress").GetComponent<UISlider>();
            if(progress != null)
            {
                progress.gameObject.SetActive(true);
                progress.value = item.Progress;
            }
        }
    }
}
