/*
 * Shows GameController's captured log in this label while InGameDebug is on. The whole text is
 * rebuilt only when the entry count changes, and Error entries get their stack trace between
 * markers. Turning debug off clears the label and zeroes the count, so the next enable rebuilds
 * it.
 */
using UnityEngine;

public class MenuLogger : MonoBehaviour
{
    int count;
    UILabel lbl;
    // Use this for initialization
    void Start()
    {
        lbl = GetComponent<UILabel>();
    }

    // Update is called once per frame
    void Update()
    {
        if(GameController.Instance.InGameDebug && lbl != null)
        {
            var logs = GameController.Instance.GetLog();
            if(count != logs.Count)
            {
                lbl.text = string.Empty;
                count = logs.Count;

                foreach (var log in logs)
                {
                    lbl.text += "\n\n" + log.type + "    " + log.text + (log.type == LogType.Error ? "\n====!!!log trace!!!====\n" + log.trace + "\n====???end trace???====\n" : string.Empty);
                }
            }
        }
        else if(lbl != null && lbl.text != string.Empty)
        {
            lbl.text = string.Empty;
            count = 0;
        }
    }
}
