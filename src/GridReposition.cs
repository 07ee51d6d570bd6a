/*
 * Re-lays out an NGUI grid or table on this object and resets the parent scroll view. Each enable
 * starts a run in which Update calls Reposition once per frame for six frames, then the next frame
 * clears the flag and the pass count.
 */
using UnityEngine;

public class GridReposition : MonoBehaviour
{
    private int currentPasses;
    private bool reposition;
    int passes = 6;

    void Reposition()
    {
        UIGrid grid = this.GetComponent<UIGrid>();
        if (grid != null)
            grid.Reposition();

        UITable table = GetComponent<UITable>();
        if (table != null)
            table.Reposition();

        // The object must have a parent transform; on a root object this line throws.
        UIScrollView scrollView = this.transform.parent.GetComponent<UIScrollView>();
        if (scrollView != null)
            scrollView.ResetPosition();
    }

    // Update is called once per frame
    void Update()
    {
        if (reposition)
        {
            if (currentPasses < passes)
            {
                Reposition();
                currentPasses++;
            }
            else
            {
                reposition = false;
                currentPasses = 0;
            }
        }
    }

    public void OnEnable()
    {
        reposition = true;
    }
}
