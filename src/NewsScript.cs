/*
 * Downloads news text for the current language whenever the object is enabled and shows it in the
 * attached label; clicking a link inside that text logs the URL to analytics and opens it.
 */
using System.Collections;
using UnityEngine;

// ReSharper disable once CheckNamespace
public class NewsScript : MonoBehaviour
{
    public GoogleAnalyticsV3 ga;

    private UILabel lbl;

    void Start()
    {
        lbl = GetComponent<UILabel>();
    }

    void OnEnable()
    {
        // The coroutine restarts on every enable, so news is fetched again each time the object is
        // shown.
        StartCoroutine(doGrabNews());
    }

	IEnumerator doGrabNews ()
    {
        WWW NewsGrabAttempt = new WWW("http://news.example/life/GetNews.php?language=" + WWW.EscapeURL(Life.LanguageManager.Instance.GetCurrentLanguage()));
        yield return NewsGrabAttempt;
        // On an error or an empty reply, the label keeps its previous text.
        if (NewsGrabAttempt.error == null && NewsGrabAttempt.text != null && NewsGrabAttempt.text != string.Empty)
        {
            // lbl is set in Start, which runs after the first OnEnable.
            if (lbl != null)
            {
                lbl.text = NewsGrabAttempt.text;
            }
        }
    }

    void OnClick()
    {
        var url = lbl.GetUrlAtPosition(UICamera.lastWorldPosition);
        // Clicks that are not on a link do nothing.
        if (string.IsNullOrEmpty(url)) return;
        if (ga!=null) ga.LogEvent(new EventHitBuilder().SetEventCategory("News").SetEventAction("OpenURL").SetEventLabel(url));
        Application.OpenURL(url);
    }
}
