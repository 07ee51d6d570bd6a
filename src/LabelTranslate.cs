/*
 * On start, sets the UILabel to the localized string for textID. When textID is empty, the label's
 * own current text is used as the key.
 */
using UnityEngine;

public class LabelTranslate : MonoBehaviour
{
    private UILabel label;
    [SerializeField]
    public string textID = string.Empty;
    // Use this for initialization
    void Start()
    {
        label = GetComponent<UILabel>();
        if (textID == string.Empty && label != null)
            textID = label.text;
        Translate();
    }

    private void Translate()
    {
        string translateText = Life.LanguageManager.GetString(textID);
        if (label != null && label.text != translateText)
            label.text = translateText;
    }
}
